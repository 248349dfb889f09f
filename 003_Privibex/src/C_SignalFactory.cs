/*
 * Lazily created single factory that produces C_Signal objects from serialized buffers, from
 * interpreter signal definitions parsed with an ANTLR-generated parser, or from drag-and-drop
 * data. It also keeps the list of available signal types: built-in global signals first, followed
 * by the user's custom signals and .NET add-in signals. RefreshCustomSignals rebuilds that list
 * and tells the main form.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_SignalFactory.
	/// </summary>
	internal sealed class C_SignalFactory : C_TradingSystemItemFactory
	{
		//////////////////////////////////////////////////////////
		public static C_SignalFactory GetFactory()
		{
			// The instance is created on first request; its constructor reads the global and
			// custom signal lists at that time.
			if(mp_Factory == null)
			{
				mp_Factory = new C_SignalFactory();
			}

			return mp_Factory;
		}
		//////////////////////////////////////////////////////////
		/// <summary>
		/// Erzeugt aus dem Buffer ein C_Signal-Objekt und gibt dieses zurück.
		/// </summary>
		/// <param name="rBuffer_">Die aus einer Serialisierung eines C_Signal-Objekts stammenden Daten.</param>
		/// <returns>Gibt das aus den Daten erstellte C_Signal-Objekt zurück.</returns>
		public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_)
		{
			// Buffer creation goes through GetNewSignal, which skips a leading int.
			return GetNewSignal(rBuffer_);
		}
		////////////////////////////////////////////////////////
		/// <summary>
		/// Erzeugt aus einem C_Interpreter_Signal- oder C_Signal-Objekt ein neues C_Signal-Objekt.
		/// Das zu erzeugende Signal ist abhängig vom Typ des übergebenen Objekts.
		/// </summary>
		/// <param name="rTradingSystemItem_">Das Objekt, aus dem das C_Signal-Objekt gemacht wird.</param>
		/// <returns>Gibt das aus den Daten erstellte C_Signal-Objekt zurück.</returns>
		public override C_TradingSystemItem GetNew(C_TradingSystemItem rTradingSystemItem_)
		{
			// Interpreter signals are parsed from their selection text as a function call, and the
			// syntax tree plus parser build the C_Signal.
			if(rTradingSystemItem_ is C_Interpreter_Signal)
			{
				C_Interpreter_Signal lSignalInterpreterExpression = (C_Interpreter_Signal)rTradingSystemItem_;
                C_Signal lSignal = null;
                C_IndicatorParser p = C_IndicatorParser.CreateParser(lSignalInterpreterExpression.GetSelectionText());
                // Any parse or build error is swallowed, and null is returned to the caller.
                try
                {
                    IndicatorParser.function_call_return r = p.function_call();
                    Antlr.Runtime.Tree.ITree t = (Antlr.Runtime.Tree.ITree)r.Tree;
                    lSignal = new C_Signal(t,p);
                    lSignal.Name = lSignalInterpreterExpression.Name;
                    lSignal.SetInterpreterText(lSignalInterpreterExpression.GetSelectionText() );
                }
                catch (Exception)
                {

                }
                return lSignal;
			}
			else
			{
				// Non-interpreter items are treated as C_Signal and cloned.
				C_Signal lSource = rTradingSystemItem_ as C_Signal;
				return lSource.CloneMe();
			}
		}
		//////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt den Name des Menüeintrags für das neue Signal zurück.
		/// </summary>
		/// <returns>Name des Menüeintrags für das neue Signal.</returns>
		public override string GetNewMenuName()
		{
            return Resources.C_RM.GetString("IDS_NEW_SIGNAL");
		}

		//////////////////////////////////////////////////////////
		public override object Drop(IDataObject rDataObject_)
		{
			// Only native formats are checked, without conversion. The first format holding a
			// C_Signal is returned as is, without cloning. An interpreter signal is parsed via
			// GetNew, so a parse failure yields null.
			foreach (string lFormat in rDataObject_.GetFormats(false))
			{
				Object lObject = rDataObject_.GetData(lFormat);

				if(lObject != null)
				{
					if(lObject is C_Signal)
					{
						return (C_Signal)lObject;
					}
					else if(lObject is C_Interpreter_Signal)
					{
						return GetNew((C_Interpreter_Signal)lObject);
					}
				}
			}

			return null;
		}

		//////////////////////////////////////////////////////////
		public static C_Signal GetNewSignal(I_SerializeRead rBuffer_)
		{
            // The leading int is read and discarded so the reader sits at the signal data.
            rBuffer_.ReadInt();
			return new C_Signal(rBuffer_);
		}
		//////////////////////////////////////////////////////////
		public static C_RuntimeSignalExpression GetNewSignalRuntime(I_SerializeRead rBuffer_)
		{
            // Same leading int skipped as in GetNewSignal.
            rBuffer_.ReadInt();
			C_RuntimeSignalExpression lExpression_ = new C_RuntimeSignalExpression(rBuffer_);
			return lExpression_;
		}
		//////////////////////////////////////////////////////////
		public string GetName(E_TradingSystemType eType_)
		{
			// Linear search returning the first item of the given type; an empty string means no
			// match.
			for(int i  = 0; i < m_NamesAndKeys.Count; i++)
			{
				if(m_NamesAndKeys[i].GetTradingSystemItemType() == eType_)
				{
					return m_NamesAndKeys[i].Name;
				}
			}
			return "";
		}
		//////////////////////////////////////////////////////////
		public void AddInterpreterSignal(C_Interpreter_Signal pInterpreter_Signal_)
		{
			m_NamesAndKeys.Add(pInterpreter_Signal_);
		}
		//////////////////////////////////////////////////////////
		public void RemoveInterpreterSignal(C_Interpreter_Signal pInterpreter_Signal_)
		{
			m_NamesAndKeys.Remove(pInterpreter_Signal_);
		}
		//////////////////////////////////////////////////////////
		public void RefreshCustomSignals(C_TradingSystemItem pDeletedSignal_)
		{
			if(C_MainForm.m_MainForm == null)
			{
				return;
			}
			// Entries beyond the built-in count recorded in the constructor are the custom ones;
			// they are removed from the end so only built-ins remain. Example: 5 built-ins and 8
			// entries leave 5.
			while(m_NamesAndKeys.Count > mi_BuildinSignalSize)
			{
				m_NamesAndKeys.RemoveAt(m_NamesAndKeys.Count - 1);
			}

			C_Interpreter_SignalList lSignalList = C_IndicatorFactory.GetFactory().GetCustomItems().GetSignalList();
			for(int i = 0; i < lSignalList.Count; i++)
			{
				// Reference comparison drops the signal being deleted, so it is not re-added from
				// a list that may still hold it.
				if(pDeletedSignal_ != lSignalList[i])
				{
					this.AddInterpreterSignal((C_Interpreter_Signal)lSignalList[i]);
				}
			}
            foreach (C_Interpreter_Signal pSignal in C_IndicatorFactory.GetFactory().GetCustomItems().NET_AddIns.SignalList)
            {
                if (pDeletedSignal_ != pSignal)
                {
                    this.AddInterpreterSignal(pSignal);
                }
            }
			// The main form refreshes its signal display from the rebuilt list.
			C_MainForm.m_MainForm.UpdateSignals();
		}
		//////////////////////////////////////////////////////////
		private C_SignalFactory()
		{
			// Built-ins must be added before mi_BuildinSignalSize is taken, as
			// RefreshCustomSignals trims back to that count.
			m_NamesAndKeys = new System.Collections.Generic.List<C_TradingSystemItem>();

			mi_BuildinSignalSize = 0;
			foreach(C_Interpreter_Signal pIndicator in C_Interpreter_Context.GlobalSignalList)
			{
				m_NamesAndKeys.Add(pIndicator);
			}
			mi_BuildinSignalSize = m_NamesAndKeys.Count;
			C_TradingSystemUserItems pUserItems = C_IndicatorFactory.GetFactory().GetCustomItems();
			foreach(C_Interpreter_Signal pSignal in pUserItems.GetSignalList())
			{
				this.AddInterpreterSignal(pSignal);
			}

            foreach (C_Interpreter_Signal pSignal in pUserItems.NET_AddIns.SignalList)
            {
                this.AddInterpreterSignal(pSignal);
            }

		}
		//////////////////////////////////////////////////////////

		private static C_SignalFactory mp_Factory;

		/// <summary>
		/// Number of leading built-in entries in m_NamesAndKeys; entries after it are custom or
		/// add-in signals.
		/// </summary>
		private int mi_BuildinSignalSize;
	}
}
