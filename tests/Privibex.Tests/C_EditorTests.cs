using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Privibex.Controls;
using RalvoZa.SourceCodeEdit;
using Xunit;

namespace Privibex.Tests
{
    /// <summary> The language editors' replace dialog working on the source editor control </summary>
    [Collection("Program")]
    public class C_EditorTests
    {
        [Fact]
        public void ReplaceChangesTheTextAndUndoesInOneStep()
        {
            C_TextEditorControl pEditor = new C_TextEditorControl();
            pEditor.Text = "a := 1;\r\nb := 1;\nc := 2;";
            Assert.Equal("a := 1;\nb := 1;\nc := 2;", pEditor.Text);

            // the first press finds the match, the second replaces it: removal and insertion are one undo step
            C_ReplaceForm pForm = NewReplaceForm(pEditor, "1", "3");
            C_ProgramFixture.Call(pForm, "m_ReplaceButton_Click", null, null);
            Assert.Equal(5, pEditor.TextArea.SelectionManager.Selection.Offset);
            C_ProgramFixture.Call(pForm, "m_ReplaceButton_Click", null, null);
            Assert.Equal("a := 3;\nb := 1;\nc := 2;", pEditor.Text);
            pEditor.Undo();
            Assert.Equal("a := 1;\nb := 1;\nc := 2;", pEditor.Text);
            Assert.False(pEditor.EnableUndo);

            // replace all and report the count
            pEditor.TextArea.SelectionManager.SetSelection(0, 0);
            pForm = NewReplaceForm(pEditor, "1", "33");
            List<string> aShown = new List<string>();
            using (Timer pTimer = CloseModalForms(aShown))
                C_ProgramFixture.Call(pForm, "m_ReplaceAllButton_Click", null, null);
            Assert.Equal("a := 33;\nb := 33;\nc := 2;", pEditor.Text);
            Assert.Contains("2 Stellen ersetzt.", aShown);
            pEditor.Undo();
            Assert.Equal("a := 1;\nb := 1;\nc := 2;", pEditor.Text);
        }

        [Fact]
        public void SearchOpensWithTheCaretAtTheEndOfTheText()
        {
            // the search text is the word at the caret: at the end there is none
            C_TextEditorControl pEditor = new C_TextEditorControl();
            pEditor.Text = "a := wert";
            pEditor.TextArea.SelectionManager.SetSelection(pEditor.Text.Length, 0);
            C_SearchForm pForm = new C_SearchForm(null, pEditor);
            Assert.Equal("", C_ProgramFixture.Field<TextBox>(pForm, "m_SearchAfterTextBox").Text);
            pForm.Dispose();
        }

        private static C_ReplaceForm NewReplaceForm(C_TextEditorControl rEditor_, string rSearch_, string rReplace_)
        {
            C_ReplaceForm pForm = new C_ReplaceForm(null, rEditor_);
            C_ProgramFixture.Field<TextBox>(pForm, "m_SearchAfterTextBox").Text = rSearch_;
            C_ProgramFixture.Field<TextBox>(pForm, "m_ReplaceWithTextBox").Text = rReplace_;
            return pForm;
        }

        /// <summary> Closes each modal window the code opens, keeping the texts it showed </summary>
        internal static Timer CloseModalForms(List<string> aShown_)
        {
            return OnModalForms(f =>
            {
                aShown_.Add(f.Text);
                aShown_.AddRange(Controls(f).Select(c => c.Text));
                f.Close();
            });
        }

        /// <summary> Does the action with each modal window the code opens </summary>
        internal static Timer OnModalForms(System.Action<Form> rAction_)
        {
            Timer pTimer = new Timer { Interval = 200 };
            pTimer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    rAction_(f);
            };
            pTimer.Start();
            return pTimer;
        }

        /// <summary> The controls in the control, at every depth </summary>
        internal static IEnumerable<Control> Controls(Control rParent_)
        {
            foreach (Control c in rParent_.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c))
                    yield return d;
            }
        }
    }
}
