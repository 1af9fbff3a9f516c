/*
 * Translates a criteria-test result between its stored numeric form and what a form shows,
 * choosing the rule by the data-type SID. glblValueDerived reads: decimals and non-display SysCode
 * values pass through, Yes/No becomes text, and text, SysCode and date/time values are looked up
 * by ID in their own tables through the given session. glblSaveValueDerived goes the other way and
 * produces the decimal to store. For text and date/time types it creates or updates a detail
 * record keyed by resultRecordID and returns that ID. Neither method calls Save or CommitChanges,
 * so persisting new and changed records is left to the caller.
 */
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using System;
using System.Linq;

namespace TordaVo
{
    public static class ValueDerived_Logic
    {
        /// <summary>
        /// rawValue is the stored number; for the lookup types it is the detail record's ID. Each
        /// lookup branch issues a fresh query through the session on every call.
        /// </summary>
        public static Object glblValueDerived(
            int? dataTypeSID
            , Object rawValue
            , Session session
            , bool isDisplayValues
            , int resultRecordID = 0
            )
        {
            XPCollection<HQMS_ResultsText> ResultsTextRecords;
            XPCollection<HQMS_ResultsDate> ResultsDateRecords;
            XPCollection<HQMS_SysCodes> ResultsSysCodeRecords;

            // dataTypeSID is nullable: null, or any SID without a case, skips every branch and
            // ends at the N/A fallback.
            switch (dataTypeSID)
            {
                // Decimal
                case HQMS_MConstants.CriteriaTestDataTypes.NumericDecimalSID:
                    {
                        return rawValue;
                    }

                // Yes/No converted to True/False
                case HQMS_MConstants.CriteriaTestDataTypes.YesNoSID:
                    {
                        if (rawValue == null)
                        {
                            // This and the SysCode branch are the only places where
                            // isDisplayValues changes the result.
                            return (isDisplayValues ? string.Empty : null);
                        }
                        // Convert.ToBoolean maps any non-zero number to Yes and zero to No, so 1
                        // or 1.0 gives Yes; a string must read True or False.
                        return (Convert.ToBoolean(rawValue) ? "Yes" : "No");
                    }

                // SysCode replaced with the SysCode's Description
                case HQMS_MConstants.CriteriaTestDataTypes.SysCodeCollectionSID:
                    {
                        if (isDisplayValues)
                        {
                            // Convert.ToInt32 turns a null rawValue into 0, so null looks up
                            // SysCodesID 0; with no match the description is an empty string.
                            ResultsSysCodeRecords = new XPCollection<HQMS_SysCodes>(session, (HQMS_SysCodes.Fields.SysCodesID == Convert.ToInt32(rawValue)));
                            return (ResultsSysCodeRecords.Any() == false ? "" : ResultsSysCodeRecords[0].SysCodeDesc);
                        }
                        // Outside display mode the raw SysCode ID passes through unchanged.
                        return rawValue;
                    }

                // ResultsTextID replaced with the specific ResultsText record's Description
                case HQMS_MConstants.CriteriaTestDataTypes.TextCollectionSID:
                case HQMS_MConstants.CriteriaTestDataTypes.RangedSID:
                    {
                        // Text and ranged results share this lookup: rawValue is a ResultsTextID
                        // compared as a decimal, and null converts to 0.
                        ResultsTextRecords = new XPCollection<HQMS_ResultsText>(session, (HQMS_ResultsText.Fields.ResultsTextID == Convert.ToDecimal(rawValue)));
                        return (ResultsTextRecords.Any() ? ResultsTextRecords[0].Description : string.Empty);
                    }

                // ResultsDateID replaced with the specific ResultsDate record's RecordedDateTime shortened to just the date
                case HQMS_MConstants.CriteriaTestDataTypes.DateSID:
                    {
                        ResultsDateRecords = new XPCollection<HQMS_ResultsDate>(session, (HQMS_ResultsDate.Fields.ResultsDateID == Convert.ToDecimal(rawValue)));
                        if (ResultsDateRecords.Any())
                        {
                            // A record with no recorded time shows as an empty string.
                            return (ResultsDateRecords[0].RecordedDateTime?.ToShortDateString() ?? string.Empty);
                        }
                        // An ID with no ResultsDate record also shows as empty, the same as a
                        // record with no time.
                        return string.Empty;
                    }

                // ResultsDateID replaced with the specific ResultsDate record's RecordedDateTime shortened to just the time
                case HQMS_MConstants.CriteriaTestDataTypes.TimeSID:
                    {
                        ResultsDateRecords = new XPCollection<HQMS_ResultsDate>(session, (HQMS_ResultsDate.Fields.ResultsDateID == Convert.ToDecimal(rawValue)));
                        if (ResultsDateRecords.Any())
                        {
                            // Same lookup as the date branch, but only the time of day is shown,
                            // in the current culture's short time format.
                            return (ResultsDateRecords[0].RecordedDateTime?.ToShortTimeString() ?? string.Empty);
                        }
                        return string.Empty;
                    }

                // ResultsDateID replaced with the specific ResultsDate record's RecordedDateTime with nothing shortened
                case HQMS_MConstants.CriteriaTestDataTypes.DateTimeSID:
                    {
                        ResultsDateRecords = new XPCollection<HQMS_ResultsDate>(session, (HQMS_ResultsDate.Fields.ResultsDateID == Convert.ToDecimal(rawValue)));
                        if (ResultsDateRecords.Any())
                        {
                            // There is no null check here: Nullable's ToString returns an empty
                            // string when RecordedDateTime has no value. Otherwise it gives the
                            // full date and time in the current culture.
                            return ResultsDateRecords[0].RecordedDateTime.ToString();
                        }
                        return string.Empty;
                    }
            }
            // "N/A" is the read-side result for unmatched or null types; glblSaveValueDerived
            // returns null in the same case.
            return "N/A";
        }

        /// <summary>
        /// resultRecordID is used only by the text and date/time branches, as the ID of the detail
        /// record to create or update. The return value is the decimal the caller stores.
        /// </summary>
        public static decimal? glblSaveValueDerived(int? dataTypeSID, object formValue, Session session, int resultRecordID)
        {
            // Used to gather the property value for saving
            XPCollection<HQMS_ResultsText> ResultsTextRecords;
            XPCollection<HQMS_ResultsDate> ResultsDateRecords;

            switch (dataTypeSID)
            {
                // Decimal
                case HQMS_MConstants.CriteriaTestDataTypes.NumericDecimalSID:
                    {
                        // Null or empty text gives null; anything else must parse as a decimal, so
                        // "12.5" gives 12.5, and non-numeric text throws FormatException.
                        return (string.IsNullOrEmpty(Convert.ToString(formValue)) ? (decimal?)null : Convert.ToDecimal(formValue));
                    }
                case HQMS_MConstants.CriteriaTestDataTypes.YesNoSID:
                    {
                        if (formValue == null)
                        {
                            return null;
                        }
                        double trueFalseNumber;
                        // Is the value something like 0.0 or 1.0 (legacy data)?
                        if (Double.TryParse(formValue.ToString(), out trueFalseNumber))
                        {
                            // Convert.ToInt32 rounds to nearest with halves to even, so "1.0"
                            // gives 1, "0.0" gives 0 and "0.5" gives 0; parsing follows the
                            // current culture.
                            return Convert.ToInt32(trueFalseNumber);
                        }
                        // Only the exact, case-sensitive text Yes or Y stores 1; any other text,
                        // including No or yes, stores 0.
                        return (formValue.ToString() == "Yes" || formValue.ToString() == "Y" ? 1 : 0);
                    }

                case HQMS_MConstants.CriteriaTestDataTypes.SysCodeCollectionSID:
                    {
                        // The SysCode ID is stored as it is, with the same empty-to-null rule as
                        // the decimal branch.
                        return (string.IsNullOrEmpty(Convert.ToString(formValue)) ? (decimal?)null : Convert.ToDecimal(formValue));
                    }

                case HQMS_MConstants.CriteriaTestDataTypes.TextCollectionSID:
                case HQMS_MConstants.CriteriaTestDataTypes.RangedSID:
                    {
                        // The lookup key is resultRecordID, not formValue; formValue becomes the
                        // Description of the text record with that ID.
                        ResultsTextRecords = new XPCollection<HQMS_ResultsText>(session, (HQMS_ResultsText.Fields.ResultsTextID == Convert.ToDecimal(resultRecordID)));
                        if (ResultsTextRecords.Any() == false)
                        {
                            // With no record yet, a new one is created in the session with its ID
                            // set by hand from resultRecordID.
                            HQMS_ResultsText newResultsTextRecord = new HQMS_ResultsText(session);
                            newResultsTextRecord.Description = Convert.ToString(formValue);
                            newResultsTextRecord.CreatedBy = string.Empty;
                            newResultsTextRecord.ResultsTextID = resultRecordID;

                            return newResultsTextRecord.ResultsTextID;
                        }
                        // An existing record is overwritten in place. In both paths the returned
                        // ID equals resultRecordID, so 42 returns 42.
                        ResultsTextRecords[0].Description = Convert.ToString(formValue);
                        return ResultsTextRecords[0].ResultsTextID;
                    }

                case HQMS_MConstants.CriteriaTestDataTypes.DateSID:
                case HQMS_MConstants.CriteriaTestDataTypes.TimeSID:
                case HQMS_MConstants.CriteriaTestDataTypes.DateTimeSID:
                    {
                        // Date, time and date-time share one ResultsDate record per
                        // resultRecordID. The full DateTime from the form is stored whatever the
                        // type; trimming to date or time happens only in glblValueDerived.
                        ResultsDateRecords = new XPCollection<HQMS_ResultsDate>(session, (HQMS_ResultsDate.Fields.ResultsDateID == Convert.ToDecimal(resultRecordID)));
                        if (ResultsDateRecords.Any() == false)
                        {
                            HQMS_ResultsDate newResultsDateRecord;
                            // A null formValue still creates the record, just without a
                            // RecordedDateTime.
                            if (formValue == null)
                            {
                                newResultsDateRecord = new HQMS_ResultsDate(session);
                                newResultsDateRecord.CreatedBy = "Change this";
                                newResultsDateRecord.ResultsDateID = resultRecordID;
                            }

                            else
                            {
                                newResultsDateRecord = new HQMS_ResultsDate(session);
                                newResultsDateRecord.CreatedBy = "Change this";
                                // Convert.ToDateTime parses text with the current culture and
                                // throws FormatException on text it cannot read.
                                newResultsDateRecord.RecordedDateTime = Convert.ToDateTime(formValue);
                                newResultsDateRecord.ResultsDateID = resultRecordID;
                            }

                            return newResultsDateRecord.ResultsDateID;
                        }
                        // On an existing record a null formValue leaves the previously recorded
                        // time in place; only a non-null value overwrites it.
                        if (formValue == null)
                        {

                        }
                        else
                        {
                            ResultsDateRecords[0].RecordedDateTime = Convert.ToDateTime(formValue);
                        }
                        return ResultsDateRecords[0].ResultsDateID;
                    }
            }
            // Unmatched or null type SIDs store null.
            return null;
        }
    }
}
