/*
 * Maps one certificate-of-analysis print header row through XPO and holds the logic that acts on
 * it. When the customer reference changes, OnChanged copies the customer's name and id. Unless a
 * sales-order mapping row exists, it also fills the ship-to fields from that customer's addresses.
 * RecreateCOADetails gathers result lines from a stored procedure for the main test item and for
 * each secondary item that has selected lots, stamping each line with this header; SaveDetails
 * then reconciles such lines with the stored ones. DeleteWithChilds removes child rows before the
 * header and commits, SaveSerialLots keeps one type of selected-lot row in step with a given list
 * and also commits, and the lock state lives in four fields that GetLocks reports.
 */
using System;
using DevExpress.Xpo;
using System.Linq;
using System.Collections.Generic;
using TordaVo.Locking;
using DevExpress.Data.Filtering;
using TordaVo.Helpers;
using TordaVo.Security;
using TordaVo.SelectedSL;
namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Implements ILockable over the Locked, LockedBy, LockedDate and LockedOnForm fields. The
    /// plain fields are set through SetPropertyValue, so XPO records the change and OnChanged runs.
    /// </summary>
    public class HQMS_COAPrintHeader : HQMS_BaseEntity, ILockable {
        /// <summary>
        /// Queries and deletes below run against this Session, except GetSecondaryItems and
        /// GetSelectedSecondarySL, which use the unit of work passed to them.
        /// </summary>
        public HQMS_COAPrintHeader(Session session)
            : base(session) {
        }
        /// <summary>
        /// Adds nothing to the base setup of a newly created header.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
        }

        /// <summary>
        /// Runs on every property set. The IsLoading check keeps values read from the database from
        /// triggering the customer logic. Changes to the four lock fields are excluded, so locking
        /// or unlocking never reaches the customer handling.
        /// </summary>
        protected override void OnChanged(string propertyName, object oldValue, object newValue) {
            base.OnChanged(propertyName, oldValue, newValue);
            if (!IsLoading && oldValue != newValue && propertyName != nameof(Locked) && propertyName != nameof(LockedBy) && propertyName != nameof(LockedDate) && propertyName != nameof(LockedOnForm)) {
                // Setting CustomerID1 overwrites CustomerName and CustomerID. Clearing it sets
                // both to null, and the ship-to lookup still runs.
                if (propertyName == nameof(CustomerID1)) {
                    CustomerName = CustomerID1?.Name;
                    CustomerID = CustomerID1?.CustomerID;
                    CustomerChanged_SetShipToAddressIfAddressExists(oldValue);
                }
            }
        }

        /// <summary>
        /// Chooses the ship-to address for the newly set customer. With a single address, that
        /// address is used whether or not it is flagged default. With several, the last default in
        /// sort order is used, or the first address when none is flagged.
        /// </summary>
        private void CustomerChanged_SetShipToAddressIfAddressExists(object oldValue) {
            // If even one control-document map row has the SalesOrders mapping type, this method
            // returns at once and leaves every ship-to field as it was.
            var salesOrderMaps = new XPQuery<HQMS_ControlDocumentTableMap>(Session).Where(s => s.MappingType == "SalesOrders").ToArray();
            if (salesOrderMaps.Length >= 1)
                return;

            // Ascending sort by SortOrder, then CreateDate, so addresses[0] has the lowest sort
            // order and is the oldest among ties.
            var addresses = new XPQuery<HQMS_CustomerAddress>(Session).Where(s => s.CustomerID1 == CustomerID1).OrderBy(r => r.SortOrder).ThenBy(r => r.CreateDate).ToArray();
            // A customer with no addresses clears every ship-to field rather than keeping the
            // previous customer's address.
            if (addresses.Length == 0) {
                SetShipToAddress(null);
                return;
            }

            HQMS_CustomerAddress selectedAddress = addresses[0];
            if (addresses.Length > 1) {
                // Example: addresses sorted as A, B, C with B and C flagged default yields C,
                // because LastOrDefault takes the last match; with none flagged the result stays
                // A.
                var defaultAddress = addresses.LastOrDefault(a => a.IsDefault);
                if (defaultAddress != null)
                    selectedAddress = defaultAddress;
            }
            SetShipToAddress(selectedAddress);
        }

        /// <summary>
        /// Copies nine address values onto the header, and a null address sets all nine to null.
        /// ShipToName is taken from the address Description, not from a name field.
        /// </summary>
        private void SetShipToAddress(HQMS_CustomerAddress address) {
            ShipToAddress1 = address?.Address1;
            ShipToAddress2 = address?.Address2;
            ShipToCity = address?.City;
            ShipToCountry = address?.Country;
            ShipToPhone = address?.Phone;
            ShipToStateProv = address?.StateProv;
            ShipToZipPostal = address?.ZipPostal;
            ShipToName = address?.Description;
            ShipToContactName = address?.ContactName;
        }

        /// <summary>
        /// Computed with no setter. A null, empty or whitespace-only CRTNumber counts as not
        /// finalized, and any other value counts as finalized.
        /// </summary>
        public bool IsFinalized { get { return !String.IsNullOrWhiteSpace(CRTNumber); } }
        /// <summary>
        /// Unstored alias of Locked, so reading or writing IsLocked goes straight through Locked
        /// and its SetPropertyValue.
        /// </summary>
        [NonPersistent]
        public bool IsLocked {
            get { return Locked; }
            set { Locked = value; }
        }
        /// <summary>
        /// Key(true) has the database generate the value. An unsaved header holds 0, so queries
        /// that filter children by COAPrintHeaderID compare against 0 until the header is saved.
        /// </summary>
        int fCOAPrintHeaderID;
        [Key(true)]
        public int COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<int>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }
        /// <summary>
        /// The certificate number; IsFinalized depends only on whether this is blank.
        /// </summary>
        string fCRTNumber;
        [Size(50)]
        public string CRTNumber {
            get { return fCRTNumber; }
            set { SetPropertyValue<string>(nameof(CRTNumber), ref fCRTNumber, value); }
        }
        string fCustomerID;
        public string CustomerID {
            get { return fCustomerID; }
            set { SetPropertyValue<string>(nameof(CustomerID), ref fCustomerID, value); }
        }
        string fCustomerName;
        public string CustomerName {
            get { return fCustomerName; }
            set { SetPropertyValue<string>(nameof(CustomerName), ref fCustomerName, value); }
        }
        string fSalesDocumentNumber;
        [Size(50)]
        public string SalesDocumentNumber {
            get { return fSalesDocumentNumber; }
            set { SetPropertyValue<string>(nameof(SalesDocumentNumber), ref fSalesDocumentNumber, value); }
        }
        int? fSalesOrderTypeSID;
        public int? SalesOrderTypeSID {
            get { return fSalesOrderTypeSID; }
            set { SetPropertyValue<int?>(nameof(SalesOrderTypeSID), ref fSalesOrderTypeSID, value); }
        }
        int? fWorkOrderID;
        public int? WorkOrderID {
            get { return fWorkOrderID; }
            set { SetPropertyValue<int?>(nameof(WorkOrderID), ref fWorkOrderID, value); }
        }
        string fWorkOrderNumber;
        [Size(50)]
        public string WorkOrderNumber {
            get { return fWorkOrderNumber; }
            set { SetPropertyValue<string>(nameof(WorkOrderNumber), ref fWorkOrderNumber, value); }
        }
        int? fReceiptID;
        public int? ReceiptID {
            get { return fReceiptID; }
            set { SetPropertyValue<int?>(nameof(ReceiptID), ref fReceiptID, value); }
        }
        string fPOReceiptNumber;
        [Size(50)]
        public string POReceiptNumber {
            get { return fPOReceiptNumber; }
            set { SetPropertyValue<string>(nameof(POReceiptNumber), ref fPOReceiptNumber, value); }
        }
        string fPONumber;
        [Size(50)]
        public string PONumber {
            get { return fPONumber; }
            set { SetPropertyValue<string>(nameof(PONumber), ref fPONumber, value); }
        }
        HQMS_Items_1 fExternalItemNumber;
        [Size(50)]
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Items_1")]
        public HQMS_Items_1 ExternalItemNumber {
            get { return fExternalItemNumber; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(ExternalItemNumber), ref fExternalItemNumber, value); }
        }
        string fExternalItemDescription;
        [Size(200)]
        public string ExternalItemDescription {
            get { return fExternalItemDescription; }
            set { SetPropertyValue<string>(nameof(ExternalItemDescription), ref fExternalItemDescription, value); }
        }
        /// <summary>
        /// Stored in the column InternalTestItem#, which is not a valid C# identifier, hence the
        /// Persistent attribute and the trailing underscore. Its ItemID drives RecreateCOADetails
        /// and SaveSerialLots, and its ItemNumber backs InternalTestItem.
        /// </summary>
        HQMS_Items_1 fInternalTestItem_; // "InternalTestItem#"
        [Size(50)]
        [Persistent("InternalTestItem#")]
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Items_2")]
        public HQMS_Items_1 InternalTestItem_ {
            get { return fInternalTestItem_; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(InternalTestItem_), ref fInternalTestItem_, value); }
        }
        string fInternalTestItemDescription;
        [Size(200)]
        public string InternalTestItemDescription {
            get { return fInternalTestItemDescription; }
            set { SetPropertyValue<string>(nameof(InternalTestItemDescription), ref fInternalTestItemDescription, value); }
        }
        /// <summary>
        /// Its ItemID, or null when unset, is passed to the results procedure for the main item and
        /// for every secondary item.
        /// </summary>
        HQMS_Items_1 fCriteriaItemNumber;
        [Size(50)]
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Items_3")]
        public HQMS_Items_1 CriteriaItemNumber {
            get { return fCriteriaItemNumber; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(CriteriaItemNumber), ref fCriteriaItemNumber, value); }
        }
        string fCriteriaItemDescription;
        [Size(200)]
        public string CriteriaItemDescription {
            get { return fCriteriaItemDescription; }
            set { SetPropertyValue<string>(nameof(CriteriaItemDescription), ref fCriteriaItemDescription, value); }
        }
        int? fLineNumber;
        public int? LineNumber {
            get { return fLineNumber; }
            set { SetPropertyValue<int?>(nameof(LineNumber), ref fLineNumber, value); }
        }
        int? fComponentSequence;
        public int? ComponentSequence {
            get { return fComponentSequence; }
            set { SetPropertyValue<int?>(nameof(ComponentSequence), ref fComponentSequence, value); }
        }
        string fSerialLotNumber;
        [Size(50)]
        public string SerialLotNumber {
            get { return fSerialLotNumber; }
            set { SetPropertyValue<string>(nameof(SerialLotNumber), ref fSerialLotNumber, value); }
        }
        bool? fShowReference;
        public bool? ShowReference {
            get { return fShowReference; }
            set { SetPropertyValue<bool?>(nameof(ShowReference), ref fShowReference, value); }
        }
        string fFilterType;
        [Size(50)]
        public string FilterType {
            get { return fFilterType; }
            set { SetPropertyValue<string>(nameof(FilterType), ref fFilterType, value); }
        }
        bool? fCOAIgnoreTemplate;
        public bool? COAIgnoreTemplate {
            get { return fCOAIgnoreTemplate; }
            set { SetPropertyValue<bool?>(nameof(COAIgnoreTemplate), ref fCOAIgnoreTemplate, value); }
        }
        /// <summary>
        /// The template whose key RecreateCOADetails hands to the results procedure. A missing
        /// template, or a key of 0 or -1, is sent as null instead.
        /// </summary>
        HQMS_COATemplateHeader fCOATemplateHeaderID;
        [Association("HQMS_COAPrintHeaderReferencesHQMS_COATemplateHeader")]
        public HQMS_COATemplateHeader COATemplateHeaderID {
            get { return fCOATemplateHeaderID; }
            set { SetPropertyValue<HQMS_COATemplateHeader>(nameof(COATemplateHeaderID), ref fCOATemplateHeaderID, value); }
        }
        string fCOATemplateName;
        [Size(50)]
        public string COATemplateName {
            get { return fCOATemplateName; }
            set { SetPropertyValue<string>(nameof(COATemplateName), ref fCOATemplateName, value); }
        }
        string fCOATemplateItemID;
        [Size(50)]
        public string COATemplateItemID {
            get { return fCOATemplateItemID; }
            set { SetPropertyValue<string>(nameof(COATemplateItemID), ref fCOATemplateItemID, value); }
        }
        string fCOATemplateCustomerID;
        public string COATemplateCustomerID {
            get { return fCOATemplateCustomerID; }
            set { SetPropertyValue<string>(nameof(COATemplateCustomerID), ref fCOATemplateCustomerID, value); }
        }
        bool fCOATemplateIsGeneric;
        public bool COATemplateIsGeneric {
            get { return fCOATemplateIsGeneric; }
            set { SetPropertyValue<bool>(nameof(COATemplateIsGeneric), ref fCOATemplateIsGeneric, value); }
        }
        int? fPrintCount;
        public int? PrintCount {
            get { return fPrintCount; }
            set { SetPropertyValue<int?>(nameof(PrintCount), ref fPrintCount, value); }
        }
        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue; IsFinalized does not look at
        /// it.
        /// </summary>
        DateTime fFinalizedDate;
        public DateTime FinalizedDate {
            get { return fFinalizedDate; }
            set { SetPropertyValue<DateTime>(nameof(FinalizedDate), ref fFinalizedDate, value); }
        }
        HQMS_ReportStorage fReportID;
        [Association("HQMS_COAPrintHeaderReferencesHQMS_ReportStorage")]
        public HQMS_ReportStorage ReportID {
            get { return fReportID; }
            set { SetPropertyValue<HQMS_ReportStorage>(nameof(ReportID), ref fReportID, value); }
        }
        int? fLastPrintedReportID;
        public int? LastPrintedReportID {
            get { return fLastPrintedReportID; }
            set { SetPropertyValue<int?>(nameof(LastPrintedReportID), ref fLastPrintedReportID, value); }
        }
        DateTime fLastPrintedDate;
        public DateTime LastPrintedDate {
            get { return fLastPrintedDate; }
            set { SetPropertyValue<DateTime>(nameof(LastPrintedDate), ref fLastPrintedDate, value); }
        }
        /// <summary>
        /// Loaded only when first read, through GetDelayedPropertyValue, so fetching headers does
        /// not pull the image bytes. SizeAttribute.Unlimited allows any length.
        /// </summary>
        [Delayed(false)]
        [Size(SizeAttribute.Unlimited)]
		[MemberDesignTimeVisibility(true)]
        public byte[] FinalizedReportImage {
            get { return GetDelayedPropertyValue<byte[]>(nameof(FinalizedReportImage)); }
            set { SetDelayedPropertyValue<byte[]>(nameof(FinalizedReportImage), value); }
        }
        /// <summary>
        /// Same on-demand loading as the image above, for the stored report layout text.
        /// </summary>
        [Delayed(false)]
        [Size(SizeAttribute.Unlimited)]
        public string FinalizedReportLayout {
            get { return GetDelayedPropertyValue<string>(nameof(FinalizedReportLayout)); }
            set { SetDelayedPropertyValue<string>(nameof(FinalizedReportLayout), value); }
        }
        bool fVoid;
        public bool Void {
            get { return fVoid; }
            set { SetPropertyValue<bool>(nameof(Void), ref fVoid, value); }
        }
        string fVoidReason;
        [Size(1000)]
        public string VoidReason {
            get { return fVoidReason; }
            set { SetPropertyValue<string>(nameof(VoidReason), ref fVoidReason, value); }
        }
        string fPrintPORct;
        [Size(200)]
        public string PrintPORct {
            get { return fPrintPORct; }
            set { SetPropertyValue<string>(nameof(PrintPORct), ref fPrintPORct, value); }
        }
        string fPrintWorkOrderNumber;
        [Size(200)]
        public string PrintWorkOrderNumber {
            get { return fPrintWorkOrderNumber; }
            set { SetPropertyValue<string>(nameof(PrintWorkOrderNumber), ref fPrintWorkOrderNumber, value); }
        }
        /// <summary>
        /// Twelve text and SID pairs follow. Their display captions come from the setup row read by
        /// the UserDefined_N_Label properties further down.
        /// </summary>
        string fUserDefined1;
        [Size(200)]
        public string UserDefined1 {
            get { return fUserDefined1; }
            set { SetPropertyValue<string>(nameof(UserDefined1), ref fUserDefined1, value); }
        }
        int? fUserDefined1SID;
        public int? UserDefined1SID {
            get { return fUserDefined1SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined1SID), ref fUserDefined1SID, value); }
        }
        string fUserDefined2;
        [Size(200)]
        public string UserDefined2 {
            get { return fUserDefined2; }
            set { SetPropertyValue<string>(nameof(UserDefined2), ref fUserDefined2, value); }
        }
        int? fUserDefined2SID;
        public int? UserDefined2SID {
            get { return fUserDefined2SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined2SID), ref fUserDefined2SID, value); }
        }
        string fUserDefined3;
        [Size(200)]
        public string UserDefined3 {
            get { return fUserDefined3; }
            set { SetPropertyValue<string>(nameof(UserDefined3), ref fUserDefined3, value); }
        }
        int? fUserDefined3SID;
        public int? UserDefined3SID {
            get { return fUserDefined3SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined3SID), ref fUserDefined3SID, value); }
        }
        string fUserDefined4;
        [Size(200)]
        public string UserDefined4 {
            get { return fUserDefined4; }
            set { SetPropertyValue<string>(nameof(UserDefined4), ref fUserDefined4, value); }
        }
        int? fUserDefined4SID;
        public int? UserDefined4SID {
            get { return fUserDefined4SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined4SID), ref fUserDefined4SID, value); }
        }
        string fUserDefined5;
        [Size(200)]
        public string UserDefined5 {
            get { return fUserDefined5; }
            set { SetPropertyValue<string>(nameof(UserDefined5), ref fUserDefined5, value); }
        }
        int? fUserDefined5SID;
        public int? UserDefined5SID {
            get { return fUserDefined5SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined5SID), ref fUserDefined5SID, value); }
        }
        string fUserDefined6;
        [Size(200)]
        public string UserDefined6 {
            get { return fUserDefined6; }
            set { SetPropertyValue<string>(nameof(UserDefined6), ref fUserDefined6, value); }
        }
        int? fUserDefined6SID;
        public int? UserDefined6SID {
            get { return fUserDefined6SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined6SID), ref fUserDefined6SID, value); }
        }
        string fUserDefined7;
        [Size(200)]
        public string UserDefined7 {
            get { return fUserDefined7; }
            set { SetPropertyValue<string>(nameof(UserDefined7), ref fUserDefined7, value); }
        }
        int? fUserDefined7SID;
        public int? UserDefined7SID {
            get { return fUserDefined7SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined7SID), ref fUserDefined7SID, value); }
        }
        string fUserDefined8;
        [Size(200)]
        public string UserDefined8 {
            get { return fUserDefined8; }
            set { SetPropertyValue<string>(nameof(UserDefined8), ref fUserDefined8, value); }
        }
        int? fUserDefined8SID;
        public int? UserDefined8SID {
            get { return fUserDefined8SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined8SID), ref fUserDefined8SID, value); }
        }
        string fUserDefined9;
        [Size(200)]
        public string UserDefined9 {
            get { return fUserDefined9; }
            set { SetPropertyValue<string>(nameof(UserDefined9), ref fUserDefined9, value); }
        }
        int? fUserDefined9SID;
        public int? UserDefined9SID {
            get { return fUserDefined9SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined9SID), ref fUserDefined9SID, value); }
        }
        string fUserDefined10;
        [Size(200)]
        public string UserDefined10 {
            get { return fUserDefined10; }
            set { SetPropertyValue<string>(nameof(UserDefined10), ref fUserDefined10, value); }
        }
        int? fUserDefined10SID;
        public int? UserDefined10SID {
            get { return fUserDefined10SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined10SID), ref fUserDefined10SID, value); }
        }
        string fUserDefined11;
        [Size(200)]
        public string UserDefined11 {
            get { return fUserDefined11; }
            set { SetPropertyValue<string>(nameof(UserDefined11), ref fUserDefined11, value); }
        }
        int? fUserDefined11SID;
        public int? UserDefined11SID {
            get { return fUserDefined11SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined11SID), ref fUserDefined11SID, value); }
        }
        string fUserDefined12;
        [Size(200)]
        public string UserDefined12 {
            get { return fUserDefined12; }
            set { SetPropertyValue<string>(nameof(UserDefined12), ref fUserDefined12, value); }
        }
        int? fUserDefined12SID;
        public int? UserDefined12SID {
            get { return fUserDefined12SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined12SID), ref fUserDefined12SID, value); }
        }
        /// <summary>
        /// Non-nullable, so it is 0 when never set, and that 0 is what the results procedure
        /// receives.
        /// </summary>
        int fUseCriteriaTypeSID;
        public int UseCriteriaTypeSID {
            get { return fUseCriteriaTypeSID; }
            set { SetPropertyValue<int>(nameof(UseCriteriaTypeSID), ref fUseCriteriaTypeSID, value); }
        }
        bool? fRemoveDuplicateResultIDs;
        public bool? RemoveDuplicateResultIDs {
            get { return fRemoveDuplicateResultIDs; }
            set { SetPropertyValue<bool?>(nameof(RemoveDuplicateResultIDs), ref fRemoveDuplicateResultIDs, value); }
        }
        string fBillOfLading;
        [Size(200)]
        public string BillOfLading {
            get { return fBillOfLading; }
            set { SetPropertyValue<string>(nameof(BillOfLading), ref fBillOfLading, value); }
        }
        string fShipToName;
        [Size(200)]
        public string ShipToName {
            get { return fShipToName; }
            set { SetPropertyValue<string>(nameof(ShipToName), ref fShipToName, value); }
        }
        string fShipToAddress1;
        [Size(200)]
        public string ShipToAddress1 {
            get { return fShipToAddress1; }
            set { SetPropertyValue<string>(nameof(ShipToAddress1), ref fShipToAddress1, value); }
        }
        string fShipToAddress2;
        [Size(200)]
        public string ShipToAddress2 {
            get { return fShipToAddress2; }
            set { SetPropertyValue<string>(nameof(ShipToAddress2), ref fShipToAddress2, value); }
        }
        string fShipToCity;
        [Size(50)]
        public string ShipToCity {
            get { return fShipToCity; }
            set { SetPropertyValue<string>(nameof(ShipToCity), ref fShipToCity, value); }
        }
        string fShipToStateProv;
        [Size(50)]
        public string ShipToStateProv {
            get { return fShipToStateProv; }
            set { SetPropertyValue<string>(nameof(ShipToStateProv), ref fShipToStateProv, value); }
        }
        string fShipToZipPostal;
        [Size(20)]
        public string ShipToZipPostal {
            get { return fShipToZipPostal; }
            set { SetPropertyValue<string>(nameof(ShipToZipPostal), ref fShipToZipPostal, value); }
        }
        string fShipToPhone;
        [Size(50)]
        public string ShipToPhone {
            get { return fShipToPhone; }
            set { SetPropertyValue<string>(nameof(ShipToPhone), ref fShipToPhone, value); }
        }
        string fShipToContactName;
        [Size(200)]
        public string ShipToContactName {
            get { return fShipToContactName; }
            set { SetPropertyValue<string>(nameof(ShipToContactName), ref fShipToContactName, value); }
        }
        string fShipToCountry;
        [Size(50)]
        public string ShipToCountry {
            get { return fShipToCountry; }
            set { SetPropertyValue<string>(nameof(ShipToCountry), ref fShipToCountry, value); }
        }
        int? fSortOrder;
        public int? SortOrder {
            get { return fSortOrder; }
            set { SetPropertyValue<int?>(nameof(SortOrder), ref fSortOrder, value); }
        }
        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }
        int fRowVersion;
        public int RowVersion {
            get { return fRowVersion; }
            set { SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value); }
        }
        string fCreatedBy;
        [Size(50)]
        public string CreatedBy {
            get { return fCreatedBy; }
            set { SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value); }
        }
        DateTime fCreateDate;
        public DateTime CreateDate {
            get { return fCreateDate; }
            set { SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value); }
        }
        string fLastModifiedBy;
        [Size(50)]
        public string LastModifiedBy {
            get { return fLastModifiedBy; }
            set { SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value); }
        }
        DateTime fLastModifiedDate;
        public DateTime LastModifiedDate {
            get { return fLastModifiedDate; }
            set { SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value); }
        }
        int? fNoteID;
        public int? NoteID {
            get { return fNoteID; }
            set { SetPropertyValue<int?>(nameof(NoteID), ref fNoteID, value); }
        }
        /// <summary>
        /// Lock flag read by GetLocks and IsLocked. OnChanged skips changes to it and to the three
        /// lock fields below.
        /// </summary>
        bool fLocked;
        public bool Locked {
            get { return fLocked; }
            set { SetPropertyValue<bool>(nameof(Locked), ref fLocked, value); }
        }
        string fLockedBy;
        [Size(50)]
        public string LockedBy {
            get { return fLockedBy; }
            set { SetPropertyValue<string>(nameof(LockedBy), ref fLockedBy, value); }
        }
        DateTime fLockedDate;
        public DateTime LockedDate {
            get { return fLockedDate; }
            set { SetPropertyValue<DateTime>(nameof(LockedDate), ref fLockedDate, value); }
        }
        string fLockedOnForm;
        [Size(50)]
        public string LockedOnForm {
            get { return fLockedOnForm; }
            set { SetPropertyValue<string>(nameof(LockedOnForm), ref fLockedOnForm, value); }
        }
        /// <summary>
        /// Setting this reference is what triggers the name, id and ship-to updates in OnChanged.
        /// </summary>
        HQMS_Customer_1 fCustomerID1;
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Customer_1")]
        public HQMS_Customer_1 CustomerID1 {
            get { return fCustomerID1; }
            set { SetPropertyValue<HQMS_Customer_1>(nameof(CustomerID1), ref fCustomerID1, value); }
        }
        string fSerialLotNumbers_ToProcess;
        [Size(2000)]
        public string SerialLotNumbers_ToProcess {
            get { return fSerialLotNumbers_ToProcess; }
            set { SetPropertyValue<string>(nameof(SerialLotNumbers_ToProcess), ref fSerialLotNumbers_ToProcess, value); }
        }
        string fSerialLotNumbers_ToPrint;
        [Size(2000)]
        public string SerialLotNumbers_ToPrint {
            get { return fSerialLotNumbers_ToPrint; }
            set { SetPropertyValue<string>(nameof(SerialLotNumbers_ToPrint), ref fSerialLotNumbers_ToPrint, value); }
        }
        string fComment;
        [Size(4000)]
        public string Comment {
            get { return fComment; }
            set { SetPropertyValue<string>(nameof(Comment), ref fComment, value); }
        }
        /// <summary>
        /// Size(-1) is the same value as SizeAttribute.Unlimited. Unlike FinalizedReportImage, this
        /// is a plain field loaded together with the object.
        /// </summary>
        byte[] fCOARTF1;
        [Size(-1)]
		[MemberDesignTimeVisibility(true)]
        public byte[] COARTF1 {
            get { return fCOARTF1; }
            set { SetPropertyValue<byte[]>(nameof(COARTF1), ref fCOARTF1, value); }
        }
        string fEmailFileName;
        [Size(-1)]
        public string EmailFileName {
            get { return fEmailFileName; }
            set { SetPropertyValue<string>(nameof(EmailFileName), ref fEmailFileName, value); }
        }
        string fReportName;
        [Size(200)]
        public string ReportName {
            get { return fReportName; }
            set { SetPropertyValue<string>(nameof(ReportName), ref fReportName, value); }
        }
        HQMS_CompanyLocation fCompanyLocationID;
        [Association("HQMS_COAPrintHeaderReferencesHQMS_CompanyLocation")]
        public HQMS_CompanyLocation CompanyLocationID {
            get { return fCompanyLocationID; }
            set { SetPropertyValue<HQMS_CompanyLocation>(nameof(CompanyLocationID), ref fCompanyLocationID, value); }
        }
        /// <summary>
        /// Read-only view of the internal test item's ItemNumber, null when no item is set.
        /// RecreateCOADetails uses the item's ItemID instead.
        /// </summary>
        [NonPersistent]
        [Delayed]
        public string InternalTestItem {
            get {
                return InternalTestItem_?.ItemNumber;
            }
        }
        /// <summary>
        /// The six collections below are the many-side of XPO associations. Each association name
        /// must match the one on the child's reference property, and DeleteWithChilds removes
        /// several of these collections.
        /// </summary>
        [Association("HQMS_COAPrintHeaderImageReferencesHQMS_COAPrintHeader")]
        public XPCollection<HQMS_COAPrintHeaderImage> HQMS_COAPrintHeaderImages {
            get { return GetCollection<HQMS_COAPrintHeaderImage>(nameof(HQMS_COAPrintHeaderImages)); }
        }
        [Association("HQMS_COAPrintDetailReferencesHQMS_COAPrintHeader")]
        public XPCollection<HQMS_COAPrintDetail> HQMS_COAPrintDetails {
            get { return GetCollection<HQMS_COAPrintDetail>(nameof(HQMS_COAPrintDetails)); }
        }
        [Association("HQMS_COAPrintSecondaryItemReferencesHQMS_COAPrintHeader")]
        public XPCollection<HQMS_COAPrintSecondaryItem> HQMS_COAPrintSecondaryItems {
            get { return GetCollection<HQMS_COAPrintSecondaryItem>(nameof(HQMS_COAPrintSecondaryItems)); }
        }
        [Association("HQMS_COAPrintSecondaryProcessSLReferencesHQMS_COAPrintHeader")]
        public XPCollection<HQMS_COAPrintSecondaryProcessSL> HQMS_COAPrintSecondaryProcessSLs {
            get { return GetCollection<HQMS_COAPrintSecondaryProcessSL>(nameof(HQMS_COAPrintSecondaryProcessSLs)); }
        }
        [Association("HQMS_COAProcessSelectedSLReferencesHQMS_COAPrintHeader")]
        public XPCollection<HQMS_COAProcessSelectedSL> HQMS_COAProcessSelectedSLs {
            get { return GetCollection<HQMS_COAProcessSelectedSL>(nameof(HQMS_COAProcessSelectedSLs)); }
        }
        [Association("HQMS_COAPrintSelectedSLReferencesHQMS_COAPrintHeader")]
        public XPCollection<HQMS_COAPrintSelectedSL> HQMS_COAPrintSelectedSLs {
            get { return GetCollection<HQMS_COAPrintSelectedSL>(nameof(HQMS_COAPrintSelectedSLs)); }
        }
        /// <summary>
        /// The private constructor stops instantiation. The static members give typed operands for
        /// building criteria on CustomerName and COAPrintHeaderID, and each read creates a new
        /// OperandProperty.
        /// </summary>
        public class Fields {
            Fields() { }
            public static OperandProperty CustomerName { get { return new OperandProperty(nameof(CustomerName)); } }
            public static OperandProperty COAPrintHeaderID { get { return new OperandProperty(nameof(COAPrintHeaderID)); } }
        }

        [NonPersistent]
        [Delayed]
        public string UserDefined_1_Label
        {
            get
            {
                // Every label getter reads the setup row with key 1 and needs that row to exist.
                // With no such row, setup is null and reading the caption throws.
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef1Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_2_Label
        {
            get
            {
                // Same key-1 setup lookup as the first label, returning the second caption.
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef2Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_3_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef3Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_4_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef4Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_5_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef5Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_6_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef6Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_7_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef7Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_8_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef8Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_9_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef9Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_10_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef10Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_11_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                return setup.COA_UserDef11Label;
            }
        }
        [NonPersistent]
        [Delayed]
        public string UserDefined_12_Label
        {
            get
            {
                HQMS_Setup setup = Session.GetObjectByKey<HQMS_Setup>(1);
                // Last of the twelve captions, with the same key-1 precondition as the others.
                return setup.COA_UserDef12Label;
            }
        }

        /// <summary>
        /// Builds a fresh set of result lines without saving or deleting anything; SaveDetails is
        /// the method that reconciles such lines with the stored ones. The main item is always
        /// queried, even when mainSerialLotNumbers is empty.
        /// </summary>
        public IEnumerable<HQMS_COAPrintDetail> RecreateCOADetails(UnitOfWork nestedUnitOfWork, IEnumerable<string> mainSerialLotNumbers) {
            //Get Details that can be run by only Item
            string mainItemNumber = InternalTestItem_?.ItemID;
            // Example: template key 12 is sent as 12, while no template, key 0 or key -1 all
            // become null. The ?? 0 turns a missing template into 0, so one comparison covers both
            // cases.
            var mainDetails = ProcessMainOrSecondaryItem(mainItemNumber, mainSerialLotNumbers, (COATemplateHeaderID?.COATemplateHeaderID ?? 0) != 0 && COATemplateHeaderID.COATemplateHeaderID != -1 ? COATemplateHeaderID.COATemplateHeaderID : (int?)null, false);

            // Secondary items are read from the nested unit of work, including rows not yet linked
            // to any header, so pending edits in that unit of work take part.
            var secondaryItems = GetSecondaryItems(nestedUnitOfWork);
            foreach (var secondaryItem in secondaryItems) {
                // Lots for each secondary item come from its selected process-lot rows. An item
                // with no selected lots contributes no lines at all.
                var secondarySerialLotNumbers = GetSelectedSecondarySL(nestedUnitOfWork, secondaryItem.ItemID.ItemID).Select(s => s.SerialLotNumber).ToArray();
                if (secondarySerialLotNumbers.Length > 0) {
                    var secondaryDetails = ProcessMainOrSecondaryItem(secondaryItem.ItemID.ItemID, secondarySerialLotNumbers, (secondaryItem.COATemplateHeaderID?.COATemplateHeaderID ?? 0) != 0 && secondaryItem.COATemplateHeaderID.COATemplateHeaderID != -1 ? secondaryItem.COATemplateHeaderID.COATemplateHeaderID : (int?)null, true);
                    // Concat is deferred, so the chain grows one secondary item at a time and is
                    // evaluated only when the result is enumerated.
                    mainDetails = mainDetails.Concat(secondaryDetails);
                }
            }
            // Any() enumerates the chain once. An empty chain returns an empty sequence; otherwise
            // the same concatenated sequence is returned.
            return (mainDetails.Any()) ? mainDetails : Enumerable.Empty<HQMS_COAPrintDetail>();
        }


        /// <summary>
        /// Calls the results procedure for one item and its lots, then marks each returned line as
        /// main or secondary and attaches it to this header. Lots are sent as one comma-joined
        /// string with nulls as empty entries: ['L1', null, 'L3'] becomes 'L1,,L3', and no lots
        /// becomes an empty string.
        /// </summary>
        private IEnumerable<HQMS_COAPrintDetail> ProcessMainOrSecondaryItem(string itemNumber, IEnumerable<string> serialLotNumbers, int? templateID, bool isSecondaryItem) {
            var joinedSerialLotNumbers = String.Join(",", serialLotNumbers.Select(s => s ?? ""));

            // Along with the item, the procedure receives the current user name, the template key,
            // the criteria item's ItemID and UseCriteriaTypeSID; it runs on this header's Session.
            var details = SprocHelperEx.ExecALVELIO_HQMS_prc_GetResultsForCOADetails(Session, itemNumber, joinedSerialLotNumbers, QESXPO_Globals.UserName, templateID, CriteriaItemNumber?.ItemID, UseCriteriaTypeSID);
            // Assigning this header to each line is what lets GetDetails, and so SaveDetails, find
            // the line by header key once it is saved.
            foreach (var item in details) {
                item.SecondaryItem = isSecondaryItem;
                item.COAPrintHeaderID = this;
            }
            return details;
        }

        /// <summary>
        /// Deletes children before the header, in this order: detail images, details,
        /// process-selected lots, print-selected lots, header images, header PDFs, secondary
        /// process lots, secondary items, then the header itself. It then commits the session. Any
        /// exception rolls the session back and is rethrown, so callers see the original error.
        /// </summary>
        public void DeleteWithChilds() {
            try {
                //delete COA Print Details Images
                foreach (HQMS_COAPrintDetail item in HQMS_COAPrintDetails) {
                    // Each detail's images are removed first, while the details collection is
                    // still there to be walked.
                    Session.Delete(item.HQMS_COAPrintDetailImages);
                }

                //delete COA Print Details
                Session.Delete(HQMS_COAPrintDetails);

                //delete COA Process Selected SL
                var selectedSerialLots = Session.Query<HQMS_COAProcessSelectedSL>().Where(sl => sl.COAPrintHeaderID == this).ToArray();
                // Selected lots are found by a query on the header reference rather than through
                // the collection property.
                Session.Delete(selectedSerialLots);

                //delete COA Print Selected SL
                var printSerialLots = Session.Query<HQMS_COAPrintSelectedSL>().Where(sl => sl.COAPrintHeaderID == this).ToArray();
                Session.Delete(printSerialLots);

                //delete COA Print Header Images
                Session.Delete(HQMS_COAPrintHeaderImages);

                // PDF rows are matched by the integer key, so they are found only once the header
                // has its database key.
                var headerPDFs = Session.Query<HQMS_COAPrintHeaderPDF>().Where(h => h.COAPrintHeaderID == COAPrintHeaderID).ToArray();
                Session.Delete(headerPDFs);


                //Delete Secondary items
                var coaPrintSecondaryProcessSLs = Session.Query<HQMS_COAPrintSecondaryProcessSL>().Where(spsl => spsl.COAPrintHeaderID.COAPrintHeaderID == COAPrintHeaderID).ToArray();
                Session.Delete(coaPrintSecondaryProcessSLs);

                var coaPrintSecondarySLItems = Session.Query<HQMS_COAPrintSecondaryItem>().Where(si => si.COAPrintHeaderID.COAPrintHeaderID == COAPrintHeaderID).ToArray();
                Session.Delete(coaPrintSecondarySLItems);


                //virtual delete
                Delete();

                //commit
                Session.CommitTransaction();
            }
            catch {
                // Rollback discards every change pending in the session, not only the deletes made
                // by this method.
                Session.RollbackTransaction();
                throw;
            }
        }
        /// <summary>
        /// Reads the lot numbers of every T row linked to this header's key. T is a selected-lot
        /// row type sharing ISelectedSL, and the result is an array that is empty when nothing is
        /// stored.
        /// </summary>
        public IEnumerable<string> LoadSerialLots<T>() where T : ISelectedSL {
            return new XPQuery<T>(Session).Where(ssl => ssl.COAPrintHeaderID == COAPrintHeaderID).Select(ssl => ssl.SerialLotNumber).ToArray();
        }

        /// <summary>
        /// Makes the stored T rows for this header match serialLots exactly, then commits. Example:
        /// stored {A, B} and input {B, C} deletes A's row, creates a row for C and leaves B's row
        /// untouched. Duplicates in the input count once, and a null input throws from the HashSet
        /// constructor.
        /// </summary>
        public void SaveSerialLots<T>(IEnumerable<string> serialLots) where T : XPLiteObject, ISelectedSL {
            var inNumbers = new HashSet<string>(serialLots);
            var inSave = new HashSet<string>(LoadSerialLots<T>());
            var numbersToDelete = inSave.Except(inNumbers);
            //Load Objects to Delete
            //delete Objects
            var collectionToDelete = new XPQuery<T>(Session).Where(ssl => ssl.COAPrintHeaderID == COAPrintHeaderID && numbersToDelete.Contains(ssl.SerialLotNumber)).ToArray();
            // numbersToDelete is evaluated inside the query, so only rows whose lot was dropped
            // from the list are loaded and deleted.
            foreach (var item in collectionToDelete) {
                item.Delete();
            }

            var numbersToCreate = inNumbers.Except(inSave);
            foreach (var item in numbersToCreate) {
                // T must have a constructor taking a Session, because the row is created through
                // Activator with this Session.
                var selectedSL = System.Activator.CreateInstance(typeof(T), Session) as T;
                selectedSL.COAPrintHeaderID = COAPrintHeaderID;
                // New rows take InternalTestItem_'s ItemID, so that item must be set whenever
                // there is at least one lot to add.
                selectedSL.ItemNumber = InternalTestItem_.ItemID;
                selectedSL.SerialLotNumber = item;
                selectedSL.IsActive = true;
                selectedSL.RowVersion = 1;
                selectedSL.Save();
            }
            // Commits the deletes and inserts together with any other change pending in this
            // Session.
            Session.CommitTransaction();
        }
        #region Lock Methods
        /// <summary>
        /// Reports at most one lock, for this header itself, with its key as the document number.
        /// An unlocked header gives an empty array.
        /// </summary>
        public IList<LockDescriptor> GetLocks() {
            if (Locked) {
                return new LockDescriptor[] { new LockDescriptor { DocumentNumber = COAPrintHeaderID.ToString(), LockedBy = LockedBy, LockedOnForm = LockedOnForm, LockedDate = LockedDate } };
            }
            return new LockDescriptor[] { };

        }
        public void LockRelatedEntities(string userName, DateTime lockedDate, string formName) {
            //Right now there are no related entities
        }
        public void UnLockRelatedEntities() {
            //Right now there are no related entities
        }
        #endregion
        /// <summary>
        /// A null argument does nothing.
        /// </summary>
        public void SaveDetails(IEnumerable<HQMS_COAPrintDetail> details) {
            if (details == null)
                return;
            // Stored details absent from the given set are deleted. Membership is decided by the
            // detail objects' equality, not by comparing any field.
            var detailsToRemove = GetDetails().Except(details);
            foreach (var detail in detailsToRemove) {
                detail.Delete();
            }
            // Every given detail is saved, new or existing. Nothing is committed here; that is
            // left to whoever owns the session.
            foreach (var detail in details) {
                detail.Save();
            }
        }

        /// <summary>
        /// Filters stored details by header key. It queries without transaction mode, so objects
        /// only pending in the session are not returned.
        /// </summary>
        public IEnumerable<HQMS_COAPrintDetail> GetDetails() {
            return new XPQuery<HQMS_COAPrintDetail>(Session).Where(d => d.COAPrintHeaderID.COAPrintHeaderID == COAPrintHeaderID).ToArray();
        }
        /// <summary>
        /// Queries the passed unit of work in transaction mode, so pending objects count. It also
        /// returns secondary items with no header at all.
        /// </summary>
        public IEnumerable<HQMS_COAPrintSecondaryItem> GetSecondaryItems(UnitOfWork unitOfWork) {
            return new XPQuery<HQMS_COAPrintSecondaryItem>(unitOfWork, true).Where(d => d.COAPrintHeaderID == null || d.COAPrintHeaderID.COAPrintHeaderID == COAPrintHeaderID).ToArray();
        }


        /// <summary>
        /// Returns this header's process-lot rows, or rows with no header, from the unit of work
        /// including pending ones, keeping only those whose item's ItemID equals secondaryItemID.
        /// </summary>
        public IEnumerable<HQMS_COAPrintSecondaryProcessSL> GetSelectedSecondarySL(UnitOfWork unitOfWork, string secondaryItemID) {
            return new XPQuery<HQMS_COAPrintSecondaryProcessSL>(unitOfWork, true).Where(d => (d.COAPrintHeaderID == null || d.COAPrintHeaderID.COAPrintHeaderID == COAPrintHeaderID) && d.ItemID.ItemID == secondaryItemID).ToArray();
        }
    }
}
