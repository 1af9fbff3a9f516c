/*
 * Checks HQMS_COAPrintHeader against the in-memory store that TestStore.Connect empties and
 * reseeds. Assigning a customer fills the name and ship-to fields. Detail rows are rebuilt from
 * results, then saved, read and deleted together with their child rows. The finalized flag, a
 * setup label and the lock records are read back. Each test builds every row it uses, and the
 * shared "store" collection keeps xUnit from running these classes in parallel on that one store.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.Locking;
using TordaVo.SELVOZODev;
using Xunit;

namespace TordaVo.Tests
{
    [Collection("store")]
    public class CoaPrintHeaderTests
    {
        [Fact]
        public void CustomerFillsNameAndDefaultShipToUnlessSalesOrdersAreMapped()
        {
            var uow = TestStore.Connect();
            var acme = new HQMS_Customer_1(uow) { CustomerID = "C1", CustomerCode = "ACME", Name = "Acme Ltd" };
            // Main has the lowest SortOrder but Dock is flagged IsDefault, so the expected ship-to
            // of Dock and Graz shows that the default flag wins over sort order.
            new HQMS_CustomerAddress(uow) { CustomerID1 = acme, Description = "Main", City = "Brno", SortOrder = 1 };
            new HQMS_CustomerAddress(uow) { CustomerID1 = acme, Description = "Dock", City = "Graz", SortOrder = 2, IsDefault = true };
            new HQMS_CustomerAddress(uow) { CustomerID1 = acme, Description = "Annex", City = "Linz", SortOrder = 3 };
            // Beta has no addresses, so reassigning the header to it is expected to clear
            // ShipToCity to null rather than keep Graz.
            var beta = new HQMS_Customer_1(uow) { CustomerID = "C2", Name = "Beta" };
            uow.CommitChanges();

            var header = new HQMS_COAPrintHeader(uow) { CustomerID1 = acme };
            Assert.Equal(("Acme Ltd", "C1", "Dock", "Graz"), (header.CustomerName, header.CustomerID, header.ShipToName, header.ShipToCity));
            header.CustomerID1 = beta;
            Assert.Equal(("Beta", null), (header.CustomerName, header.ShipToCity));

            // Once a SalesOrders table map is committed, assigning the customer still fills the
            // name but is expected to leave the ship-to empty.
            new HQMS_ControlDocumentTableMap(uow) { MappingType = "SalesOrders" };
            uow.CommitChanges();
            header.CustomerID1 = acme;
            Assert.Equal(("Acme Ltd", null), (header.CustomerName, header.ShipToCity));
        }

        [Fact]
        public void RecreatedDetailsAreSavedReadAndDeletedWithTheirChildren()
        {
            var uow = TestStore.Connect();
            var test = new HQMS_Test(uow) { TestCode = "LEN", Description = "Length" };
            var item = new HQMS_Items_1(uow) { ItemID = "ITEM1", ItemNumber = "ITEM1" };
            var part = new HQMS_Items_1(uow) { ItemID = "ITEM2", ItemNumber = "PART-2" };
            // These values become the expected specification text "10 +0.5/-0.3" on every detail.
            var criteria = new HQMS_Criteria(uow) { CriteriaCode = "LEN10", Value = 10, PositiveTolerance = 0.5m, NegativeTolerance = 0.3m };
            new HQMS_CriteriaTest(uow) { CriteriaID = criteria, TestID = test };
            // ITEM1 gets lots L1 and L7 and the secondary item gets P1, all with results for the
            // one test that the criteria is linked to.
            foreach (var (lotItem, lot, value) in new[] { (item, "L1", 10.2m), (item, "L7", 9m), (part, "P1", 9.9m) })
                new HQMS_Results(uow) { ResultsHeaderID = new HQMS_ResultsHeader(uow) { ItemID = lotItem, LotNumber = lot }, TestID = test, ResultValue = value };
            var header = new HQMS_COAPrintHeader(uow) { InternalTestItem_ = item };
            new HQMS_COAPrintSecondaryItem(uow) { COAPrintHeaderID = header, ItemID = part };
            new HQMS_COAPrintSecondaryProcessSL(uow) { COAPrintHeaderID = header, ItemID = part, SerialLotNumber = "P1" };
            uow.CommitChanges();

            // Only L1 is requested, so L7 is left out; P1 still appears, flagged SecondaryItem,
            // because it is the selected serial lot of the secondary item.
            var details = header.RecreateCOADetails(uow, new[] { "L1" }).ToList();
            Assert.Equal(new[] { ("L1", 10.2m, "10 +0.5/-0.3", false), ("P1", 9.9m, "10 +0.5/-0.3", true) },
                details.Select(d => (d.SerialLotNumber, d.ResultValue.Value, d.Specification, d.SecondaryItem)));
            header.SaveDetails(details);
            uow.CommitChanges();
            // Saving a shorter list after the first commit is expected to replace the stored
            // details, which leaves only L1.
            header.SaveDetails(details.Take(1).ToList());
            uow.CommitChanges();
            Assert.Equal("L1", Assert.Single(header.GetDetails()).SerialLotNumber);

            header.SaveSerialLots<HQMS_COAPrintSelectedSL>(new[] { "L1", "L2" });
            // The second call replaces L1 instead of adding to it, and the repeated L3 is stored
            // once; lists of the other selection type stay separate.
            header.SaveSerialLots<HQMS_COAPrintSelectedSL>(new[] { "L2", "L3", "L3" });
            Assert.Equal(new[] { "L2", "L3" }, header.LoadSerialLots<HQMS_COAPrintSelectedSL>().OrderBy(s => s));
            Assert.Empty(header.LoadSerialLots<HQMS_COAProcessSelectedSL>());

            var id = header.COAPrintHeaderID;
            // No commit follows, so the fresh Session shows that the delete of the header and its
            // child rows reaches the store on its own.
            header.DeleteWithChilds();
            var other = new Session();
            Assert.Null(other.GetObjectByKey<HQMS_COAPrintHeader>(id));
            Assert.Empty(new XPCollection<HQMS_COAPrintDetail>(other));
            Assert.Empty(new XPCollection<HQMS_COAPrintSelectedSL>(other));
            Assert.Empty(new XPCollection<HQMS_COAPrintSecondaryItem>(other));
        }

        [Fact]
        public void FinalizedLabelsAndLockOfAnotherUser()
        {
            var uow = TestStore.Connect();
            uow.GetObjectByKey<HQMS_Setup>(1).COA_UserDef1Label = "Heat";
            // A CRT number made only of white space does not count as finalized.
            var header = new HQMS_COAPrintHeader(uow) { CRTNumber = " " };
            Assert.False(header.IsFinalized);
            header.CRTNumber = "CRT-1";
            Assert.True(header.IsFinalized);
            Assert.Equal("Heat", header.UserDefined_1_Label);

            Assert.Empty(header.GetLocks());
            // Marks the header as locked by another user, after which GetLocks returns that single
            // holder.
            LockingHelpers.SetLockingFields(header, true, "other", new DateTime(2026, 1, 2), "COA Print");
            var held = Assert.Single(header.GetLocks());
            Assert.Equal(("other", "COA Print", new DateTime(2026, 1, 2)), (held.LockedBy, held.LockedOnForm, held.LockedDate));
            Assert.True(header.IsLocked);
        }
    }
}
