/*
 * Defines the persistent XPO object for one inspection results header and the static helpers that
 * create and number it. GetNextDocumentNumber reserves a document number by reading the setup row
 * with key 1, bumping its counter and saving it at once, while Create builds an unsaved header
 * with default values in a caller's session. A header links to its test detail rows:
 * TestsRemaining counts the rows still lacking a result, and RecreateDetails builds a fresh set of
 * rows from a stored-procedure helper and points each one at this header. The ILockable members
 * report the lock state stored in the Locked fields, and the nested Fields class supplies property
 * operands for building criteria.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TordaVo.Helpers;
using TordaVo.Locking;
using TordaVo.Security;
using TordaVo.UpdateOnlyModFields;
using TordaVo.ValueConverters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TordaVo.SELVOZODev
{
    /// <summary>
    /// Because XPLiteObject has no built-in optimistic-lock field, RowVersion here is an ordinary
    /// column that code must set itself, as Create does with 1. Locking support comes through
    /// ILockable, whose members are below.
    /// </summary>
    public class HQMS_ResultsHeader : XPLiteObject, ILockable
    {
        /// <summary>
        /// Holds timing text from the most recent GetNextDocumentNumber call. It is static, so
        /// every caller in the process shares it and each call overwrites it. When the setup row is
        /// missing it keeps only the first entry.
        /// </summary>
        public static string timerMessage;


        /// <summary>
        /// The numeric values double as primary keys into HQMS_SysCodes. Create and MoveToHistory
        /// cast a member to int and pass it to GetObjectByKey, so renumbering a member changes
        /// which code row a header points to.
        /// </summary>
        public enum DocumentStatusType
        {
            History = 5001,

            Void = 5002,

            New = 5003,
            Hold = 5004,
            Testing = 5005
        }


        /// <summary>
        /// XPO needs this constructor to bind the object to a session when loading rows or creating
        /// new ones.
        /// </summary>
        public HQMS_ResultsHeader(Session session) : base(session) {}
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Place here your initialization code.

            
        }

        #region Calculated Fields
        /// <summary>
        /// Calculated field that executes a view that returns the total number of 
        /// open tests as TestsRemaining.
        /// </summary>
        public int TestsRemaining
        {
            // Each read runs a database query and does not cache the value, so avoid reading it
            // inside tight loops or bindings that refresh often.
            get
            {
                // Stays 0 when the view comes back with no rows.
                int testsRemaining = 0;

                XPView view = new XPView(this.Session, typeof(HQMS_Results));
                // The property has no grouping (the false argument), so Count() is an aggregate
                // over every matching HQMS_Results row and the view yields one row holding the
                // total.
                view.Properties.Add(new ViewProperty("TestsRemaining", SortDirection.Ascending, "Count()", false, true));
                // A test counts as open only when both quantities are null. A row with QtyPassed
                // set and QtyFailed null counts as answered. The header match uses this header's
                // key, so a header not yet saved is matched against its unsaved key value.
                view.Criteria = CriteriaOperator.Parse("IsNull(QtyPassed) && IsNull(QtyFailed) && ResultsHeaderID = ?", this.ResultsHeaderID);
                if (view.Count > 0)
                {
                    // Convert.ToInt32 is needed because the view cell is an object boxing the
                    // aggregate result.
                    testsRemaining = Convert.ToInt32(view[0]["TestsRemaining"]);
                }
                return testsRemaining;
            }
        }
        #endregion


        /// <summary>
        /// The placeholder uses key -1 and the display text "&lt;None&gt;". It is built in the unit
        /// of work passed in. The return type is object so it can serve where an untyped entity is
        /// expected.
        /// </summary>
        public static object GetNullEntity(UnitOfWork session)
        {
            //Create an entity and set the property(ies) to represent a "none" value.  
            return new HQMS_ResultsHeader(session) { ResultsHeaderID = -1, DocumentNumber = "<None>" };
        }

        /// <summary>
        /// this function retrieves the next available document number for the HQMS_ResultsHeader table using the HQMS_Setup table.  
        /// The record with the key 1 is retrieved from the HQMS_Setup table.  The LastDocumentNumber record is incremented by 1, 
        /// the setup record is then saved.  The formatted document number is then returned.
        /// </summary>
        public static string GetNextDocumentNumber()
        {
            // Clears the text left by the previous call before new timings are appended.
            timerMessage = string.Empty;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            //Create a session using the connection string from the XPODataLayer (No Related stuff).
            Session session = new FastSession(XpoDefault.DataLayer) { TrackPropertiesModifications = true };

            // Passing true makes XPO reload the row from the database and skip its object cache,
            // so the counter read here is the one currently stored rather than a cached copy.
            var setup = session.GetObjectByKey<HQMS_Setup>(1, true);
            stopwatch.Stop();
            timerMessage += "Get Setup Record : " + stopwatch.Elapsed.TotalSeconds + Environment.NewLine;

            string documentPrefix = string.Empty;

            int docCount = 0;

            // Returns null with no number reserved when the setup row with key 1 does not exist,
            // so callers must handle a null document number.
            if (setup == null)
            {
                return null;
            }
            else
            {
                stopwatch.Restart();
                documentPrefix = setup.DocumentPrefix;
                // Captures the counter before it is incremented, so the number returned is the
                // stored value and the setup row is left pointing at the next one. For example, a
                // stored 41 returns 41's formatted text and saves 42.
                docCount = setup.LastDocumentNumber;
                setup.LastDocumentNumber = setup.LastDocumentNumber + 1;
                setup.LastModifiedBy = QESXPO_Globals.UserName;
                setup.LastModifiedDate = DateTime.Now;
                // The row version is raised by hand together with the counter so the saved setup
                // row carries a new version.
                setup.RowVersion = setup.RowVersion + 1; // This is needed because the optimistic concurrency flag is not attribute based.
                stopwatch.Stop();
                timerMessage += "setting setup variables : " + stopwatch.Elapsed.TotalSeconds + Environment.NewLine;

                stopwatch.Restart();
                // Saving through a plain Session writes the row at once, outside any unit of work
                // the caller holds. The number is therefore used up even if the header that uses
                // it is never saved.
                session.Save(setup);
                stopwatch.Stop();
                timerMessage += "Save Setup Record : " + stopwatch.Elapsed.TotalSeconds + Environment.NewLine;
                // The prefix becomes part of a custom numeric format string followed by seven zero
                // placeholders. With prefix "QA" and a counter of 41, the format "QA0000000" gives
                // "QA0000041". Values above seven digits print in full. Characters in the prefix
                // that are format symbols, such as 0, # or %, are interpreted rather than copied.
                string format = documentPrefix + "0000000";

                return docCount.ToString(format);

            }

        }
        /// <summary>
        /// This method initializes the HQMS_Results table with values to remove dependency on stored sprocedures 
        /// versus a direct Xpo record create in the HQMS_Results Create procedure.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="userName">The Initializing User</param>
        public static HQMS_ResultsHeader Create(Session session, string userName)
        {
            // Builds the header in the given session and does not save it. The caller must commit
            // the session or unit of work for the record to persist. DocumentNumber, InspectionID
            // and ItemID are not set here, so the caller must assign them before RecreateDetails
            // can run.
            HQMS_ResultsHeader resultsHeader = new HQMS_ResultsHeader(session);
            {
                // If no HQMS_SysCodes row has the New key, GetObjectByKey returns null and the
                // header starts with no status.
                resultsHeader.DocumentStatusSID = session.GetObjectByKey<HQMS_SysCodes>((int)DocumentStatusType.New);
                resultsHeader.BatchQty = 1;
                resultsHeader.ControlDocumentType = "None";
                resultsHeader.SalesOrderHeaderID = null;
                resultsHeader.OperationID = null;
                resultsHeader.VendorID = null;
                resultsHeader.LocationID = null;
                resultsHeader.SimpleTrackingNumber = null;
                resultsHeader.ReceiptID = null;
                resultsHeader.POLineNumber = null;
                resultsHeader.TotalQtyPassed = null;
                resultsHeader.TotalQtyFailed = null;
                resultsHeader.Qty = null;
                resultsHeader.Cycle = 1;
                // Fixed sys-code key for the default ApplyTo value. It yields null in the same way
                // when that row is absent.
                resultsHeader.ApplyToSID = session.GetObjectByKey<HQMS_SysCodes>(1001);
                resultsHeader.GradeID = null;
                resultsHeader.InPlaceGroupSID = null;
                resultsHeader.Duplicate = null;
                resultsHeader.DuplicatedResultHeaderID = null;
                resultsHeader.TrackingID = null;
                resultsHeader.LotNumber = null;
                resultsHeader.NoteID = null;
                resultsHeader.ExternalTest = null;
                // Starts the hand-maintained row version at 1, since the base class keeps no
                // version of its own.
                resultsHeader.RowVersion = 1;
                resultsHeader.CreatedBy = userName;
                resultsHeader.CreateDate = DateTime.Now;
                resultsHeader.UserDefined2SID = null;
                resultsHeader.UserDefined3SID = null;
                resultsHeader.UserDefined4SID = null;
                resultsHeader.UserDefined5SID = null;
                resultsHeader.UserDefined6SID = null;
                // DateTime is not nullable here, so MinValue stands for "no date". The string user
                // fields below start as empty strings and pass through the value converters
                // declared on their properties.
                resultsHeader.UserDefined1 = DateTime.MinValue;
                resultsHeader.UserDefined2 = string.Empty;
                resultsHeader.UserDefined3 = string.Empty;
                resultsHeader.UserDefined4 = string.Empty;
                resultsHeader.UserDefined5 = string.Empty;
                resultsHeader.UserDefined6 = string.Empty;
                resultsHeader.Locked = null;
            }
            return resultsHeader;
        }

        /// <summary>
        /// Returns true in every case and does not inspect HQMS_Resultss or TestsRemaining.
        /// </summary>
        public bool AllResultsHaveEntries
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the document status of this header to History.
        /// </summary>
        public void MoveToHistory()
        {
            // Changes only the status reference in memory. The session must be committed for the
            // change to reach the database, and a missing History code row sets the status to
            // null.
            this.DocumentStatusSID = this.Session.GetObjectByKey<HQMS_SysCodes>((int)DocumentStatusType.History);
        }

        #region ILockable Members
        /// <summary>
        /// Comes from the XPO class metadata, so it follows any table-name mapping rather than the
        /// class name.
        /// </summary>
        public string Table { get { return this.ClassInfo.TableName; } }
        /// <summary>
        /// Returns a new list each call, holding at most one descriptor built from this header's
        /// own lock fields.
        /// </summary>
        public IList<LockDescriptor> GetLocks()
        {
            List<LockDescriptor> locks = new List<LockDescriptor>();

            // Only an explicit true counts as locked. Both null and false yield an empty list, and
            // the non-persistent IsLocked flag is not consulted.
            if (Locked != null && Locked.Value)
            {
                locks.Add(new LockDescriptor()
                {
                    DocumentNumber = DocumentNumber,
                    LockedBy = LockedBy,
                    LockedOnForm = LockedOnForm,
                    LockedDate = LockedDate
                });
            }
            return locks;
        }

        /// <summary>
        /// Builds a fresh set of detail rows for this header and returns them without saving.
        /// Nothing here removes the rows already in HQMS_Resultss, so the caller decides what
        /// happens to them and commits the session.
        /// </summary>
        public IEnumerable<HQMS_Results> RecreateDetails()
        {
            var batchQty = this.BatchQty;
            // InspectionID is dereferenced without a null check, so a header with no inspection
            // throws here before the helper runs.
            var inspectionID = this.InspectionID.InspectionID;
            var userName = QESXPO_Globals.UserName;
            // A header with no item sends an empty item key to the helper instead of null.
            var itemID = ItemID?.ItemID ?? "";

            // The helper receives this header's session, so the records it returns live in that
            // same session and can be committed with the header.
            var createResults = SprocHelperEx.ALVELIO_HQMS_prc_GetInspectionTestsForResultsEntry(
                                Session, batchQty, inspectionID, userName, itemID);

            foreach (var record in createResults)
            {
                // Setting the reference on each record also adds it to this header's HQMS_Resultss
                // collection through the shared association.
                record.ResultsHeaderID = this;
            }

            return createResults;
        }

        public void LockRelatedEntities(string userName, DateTime lockedDate, string formName)
        {
            //Nothing to do here.

        }

        public void UnLockRelatedEntities()
        {
            //Nothing to do here.
        }

        /// <summary>
        /// Kept only in memory and never stored. It is separate from the persistent Locked field
        /// that GetLocks reads, and nothing in this class sets it.
        /// </summary>
        [NonPersistent]
        public bool IsLocked { get; set; }
         #endregion

        #region Persistent Properties
        int fResultsHeaderID;
        [Key(true)]
        public int ResultsHeaderID
        {
            get { return fResultsHeaderID; }
            // SetPropertyValue stores the value, raises change notification and records the
            // property as modified. Every persistent setter below follows the same pattern, and
            // the name string must match the property name.
            set { SetPropertyValue<int>("ResultsHeaderID", ref fResultsHeaderID, value); }
        }

        string fOwner;
        [Size(50)]
        public string Owner
        {
            get { return fOwner; }
            set { SetPropertyValue<string>("Owner", ref fOwner, value); }
        }

        string fDocumentNumber;
        [Size(50)]
        public string DocumentNumber
        {
            get { return fDocumentNumber; }
            set { SetPropertyValue<string>("DocumentNumber", ref fDocumentNumber, value); }
        }

        HQMS_SysCodes fDocumentStatusSID;
        /// <summary>
        /// Association names must match the attribute on the other class's collection, so renaming
        /// one side breaks the pairing. This one links the status code row, and the other
        /// HQMS_SysCodes links use different names to keep them apart.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_SysCodes1")]
        public HQMS_SysCodes DocumentStatusSID
        {
            get { return fDocumentStatusSID; }
            set { SetPropertyValue<HQMS_SysCodes>("DocumentStatusSID", ref fDocumentStatusSID, value); }
        }

        bool? fDuplicate;
        public bool? Duplicate
        {
            get { return fDuplicate; }
            set { SetPropertyValue<bool?>("Duplicate", ref fDuplicate, value); }
        }

        int? fDuplicatedResultHeaderID;
        public int? DuplicatedResultHeaderID
        {
            get { return fDuplicatedResultHeaderID; }
            set { SetPropertyValue<int?>("DuplicatedResultHeaderID", ref fDuplicatedResultHeaderID, value); }
        }

        /// <summary>
        /// This and the other non-nullable DateTime columns default to DateTime.MinValue when never
        /// set, which the database column must be able to store.
        /// </summary>
        DateTime fCompleteByDate;
        public DateTime CompleteByDate
        {
            get { return fCompleteByDate; }
            set { SetPropertyValue<DateTime>("CompleteByDate", ref fCompleteByDate, value); }
        }

        DateTime fUserDefinedTime;
        public DateTime UserDefinedTime
        {
            get { return fUserDefinedTime; }
            set { SetPropertyValue<DateTime>("UserDefinedTime", ref fUserDefinedTime, value); }
        }

        DateTime fSampleDateTime;
        public DateTime SampleDateTime
        {
            get { return fSampleDateTime; }
            set { SetPropertyValue<DateTime>("SampleDateTime", ref fSampleDateTime, value); }
        }

        DateTime fTestingTimeStart;
        public DateTime TestingTimeStart
        {
            get { return fTestingTimeStart; }
            set { SetPropertyValue<DateTime>("TestingTimeStart", ref fTestingTimeStart, value); }
        }

        DateTime fTestingTimeEnd;
        public DateTime TestingTimeEnd
        {
            get { return fTestingTimeEnd; }
            set { SetPropertyValue<DateTime>("TestingTimeEnd", ref fTestingTimeEnd, value); }
        }

        HQMS_Inspection fInspectionID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_Inspection")]
        public HQMS_Inspection InspectionID
        {
            get { return fInspectionID; }
            set { SetPropertyValue<HQMS_Inspection>("InspectionID", ref fInspectionID, value); }
        }

        string fControlDocumentType;
        [Size(50)]
        public string ControlDocumentType
        {
            get { return fControlDocumentType; }
            set { SetPropertyValue<string>("ControlDocumentType", ref fControlDocumentType, value); }
        }

        /// <summary>
        /// The converter changes values as they pass between the property and the database column.
        /// The same attribute is repeated on the other string columns that carry it.
        /// </summary>
        string fWorkOrderNumber;
        [Size(50)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string WorkOrderNumber
        {
            get { return fWorkOrderNumber; }
            set { SetPropertyValue<string>("WorkOrderNumber", ref fWorkOrderNumber, value); }
        }

        int? fSalesOrderHeaderID;
        public int? SalesOrderHeaderID
        {
            get { return fSalesOrderHeaderID; }
            set { SetPropertyValue<int?>("SalesOrderHeaderID", ref fSalesOrderHeaderID, value); }
        }

        string fSalesOrderNumber;
        [Size(50)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string SalesOrderNumber
        {
            get { return fSalesOrderNumber; }
            set { SetPropertyValue<string>("SalesOrderNumber", ref fSalesOrderNumber, value); }
        }

        string fPurchaseOrderNumber;
        [Size(50)]
        public string PurchaseOrderNumber
        {
            get { return fPurchaseOrderNumber; }
            set { SetPropertyValue<string>("PurchaseOrderNumber", ref fPurchaseOrderNumber, value); }
        }

        string fUserDefinedNumber;
        [Size(50)]
        public string UserDefinedNumber
        {
            get { return fUserDefinedNumber; }
            set { SetPropertyValue<string>("UserDefinedNumber", ref fUserDefinedNumber, value); }
        }

        int? fOperationID;
        public int? OperationID
        {
            get { return fOperationID; }
            set { SetPropertyValue<int?>("OperationID", ref fOperationID, value); }
        }

        HQMS_Vendor_1 fVendorID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_Vendor_1")]
        public HQMS_Vendor_1 VendorID
        {
            get { return fVendorID; }
            set { SetPropertyValue<HQMS_Vendor_1>("VendorID", ref fVendorID, value); }
        }

        int? fLocationID;
        public int? LocationID
        {
            get { return fLocationID; }
            set { SetPropertyValue<int?>("LocationID", ref fLocationID, value); }
        }

        int? fTrackingID;
        public int? TrackingID
        {
            get { return fTrackingID; }
            set { SetPropertyValue<int?>("TrackingID", ref fTrackingID, value); }
        }

        string fSimpleTrackingNumber;
        [Size(200)]
        public string SimpleTrackingNumber
        {
            get { return fSimpleTrackingNumber; }
            set { SetPropertyValue<string>("SimpleTrackingNumber", ref fSimpleTrackingNumber, value); }
        }

        string fLotNumber;
        [Size(50)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string LotNumber
        {
            get { return fLotNumber; }
            set { SetPropertyValue<string>("LotNumber", ref fLotNumber, value); }
        }

        string fReferenceNumber;
        [Size(50)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string ReferenceNumber
        {
            get { return fReferenceNumber; }
            set { SetPropertyValue<string>("ReferenceNumber", ref fReferenceNumber, value); }
        }

        string fPOReceiptNumber;
        [Size(50)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string POReceiptNumber
        {
            get { return fPOReceiptNumber; }
            set { SetPropertyValue<string>("POReceiptNumber", ref fPOReceiptNumber, value); }
        }

        int? fReceiptID;
        public int? ReceiptID
        {
            get { return fReceiptID; }
            set { SetPropertyValue<int?>("ReceiptID", ref fReceiptID, value); }
        }

        int? fPOLineNumber;
        public int? POLineNumber
        {
            get { return fPOLineNumber; }
            set { SetPropertyValue<int?>("POLineNumber", ref fPOLineNumber, value); }
        }

        decimal? fTotalQtyPassed;
        public decimal? TotalQtyPassed
        {
            get { return fTotalQtyPassed; }
            set { SetPropertyValue<decimal?>("TotalQtyPassed", ref fTotalQtyPassed, value); }
        }

        decimal? fTotalQtyFailed;
        public decimal? TotalQtyFailed
        {
            get { return fTotalQtyFailed; }
            set { SetPropertyValue<decimal?>("TotalQtyFailed", ref fTotalQtyFailed, value); }
        }

        decimal? fQty;
        public decimal? Qty
        {
            get { return fQty; }
            set { SetPropertyValue<decimal?>("Qty", ref fQty, value); }
        }

        int fCycle;
        public int Cycle
        {
            get { return fCycle; }
            set { SetPropertyValue<int>("Cycle", ref fCycle, value); }
        }

        /// <summary>
        /// Passed unchanged to the stored-procedure helper in RecreateDetails. Create sets it to 1.
        /// </summary>
        decimal fBatchQty;
        public decimal BatchQty
        {
            get { return fBatchQty; }
            set { SetPropertyValue<decimal>("BatchQty", ref fBatchQty, value); }
        }

        HQMS_Items_1 fItemID;
        /// <summary>
        /// Size applies to the foreign-key column holding the item's key, which RecreateDetails
        /// reads as ItemID.ItemID.
        /// </summary>
        [Size(50)]
        [Association("HQMS_ResultsHeaderReferencesHQMS_Items_1")]
        public HQMS_Items_1 ItemID
        {
            get { return fItemID; }
            set { SetPropertyValue<HQMS_Items_1>("ItemID", ref fItemID, value); }
        }

        HQMS_SysCodes fApplyToSID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_SysCodes")]
        public HQMS_SysCodes ApplyToSID
        {
            get { return fApplyToSID; }
            set { SetPropertyValue<HQMS_SysCodes>("ApplyToSID", ref fApplyToSID, value); }
        }

        bool? fExternalTest;
        public bool? ExternalTest
        {
            get { return fExternalTest; }
            set { SetPropertyValue<bool?>("ExternalTest", ref fExternalTest, value); }
        }

        DateTime fUserDefined1;
        public DateTime UserDefined1
        {
            get { return fUserDefined1; }
            set { SetPropertyValue<DateTime>("UserDefined1", ref fUserDefined1, value); }
        }

        string fUserDefined2;
        [Size(200)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string UserDefined2
        {
            get { return fUserDefined2; }
            set { SetPropertyValue<string>("UserDefined2", ref fUserDefined2, value); }
        }

        int? fUserDefined2SID;
        /// <summary>
        /// The SID columns are nullable integers run through a zero-related converter. Create
        /// leaves all of them null.
        /// </summary>
        [ValueConverter(typeof(Zero2NullValueConverter))]
        public int? UserDefined2SID
        {
            get { return fUserDefined2SID; }
            set { SetPropertyValue<int?>("UserDefined2SID", ref fUserDefined2SID, value); }
        }

        string fUserDefined3;
        [Size(200)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string UserDefined3
        {
            get { return fUserDefined3; }
            set { SetPropertyValue<string>("UserDefined3", ref fUserDefined3, value); }
        }

        int? fUserDefined3SID;
        [ValueConverter(typeof(Zero2NullValueConverter))]
        public int? UserDefined3SID
        {
            get { return fUserDefined3SID; }
            set { SetPropertyValue<int?>("UserDefined3SID", ref fUserDefined3SID, value); }
        }

        string fUserDefined4;
        [Size(200)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string UserDefined4
        {
            get { return fUserDefined4; }
            set { SetPropertyValue<string>("UserDefined4", ref fUserDefined4, value); }
        }

        int? fUserDefined4SID;
        [ValueConverter(typeof(Zero2NullValueConverter))]
        public int? UserDefined4SID
        {
            get { return fUserDefined4SID; }
            set { SetPropertyValue<int?>("UserDefined4SID", ref fUserDefined4SID, value); }
        }

        string fUserDefined5;
        [Size(200)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string UserDefined5
        {
            get { return fUserDefined5; }
            set { SetPropertyValue<string>("UserDefined5", ref fUserDefined5, value); }
        }

        int? fUserDefined5SID;
        [ValueConverter(typeof(Zero2NullValueConverter))]
        public int? UserDefined5SID
        {
            get { return fUserDefined5SID; }
            set { SetPropertyValue<int?>("UserDefined5SID", ref fUserDefined5SID, value); }
        }

        string fUserDefined6;
        [Size(200)]
        [ValueConverter(typeof(None2NullValueConverter))]
        public string UserDefined6
        {
            get { return fUserDefined6; }
            set { SetPropertyValue<string>("UserDefined6", ref fUserDefined6, value); }
        }

        int? fUserDefined6SID;
        [ValueConverter(typeof(Zero2NullValueConverter))]
        public int? UserDefined6SID
        {
            get { return fUserDefined6SID; }
            set { SetPropertyValue<int?>("UserDefined6SID", ref fUserDefined6SID, value); }
        }

        HQMS_Grading fGradeID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_Grading")]
        public HQMS_Grading GradeID
        {
            get { return fGradeID; }
            set { SetPropertyValue<HQMS_Grading>("GradeID", ref fGradeID, value); }
        }

        HQMS_SysCodes fInPlaceGroupSID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_SysCodes2")]
        public HQMS_SysCodes InPlaceGroupSID
        {
            get { return fInPlaceGroupSID; }
            set { SetPropertyValue<HQMS_SysCodes>("InPlaceGroupSID", ref fInPlaceGroupSID, value); }
        }

        /// <summary>
        /// Plain column with no concurrency checking attached. Only code that writes it explicitly,
        /// as Create does with 1, changes it.
        /// </summary>
        int fRowVersion;
        public int RowVersion
        {
            get { return fRowVersion; }
            set { SetPropertyValue<int>("RowVersion", ref fRowVersion, value); }
        }

        string fCreatedBy;
        [Size(50)]
        public string CreatedBy
        {
            get { return fCreatedBy; }
            set { SetPropertyValue<string>("CreatedBy", ref fCreatedBy, value); }
        }

        DateTime fCreateDate;
        public DateTime CreateDate
        {
            get { return fCreateDate; }
            set { SetPropertyValue<DateTime>("CreateDate", ref fCreateDate, value); }
        }

        string fLastModifiedBy;
        [Size(50)]
        public string LastModifiedBy
        {
            get { return fLastModifiedBy; }
            set { SetPropertyValue<string>("LastModifiedBy", ref fLastModifiedBy, value); }
        }

        DateTime fLastModifiedDate;
        public DateTime LastModifiedDate
        {
            get { return fLastModifiedDate; }
            set { SetPropertyValue<DateTime>("LastModifiedDate", ref fLastModifiedDate, value); }
        }

        int? fNoteID;
        public int? NoteID
        {
            get { return fNoteID; }
            set { SetPropertyValue<int?>("NoteID", ref fNoteID, value); }
        }

        HQMS_TestPlanHeader fTestPlanHeaderID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_TestPlanHeader")]
        public HQMS_TestPlanHeader TestPlanHeaderID
        {
            get { return fTestPlanHeaderID; }
            set { SetPropertyValue<HQMS_TestPlanHeader>("TestPlanHeaderID", ref fTestPlanHeaderID, value); }
        }

        string fComments;
        /// <summary>
        /// Unlimited size maps to a large text column with no length cap.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string Comments
        {
            get { return fComments; }
            set { SetPropertyValue<string>("Comments", ref fComments, value); }
        }

        /// <summary>
        /// GetLocks reads this together with LockedBy, LockedOnForm, LockedDate and DocumentNumber
        /// to build its descriptor. Null and false are treated the same.
        /// </summary>
        bool? fLocked;
        public bool? Locked
        {
            get { return fLocked; }
            set { SetPropertyValue<bool?>("Locked", ref fLocked, value); }
        }

        string fLockedBy;
        [Size(50)]
        public string LockedBy
        {
            get { return fLockedBy; }
            set { SetPropertyValue<string>("LockedBy", ref fLockedBy, value); }
        }

        /// <summary>
        /// Stays DateTime.MinValue until a lock date is written. GetLocks copies it as is, even
        /// when no date was set.
        /// </summary>
        DateTime fLockedDate;
        public DateTime LockedDate
        {
            get { return fLockedDate; }
            set { SetPropertyValue<DateTime>("LockedDate", ref fLockedDate, value); }
        }

        string fLockedOnForm;
        [Size(50)]
        public string LockedOnForm
        {
            get { return fLockedOnForm; }
            set { SetPropertyValue<string>("LockedOnForm", ref fLockedOnForm, value); }
        }

        DateTime fAnalysisDate;
        public DateTime AnalysisDate
        {
            get { return fAnalysisDate; }
            set { SetPropertyValue<DateTime>("AnalysisDate", ref fAnalysisDate, value); }
        }

        bool fImported;
        public bool Imported
        {
            get { return fImported; }
            set { SetPropertyValue<bool>("Imported", ref fImported, value); }
        }

        DateTime fImportDate;
        public DateTime ImportDate
        {
            get { return fImportDate; }
            set { SetPropertyValue<DateTime>("ImportDate", ref fImportDate, value); }
        }

        HQMS_Items_Specification_Header fItemSpecHeaderID;
        [Association("HQMS_ResultsHeaderReferencesHQMS_Items_Specification_Header")]
        public HQMS_Items_Specification_Header ItemSpecHeaderID
        {
            get { return fItemSpecHeaderID; }
            set { SetPropertyValue<HQMS_Items_Specification_Header>("ItemSpecHeaderID", ref fItemSpecHeaderID, value); }
        }
        #endregion

        #region Collections
        /// <summary>
        /// GetCollection loads the associated rows lazily on first access. The string must match
        /// the property name for XPO to resolve the association.
        /// </summary>
        [Association("HQMS_ResultsBaseDataReferencesHQMS_ResultsHeader")]
        public XPCollection<HQMS_ResultsBaseData> HQMS_ResultsBaseDatas
        {
            get { return GetCollection<HQMS_ResultsBaseData>("HQMS_ResultsBaseDatas"); }
        }

        [Association("HQMS_ResultsReferencesHQMS_ResultsHeader")]
        public XPCollection<HQMS_Results> HQMS_Resultss
        {
            get { return GetCollection<HQMS_Results>("HQMS_Resultss"); }
        }

        [Association("HQMS_ResultsHeaderImageReferencesHQMS_ResultsHeader")]
        public XPCollection<HQMS_ResultsHeaderImage> HQMS_ResultsHeaderImages
        {
            get { return GetCollection<HQMS_ResultsHeaderImage>("HQMS_ResultsHeaderImages"); }
        }

        [Association("HQMS_ServiceRequestReferencesHQMS_ResultsHeader")]
        public XPCollection<HQMS_ServiceRequest> HQMS_ServiceRequests
        {
            get { return GetCollection<HQMS_ServiceRequest>("HQMS_ServiceRequests"); }
        }
        #endregion

        /// <summary>
        /// The private constructor stops instances being made, so only the static operands are
        /// used. They return new OperandProperty objects that name persistent properties for
        /// building criteria in code.
        /// </summary>
        public class Fields
        {
            private Fields() { }

            public static OperandProperty ResultsHeaderID
            {
                // A new operand is created on each access. The string must match the persistent
                // property name, or criteria built from it fail when evaluated.
                get { return new OperandProperty("ResultsHeaderID"); }
            }

            public static OperandProperty ItemID
            {
                get { return new OperandProperty("ItemID"); }
            }

            public static OperandProperty LotNumber
            {
                get { return new OperandProperty("LotNumber"); }
            }

            public static OperandProperty SimpleTrackingNumber
            {
                get { return new OperandProperty("SimpleTrackingNumber"); }
            }
        }
    }
}
