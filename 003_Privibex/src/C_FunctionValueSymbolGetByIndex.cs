using System;
using System.Windows.Forms;

namespace Privibex
{
    /// <summary>
    /// Predefined System Function
    /// Syntax: ValueSymbolGetByIndex(<ValueName>, <Index>)
    /// ValueSymbolGetByIndex return a symbol of all values with name <ValueName> at position <Index>.
    /// </summary>    
    public sealed class C_FunctionValueSymbolGetByIndex : C_RuntimeFunction
    {
        /// <summary>
        /// Datenlieferant
        /// </summary>
        C_Depot mr_Depot;

        /// <summary>
        /// Konstruktor initialisiert den Namen der Funktion und den Rueckgabewert
        /// Adds Parameter:
        /// "ValueName"
        /// "Index"
        /// </summary>        
        public C_FunctionValueSymbolGetByIndex(C_Depot rDepot_)
            : base("ValueSymbolGetByIndex", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
        {
            mr_Depot = rDepot_;
            Parameter.Add(new C_RuntimeVariableChar("ValueName"));
            Parameter.Add(new C_RuntimeVariableInt("Index"));
        }
        /// <summary>
        /// Fuehrt die Funktion aus und setzt das Ergebnis
        /// </summary>
        /// <param name="rIndicatorSource_">Quellenangabe</param>
        /// <param name="iDayIndex_">Aktueller Tag</param>
        /// <param name="rProcedureCall_">Parameterliste</param>
        public override void ExecuteFunction(
                C_IndicatorSource rIndicatorSource_,
                int iDayIndex_,
                C_RuntimeProcedureCall rProcedureCall_
            )
        {            
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetStringValue(
                GetValue(
                    rIndicatorSource_,
                    Parameter[0].GetStringValue(),
                    Parameter[1].GetIntValue()
                )
            );
        }
        /// <summary>
        /// Berechnet die interne Funktion die der Interpreter dann zum Berechnen benutzt.
        /// Error if indicatorcalclevel is greater than 0
        /// </summary>
        /// <param name="rIndicatorSource_">Quellenangabe</param>
        /// <param name="rValueName_">Bezeichner fuer Indikator</param>
        /// <param name="iIndex_">Position des Symbols beginnend mit 1</param>
        public string GetValue
            (
            C_IndicatorSource rIndicatorSource_,            
            string rValueName_,
            int iIndex_)
        {
            if (rIndicatorSource_.IndicatorCalcLevel > 0)
            {
                throw new Exception(global::Privibex.Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
            }
            else
            {
                return mr_Depot.ValueContainer.GetSymbolByIndex(rValueName_.ToUpper(), iIndex_ - 1);
            }
        }
    }
}
