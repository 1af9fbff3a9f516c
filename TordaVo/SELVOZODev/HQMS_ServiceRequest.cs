/*
 * Maps one service request row to an XPO persistent object: scalar columns, single references to
 * provider, results header, item, inspection, report storage and company location, and child
 * collections of detail lines, files and comments. The day-count text properties decide open or
 * finished from CompletedDate alone, where the default DateTime value means still open. They
 * compare it with DueDate, IssueDate or DateTime.Now and keep only whole days. The lock columns
 * reach the locking code through IsLocked and GetLocks. DeleteWithChilds removes detail files,
 * details, request files and comments before the request itself.
 */
using System;
using System.Linq;

namespace TordaVo.SELVOZODev
{
    // HQMS_ServiceRequest
    public partial class HQMS_ServiceRequest : HQMS_BaseEntity, TordaVo.Locking.ILockable
    {
        /// <summary>
        /// Without a session argument the object goes into XPO's shared default session. Objects
        /// linked through associations must belong to the same session, so code working in a unit
        /// of work should use the session overload.
        /// </summary>
        public HQMS_ServiceRequest() : base(DevExpress.Xpo.Session.DefaultSession) { }
        public HQMS_ServiceRequest(DevExpress.Xpo.Session session) : base(session) { }
        /// <summary>
        /// XPO calls AfterConstruction only for newly created objects, not for rows loaded from the
        /// database, so initial values for new requests belong after the base call.
        /// </summary>
        public override void AfterConstruction() { base.AfterConstruction(); }

        // Customized properties and methods

        [DevExpress.Xpo.NonPersistent]
        public bool IsLocked
        {
            // IsLocked has no column of its own; reading and writing go straight to the persisted
            // Locked property, so setting it marks the object modified just like setting Locked.
            get { return Locked; }
            set { Locked = value; }
        }
        /// <summary>
        /// Days from DueDate to the completion date, or to the current moment while CompletedDate
        /// is still the default DateTime. TimeSpan.Days drops the fraction toward zero: due 3.5
        /// days ago gives 3, due 12 hours ago gives 0, due in 2.5 days gives -2. Each read uses
        /// DateTime.Now, so the result changes as time passes.
        /// </summary>
        [DevExpress.Xpo.NonPersistent]
        private int DaysOverdueValue => (((CompletedDate == new DateTime()) ? DateTime.Now : CompletedDate) - DueDate).Days;
        /// <summary>
        /// Represents a number of days due as Integer the number or string "Not Due" if item still due. 
        /// </summary>
        [DevExpress.Xpo.NonPersistent]
        public string DaysOverdue
        {
            get
            {
                if (this.CompletedDate == new DateTime())
                {
                    // Less than a full day past DueDate truncates to 0 and still falls through to
                    // "Not Due", as does any request whose due date is ahead.
                    if (this.DaysOverdueValue > 0)
                        return DaysOverdueValue.ToString();

                    return "Not Due";
                }

                // A completed request reports its lateness at completion, even when it is zero or
                // negative; finishing 2 days before DueDate gives "-2" rather than "Not Due", so
                // callers must handle both numbers and text.
                return (this.CompletedDate - this.DueDate).Days.ToString();
            }
        }


        /// <summary>
        /// While open, whole days from now to DueDate, truncated toward zero: due in 36 hours gives
        /// "1", due in 12 hours or 12 hours ago gives "0", overdue by 3.5 days gives "-3". Once
        /// CompletedDate holds any non-default date the text "Complete" is returned, whatever the
        /// Completed flag says.
        /// </summary>
        [DevExpress.Xpo.NonPersistent]
        public string DaysRemaining => ((CompletedDate == new DateTime()) ? ((DueDate - DateTime.Now).Days.ToString()) : "Complete");

        /// <summary>
        /// Represents a days to complete as Integer the number or string "Still Active" if item still active. 
        /// </summary>
        [DevExpress.Xpo.NonPersistent]
        public string DaysToComplete => CompletedDate == new DateTime() ? "Still Active" : (CompletedDate - IssueDate).Days.ToString();

        /// <summary>
        /// Counts distinct TestID references over every detail line, active or not. Two lines for
        /// the same test count once, and lines with no test share one null entry that still adds 1.
        /// For example, tests A, A, B and one empty line give 3. Reading it loads the detail
        /// collection if needed.
        /// </summary>
        [DevExpress.Xpo.NonPersistent]
        public int NumberOfAttachedTests => HQMS_ServiceRequestDetails.Select(d => d.TestID).Distinct().Count();
        /// <summary>
        /// Returns the locks held on this request.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IList<Locking.LockDescriptor> GetLocks()
        {
            // Returns at most one descriptor, built from this request's own lock columns with the
            // key as document number, and an empty list when Locked is false. Both results are
            // arrays, so the returned IList is fixed-size and Add or Remove on it throws
            // NotSupportedException.
            return Locked ?
                new Locking.LockDescriptor[] { new Locking.LockDescriptor() { DocumentNumber = ServiceRequestID.ToString(), LockedBy = LockedBy, LockedOnForm = LockedOnForm, LockedDate = LockedDate } }
                : new Locking.LockDescriptor[] { };
        }

        public void LockRelatedEntities(string userName, DateTime lockedDate, string formName)
        {
           
        }

        public void UnLockRelatedEntities()
        {
            

        }
        /// <summary>
        /// Deletes bottom-up: each detail's files, then the detail, then files attached directly to
        /// the request, then comments, and the request last, so no child is left referring to a
        /// request already deleted. Each collection is copied with ToArray first, so the loop is
        /// unaffected when a deletion removes the item from the live association collection. With
        /// no children only the request itself is deleted.
        /// </summary>
        public void DeleteWithChilds()
        {
            // delete service request detail
            foreach (var item in HQMS_ServiceRequestDetails.ToArray())
            {
                // delete child files
                foreach (var file in item.HQMS_ServiceRequestFiles.ToArray())
                    file.Delete();

                item.Delete();
            }

            foreach (var file in HQMS_ServiceRequestFiles.ToArray())
            {
                file.Delete();
            }

            foreach (var item in HQMS_ServiceRequestComments.ToArray())
            {
                item.Delete();
            }

            // delete self
            Delete();
        }
    }

    // Independent Columns

    #region HQMS_ServiceRequest

    // HQMS_ServiceRequest
    public partial class HQMS_ServiceRequest
    {
        #region ServiceRequestID

        int fServiceRequestID;
        [DevExpress.Xpo.Key(true)]
        public int ServiceRequestID
        {
            get
            {
                return fServiceRequestID;
            }
            set
            {
                // SetPropertyValue stores the value and raises XPO's change notification, which
                // marks the object modified so the column is written on the next save; every
                // setter in this class follows the same pattern.
                SetPropertyValue<int>(nameof(ServiceRequestID), ref fServiceRequestID, value);
            }
        }
        #endregion

        #region Code

        string fCode;
        [DevExpress.Xpo.Size(50)]
        public string Code
        {
            get
            {
                return fCode;
            }
            set
            {
                SetPropertyValue<string>(nameof(Code), ref fCode, value);
            }
        }
        #endregion

        #region Description

        string fDescription;
        [DevExpress.Xpo.Size(200)]
        public string Description
        {
            get
            {
                return fDescription;
            }
            set
            {
                SetPropertyValue<string>(nameof(Description), ref fDescription, value);
            }
        }
        #endregion

        #region SerialLotNumber

        string fSerialLotNumber;
        [DevExpress.Xpo.Size(50)]
        public string SerialLotNumber
        {
            get
            {
                return fSerialLotNumber;
            }
            set
            {
                SetPropertyValue<string>(nameof(SerialLotNumber), ref fSerialLotNumber, value);
            }
        }
        #endregion

        #region RequestCode

        string fRequestCode;
        [DevExpress.Xpo.Size(50)]
        public string RequestCode
        {
            get
            {
                return fRequestCode;
            }
            set
            {
                SetPropertyValue<string>(nameof(RequestCode), ref fRequestCode, value);
            }
        }
        #endregion

        #region IssueDate

        DateTime fIssueDate;
        public DateTime IssueDate
        {
            get
            {
                return fIssueDate;
            }
            set
            {
                SetPropertyValue<DateTime>(nameof(IssueDate), ref fIssueDate, value);
            }
        }
        #endregion

        #region DueDate

        DateTime fDueDate;
        public DateTime DueDate
        {
            get
            {
                return fDueDate;
            }
            set
            {
                SetPropertyValue<DateTime>(nameof(DueDate), ref fDueDate, value);
            }
        }
        #endregion

        #region PONumber

        string fPONumber;
        [DevExpress.Xpo.Size(50)]
        public string PONumber
        {
            get
            {
                return fPONumber;
            }
            set
            {
                SetPropertyValue<string>(nameof(PONumber), ref fPONumber, value);
            }
        }
        #endregion

        #region PDFFileName

        string fPDFFileName;
        /// <summary>
        /// Holds a file name of up to 2000 characters; the PDF bytes themselves are kept separately
        /// in PDFFile.
        /// </summary>
        [DevExpress.Xpo.Size(2000)]
        public string PDFFileName
        {
            get
            {
                return fPDFFileName;
            }
            set
            {
                SetPropertyValue<string>(nameof(PDFFileName), ref fPDFFileName, value);
            }
        }
        #endregion

        #region SortOrder

        int fSortOrder;
        /// <summary>
        /// ColumnDbDefaultValue only sets the database column default used when XPO creates the
        /// schema; the field of a new in-memory object starts at the type default.
        /// </summary>
        [DevExpress.Xpo.ColumnDbDefaultValue(@"((0))")]
        public int SortOrder
        {
            get
            {
                return fSortOrder;
            }
            set
            {
                SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value);
            }
        }
        #endregion

        #region IsActive

        bool fIsActive;
        public bool IsActive
        {
            get
            {
                return fIsActive;
            }
            set
            {
                SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value);
            }
        }
        #endregion

        #region RowVersion

        int fRowVersion;
        /// <summary>
        /// The column default is 1, but a new object's field holds 0 until code assigns it, and
        /// nothing in this class changes it on save.
        /// </summary>
        [DevExpress.Xpo.ColumnDbDefaultValue(@"((1))")]
        public int RowVersion
        {
            get
            {
                return fRowVersion;
            }
            set
            {
                SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value);
            }
        }
        #endregion

        #region CreatedBy

        string fCreatedBy;
        /// <summary>
        /// user_name() and getdate() are SQL Server functions giving the database user and server
        /// time as column defaults; the properties themselves start null and the default DateTime
        /// on a new object.
        /// </summary>
        [DevExpress.Xpo.Size(50)]
        [DevExpress.Xpo.ColumnDbDefaultValue(@"(user_name())")]
        public string CreatedBy
        {
            get
            {
                return fCreatedBy;
            }
            set
            {
                SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value);
            }
        }
        #endregion

        #region CreateDate

        DateTime fCreateDate;
        [DevExpress.Xpo.ColumnDbDefaultValue(@"(getdate())")]
        public DateTime CreateDate
        {
            get
            {
                return fCreateDate;
            }
            set
            {
                SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value);
            }
        }
        #endregion

        #region LastModifiedBy

        string fLastModifiedBy;
        [DevExpress.Xpo.Size(50)]
        [DevExpress.Xpo.ColumnDbDefaultValue(@"(user_name())")]
        public string LastModifiedBy
        {
            get
            {
                return fLastModifiedBy;
            }
            set
            {
                SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value);
            }
        }
        #endregion

        #region LastModifiedDate

        DateTime fLastModifiedDate;
        public DateTime LastModifiedDate
        {
            get
            {
                return fLastModifiedDate;
            }
            set
            {
                SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value);
            }
        }
        #endregion
        #region NoteID

        int fNoteID;
        public int NoteID
        {
            get { return fNoteID; }
            set { SetPropertyValue(nameof(NoteID), ref fNoteID, value); }
        }
        #endregion

        #region Locked

        /// <summary>
        /// Locked, LockedBy, LockedDate and LockedOnForm are separate columns read together by
        /// GetLocks; clearing Locked leaves the other three as they were unless the caller resets
        /// them.
        /// </summary>
        bool fLocked;
        public bool Locked
        {
            get { return fLocked; }
            set { SetPropertyValue(nameof(Locked), ref fLocked, value); }
        }
        #endregion

        #region LockedBy

        string fLockedBy;
        [DevExpress.Xpo.Size(50)]
        public string LockedBy
        {
            get { return fLockedBy; }
            set { SetPropertyValue(nameof(LockedBy), ref fLockedBy, value); }
        }
        #endregion

        #region LockedDate

        DateTime fLockedDate;
        public DateTime LockedDate
        {
            get { return fLockedDate; }
            set { SetPropertyValue(nameof(LockedDate), ref fLockedDate, value); }
        }
        #endregion

        #region LockedOnForm

        string fLockedOnForm;
        [DevExpress.Xpo.Size(50)]
        public string LockedOnForm
        {
            get { return fLockedOnForm; }
            set { SetPropertyValue(nameof(LockedOnForm), ref fLockedOnForm, value); }
        }
        #endregion

        #region Comment

        string fComment;
        /// <summary>
        /// Size(-1) is XPO's unlimited size, mapping the column to the provider's largest text type
        /// instead of a fixed length.
        /// </summary>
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
        #endregion

        #region CompletedDate

        DateTime fCompletedDate;
        /// <summary>
        /// The day-count properties treat the default DateTime here as still open; any other date,
        /// even a future one, counts as complete, and setting Completed alone changes none of them.
        /// DaysToComplete takes whole days from IssueDate to this date: finishing 10.9 days after
        /// issue gives "10".
        /// </summary>
        public DateTime CompletedDate
        {
            get { return fCompletedDate; }
            set { SetPropertyValue(nameof(CompletedDate), ref fCompletedDate, value); }
        }
        #endregion

        #region Completed

        bool fCompleted;
        public bool Completed
        {
            get { return fCompleted; }
            set { SetPropertyValue(nameof(Completed), ref fCompleted, value); }
        }
        #endregion

        #region Void

        bool fVoid;
        /// <summary>
        /// Void, VoidDate and VoidReason are set independently of each other and of the completion
        /// columns; the computed properties read none of them.
        /// </summary>
        public bool Void
        {
            get { return fVoid; }
            set { SetPropertyValue(nameof(Void), ref fVoid, value); }
        }
        #endregion

        #region VoidDate

        DateTime fVoidDate;
        public DateTime VoidDate
        {
            get { return fVoidDate; }
            set { SetPropertyValue(nameof(VoidDate), ref fVoidDate, value); }
        }
        #endregion

        #region VoidReason

        string fVoidReason;
        [DevExpress.Xpo.Size(500)]
        public string VoidReason
        {
            get { return fVoidReason; }
            set { SetPropertyValue(nameof(VoidReason), ref fVoidReason, value); }
        }
        #endregion

        #region SatisfactionRating

        int fSatisfactionRating;
        /// <summary>
        /// No range is enforced here; a new object holds 0 until a rating is set.
        /// </summary>
        public int SatisfactionRating
        {
            get { return fSatisfactionRating; }
            set { SetPropertyValue(nameof(SatisfactionRating), ref fSatisfactionRating, value); }
        }
        #endregion

        #region SatisfactionNotes

        string fSatisfactionNotes;
        [DevExpress.Xpo.Size(-1)]
        public string SatisfactionNotes
        {
            get { return fSatisfactionNotes; }
            set { SetPropertyValue(nameof(SatisfactionNotes), ref fSatisfactionNotes, value); }
        }
        #endregion
        #region RespondToEmail

        string fRespondToEmail;
        [DevExpress.Xpo.Size(2000)]
        public string RespondToEmail
        {
            get { return fRespondToEmail; }
            set { SetPropertyValue(nameof(RespondToEmail), ref fRespondToEmail, value); }
        }
        #endregion
    }

    #endregion HQMS_ServiceRequest

    // Dependant Columns

    #region HQMS_ServiceProvider

    // HQMS_ServiceProvider
    public partial class HQMS_ServiceRequest
    {
        #region ServiceProviderID

        HQMS_ServiceProvider fServiceProviderID;
        /// <summary>
        /// Holds the provider object, not a number; the Association attribute makes XPO store the
        /// provider's key in this row's foreign-key column.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestReferencesHQMS_ServiceProvider")]
        public HQMS_ServiceProvider ServiceProviderID
        {
            get
            {
                return fServiceProviderID;
            }
            set
            {
                SetPropertyValue<HQMS_ServiceProvider>(nameof(ServiceProviderID), ref fServiceProviderID, value);
            }
        }
        #endregion
    }

    #endregion HQMS_ServiceProvider

    #region HQMS_ServiceRequestDetail

    // HQMS_ServiceRequestDetail
    public partial class HQMS_ServiceRequest
    {
        /// <summary>
        /// Pairs by name with HQMS_ServiceRequestDetail.ServiceRequestID, so assigning a request on
        /// a detail adds the detail here and adding a detail here sets its ServiceRequestID.
        /// GetCollection loads the children lazily on first access.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestDetailReferencesHQMS_ServiceRequest")]
        public DevExpress.Xpo.XPCollection<HQMS_ServiceRequestDetail> HQMS_ServiceRequestDetails
        {
            get
            {
                return GetCollection<HQMS_ServiceRequestDetail>(nameof(HQMS_ServiceRequestDetails));
            }
        }
    }

    #endregion HQMS_ServiceRequestDetail

    #region HQMS_ServiceRequestFile

    // HQMS_ServiceRequestFile
    public partial class HQMS_ServiceRequest
    {
        /// <summary>
        /// Request-level files; each detail has its own file collection under a different
        /// association name, so the two lists are maintained separately and DeleteWithChilds walks
        /// both.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestFileReferencesHQMS_ServiceRequest")]
        public DevExpress.Xpo.XPCollection<HQMS_ServiceRequestFile> HQMS_ServiceRequestFiles
        {
            get
            {
                return GetCollection<HQMS_ServiceRequestFile>(nameof(HQMS_ServiceRequestFiles));
            }
        }
    }

    #endregion HQMS_ServiceRequestFile

    #region HQMS_ServiceRequestComment

    // HQMS_ServiceRequestComment
    public partial class HQMS_ServiceRequest
    {
        /// <summary>
        /// Pairs by name with HQMS_ServiceRequestComment.ServiceRequestID, so setting that property
        /// on a comment places it in this collection.
        /// </summary>
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestCommentReferencesHQMS_ServiceRequest")]
        public DevExpress.Xpo.XPCollection<HQMS_ServiceRequestComment> HQMS_ServiceRequestComments
        {
            get
            {
                return GetCollection<HQMS_ServiceRequestComment>(nameof(HQMS_ServiceRequestComments));
            }
        }
    }

    #endregion HQMS_ServiceRequestComment

    #region HQMS_ResultsHeader

    // HQMS_ResultsHeader
    public partial class HQMS_ServiceRequest
    {
        #region ResultsHeaderID

        HQMS_ResultsHeader fResultsHeaderID;
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestReferencesHQMS_ResultsHeader")]
        public HQMS_ResultsHeader ResultsHeaderID
        {
            get
            {
                return fResultsHeaderID;
            }
            set
            {
                SetPropertyValue<HQMS_ResultsHeader>(nameof(ResultsHeaderID), ref fResultsHeaderID, value);
            }
        }
        #endregion
    }

    #endregion HQMS_ResultsHeader

    #region HQMS_Items

    // HQMS_Items
    public partial class HQMS_ServiceRequest
    {
        #region ItemID

        HQMS_Items_1 fItemID;
        [DevExpress.Xpo.Size(50)]
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestReferencesHQMS_Items_1")]
        public HQMS_Items_1 ItemID
        {
            get
            {
                return fItemID;
            }
            set
            {
                SetPropertyValue<HQMS_Items_1>(nameof(ItemID), ref fItemID, value);
            }
        }
        #endregion
    }

    #endregion HQMS_Items

    #region HQMS_Inspection

    // HQMS_Inspection
    public partial class HQMS_ServiceRequest
    {
        #region InspectionID

        HQMS_Inspection fInspectionID;
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestReferencesHQMS_Inspection")]
        public HQMS_Inspection InspectionID
        {
            get
            {
                return fInspectionID;
            }
            set
            {
                SetPropertyValue<HQMS_Inspection>(nameof(InspectionID), ref fInspectionID, value);
            }
        }
        #endregion
    }

    #endregion HQMS_Inspection

    #region HQMS_ReportStorage

    // HQMS_ReportStorage
    public partial class HQMS_ServiceRequest
    {
        #region ReportID

        HQMS_ReportStorage fReportID;
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestReferencesHQMS_ReportStorage")]
        public HQMS_ReportStorage ReportID
        {
            get
            {
                return fReportID;
            }
            set
            {
                SetPropertyValue<HQMS_ReportStorage>(nameof(ReportID), ref fReportID, value);
            }
        }

        #region PDFFile

        /// <summary>
        /// Holds the whole PDF in an unlimited binary column. Because it is not marked as delayed,
        /// it is loaded together with the rest of the row, so reading many requests also reads
        /// every stored file.
        /// </summary>
        byte[] fPDFFile;
        [DevExpress.Xpo.Size(-1)]
        [DevExpress.Xpo.MemberDesignTimeVisibility(true)]
        public byte[] PDFFile
        {
            get
            {
                return fPDFFile;
            }
            set
            {
                SetPropertyValue<byte[]>(nameof(PDFFile), ref fPDFFile, value);
            }
        }
        #endregion

        #endregion
    }

    #endregion HQMS_ReportStorage
    #region HQMS_CompanyLocation

    // HQMS_CompanyLocation
    public partial class HQMS_ServiceRequest
    {
        #region CompanyLocationID

        HQMS_CompanyLocation fCompanyLocationID;
        [DevExpress.Xpo.Association(@"HQMS_ServiceRequestReferencesHQMS_CompanyLocation")]
        public HQMS_CompanyLocation CompanyLocationID
        {
            get
            {
                return fCompanyLocationID;
            }
            set
            {
                SetPropertyValue<HQMS_CompanyLocation>(nameof(CompanyLocationID), ref fCompanyLocationID, value);
            }
        }
        #endregion
    }

    #endregion HQMS_CompanyLocation
}
