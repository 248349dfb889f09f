/*
 * Modeless properties window for an interpreter expression value, with at most one window per
 * value. It reopens at the placement stored in the value and updates that placement as the window
 * is moved or resized. When edited text parses without errors, the result is copied into the base
 * form's clone through a memory buffer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Privibex
{
	/// <summary>
	/// Numeric expression properties dialog.
	/// </summary>
	internal sealed class C_ValueInterpreterExpressionPropertiesDlg : C_InterpreterItemPropertiesForm
	{
		private C_ValueInterpreterExpression mr_Value;

		public static void PropertiesDlg(C_ValueInterpreterExpression rValue_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{
			// is there already a properties form open?
			foreach (I_TradingSystemItemEditor pEditor in rValue_.EditorEnumerator)
			{
				C_ValueInterpreterExpressionPropertiesDlg p = pEditor as C_ValueInterpreterExpressionPropertiesDlg;
				if (p != null)
				{
					if (p.WindowState == FormWindowState.Minimized)
						p.WindowState = FormWindowState.Normal;

					p.BringToFront();
					return;
				}
			}

			new C_ValueInterpreterExpressionPropertiesDlg(rValue_, eTradingSystemItemEditorFunction_).Show();
		}

		private C_ValueInterpreterExpressionPropertiesDlg(C_ValueInterpreterExpression rValue_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_) : base(rValue_, null, false, eTradingSystemItemEditorFunction_)
		{
			InitializeComponent();
			mr_Value = rValue_;

			C_HelpProvider.SetHelpKeyword(this, "hidd_interpreter_numeric_expression.htm");

			// set icon
			this.Icon = Resources.C_RM.GetIcon("IDI_VALUE");

			// show at last position
			if (mr_Value.mp_FormSizeAndPosition != null)
			{
				StartPosition = FormStartPosition.Manual;
				this.Bounds = mr_Value.mp_FormSizeAndPosition.m_SizeAndPosition;
				WindowState = (FormWindowState)mr_Value.mp_FormSizeAndPosition.me_FormWindowState;
			}

			// The handlers are attached after the saved bounds are applied, so restoring them does
			// not write the placement straight back.
			Move += new System.EventHandler(this.C_Interpreter_FunctionPropertiesDlg_Move);
			Resize += new System.EventHandler(this.C_Interpreter_FunctionPropertiesDlg_Resize);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_ValueInterpreterExpressionPropertiesDlg));
			this.SuspendLayout();
			// 
			// C_ValueInterpreterExpressionPropertiesDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 269);
			this.m_CommitButton.Location = new System.Drawing.Point(332, 244); // after the size; ResumeLayout(true) then moves the anchored OK and Abbrechen beside it
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "C_ValueInterpreterExpressionPropertiesDlg";
			this.ShowInTaskbar = false;
			this.ResumeLayout(true);

		}

		internal override void CreateFromAST(C_IndicatorParser rParser_)
		{
			IndicatorParser.expression_return pExpression = rParser_.expression();
			// On parse errors the clone is left unchanged.
			if (rParser_.ErrorCount > 0)
				return;


			Antlr.Runtime.Tree.ITree pAST = (Antlr.Runtime.Tree.ITree)pExpression.Tree;
			C_ValueInterpreterExpression pValue = new C_ValueInterpreterExpression(pAST, rParser_);
			// The display text comes from the form, not from the parse tree.
			pValue.SetInterpreterText(InterpreterText);

			C_MemorySerialisator pBuffer = new C_MemorySerialisator();
			pValue.DataToBuffer(pBuffer);

			// A write-then-read round trip through the buffer updates the existing clone in place
			// rather than replacing the object.
			m_Clone.DataFromBuffer(pBuffer.Reader);
		}

		private void C_Interpreter_FunctionPropertiesDlg_Move(object sender, System.EventArgs e)
		{
			// Bounds are saved only in the Normal state, so minimized or maximized sizes never
			// overwrite the last normal placement; a new record always stores Normal as its state.
			if (!Disposing && (FormWindowState.Normal == WindowState))
			{
				if (mr_Value.mp_FormSizeAndPosition == null)
				{
					mr_Value.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(Bounds, FormWindowState.Normal);
				}
				else
					mr_Value.mp_FormSizeAndPosition.m_SizeAndPosition = Bounds;
			}
		}

		private void C_Interpreter_FunctionPropertiesDlg_Resize(object sender, System.EventArgs e)
		{
			if (!Disposing && (FormWindowState.Normal == WindowState))
			{
				if (mr_Value.mp_FormSizeAndPosition == null)
				{
					mr_Value.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(Bounds, FormWindowState.Normal);
				}
				else
					mr_Value.mp_FormSizeAndPosition.m_SizeAndPosition = Bounds;
			}
		}

	}
}
