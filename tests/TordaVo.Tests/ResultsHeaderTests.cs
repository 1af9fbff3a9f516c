/*
 * Creates, numbers, fills, locks and archives HQMS_ResultsHeader rows, then reads them back
 * through fresh Sessions and the raw in-memory table on the same store.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TordaVo.SELVOZODev;
using Xunit;

namespace TordaVo.Tests
{
    [Collection("store")]
    public class ResultsHeaderTests
    {
        [Fact]
        public void CreatedHeaderWithRecreatedDetailsReadsBackThroughAnotherSession()
        {
            var uow = TestStore.Connect();
            var test = new HQMS_Test(uow) { TestCode = "LEN", Description = "Length" };
            var inspection = new HQMS_Inspection(uow) { InspectionCode = "IN1", Description = "Incoming" };
            new HQMS_InspectionTest(uow) { InspectionID = inspection, TestID = test, IsActive = true, SortOrder = 1 };
            new HQMS_Items_1(uow) { ItemID = "ITEM1", ItemNumber = "ITEM1" };
            uow.CommitChanges();

            var header = HQMS_ResultsHeader.Create(uow, "tester");
            // With the seeded prefix QA and LastDocumentNumber 42, the expected number is
            // QA0000042 and the stored counter becomes 43. The current value is issued padded to
            // seven digits and the counter is then advanced.
            header.DocumentNumber = HQMS_ResultsHeader.GetNextDocumentNumber();
            header.InspectionID = inspection;
            header.ItemID = uow.GetObjectByKey<HQMS_Items_1>("ITEM1");
            header.BatchQty = 5;
            // The single active inspection test yields one line, whose QtyTested takes BatchQty 5.
            var details = header.RecreateDetails().ToList();
            uow.CommitChanges();

            var other = new Session();
            var read = other.GetObjectByKey<HQMS_ResultsHeader>(header.ResultsHeaderID);
            Assert.Equal("QA0000042", read.DocumentNumber);
            Assert.Equal(5003, read.DocumentStatusSID.SysCodesID);
            var line = Assert.Single(read.HQMS_Resultss);
            Assert.Equal("LEN", line.TestID.TestCode);
            Assert.Equal(5m, line.QtyTested);
            Assert.Equal(1, read.TestsRemaining);
            // Changing QtyPassed in memory leaves TestsRemaining at 1. Only after Save is the
            // original header, in its own session, expected to see 0.
            line.QtyPassed = 5;
            Assert.Equal(1, read.TestsRemaining);
            line.Save();
            Assert.Equal(0, header.TestsRemaining);
            Assert.Equal(43, other.GetObjectByKey<HQMS_Setup>(1).LastDocumentNumber);
        }

        [Fact]
        public void MovedToHistoryHeaderReportsItsLockAndStoresNoneAndZeroAsNull()
        {
            var uow = TestStore.Connect();
            var header = HQMS_ResultsHeader.Create(uow, "tester");
            header.DocumentNumber = "QA0000042";
            Assert.Empty(header.GetLocks());
            header.Locked = true;
            header.LockedBy = "other";
            var held = Assert.Single(header.GetLocks());
            Assert.Equal(("QA0000042", "other"), (held.DocumentNumber, held.LockedBy));
            // "<None>" and 0 are expected to be stored as null while 7 is kept. Reading back gives
            // 0 again for UserDefined2SID and the History status 5001.
            header.WorkOrderNumber = "<None>";
            header.UserDefined2SID = 0;
            header.UserDefined3SID = 7;
            header.MoveToHistory();
            uow.CommitChanges();

            // Reads the raw row from the in-memory table to see the stored values rather than what
            // the object shows.
            var row = ((InMemoryDataStore)XpoDefault.DataLayer.ConnectionProvider).Table("HQMS_ResultsHeader").Rows[header.ResultsHeaderID];
            Assert.Equal((null, null, 7), (row["WorkOrderNumber"], row["UserDefined2SID"], row["UserDefined3SID"]));
            var read = new Session().GetObjectByKey<HQMS_ResultsHeader>(header.ResultsHeaderID);
            Assert.Equal((5001, null, 0), (read.DocumentStatusSID.SysCodesID, read.WorkOrderNumber, read.UserDefined2SID));
        }
    }
}
