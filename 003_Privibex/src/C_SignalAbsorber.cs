/*
 * Holds a signal as syntax text and builds the C_Signal from it only when it is first asked for.
 * GetSignal parses the text with C_IndicatorParser and takes the first child of the parsed
 * expression as the signal's root. Each signal it holds is linked back to this absorber; Dispose
 * and both SetSignal overloads dispose the signal held before. If parsing fails, no signal is kept
 * and GetSignal returns null until one is set.
 */
#region Using directives
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

using Privibex.Controls;
using Privibex.Resources;
#endregion


namespace Privibex
{
	internal sealed class C_SignalAbsorber : C_TradingSystemItemAbsorber
	{
		/// <summary>
		/// Source text of the signal; it stays here after the build and is also handed to the
		/// signal as its interpreter text.
		/// </summary>
		private string			m_SyntaxString;
		private C_Signal			mp_Signal;

		public C_SignalAbsorber(string rSytaxString_, C_TradingSystemItem pParentTradingSystemItem_) : base(pParentTradingSystemItem_)
		{
			m_SyntaxString = rSytaxString_; mp_Signal = null;
		}
		public override void Dispose(int iLevel_)
		{
			if (this.mp_Signal != null)
			{
				this.mp_Signal.Dispose(iLevel_); this.mp_Signal = null;
			}
		}

		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return this.GetSignal();
		}
		public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
		{
			this.mp_Signal = rTradingSystemItem_ as C_Signal; this.mp_Signal.SetTradingSystemItemAbsorber(this);
		}

		// --- C_SignalAbsorber ------------------------------------------------------------------
		public C_Signal GetSignal()
		{
			// The build is lazy: later calls reuse the same signal. After a failed parse the field
			// is still null, so the next call parses again.
			if (mp_Signal == null)
			{
				// Parse the syntax:
				C_IndicatorParser		parser  = C_IndicatorParser.CreateParser(m_SyntaxString);

				try
				{
					IndicatorParser.expression_return rSynTree = parser.expression();
					ITree							p_MainChild	= (ITree)rSynTree.Tree;
					ITree child = p_MainChild.GetChild(0); // (will be an indicator symbol)

					// Build the signal:
					this.mp_Signal = new C_Signal(child, parser);
					this.mp_Signal.SetInterpreterText(this.m_SyntaxString);
					this.mp_Signal.SetTradingSystemItemAbsorber(this);
				}
				catch (System.Exception)
				{
					// Any exception from parsing or building lands here. A signal that was already
					// created is disposed, so the call returns null.
					if (this.mp_Signal != null)
					{
						this.mp_Signal.Dispose(1); this.mp_Signal = null;
					}
				}
			}

			return this.mp_Signal;
		}
		public void SetSignal(C_Signal pNewSignal_, I_TradingSystemItemEditor pEditor_)
		{
			if (this.mp_Signal != null)
			{
				this.mp_Signal.Dispose(1);
			}
			this.mp_Signal = pNewSignal_;

			this.mp_Signal.SetTradingSystemItemAbsorber(this);

			if (this.mp_ParentTradingSystemItem != null)
			{	// Inform the editor:
				this.mp_ParentTradingSystemItem.SendTradingSystemItemChanged(pEditor_);
			}
		}
		public void SetSignal(I_SerializeRead rBuffer_)
		{
			// The new signal is read before the old one is disposed, so if reading throws, the
			// current signal stays in place.
			C_Signal pNew = C_SignalFactory.GetNewSignal(rBuffer_);
	
			if (mp_Signal != null)
			{
				mp_Signal.Dispose(2);
			}
			mp_Signal = pNew;

			// A null from the factory leaves the absorber empty. Unlike the other overload, this
			// one sends no change notification to the parent item.
			if (mp_Signal != null)
			{
				mp_Signal.SetTradingSystemItemAbsorber(this);
			}
		}
	}
}
