/*
 * Evaluates an entered test value against the quality criteria set up for an item and test. It
 * reports the outcome as a pass/fail status, a defect ID, code and description, and a pass or fail
 * statement. A caller builds Criteria_Logic with a session, an inspection test or test ID, the
 * item and the value, then calls CalculateCriteriaInfo and reads the result properties. One
 * criteria record is picked (a single item-specific row first, else the first test-level row). It
 * then goes to one of three evaluators: ordered evaluation rules, exact or reject-list matching
 * for yes/no and system-code lists, or tolerance limits for all other data types. All evaluators
 * write into the same public properties, so a result stays on the object until a later call
 * overwrites it.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using System;
using System.Collections;
using System.Linq;

namespace TordaVo.CriteriaProcessing
{
    /// <summary>
    /// The object holds both the inputs and the outputs of an evaluation and is never reset, so a
    /// path that sets only some outputs leaves the others at their initial or earlier values.
    /// </summary>
    public class Criteria_Logic
    {
        private readonly Session _session;
        private readonly decimal _entryValue;
        public HQMS_Criteria Criteria_Entity;

        /// <summary>
        /// Filled with one CriteriaEvaluationItem per evaluation row, in collection order; only the
        /// evaluation-rules path clears and refills it.
        /// </summary>
        public ArrayList CriteriaEvaluationsDataSource = new ArrayList();

        /// <summary>
        /// TestID stays 0 here until IsContinueOnwards copies it from the loaded inspection test. A
        /// null entry becomes 0, so a missing value is tested as zero.
        /// </summary>
        public Criteria_Logic(Session session, int InspectionTestIDValue, decimal? EntryValue, string ItemIDValue)
        {
            _session = session;
            ItemNumber = ItemIDValue;

            InspectionTestID = InspectionTestIDValue;
            _entryValue = EntryValue ?? 0;
        }
        /// <summary>
        /// InspectionTestID is 0 so the run is driven by TestID; when no inspection test is found,
        /// IsContinueOnwards continues only if the test itself is found.
        /// </summary>
        public Criteria_Logic(Session session, int TestIDValue, string ItemIDValue, decimal? EntryValue)
        {
            _session = session;
            InspectionTestID = 0;
            ItemNumber = ItemIDValue;
            TestID= TestIDValue;
            _entryValue = EntryValue ?? 0;
        }
        public string ItemNumber { get; set; }
        public int InspectionTestID { get; set; }
        public int TestID { get; set; }

        public string CriteriaEval_Message { get; set; }
        public int RowVersion { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _returnedDefectID = null;
        public int? Returned_DefectID
        {
            get { return _returnedDefectID; }
            set { _returnedDefectID = value; }
        }
        public string Returned_DefectCode { get; set; }
        public string Returned_DefectDescription { get; set; }

        public string CriteriaEval_Operator { get; set; }
        public decimal? CriteriaEval_Value { get; set; }
        public string CriteriaEval_LongDescription { get; set; }
        public HQMS_Test Test_Entity { get; set; }

        public bool? Criteria_UsePassFailStmtDerivValue { get; set; }
        public string Result_PassFailStatement { get; set; }

        /// <summary>
        /// Starts as Passed. A run that returns early, or that skips evaluation because neither
        /// apply flag is true, leaves it unchanged.
        /// </summary>
        public Enums_Listing.TestingStatus Passed = Enums_Listing.TestingStatus.Passed;



        /// <summary>
        /// With DisplayOnly true the status becomes ReferenceOnly and the entered value is never
        /// compared with the criteria.
        /// </summary>
        public void CalculateCriteriaInfo(bool DisplayOnly)
        { 
            TestValueAgainstCriteria_Internal(DisplayOnly);
        }

        private void TestValueAgainstCriteria_Internal(bool isDisplayOnly)
        {
            var hqmsInspTest = _session.GetObjectByKey<HQMS_InspectionTest>(InspectionTestID);

            bool? applyCritInTest = true;          // The default = true  so that if applyCritInTest is not set.. we go ahead and look for the criteria data.
            bool? noCritInItemControls = true;     // The default = true so that if noCritInItemControls is not set.. well.. we go ahead and look for the criteria data.

            // Test_Entity is loaded with TestID as it stands here, before IsContinueOnwards may
            // replace TestID with the inspection test's own test.
            Test_Entity = _session.GetObjectByKey<HQMS_Test>(TestID);
            // Returning here leaves every output property as it was before the call.
            if (!IsContinueOnwards(hqmsInspTest)) return;

            // Uses TestID after IsContinueOnwards, so for an inspection test the rows are those of
            // that inspection test's test.
            var critItems = new XPCollection<HQMS_CriteriaItems>(_session, new OperandProperty
                                                                            (nameof(HQMS_CriteriaItems.ItemID)) ==  ItemNumber
                                                                            & new OperandProperty (nameof(HQMS_CriteriaItems.TestID)) == TestID);

            var critTest = new XPCollection<HQMS_CriteriaTest>(_session, new OperandProperty(nameof(HQMS_CriteriaTest.TestID)) == TestID);

            // noCritInItemControls ends up false only when the criteria row that FillCriteriaEntity
            // picks (the single item row, else the first test row) is flagged ReferenceOnly. With
            // no such row it stays true.
            if (critItems.Count == 1)
                noCritInItemControls = !Convert.ToBoolean(critItems[0].CriteriaID.ReferenceOnly);

            else if (critTest.Count > 0)
                noCritInItemControls = !Convert.ToBoolean(critTest[0].CriteriaID.ReferenceOnly);

            var criteriaFound = false;
            var criteriaItemFound = false;

            // At most one of the two flags comes back true: criteriaItemFound for a single item
            // row, criteriaFound for a test row.
            Criteria_Entity = FillCriteriaEntity(critItems, critTest, ref criteriaFound, ref criteriaItemFound);

            // CriteriaInfo is called only when a criteria record was picked, and before any
            // evaluation reads it.
            if (Criteria_Entity != null)
                Extended_HQMS_Criteria.CriteriaInfo(Criteria_Entity);

            // if we are not in display mode.
            if (isDisplayOnly == false)
            {
                // Without an inspection test applyCritInTest keeps its default of true, so
                // evaluation goes ahead.
                if (hqmsInspTest != null) applyCritInTest = Convert.ToBoolean(hqmsInspTest.ApplyCriteria);

                // Both flags are false only when the inspection test has ApplyCriteria off and the
                // picked criteria is ReferenceOnly; then nothing is evaluated and the outputs keep
                // their earlier values.
                if (applyCritInTest == true || noCritInItemControls == true)
                {
                    // Go ahead and load the values..
                    if (criteriaFound == true || criteriaItemFound == true)
                    {
                        ProcessCriteria(Criteria_Entity, criteriaItemFound);
                    }
                    else
                    {
                        Passed = Enums_Listing.TestingStatus.CriteriaNotSet;
                        Returned_DefectCode = null;
                        Returned_DefectDescription = null;
                    }
                }
            }
            else
            {
                // Display mode clears only the defect code and description; Returned_DefectID and
                // Result_PassFailStatement are left as they were.
                Passed = Enums_Listing.TestingStatus.ReferenceOnly;
                Returned_DefectCode = null;
                Returned_DefectDescription = null;
            }

        }

        /// <summary>
        /// Continues when an inspection test exists, after taking its TestID; otherwise continues
        /// only if the test was found by the current TestID.
        /// </summary>
        private bool IsContinueOnwards(HQMS_InspectionTest hqms_InspectionTest)
        {
            if ( hqms_InspectionTest == null)
                return Test_Entity != null;

            TestID = hqms_InspectionTest.TestID.TestID;
            return true;
        }

        private void ProcessCriteria(HQMS_Criteria criteriaEntity, bool criteriaItemFound)
        {
            // Copied before branching so the value is available whichever evaluator runs.
            Criteria_UsePassFailStmtDerivValue = criteriaEntity.UsePassFailStmtDerivValue;

            // Test for use evaluations. 
            if (criteriaEntity.UseEval == true)
            {
                // With UseEval set, the data type and tolerances are not used at all; the rule
                // rows alone decide the result.
                CheckValueAgainstEvaluations(criteriaEntity.CriteriaID, _entryValue);
                return;
            }

            // Null when the criteria has no default defect, so a failure then reports a null
            // defect ID.
            var defaultDefectID = criteriaEntity.DefaultDefectID?.DefectID;
            // A null criteria value becomes 0 here for the tolerance limits. The yes/no and list
            // types get the stored value, so a criteria with no value passes there.
            var idealValue = Convert.ToDecimal(criteriaEntity.Value);
            var positiveTolerance = criteriaEntity.PositiveTolerance;
            var negativeTolerance = criteriaEntity.NegativeTolerance;

            switch (criteriaEntity.DataTypeSID.SysCodesID)
            {
                // System code lists and yes/no are compared by exact value or by reject list.
                // Every other data type goes through tolerance limits.
                case HQMS_MConstants.CriteriaTestDataTypes.SysCodeCollectionSID:
                case HQMS_MConstants.CriteriaTestDataTypes.YesNoSID:
                    // The raw nullable Value is passed instead of idealValue so that a criteria
                    // with no value can still be told apart from one with value 0.
                    EvaluateBoolAndSystemCodeListsCriteria(criteriaEntity, defaultDefectID, criteriaEntity.Value);
                    break;

                default:
                    EvaluateNumbersCriteria(criteriaEntity, defaultDefectID, idealValue, positiveTolerance, negativeTolerance);
                    break;
            }

        }

        /// <summary>
        /// Fails the entry when it lies outside the limits built from the ideal value and whichever
        /// tolerances are set; each limit is checked only if its tolerance exists.
        /// </summary>
        private void EvaluateNumbersCriteria(HQMS_Criteria criteriaEntity, int? defaultDefectID, decimal? idealValue, decimal? positiveTolerance,
            decimal? negativeTolerance)
        {
            // With no tolerance on either side every entry passes.
            if (!positiveTolerance.HasValue && !negativeTolerance.HasValue)
            {
                Passed = Enums_Listing.TestingStatus.Passed;
                Returned_DefectID = null;
                Returned_DefectCode =null;
                Returned_DefectDescription =null;
                Result_PassFailStatement = criteriaEntity.PassStatement;
            }
            else
            {
                decimal? upperControlLimit;
                decimal? lowerControlLimit;

                if (positiveTolerance.HasValue && negativeTolerance.HasValue)
                {
                    // Example: ideal 10, positive 0.5, negative -0.3 gives upper 10.5 and lower
                    // 9.7; entry 10.6 fails, and 9.7 and 10.5 pass.
                    upperControlLimit = idealValue + positiveTolerance.Value;
                    // The negative tolerance is made absolute, so -0.3 and 0.3 give the same lower
                    // limit; the positive tolerance is added as stored, so its sign matters.
                    lowerControlLimit = idealValue - Math.Abs(negativeTolerance.Value);

                    // Both comparisons are strict, so a value exactly on a limit passes.
                    if (_entryValue > upperControlLimit)
                    {
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Returned_DefectID = defaultDefectID;
                        Returned_DefectCode=criteriaEntity.DerivedDefaultDefectCode;
                        Returned_DefectDescription=criteriaEntity.DerivedDefaultDefectDescription;
                        Result_PassFailStatement = criteriaEntity.FailStatement;
                    }
                    else if (_entryValue < lowerControlLimit)
                    {
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Returned_DefectID = defaultDefectID;
                        Returned_DefectCode=criteriaEntity.DerivedDefaultDefectCode;
                        Returned_DefectDescription=criteriaEntity.DerivedDefaultDefectDescription;
                        Result_PassFailStatement = criteriaEntity.FailStatement;
                    }
                    else
                    {
                        Passed = Enums_Listing.TestingStatus.Passed;
                        Returned_DefectID = null;
                        Returned_DefectCode = null;
                        Returned_DefectDescription = null;
                        Result_PassFailStatement = criteriaEntity.PassStatement;
                    }
                }
                else if (!positiveTolerance.HasValue)
                {
                    // Only a lower limit applies here; any value at or above it passes.
                    lowerControlLimit = idealValue - Math.Abs(negativeTolerance.Value);

                    if (_entryValue < lowerControlLimit)
                    {
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Returned_DefectID = defaultDefectID;
                        Returned_DefectCode=criteriaEntity.DerivedDefaultDefectCode;
                        Returned_DefectDescription=criteriaEntity.DerivedDefaultDefectDescription;
                        Result_PassFailStatement = criteriaEntity.FailStatement;
                    }
                    else
                    {
                        Passed = Enums_Listing.TestingStatus.Passed;
                        Returned_DefectID = null;
                        Returned_DefectCode = null;
                        Returned_DefectDescription = null;
                        Result_PassFailStatement = criteriaEntity.PassStatement;

                    }
                }
                else if (!negativeTolerance.HasValue)
                {
                    // Only an upper limit applies here; any value at or below it passes.
                    upperControlLimit = idealValue + positiveTolerance;
                    if (_entryValue > upperControlLimit)
                    {
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Returned_DefectID = defaultDefectID;
                        Returned_DefectCode=criteriaEntity.DerivedDefaultDefectCode;
                        Returned_DefectDescription=criteriaEntity.DerivedDefaultDefectDescription;
                        Result_PassFailStatement = criteriaEntity.FailStatement;
                    }
                    else
                    {
                        Passed = Enums_Listing.TestingStatus.Passed;
                        Returned_DefectID = null;
                        Returned_DefectCode = null;
                        Returned_DefectDescription = null;
                        Result_PassFailStatement = criteriaEntity.PassStatement;
                    }
                }

            }
        }

        /// <summary>
        /// For yes/no and system-code list criteria: with a reject list the entry fails only if it
        /// matches a listed code, otherwise it must equal the criteria value exactly.
        /// </summary>
        private void EvaluateBoolAndSystemCodeListsCriteria(HQMS_Criteria criteriaEntity, int? defaultDefectID, decimal? idealValue)
        {
            if (criteriaEntity.UseListDefects == true)
            {
                var passBoolAndList = true;
                // Reloaded so the rejects are read fresh from the session before the scan.
                criteriaEntity.HQMS_CriteriaSysCodeRejects.Reload();

                foreach (var item in criteriaEntity.HQMS_CriteriaSysCodeRejects)
                {
                    // Convert.ToInt64 rounds a decimal to the nearest whole number, with halves
                    // going to the even one, so 2.5 matches code 2 and 3.5 matches code 4.
                    if (item.SysCodeSID.SysCodesID == Convert.ToInt64(_entryValue))
                    {
                        passBoolAndList = false;
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Result_PassFailStatement = criteriaEntity.FailStatement;
                        // The defect comes from the matched reject row, not the criteria default;
                        // a row with no defect gives null ID, code and description.
                        var defect = item.DefectID;
                        Returned_DefectID = defect?.DefectID;
                        Returned_DefectCode = defect?.DefectCode;
                        Returned_DefectDescription = defect?.DefectDescription;
                        break;
                    }
                }
                // No reject row matched, so the entry passes; with a reject list the criteria
                // value is not compared at all.
                if (passBoolAndList == true)
                {
                    Passed = Enums_Listing.TestingStatus.Passed;
                    Returned_DefectID = null;
                    Returned_DefectCode = null;
                    Returned_DefectDescription = null;
                    Result_PassFailStatement = criteriaEntity.PassStatement;
                }
            }
            else if (!idealValue.HasValue)
            {
                // A criteria with no value passes any entry.
                Passed = Enums_Listing.TestingStatus.Passed;
                Returned_DefectID = null;
                Returned_DefectCode = null;
                Returned_DefectDescription = null;
                Result_PassFailStatement = criteriaEntity.PassStatement;
            }
            else if (_entryValue == idealValue)
            {
                Passed = Enums_Listing.TestingStatus.Passed;
                Returned_DefectID = null;
                Returned_DefectCode = null;
                Returned_DefectDescription = null;
                Result_PassFailStatement = criteriaEntity.PassStatement;
            }
            else
            {
                // Any entry other than the exact criteria value fails with the default defect; for
                // example, value 1 with entry 0 fails.
                Passed = Enums_Listing.TestingStatus.Failed;
                Returned_DefectID = defaultDefectID;
                Returned_DefectCode=criteriaEntity.DerivedDefaultDefectCode;
                Returned_DefectDescription=criteriaEntity.DerivedDefaultDefectDescription;
                Result_PassFailStatement = criteriaEntity.FailStatement;
            }
        }

        /// <summary>
        /// Runs every rule row of the criteria against the entry and rebuilds the message and the
        /// evaluations list from them.
        /// </summary>
        private void CheckValueAgainstEvaluations(int criteriaID, decimal entryValue)
        {
            // Reset once per run; each matching row appends to it.
            CriteriaEval_Message = "";
            var evalCollection = new XPCollection<HQMS_CriteriaEvaluation>(_session, new OperandProperty
                                                                                        (nameof(HQMS_CriteriaEvaluation.CriteriaID)) == criteriaID);
            // Cleared so the list holds only this run's rows.
            CriteriaEvaluationsDataSource.Clear();
            var evalCounter = 0;

            foreach (var item in evalCollection)
            {
                // Pre-increment numbers the first row 1.
                ProcessEvaluations(entryValue, ++evalCounter, item);
            }
        }

        /// <summary>
        /// Each row is checked with no early stop, so a later matching row overrides the defect ID
        /// and statement of an earlier one. Passed is only ever set to Failed here, so when no row
        /// matches it keeps its earlier value.
        /// </summary>
        private void ProcessEvaluations(decimal entryValue, int counter, HQMS_CriteriaEvaluation criteriaEvaluation)
        {

            // Add the CriteriaEval long description here....
            CriteriaEval_LongDescription = criteriaEvaluation.LongDescription;
            // Every row is listed whether or not it matches; the long description set above ends
            // up from the last row processed.
            CriteriaEvaluationsDataSource.Add(new CriteriaEvaluationItem(counter, criteriaEvaluation.Operator,
                criteriaEvaluation.Value, criteriaEvaluation.DefectCodeDerived));
            switch (criteriaEvaluation.Operator)
            {
                case ">":
                    // The comparison is strict, so an entry equal to the rule value does not match
                    // ">".
                    if (entryValue > criteriaEvaluation.Value)
                    {
                        SetCriteriaEvalInformation(entryValue, criteriaEvaluation);
                        // As in the "=" case, a matching rule with no defect reports a defect ID of 0.
                        Returned_DefectID = criteriaEvaluation.DefectID?.DefectID ?? 0;
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Result_PassFailStatement = criteriaEvaluation.CriteriaID.FailStatement;
                    }
                    break;

                case "<":
                    if (entryValue < criteriaEvaluation.Value)
                    {
                        SetCriteriaEvalInformation(entryValue, criteriaEvaluation);
                        Returned_DefectID = criteriaEvaluation.DefectID?.DefectID ?? 0;
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Result_PassFailStatement = criteriaEvaluation.CriteriaID.FailStatement;
                    }
                    break;

                case "=":
                    if (criteriaEvaluation.Value == entryValue)
                    {
                        SetCriteriaEvalInformation(entryValue, criteriaEvaluation);
                        Returned_DefectID = criteriaEvaluation.DefectID == null
                            ? 0
                            : criteriaEvaluation.DefectID.DefectID;
                        Passed = Enums_Listing.TestingStatus.Failed;
                        Result_PassFailStatement = criteriaEvaluation.CriteriaID.FailStatement;
                    }
                    break;

                default:
                    // An unrecognised operator resets the defect ID to null and sets the pass
                    // statement, but leaves Passed as it was.
                    Returned_DefectID = null;
                    Result_PassFailStatement = criteriaEvaluation.CriteriaID.PassStatement;
                    break;

            }

            // A non-matching ">", "<" or "=" row leaves Returned_DefectID unchanged, so the code and
            // description are read from the current row only when its defect is the returned one.
            if (Returned_DefectID == (criteriaEvaluation.DefectID?.DefectID ?? 0))
            {
                Returned_DefectCode = criteriaEvaluation.DefectCodeDerived;
                Returned_DefectDescription = criteriaEvaluation.DefectDescriptionDerived;
            }

        }

        /// <summary>
        /// Example: entry 6 matching "&gt; 5" appends "Entered Value: 6 &gt; CriteriaEval Value: 5;
        /// ".
        /// </summary>
        private void SetCriteriaEvalInformation(decimal entryValue, HQMS_CriteriaEvaluation criteriaEvaluation)
        {
            CriteriaEval_Message = CriteriaEval_Message +
                                "Entered Value: " + entryValue +
                                " " + criteriaEvaluation.Operator +
                                " CriteriaEval Value: " + criteriaEvaluation.Value +
                                "; ";
            // Operator and value end up from the last matching row.
            CriteriaEval_Operator = criteriaEvaluation.Operator;
            CriteriaEval_Value = criteriaEvaluation.Value;
        }

        /// <summary>
        /// Picks the criteria record: the item row only when exactly one exists, otherwise the
        /// first test row, otherwise null with neither flag set.
        /// </summary>
        private HQMS_Criteria FillCriteriaEntity(XPCollection<HQMS_CriteriaItems> criteriaItemCollection,
            XPCollection<HQMS_CriteriaTest> criteriaCollection, ref bool isCriteriaFound, ref bool isCriteriaItemFound)
        {
            // Two or more item rows are treated like none, and the test-level rows are used
            // instead.
            if (criteriaItemCollection.Count == 1)
            {
                isCriteriaItemFound = true;
                return criteriaItemCollection[0].CriteriaID;
            }

            // When several test rows exist, the first in collection order is used.
            if (criteriaCollection.Any())
            {
                isCriteriaFound = true;
                return criteriaCollection[0].CriteriaID;
            }

            isCriteriaFound = false;
            return null;
        }

    }

    /// <summary>
    /// Holds a defect ID and passed and failed quantities.
    /// </summary>
    public class ExecuteCriteriaTestingResult
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _defectID = null;
        public int? DefectID
        {
            get { return _defectID; }
            set
            {
                _defectID = value;
            }
        }

        public decimal? QtyPassed { get; set; }
        public decimal? QtyFailed { get; set; }

    }
}
