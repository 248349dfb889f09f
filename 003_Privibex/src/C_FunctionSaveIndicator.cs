/*
 * Exposes SaveIndicator to interpreter scripts: it writes an indicator's values, each paired with
 * its trading date, to a file and reports true. ExecuteFunction fills the two declared parameters
 * for the current day and hands them to Save. Save builds the date/value array, tags it with a
 * version header and turns a returned file error into a thrown exception.
 */
using System;

namespace Privibex
{
  public sealed class C_FunctionSaveIndicator : C_RuntimeFunction
  {
    public C_FunctionSaveIndicator() : base("SaveIndicator", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
    {
      Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
      Parameter.Add(new C_RuntimeVariableChar("Filename"));
    } // constructor

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      // FillParameter must run before the Parameter reads below, because those reads take the
      // values it stored.
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
      Save(rIndicatorSource_, Parameter[0].GetIndicatorValues(), Parameter[1].GetStringValue());
      rProcedureCall_.GetResult().SetBoolValue(true);
    } // ExecuteFunction

    public void Save(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rIndicatorValues_, string rFilename_)
    {
      C_DateArray cDateArray = rIndicatorSource_.GetDateArray();
      // The length comes from the indicator values, and element i takes the date at the same index
      // i of the source's date array.
      S_DateAndValue[] pDateAndValueArray = new S_DateAndValue[rIndicatorValues_.Length];
      for (int i = 0; i < pDateAndValueArray.Length; i++)
      {
        pDateAndValueArray[i] = new S_DateAndValue(cDateArray[i], rIndicatorValues_[i]);
      } // for
      C_VersionExtended pVersion = new C_VersionExtended(new C_Version(2, 0), "IndicatorValues", DateTime.Now);
      // SaveReturnEx reports failure by returning the exception. It is rethrown wrapped in a
      // localized message, with the original kept as the inner exception.
      Exception e=C_File.SaveReturnEx(rFilename_, pDateAndValueArray, pVersion, null);
      if (e!=null)
      {
        throw new Exception(Resources.C_RM.Format("IDS_FILE_SAVE_ERROR", rFilename_, e.Message), e);
      }
    } // Save
  } // class
} // namespace
