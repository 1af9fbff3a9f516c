// Persistent classes that ConnectionHelper maps but no code of this library reads: each is the
// plainest class the data layer can map, a table with an auto-numbered key.
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev
{
    /// <summary>
    /// [NonPersistent] means HQMS_KeyedEntity gets no table of its own; instead, XPO stores its ID
    /// property in the table of each derived class. Being abstract, the class is never created
    /// directly.
    /// </summary>
    [NonPersistent]
    public abstract class HQMS_KeyedEntity : XPLiteObject
    {
        /// <summary>
        /// XPO needs a constructor that takes a Session on every persistent class to create and
        /// load objects, so each derived class forwards its session here.
        /// </summary>
        protected HQMS_KeyedEntity(Session session) : base(session) { }

        /// <summary>
        /// Backing field for the key, inherited by every derived class.
        /// </summary>
        int fID;
        [Key(true)]
        public int ID
        {
            get { return fID; }
            set { SetPropertyValue<int>(nameof(ID), ref fID, value); }
        }
    }

    /// <summary>
    /// Each class below maps to a table named after the class, because none sets a table name, and
    /// maps only the ID column. No other column of that table is visible through these classes, and
    /// renaming a class points it at a different table.
    /// </summary>
    public class HQMS_Action : HQMS_KeyedEntity { public HQMS_Action(Session session) : base(session) { } }
    public class HQMS_ActionCosts : HQMS_KeyedEntity { public HQMS_ActionCosts(Session session) : base(session) { } }
    public class HQMS_Appointments : HQMS_KeyedEntity { public HQMS_Appointments(Session session) : base(session) { } }
    public class HQMS_ApptResources : HQMS_KeyedEntity { public HQMS_ApptResources(Session session) : base(session) { } }
    public class HQMS_ApptTaskDependencies : HQMS_KeyedEntity { public HQMS_ApptTaskDependencies(Session session) : base(session) { } }
    public class HQMS_AttribDefDetail : HQMS_KeyedEntity { public HQMS_AttribDefDetail(Session session) : base(session) { } }
    public class HQMS_AttribDefHeader : HQMS_KeyedEntity { public HQMS_AttribDefHeader(Session session) : base(session) { } }
    /// <summary>
    /// HQMS_Audit and HQMS_Audit_Data are independent tables here; no reference or association
    /// joins them.
    /// </summary>
    public class HQMS_Audit : HQMS_KeyedEntity { public HQMS_Audit(Session session) : base(session) { } }
    public class HQMS_Audit_Data : HQMS_KeyedEntity { public HQMS_Audit_Data(Session session) : base(session) { } }
    /// <summary>
    /// This is a separate table from HQMS_COAPrintHeader, and it carries none of that class's links
    /// to customers or items.
    /// </summary>
    public class HQMS_COAPrintHeaderSignature : HQMS_KeyedEntity { public HQMS_COAPrintHeaderSignature(Session session) : base(session) { } }
    public class HQMS_COAPrintReferenceList : HQMS_KeyedEntity { public HQMS_COAPrintReferenceList(Session session) : base(session) { } }
    public class HQMS_COATemplateCustomer : HQMS_KeyedEntity { public HQMS_COATemplateCustomer(Session session) : base(session) { } }
    public class HQMS_COATemplateDetail : HQMS_KeyedEntity { public HQMS_COATemplateDetail(Session session) : base(session) { } }
    public class HQMS_CostCodes : HQMS_KeyedEntity { public HQMS_CostCodes(Session session) : base(session) { } }
    /// <summary>
    /// Only its key is mapped, so it holds no reference to HQMS_Customer_1 or HQMS_Items_1 and does
    /// not appear in their collections.
    /// </summary>
    public class HQMS_Customer_Item : HQMS_KeyedEntity { public HQMS_Customer_Item(Session session) : base(session) { } }
    public class HQMS_Department : HQMS_KeyedEntity { public HQMS_Department(Session session) : base(session) { } }
    public class HQMS_DepartmentUser : HQMS_KeyedEntity { public HQMS_DepartmentUser(Session session) : base(session) { } }
    public class HQMS_DispositionStatus : HQMS_KeyedEntity { public HQMS_DispositionStatus(Session session) : base(session) { } }
    public class HQMS_Failures : HQMS_KeyedEntity { public HQMS_Failures(Session session) : base(session) { } }
    public class HQMS_File : HQMS_KeyedEntity { public HQMS_File(Session session) : base(session) { } }
    /// <summary>
    /// The history classes map tables distinct from their non-history counterparts:
    /// HQMS_History_Items_1 maps only ID, while HQMS_Items_1 maps the full item row.
    /// </summary>
    public class HQMS_History_Customer_1 : HQMS_KeyedEntity { public HQMS_History_Customer_1(Session session) : base(session) { } }
    public class HQMS_History_ItemReceipts_1 : HQMS_KeyedEntity { public HQMS_History_ItemReceipts_1(Session session) : base(session) { } }
    public class HQMS_History_ItemReceipts_ItemSerials_1 : HQMS_KeyedEntity { public HQMS_History_ItemReceipts_ItemSerials_1(Session session) : base(session) { } }
    public class HQMS_History_ItemReceipts_Items_1 : HQMS_KeyedEntity { public HQMS_History_ItemReceipts_Items_1(Session session) : base(session) { } }
    public class HQMS_History_Items_1 : HQMS_KeyedEntity { public HQMS_History_Items_1(Session session) : base(session) { } }
    public class HQMS_History_Lots_1 : HQMS_KeyedEntity { public HQMS_History_Lots_1(Session session) : base(session) { } }
    public class HQMS_History_Operations_1 : HQMS_KeyedEntity { public HQMS_History_Operations_1(Session session) : base(session) { } }
    public class HQMS_History_SalesOrderHeader_1 : HQMS_KeyedEntity { public HQMS_History_SalesOrderHeader_1(Session session) : base(session) { } }
    public class HQMS_History_Serials_1 : HQMS_KeyedEntity { public HQMS_History_Serials_1(Session session) : base(session) { } }
    public class HQMS_History_Vendor_1 : HQMS_KeyedEntity { public HQMS_History_Vendor_1(Session session) : base(session) { } }
    public class HQMS_History_WorkOrder_1 : HQMS_KeyedEntity { public HQMS_History_WorkOrder_1(Session session) : base(session) { } }
    public class HQMS_InspectionOperations : HQMS_KeyedEntity { public HQMS_InspectionOperations(Session session) : base(session) { } }
    public class HQMS_InventoryHold : HQMS_KeyedEntity { public HQMS_InventoryHold(Session session) : base(session) { } }
    public class HQMS_InventoryHoldHistory : HQMS_KeyedEntity { public HQMS_InventoryHoldHistory(Session session) : base(session) { } }
    public class HQMS_InventoryHoldItem : HQMS_KeyedEntity { public HQMS_InventoryHoldItem(Session session) : base(session) { } }
    /// <summary>
    /// Saving a new instance of any class in this file writes no column besides what XPO needs for
    /// the key, so every other column gets whatever the database supplies.
    /// </summary>
    public class HQMS_ItemReceipts_1 : HQMS_KeyedEntity { public HQMS_ItemReceipts_1(Session session) : base(session) { } }
    public class HQMS_ItemReceipts_ItemSerials_1 : HQMS_KeyedEntity { public HQMS_ItemReceipts_ItemSerials_1(Session session) : base(session) { } }
    public class HQMS_ItemReceipts_Items_1 : HQMS_KeyedEntity { public HQMS_ItemReceipts_Items_1(Session session) : base(session) { } }
    public class HQMS_Items_Spec_Tests : HQMS_KeyedEntity { public HQMS_Items_Spec_Tests(Session session) : base(session) { } }
    public class HQMS_Items_Specification_Approval : HQMS_KeyedEntity { public HQMS_Items_Specification_Approval(Session session) : base(session) { } }
    public class HQMS_Items_Specification_Detail : HQMS_KeyedEntity { public HQMS_Items_Specification_Detail(Session session) : base(session) { } }
    public class HQMS_Items_Specification_SalesOrder : HQMS_KeyedEntity { public HQMS_Items_Specification_SalesOrder(Session session) : base(session) { } }
    public class HQMS_Location : HQMS_KeyedEntity { public HQMS_Location(Session session) : base(session) { } }
    /// <summary>
    /// HQMS_Lots_1, like HQMS_Serials_1 further down, is a plain keyed table here; nothing in this
    /// file connects lots, serials and items.
    /// </summary>
    public class HQMS_Lots_1 : HQMS_KeyedEntity { public HQMS_Lots_1(Session session) : base(session) { } }
    /// <summary>
    /// The three MapSet classes have no declared link to one another, so no relation between their
    /// rows is visible through this mapping.
    /// </summary>
    public class HQMS_MapSet : HQMS_KeyedEntity { public HQMS_MapSet(Session session) : base(session) { } }
    public class HQMS_MapSetHeaderField : HQMS_KeyedEntity { public HQMS_MapSetHeaderField(Session session) : base(session) { } }
    public class HQMS_MapSetSourceDestination : HQMS_KeyedEntity { public HQMS_MapSetSourceDestination(Session session) : base(session) { } }
    public class HQMS_Operations_1 : HQMS_KeyedEntity { public HQMS_Operations_1(Session session) : base(session) { } }
    public class HQMS_PurchaseOrder : HQMS_KeyedEntity { public HQMS_PurchaseOrder(Session session) : base(session) { } }
    public class HQMS_Queries : HQMS_KeyedEntity { public HQMS_Queries(Session session) : base(session) { } }
    public class HQMS_RecordLocks : HQMS_KeyedEntity { public HQMS_RecordLocks(Session session) : base(session) { } }
    public class HQMS_ResultsImage : HQMS_KeyedEntity { public HQMS_ResultsImage(Session session) : base(session) { } }
    public class HQMS_ResultsRelatedDocs : HQMS_KeyedEntity { public HQMS_ResultsRelatedDocs(Session session) : base(session) { } }
    public class HQMS_ResultsStoredCriteria : HQMS_KeyedEntity { public HQMS_ResultsStoredCriteria(Session session) : base(session) { } }
    public class HQMS_SalesOrderHeader_1 : HQMS_KeyedEntity { public HQMS_SalesOrderHeader_1(Session session) : base(session) { } }
    public class HQMS_SerialLotAttrib : HQMS_KeyedEntity { public HQMS_SerialLotAttrib(Session session) : base(session) { } }
    public class HQMS_SerialLotHolds : HQMS_KeyedEntity { public HQMS_SerialLotHolds(Session session) : base(session) { } }
    public class HQMS_Serials_1 : HQMS_KeyedEntity { public HQMS_Serials_1(Session session) : base(session) { } }
    public class HQMS_SpecChangeOrder : HQMS_KeyedEntity { public HQMS_SpecChangeOrder(Session session) : base(session) { } }
    public class HQMS_SpecChangeOrderError : HQMS_KeyedEntity { public HQMS_SpecChangeOrderError(Session session) : base(session) { } }
    public class HQMS_TestImage : HQMS_KeyedEntity { public HQMS_TestImage(Session session) : base(session) { } }
    /// <summary>
    /// HQMS_TestRange has no reference to HQMS_InspectionTest or to any test class through a
    /// property in this file.
    /// </summary>
    public class HQMS_TestRange : HQMS_KeyedEntity { public HQMS_TestRange(Session session) : base(session) { } }
    public class HQMS_TestSpreadsheet : HQMS_KeyedEntity { public HQMS_TestSpreadsheet(Session session) : base(session) { } }
    public class HQMS_Tracking : HQMS_KeyedEntity { public HQMS_Tracking(Session session) : base(session) { } }
    public class HQMS_UpgradeLog : HQMS_KeyedEntity { public HQMS_UpgradeLog(Session session) : base(session) { } }
    public class HQMS_UserDashboard : HQMS_KeyedEntity { public HQMS_UserDashboard(Session session) : base(session) { } }
    public class HQMS_UserFormSettings : HQMS_KeyedEntity { public HQMS_UserFormSettings(Session session) : base(session) { } }
    public class HQMS_VendorInspection : HQMS_KeyedEntity { public HQMS_VendorInspection(Session session) : base(session) { } }
    public class HQMS_VendorItem : HQMS_KeyedEntity { public HQMS_VendorItem(Session session) : base(session) { } }
    public class HQMS_WorkOrderItemSerialLot : HQMS_KeyedEntity { public HQMS_WorkOrderItemSerialLot(Session session) : base(session) { } }
    /// <summary>
    /// HQMS_WorkOrder_1 and HQMS_WorkOrder_MPP_1 are two separate tables, with no link declared
    /// between them.
    /// </summary>
    public class HQMS_WorkOrder_1 : HQMS_KeyedEntity { public HQMS_WorkOrder_1(Session session) : base(session) { } }
    public class HQMS_WorkOrder_MPP_1 : HQMS_KeyedEntity { public HQMS_WorkOrder_MPP_1(Session session) : base(session) { } }
    public class HQMS_WorkbenchDetails : HQMS_KeyedEntity { public HQMS_WorkbenchDetails(Session session) : base(session) { } }
    public class HQMS_WorkbenchHeader : HQMS_KeyedEntity { public HQMS_WorkbenchHeader(Session session) : base(session) { } }
    /// <summary>
    /// Despite its different name prefix, this class is mapped like the rest: to a source of
    /// exactly that name that has an int ID column.
    /// </summary>
    public class HZS_HQMS_vw_Report_DocumentAuditData : HQMS_KeyedEntity { public HZS_HQMS_vw_Report_DocumentAuditData(Session session) : base(session) { } }
}
