/*
 * Maps one line of a service request: the test requested, its criteria and provider test, ordering
 * and active flag, expected and received dates, a comment, and files attached to the line.
 * ServiceRequestID places the line in the request's HQMS_ServiceRequestDetails, whose TestID
 * values feed the request's distinct test count. The request's DeleteWithChilds deletes this
 * line's files before the line itself. As an XPLiteObject it has no optimistic-lock field, and
 * deletion removes the row.
 */
using System;

namespace TordaVo.SELVOZODev
{
    // HQMS_ServiceRequestDetail
    public class HQMS_ServiceRequestDetail : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// Uses the shared default session; a line must live in the same session as its request and
        /// its referenced test, criteria and provider test.
        /// </summary>
        public HQMS_ServiceRequestDetail() : base(DevExpress.Xpo.Session.DefaultSession) { }
        public HQMS_ServiceRequestDetail(DevExpress.Xpo.Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

        private int fServiceRequestDetailID;
        /// <summary>
        /// Key(true): the identity value is assigned by the database on insert.
        /// </summary>
        [DevExpress.Xpo.Key(true)]
        public int ServiceRequestDetailID
        {
            get { return fServiceRequestDetailID; }
            set { base.SetPropertyValue<int>(nameof(ServiceRequestDetailID), ref fServiceRequestDetailID, value); }
        }
        private HQMS_ServiceRequest fServiceRequestID;
        /// <summary>
        /// Shares its association name with HQMS_ServiceRequest.HQMS_ServiceRequestDetails;
        /// assigning a request here adds the line to that collection, and null detaches it.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestDetailReferencesHQMS_ServiceRequest")]
        public HQMS_ServiceRequest ServiceRequestID
        {
            get { return fServiceRequestID; }
            set { base.SetPropertyValue<HQMS_ServiceRequest>(nameof(ServiceRequestID), ref fServiceRequestID, value); }
        }
        private HQMS_Test fTestID;
        /// <summary>
        /// Feeds the request's NumberOfAttachedTests: lines pointing at the same test count once,
        /// and all lines without a test together add one.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestDetailReferencesHQMS_Test")]
        public HQMS_Test TestID
        {
            get { return fTestID; }
            set { base.SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value); }
        }
        private HQMS_Criteria fCriteriaID;
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestDetailReferencesHQMS_Criteria")]
        public HQMS_Criteria CriteriaID
        {
            get { return fCriteriaID; }
            set { base.SetPropertyValue<HQMS_Criteria>(nameof(CriteriaID), ref fCriteriaID, value); }
        }
        private int fSortOrder;
        /// <summary>
        /// Database default 0; no sequence or uniqueness is kept here, so several lines can share a
        /// value.
        /// </summary>
        [DevExpress.Xpo.ColumnDbDefaultValue(@"((0))")]
        public int SortOrder
        {
            get { return fSortOrder; }
            set { base.SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }
        private bool fIsActive;
        /// <summary>
        /// Inactive lines still count in the request's test count and are still deleted by
        /// DeleteWithChilds, since neither checks this flag.
        /// </summary>
        public bool IsActive
        {
            get { return fIsActive; }
            set { base.SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }
        private int fRowVersion;
        [DevExpress.Xpo.ColumnDbDefaultValue(@"((1))")]
        public int RowVersion
        {
            get { return fRowVersion; }
            set { base.SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value); }
        }
        private string fCreatedBy;
        [DevExpress.Xpo.Size(50)]
        [DevExpress.Xpo.ColumnDbDefaultValue(@"(user_name())")]
        public string CreatedBy
        {
            get { return fCreatedBy; }
            set { base.SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value); }
        }
        private DateTime fCreateDate;
        [DevExpress.Xpo.ColumnDbDefaultValue(@"(getdate())")]
        public DateTime CreateDate
        {
            get { return fCreateDate; }
            set { base.SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value); }
        }
        private string fLastModifiedBy;
        [DevExpress.Xpo.Size(50)]
        [DevExpress.Xpo.ColumnDbDefaultValue(@"(user_name())")]
        public string LastModifiedBy
        {
            get { return fLastModifiedBy; }
            set { base.SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value); }
        }
        private DateTime fLastModifiedDate;
        public DateTime LastModifiedDate
        {
            get { return fLastModifiedDate; }
            set { base.SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value); }
        }
        private int fNoteID;
        public int NoteID
        {
            get { return fNoteID; }
            set { base.SetPropertyValue<int>(nameof(NoteID), ref fNoteID, value); }
        }
        private bool fLocked;
        public bool Locked
        {
            get { return fLocked; }
            set { base.SetPropertyValue<bool>(nameof(Locked), ref fLocked, value); }
        }
        private string fLockedBy;
        [DevExpress.Xpo.Size(50)]
        public string LockedBy
        {
            get { return fLockedBy; }
            set { base.SetPropertyValue<string>(nameof(LockedBy), ref fLockedBy, value); }
        }
        private DateTime fLockedDate;
        public DateTime LockedDate
        {
            get { return fLockedDate; }
            set { base.SetPropertyValue<DateTime>(nameof(LockedDate), ref fLockedDate, value); }
        }
        private string fLockedOnForm;
        [DevExpress.Xpo.Size(50)]
        public string LockedOnForm
        {
            get { return fLockedOnForm; }
            set { base.SetPropertyValue<string>(nameof(LockedOnForm), ref fLockedOnForm, value); }
        }

        private HQMS_ServiceProviderTest fServiceProviderTestID;
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestDetailReferencesHQMS_ServiceProviderTest")]
        public HQMS_ServiceProviderTest ServiceProviderTestID
        {
            get { return fServiceProviderTestID; }
            set { base.SetPropertyValue<HQMS_ServiceProviderTest>(nameof(ServiceProviderTestID), ref fServiceProviderTestID, value); }
        }

        private DateTime fExpectedDate;
        /// <summary>
        /// The request's day-count properties read only the request's own dates, never this
        /// expected date or the receipt columns below.
        /// </summary>
        public DateTime ExpectedDate
        {
            get { return fExpectedDate; }
            set { base.SetPropertyValue(nameof(ExpectedDate), ref fExpectedDate, value); }
        }
        private bool fReceived;
        /// <summary>
        /// Received and ReceivedDate are independent columns; setting one leaves the other
        /// unchanged.
        /// </summary>
        public bool Received
        {
            get { return fReceived; }
            set { base.SetPropertyValue(nameof(Received), ref fReceived, value); }
        }
        private DateTime fReceivedDate;
        public DateTime ReceivedDate
        {
            get { return fReceivedDate; }
            set { base.SetPropertyValue(nameof(ReceivedDate), ref fReceivedDate, value); }
        }

        private string fComment;
        [DevExpress.Xpo.Size(-1)]
        public string Comment
        {
            get
            {
                return fComment;
            }
            set
            {
                SetPropertyValue<string>(nameof(Comment), ref fComment, value);
            }
        }

        /// <summary>
        /// Uses its own association name, separate from the request-level file collection;
        /// DeleteWithChilds deletes everything reached through this collection before deleting the
        /// line.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestFileReferencesHQMS_ServiceRequestDetail")]
        public DevExpress.Xpo.XPCollection<HQMS_ServiceRequestFile> HQMS_ServiceRequestFiles
        {
            get
            {
                return GetCollection<HQMS_ServiceRequestFile>(nameof(HQMS_ServiceRequestFiles));
            }
        }
    }
}
