/*
 * Defines the LoadIndicator indicator, which reads date-and-value pairs from a file named by its
 * string argument and aligns them to the indicator source's dates. GetValues first looks for a
 * cached result keyed by the serialised filename. Only on a miss does it load the file, build the
 * aligned series and add it to the cache.
 */
using System;
using System.Text;

namespace Privibex
{
    public sealed class C_IndicatorLoad : C_RuntimeIndicator
    {
        public C_IndicatorLoad()
            : base("LoadIndicator")
        {
            Parameter.Add(new C_RuntimeVariableChar("Filename"));
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetIndicatorValues(GetValues(rIndicatorSource_,
                                                                     Parameter[0].GetStringValue()));
        }

        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, string rFilename_)
        {
            C_MemorySerialisator mp_ParameterSerialisator = new C_MemorySerialisator();

            mp_ParameterSerialisator.Write(rFilename_);
            // A file already loaded under the same name returns its cached values without touching
            // the disk.
            C_IndicatorValues p_Values = GetIndicatorValues(mp_ParameterSerialisator);

            if (p_Values != null)
                return (p_Values);

            if (!System.IO.File.Exists(rFilename_))
                throw new Exception(Resources.C_RM.Format("IDS_FILE_NOT_FOUND", 
                                                          rFilename_));

            C_File mp_File = new C_File();
            object mp_ObjDateAndValue = mp_File.Load(rFilename_, "IndicatorValues", 2);

            // A null result means loading failed, and the file object's last exception is
            // rethrown.
            if (mp_ObjDateAndValue == null)
                throw mp_File.LastException;

            S_DateAndValue[] mp_DateAndValues = mp_ObjDateAndValue as S_DateAndValue[];

            // Content that is not a date-and-value array is reported as not an indicator file.
            if (mp_DateAndValues == null)
                throw new Exception(string.Format(Resources.C_RM.GetString("IDS_FILE_NOT_A_INDICATOR_FILE"), rFilename_));

            C_DateArray mp_Dates = rIndicatorSource_.GetDateArray();
            p_Values = new C_IndicatorValues(mp_Dates.Length);
            int i = 0;
            int j = 0;

            // Walks both arrays like a merge, relying on ascending dates: i skips file entries
            // older than the current date, an exact match copies the value, and a later file date
            // leaves NaN. Example: file dates 2 and 4 against source dates 1,2,3,4,5 give NaN, v2,
            // NaN, v4, and the loop breaks at date 5.
            if (mp_DateAndValues.Length > 0)
                for (j = 0; j < mp_Dates.Length; j++)
                {
                    while (i < mp_DateAndValues.Length && mp_DateAndValues[i].mi_Date < mp_Dates[j])
                        i++;

                    if (i >= mp_DateAndValues.Length)
                        break;

                    if (mp_DateAndValues[i].mi_Date > mp_Dates[j])
                        p_Values[j] = double.NaN;

                    else if (mp_DateAndValues[i].mi_Date == mp_Dates[j])
                        p_Values[j] = mp_DateAndValues[i].md_Value;
                }

            // Fills every date after the file's last entry with NaN, or all dates when the file is
            // empty.
            for (; j < mp_Dates.Length; j++)
                p_Values[j] = double.NaN;

            mp_ValuesAndParameter.Add(mp_ParameterSerialisator, p_Values);

            return (p_Values);
        }
    }
}
