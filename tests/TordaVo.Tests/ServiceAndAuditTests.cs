/*
 * Checks the day figures a service request derives from its dates, and its deletion together with
 * its child rows. Also checks the audit fields that saves stamp from QESXPO_Globals.UserName, and
 * the defaults and lookup-filled fields on service provider records. Finally checks that a
 * FastSession tracking property changes writes back only the members it changed.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.Security;
using TordaVo.SELVOZODev;
using TordaVo.UpdateOnlyModFields;
using Xunit;

namespace TordaVo.Tests
{
    [Collection("store")]
    public class ServiceAndAuditTests
    {
        [Fact]
        public void ServiceRequestCountsDaysAndTestsAndDeletesWithChildren()
        {
            var uow = TestStore.Connect();
            var length = new HQMS_Test(uow) { TestCode = "LEN" };
            // Due three and a half days ago with no completion. The expected strings drop the half
            // day, giving -3 remaining and 3 overdue, and no completion date reads Still Active.
            var request = new HQMS_ServiceRequest(uow) { Code = "SR1", DueDate = DateTime.Now.AddDays(-3.5) };
            Assert.Equal(("-3", "3", "Still Active"), (request.DaysRemaining, request.DaysOverdue, request.DaysToComplete));
            request.DueDate = DateTime.Now.AddDays(2.5);
            Assert.Equal("Not Due", request.DaysOverdue);
            // Completed two and a half days after issue and one and a half days before the due
            // date. DaysRemaining reads Complete, DaysOverdue -1 and DaysToComplete 2, again
            // dropping the fractions.
            request.IssueDate = new DateTime(2026, 1, 1);
            request.DueDate = new DateTime(2026, 1, 5);
            request.CompletedDate = new DateTime(2026, 1, 3, 12, 0, 0);
            Assert.Equal(("Complete", "-1", "2"), (request.DaysRemaining, request.DaysOverdue, request.DaysToComplete));

            // Four details: two for LEN, one for WID and one without a test. The expected count of
            // 3 matches the details that carry a test, with the repeated LEN included.
            var detail = new HQMS_ServiceRequestDetail(uow) { ServiceRequestID = request, TestID = length };
            new HQMS_ServiceRequestDetail(uow) { ServiceRequestID = request, TestID = length };
            new HQMS_ServiceRequestDetail(uow) { ServiceRequestID = request, TestID = new HQMS_Test(uow) { TestCode = "WID" } };
            new HQMS_ServiceRequestDetail(uow) { ServiceRequestID = request };
            // The files, one of them tied to a detail, and the comment are children that are
            // expected to be removed with the request.
            new HQMS_ServiceRequestFile(uow) { ServiceRequestID = request, ServiceRequestDetailID = detail, FileName = "a.pdf" };
            new HQMS_ServiceRequestFile(uow) { ServiceRequestID = request, FileName = "b.pdf" };
            new HQMS_ServiceRequestComment(uow) { ServiceRequestID = request };
            uow.CommitChanges();
            Assert.Equal(3, request.NumberOfAttachedTests);

            request.DeleteWithChilds();
            uow.CommitChanges();
            var other = new Session();
            Assert.Empty(new XPCollection<HQMS_ServiceRequest>(other));
            Assert.Empty(new XPCollection<HQMS_ServiceRequestDetail>(other));
            Assert.Empty(new XPCollection<HQMS_ServiceRequestFile>(other));
            Assert.Empty(new XPCollection<HQMS_ServiceRequestComment>(other));
        }

        [Fact]
        public void SavesStampCreatorFirstAndModifierAfter()
        {
            var uow = TestStore.Connect();
            // The user name is picked up when objects are created, so coa.CreatedBy already reads
            // creator before any commit.
            QESXPO_Globals.UserName = "creator";
            var provider = new HQMS_ServiceProvider(uow) { Code = "LAB" };
            var excluded = new HQMS_ServiceProviderExcludedTest_Cust(uow) { ServiceProviderID = provider };
            var offered = new HQMS_ServiceProviderTest(uow) { ServiceProviderID = provider };
            var request = new HQMS_ServiceRequest(uow) { Code = "SR1" };
            var coa = new HQMS_COAPrintHeader(uow);
            // Expected defaults for a new provider. The lookup fields read as empty strings until
            // their reference is set, then follow the assigned customer and test.
            Assert.Equal((true, 1, 1, "creator"), (provider.IsActive, provider.RowVersion, provider.SortOrder, coa.CreatedBy));
            Assert.Equal(("", "", ""), (excluded.CustomerName, excluded.CustomerCode, offered.TestCode));
            excluded.CustomerID = new HQMS_Customer_1(uow) { CustomerID = "C1", CustomerCode = "ACME", Name = "Acme Ltd" };
            offered.TestID = new HQMS_Test(uow) { TestCode = "LEN", Description = "Length" };
            Assert.Equal(("Acme Ltd", "ACME", "LEN", "Length"), (excluded.CustomerName, excluded.CustomerCode, offered.TestCode, offered.TestDescription));
            uow.CommitChanges();
            // The first save fills CreatedBy but leaves LastModifiedBy null on every new object.
            Assert.Equal(("creator", null, null, null), (provider.CreatedBy, provider.LastModifiedBy, request.LastModifiedBy, coa.LastModifiedBy));

            // After switching user, one changed member per object is enough for the next save to
            // stamp editor, while CreatedBy stays creator.
            QESXPO_Globals.UserName = "editor";
            provider.Description = excluded.Comment = offered.Comment = request.Description = coa.Comment = "changed";
            uow.CommitChanges();
            var other = new Session();
            var stored = other.GetObjectByKey<HQMS_ServiceProvider>(provider.ServiceProviderID);
            Assert.Equal(("creator", "editor"), (stored.CreatedBy, stored.LastModifiedBy));
            Assert.Equal(new[] { "editor", "editor", "editor", "editor" }, new[] {
                other.GetObjectByKey<HQMS_ServiceProviderExcludedTest_Cust>(excluded.ServiceProviderExcludedTest_CustID).LastModifiedBy,
                other.GetObjectByKey<HQMS_ServiceProviderTest>(offered.ServiceProviderTestID).LastModifiedBy,
                other.GetObjectByKey<HQMS_ServiceRequest>(request.ServiceRequestID).LastModifiedBy,
                other.GetObjectByKey<HQMS_COAPrintHeader>(coa.COAPrintHeaderID).LastModifiedBy });
        }

        [Fact]
        public void FastSessionWritesOnlyTheMembersItChanged()
        {
            var uow = TestStore.Connect();
            var test = new HQMS_Test(uow) { TestCode = "LEN", Description = "Length" };
            uow.CommitChanges();
            // Another session saves a new TestCode first, while mine changes only Description. The
            // stored LEN2 shows that mine's save did not write back its stale TestCode.
            var fast = new FastSession(XpoDefault.DataLayer) { TrackPropertiesModifications = true };
            var mine = fast.GetObjectByKey<HQMS_Test>(test.TestID);
            var theirs = new Session().GetObjectByKey<HQMS_Test>(test.TestID);
            theirs.TestCode = "LEN2";
            theirs.Save();

            mine.Description = "Length in mm";
            mine.Save();
            var read = new Session().GetObjectByKey<HQMS_Test>(test.TestID);
            Assert.Equal(("LEN2", "Length in mm"), (read.TestCode, read.Description));
        }
    }
}
