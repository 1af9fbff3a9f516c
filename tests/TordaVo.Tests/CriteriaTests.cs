/*
 * Drives Criteria_Logic over criteria rows built in the in-memory store and checks the status,
 * defect and statement it reports. Seed builds one test linked to one criteria, plus item ITEM1.
 * Evaluate runs the logic for that test, ITEM1 and an entered value. Each test changes the
 * criteria or its linked rows and commits before evaluating.
 */
using System.Linq;
using DevExpress.Xpo;
using TordaVo.CriteriaProcessing;
using TordaVo.SELVOZODev;
using Xunit;
using Status = TordaVo.Enums_Listing.TestingStatus;

namespace TordaVo.Tests
{
    [Collection("store")]
    public class CriteriaTests
    {
        /// <summary>
        /// Builds criteria C1 with Value 10, the given data type, pass and fail statements and
        /// default defect D1. The dataType default is the seeded Number code; 2002 is Boolean and
        /// 2004 is System Code List.
        /// </summary>
        private static (UnitOfWork uow, HQMS_Test test, HQMS_Criteria criteria) Seed(int dataType = 2001)
        {
            var uow = TestStore.Connect();
            var test = new HQMS_Test(uow) { TestCode = "LEN" };
            var criteria = new HQMS_Criteria(uow)
            {
                CriteriaCode = "C1", DataTypeSID = uow.GetObjectByKey<HQMS_SysCodes>(dataType), Value = 10,
                PassStatement = "pass", FailStatement = "fail",
                DefaultDefectID = new HQMS_Defect(uow) { DefectCode = "D1", DefectDescription = "Too long" }
            };
            new HQMS_CriteriaTest(uow) { CriteriaID = criteria, TestID = test };
            new HQMS_Items_1(uow) { ItemID = "ITEM1", ItemNumber = "ITEM1" };
            uow.CommitChanges();
            return (uow, test, criteria);
        }

        private static Criteria_Logic Evaluate(Session session, HQMS_Test test, decimal entry, bool displayOnly = false)
        {
            // Builds the logic for the test, ITEM1 and the entry, then runs CalculateCriteriaInfo
            // before the caller reads any result.
            var logic = new Criteria_Logic(session, test.TestID, "ITEM1", entry);
            logic.CalculateCriteriaInfo(displayOnly);
            return logic;
        }

        [Fact]
        public void ReadingIsCheckedAgainstInclusiveToleranceLimits()
        {
            var (uow, test, criteria) = Seed();
            criteria.PositiveTolerance = 0.5m;
            criteria.NegativeTolerance = -0.3m;
            uow.CommitChanges();

            // The limits are Value 10 plus 0.5 and minus 0.3. So 10.5 and 9.7 sit exactly on the
            // limits and pass, while 10.6 and 9.6 fall just outside and fail with defect D1 and
            // the fail statement.
            Assert.Equal(Status.Passed, Evaluate(uow, test, 10.5m).Passed);
            Assert.Equal(Status.Passed, Evaluate(uow, test, 9.7m).Passed);
            var failed = Evaluate(uow, test, 10.6m);
            Assert.Equal(Status.Failed, failed.Passed);
            Assert.Equal("D1", failed.Returned_DefectCode);
            Assert.Equal("fail", failed.Result_PassFailStatement);
            Assert.Equal(Status.Failed, Evaluate(uow, test, 9.6m).Passed);
        }

        [Fact]
        public void ItemCriteriaTakePrecedenceOverTestCriteria()
        {
            var (uow, test, _) = Seed();
            // A Boolean criteria linked to the test and ITEM1. Entry 1 would fail against C1's
            // value of 10 yet passes here, which shows the item criteria is the one applied.
            var itemCriteria = new HQMS_Criteria(uow) { CriteriaCode = "C2", DataTypeSID = uow.GetObjectByKey<HQMS_SysCodes>(2002), Value = 1 };
            new HQMS_CriteriaItems(uow) { CriteriaID = itemCriteria, TestID = test, ItemID = uow.GetObjectByKey<HQMS_Items_1>("ITEM1") };
            uow.CommitChanges();

            var logic = Evaluate(uow, test, 0);
            Assert.Equal("C2", logic.Criteria_Entity.CriteriaCode);
            Assert.Equal(Status.Failed, logic.Passed);
            Assert.Equal(Status.Passed, Evaluate(uow, test, 1).Passed);
        }

        [Fact]
        public void MissingCriteriaAndDisplayOnlyGiveTheirOwnStatus()
        {
            var (uow, test, criteria) = Seed();
            // Entry 99 would fail against 10, but display-only evaluation reports ReferenceOnly
            // instead.
            Assert.Equal(Status.ReferenceOnly, Evaluate(uow, test, 99, displayOnly: true).Passed);
            // Removing the only test link leaves no criteria to apply.
            uow.Delete(new XPCollection<HQMS_CriteriaTest>(uow).Single());
            uow.CommitChanges();
            Assert.Equal(Status.CriteriaNotSet, Evaluate(uow, test, 99).Passed);
        }

        [Fact]
        public void ListCriteriaFailOnARejectedCodeWithItsDefect()
        {
            var (uow, test, criteria) = Seed(2004);
            criteria.UseListDefects = true;
            // Entry 1001 is the seeded Receiving code id, which this reject row fails with defect
            // RJ; 2001 has no reject row and passes.
            new HQMS_CriteriaSysCodeReject(uow)
            {
                CriteriaID = criteria, SysCodeSID = uow.GetObjectByKey<HQMS_SysCodes>(1001),
                DefectID = new HQMS_Defect(uow) { DefectCode = "RJ" }
            };
            uow.CommitChanges();

            var rejected = Evaluate(uow, test, 1001);
            Assert.Equal(Status.Failed, rejected.Passed);
            Assert.Equal("RJ", rejected.Returned_DefectCode);
            Assert.Equal(Status.Passed, Evaluate(uow, test, 2001).Passed);

            // With list defects off and no Value, the same rejected code is expected to pass.
            criteria.UseListDefects = false;
            criteria.Value = null;
            uow.CommitChanges();
            Assert.Equal(Status.Passed, Evaluate(uow, test, 1001).Passed);
        }

        [Fact]
        public void EvaluationRulesReportEveryMatchingRule()
        {
            var (uow, test, criteria) = Seed();
            // Entry 5 matches only the > 3 rule, so it fails with HI and a single message segment.
            // Entry 2 matches neither rule and passes even though it differs from Value 10, so
            // once UseEval is set the rules decide the result. The data source still lists both
            // rules.
            criteria.UseEval = true;
            var defect = new HQMS_Defect(uow) { DefectCode = "HI" };
            new HQMS_CriteriaEvaluation(uow) { CriteriaID = criteria, Operator = ">", Value = 3, DefectID = defect };
            new HQMS_CriteriaEvaluation(uow) { CriteriaID = criteria, Operator = "<", Value = 1, DefectID = new HQMS_Defect(uow) { DefectCode = "LO" } };
            uow.CommitChanges();

            var logic = Evaluate(uow, test, 5);
            Assert.Equal(Status.Failed, logic.Passed);
            Assert.Equal("HI", logic.Returned_DefectCode);
            Assert.Equal("Entered Value: 5 > CriteriaEval Value: 3; ", logic.CriteriaEval_Message);
            Assert.Equal(2, logic.CriteriaEvaluationsDataSource.Count);
            Assert.Equal(Status.Passed, Evaluate(uow, test, 2).Passed);

            // Entry 11 now matches this defectless rule as well as HI. The expected DefectID 0 and
            // null code show that the HI match does not decide the returned defect.
            new HQMS_CriteriaEvaluation(uow) { CriteriaID = criteria, Operator = ">", Value = 10 };
            uow.CommitChanges();
            var noDefect = Evaluate(uow, test, 11);
            Assert.Equal((Status.Failed, (int?)0, (string)null), (noDefect.Passed, noDefect.Returned_DefectID, noDefect.Returned_DefectCode));
        }
    }
}
