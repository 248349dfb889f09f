/*
 * Edits a signal's interpreter text. It reuses the base editor as a modal dialog with no parent
 * and in edit mode. Its CreateFromAST parses the text as a single function call and copies the
 * result into the cloned signal.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Privibex.Resources;

using Antlr.Runtime.Tree;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_SignalFromInterpreterPropertiesDlg.
	/// </summary>
	internal sealed class C_SignalFromInterpreterPropertiesDlg  : C_InterpreterItemPropertiesForm
	{
		/// <summary>
		/// Shows the dialog modally and disposes it once the dialog has closed.
		/// </summary>
		public static void PropertiesDlg(C_Signal rSignal_)
		{
			foreach (I_TradingSystemItemEditor rEditor_ in rSignal_.EditorEnumerator)
			{
			}
			{
				C_SignalFromInterpreterPropertiesDlg dlg_ = new C_SignalFromInterpreterPropertiesDlg(rSignal_);
				dlg_.ShowDialog();
				dlg_.Dispose();
			}
		}
		private C_SignalFromInterpreterPropertiesDlg(C_Signal rValue_) : base(rValue_, null, true, E_TradingSystemItemEditorFunction.EditItem)
		{
			InitializeComponent();
			this.Icon = C_RM.GetIcon("IDI_SIGNAL");
			C_HelpProvider.SetHelpKeyword(this, "hidd_signal_from_interpreter.htm");
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_SignalFromInterpreterPropertiesDlg));
			this.SuspendLayout();
			// 
			// C_SignalFromInterpreterPropertiesDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 269);
			this.m_CommitButton.Location = new System.Drawing.Point(332, 244); // after the size; ResumeLayout(true) then moves the anchored OK and Abbrechen beside it
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "C_SignalFromInterpreterPropertiesDlg";
			this.ShowInTaskbar = false;
			this.Text = "Signal";
			this.ResumeLayout(true);

		}
		#endregion

		internal override void CreateFromAST(C_IndicatorParser rParser_)
		{
			C_IndicatorParser.function_call_return r = rParser_.function_call();
			// Returns with the clone untouched when the parse fails. The base then lists the
			// errors and rejects the text.
			if (rParser_.ErrorCount > 0)
			{
				return;
			}
			ITree pTree_ = r.Tree;
			// The procedure call built from the tree is serialized into a buffer and read back
			// into the clone's existing procedure call. The text is then stored on the clone as
			// well.
			C_Interpreter_ProcedureCall dummy = new C_Interpreter_ProcedureCall(pTree_, rParser_);

			C_Signal rClone_ = (C_Signal) m_Clone;
			C_MemorySerialisator buffer_ = new C_MemorySerialisator();
			dummy.DataToBuffer(buffer_);
			rClone_.GetProcedureCall().DataFromBuffer(buffer_.Reader);
			rClone_.SetInterpreterText(this.InterpreterText);
		}
	}
}
