/*
 * Saves a signal's dates to a file for the interpreter's SaveSignal call. Each signal index is
 * mapped through the source's date array, and the resulting integer dates are written with a
 * version 2.0 header tagged "SignalIndices".
 */
using Privibex.Resources;

namespace Privibex
{
    public sealed class C_FunctionSaveSignal : C_RuntimeFunction
    {
        public C_FunctionSaveSignal() : base("SaveSignal", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
        {
            Parameter.Add(new C_RuntimeVariableSignal("aSignal"));
            Parameter.Add(new C_RuntimeVariableChar("Filename"));
        }

        /// <summary>
        /// Reads the two arguments after FillParameter has evaluated them. It returns true whenever
        /// Save completes, because any save failure is thrown instead of returned.
        /// </summary>
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            C_IndexArray rSignalIndices = Parameter[0].GetSignalIndices();
            string rFilename = Parameter[1].GetStringValue();

            Save(rIndicatorSource_, rSignalIndices, rFilename);
            rProcedureCall_.GetResult().SetBoolValue(true);
        }
        #region Save

        public static void Save(C_IndicatorSource rIndicatorSource_, C_IndexArray rSignalIndices_, string rFilename_)
        {
            C_DateArray hDates = rIndicatorSource_.GetDateArray();
            // One entry per signal index, in the same order. An empty index array writes an empty
            // date array.
            int[] pDateArray = new int[rSignalIndices_.Length];
            for (int i = 0; i < rSignalIndices_.Length; i++)
                pDateArray[i] = hDates[rSignalIndices_[i]];

            C_VersionExtended v = new C_VersionExtended(new C_Version(2, 0), "SignalIndices", System.DateTime.Now);
            // SaveReturnEx reports failure by returning the exception rather than throwing. It is
            // rethrown here with the filename and the original as the inner exception.
            System.Exception hException = C_File.SaveReturnEx(rFilename_, pDateArray, v, null);
            if (hException != null)
                throw new System.Exception(C_RM.Format("IDS_FILE_SAVE_ERROR", rFilename_, hException.Message), hException);
        }
        #endregion
    }
}
