/*
 * Defines the XPO persistent classes for test service providers, the tests each provider offers,
 * and per-customer exclusions of a test from a provider. A provider owns its offered tests and its
 * exclusions through aggregated associations. Each child row points back through a
 * ServiceProviderID reference whose association name matches the provider's collection, which is
 * how XPO links the two ends. All three classes stamp audit columns in OnSaving with
 * QESXPO_Globals.UserName and the local time: the created pair on the first save and the
 * last-modified pair on later saves. Display-only properties read names and codes from referenced
 * objects and return an empty string when the reference is null.
 */
namespace TordaVo.SELVOZODev
{
    using DevExpress.Xpo;
    using DevExpress.Data.Filtering;
    using System;
    using TordaVo.Security;

    /// <summary>
    /// Provider record. Every property setter goes through SetPropertyValue, so XPO marks the
    /// object as changed and raises the change notifications that bound edit forms react to.
    /// </summary>
    public class HQMS_ServiceProvider : HQMS_BaseEntity, INewRecordTracker
    {
        //these two are non-persistent fields to support the business rule engine and edit forms
        //they support tracking records for create, update and delete (i.e. CRUD) operations
        [NonPersistent]
        public int NewRecordIndex 
        {
            get => _newRecordIndex;
            // Not stored in the database, so the value lasts only as long as this object instance
            // and is lost when the row is loaded again.
            set => SetPropertyValue(nameof(NewRecordIndex), ref _newRecordIndex, value); 
        }
        private int _newRecordIndex;

        #region persistent fields
        /// <summary>
        /// Backing fields for the persistent properties below. AfterConstruction and OnSaving write
        /// some of them directly, which skips the change notification that SetPropertyValue would
        /// raise for those assignments.
        /// </summary>
        private int fServiceProviderID;
        private string fCode;
        private string fDescription;
        private string fContactName;
        private string fAddress1;
        private string fAddress2;
        private string fStateProv;
        private string fZipPostal;
        private string fPhone;
        private string fEmail;
        /// <summary>
        /// Holds the referenced report object, not a number, despite the ID suffix. XPO stores the
        /// key of the referenced row in the column and resolves the object when the provider is
        /// loaded.
        /// </summary>
        private HQMS_ReportStorage fDefaultReportID;
        private string fDefaultComments;
        private int fLeadTimeDays;
        private int fLeadTimeHours;
        private string fRespondToEmail;
        private string fRespondToName;
        private int fSortOrder;
        private bool fIsActive;
        private int fRowVersion;
        private string fCreatedBy;
        private DateTime fCreateDate;
        private string fLastModifiedBy;
        private DateTime fLastModifiedDate;
        private int fNoteID;
        private bool fLocked;
        private string fLockedBy;
        private DateTime fLockedDate;
        private string fLockedOnForm;
        /// <summary>
        /// Same pattern as fDefaultReportID: an object reference that XPO persists as the key of
        /// the referenced row.
        /// </summary>
        private HQMS_Vendor_1 fVendorID;
        private bool fPreferred;
        private int fPreferenceOrder;
        private string fCity;
        #endregion

        /// <summary>
        /// Binds the object to the global default session. XPO does not let an object reference
        /// objects that belong to a different session, so callers that work in their own session or
        /// unit of work need the overload below.
        /// </summary>
        public HQMS_ServiceProvider() : base(Session.DefaultSession) { }
        public HQMS_ServiceProvider(Session session) : base(session) { }
        /// <summary>
        /// XPO runs this only when a new object is created in code, not when an existing row is
        /// loaded, so these defaults apply to new providers alone. SortOrder starts at 1 here,
        /// while the column's database default is 0. That database default matters only for rows
        /// inserted without this column.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            fIsActive = true;
            fRowVersion = 1;
            fSortOrder = 1;
        }

        //set values for Audit columns (CreatedBy, CreatedDate, LastModifiedBy, LastModifiedDate)
        protected override void OnSaving()
        {
            // The base call runs first, so the base class's save logic finishes before the audit
            // stamps are written.
            base.OnSaving();
            // IsNewObject is true only until the first commit. An insert therefore sets only
            // CreatedBy and CreateDate and leaves the last-modified pair at null and
            // DateTime.MinValue unless other code sets them. Every later save overwrites the
            // last-modified pair and never touches the creation pair.
            if (Session.IsNewObject(this))
            {
                fCreatedBy = QESXPO_Globals.UserName;
                // DateTime.Now is the local clock of the machine running this code, not the
                // database server time that the getdate() column default would use.
                fCreateDate = DateTime.Now;
            }
            else
            {
                fLastModifiedBy = QESXPO_Globals.UserName;
                fLastModifiedDate = DateTime.Now;
            }
        }
        //*NonPersistent attribute tells XPO NOT to create a column in database for the property
        [NonPersistent]
        public string DefaultReport
        {
            get
            {

                // Computed on every read from the linked report rather than stored. With no
                // default report linked it returns an empty string instead of null, so text
                // bindings never see null.
                if (DefaultReportID == null)
                    return "";
                else
                    return DefaultReportID.ReportName;
            }
        }

        #region persistent properties
        [Key(true)]
        public int ServiceProviderID
        {
            get => fServiceProviderID;
            set => SetPropertyValue<int>(nameof(ServiceProviderID), ref fServiceProviderID, value);
        }

        /// <summary>
        /// Size sets the column length XPO uses when it creates or updates the schema, 50
        /// characters for the code.
        /// </summary>
        [Size(50)]
        public string Code
        {
            get => fCode;
            set => SetPropertyValue<string>(nameof(Code), ref fCode, value);
        }

        [Size(200)]
        public string Description
        {
            get => fDescription;
            set => SetPropertyValue<string>(nameof(Description), ref fDescription, value);
        }

        [Size(50)]
        public string ContactName
        {
            get => fContactName;
            set => SetPropertyValue<string>(nameof(ContactName), ref fContactName, value);
        }

        [Size(200)]
        public string Address1
        {
            get => fAddress1;
            set => SetPropertyValue<string>(nameof(Address1), ref fAddress1, value);
        }

        [Size(200)]
        public string Address2
        {
            get => fAddress2;
            set => SetPropertyValue<string>(nameof(Address2), ref fAddress2, value);
        }

        [Size(200)]
        public string StateProv
        {
            get => fStateProv;
            set => SetPropertyValue<string>(nameof(StateProv), ref fStateProv, value);
        }

        [Size(200)]
        public string ZipPostal
        {
            get => fZipPostal;
            set => SetPropertyValue<string>(nameof(ZipPostal), ref fZipPostal, value);
        }

        [Size(20)]
        public string Phone
        {
            get => fPhone;
            set => SetPropertyValue<string>(nameof(Phone), ref fPhone, value);
        }

        [Size(200)]
        public string Email
        {
            get => fEmail;
            set => SetPropertyValue<string>(nameof(Email), ref fEmail, value);
        }

        /// <summary>
        /// The association name must be spelled identically on the opposite end for XPO to pair the
        /// two sides; changing it on one side alone breaks the link.
        /// </summary>
        [Association("HQMS_ServiceProviderReferencesHQMS_ReportStorage")]
        public HQMS_ReportStorage DefaultReportID
        {
            get => fDefaultReportID;
            set => SetPropertyValue<HQMS_ReportStorage>(nameof(DefaultReportID), ref fDefaultReportID, value);
        }

        /// <summary>
        /// An unlimited size maps to the database's large-text type instead of a fixed-length
        /// column.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string DefaultComments
        {
            get => fDefaultComments;
            set => SetPropertyValue<string>(nameof(DefaultComments), ref fDefaultComments, value);
        }

        /// <summary>
        /// Days and hours are kept as two separate integers. Nothing in this class adds them
        /// together or limits their range, so a value of 2 days and 30 hours is stored exactly as
        /// entered.
        /// </summary>
        public int LeadTimeDays
        {
            get => fLeadTimeDays;
            set => SetPropertyValue<int>(nameof(LeadTimeDays), ref fLeadTimeDays, value);
        }

        public int LeadTimeHours
        {
            get => fLeadTimeHours;
            set => SetPropertyValue<int>(nameof(LeadTimeHours), ref fLeadTimeHours, value);
        }

        [Size(2000)]
        public string RespondToEmail
        {
            get => fRespondToEmail;
            set => SetPropertyValue<string>(nameof(RespondToEmail), ref fRespondToEmail, value);
        }

        [Size(50)]
        public string RespondToName
        {
            get => fRespondToName;
            set => SetPropertyValue<string>(nameof(RespondToName), ref fRespondToName, value);
        }

        /// <summary>
        /// Database default 0, but objects created through AfterConstruction above start at 1, so
        /// rows saved through XPO carry 1 unless changed.
        /// </summary>
        [ColumnDbDefaultValue("((0))")]
        public int SortOrder
        {
            get => fSortOrder;
            set => SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value);
        }

        public bool IsActive
        {
            get => fIsActive;
            set => SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value);
        }

        /// <summary>
        /// Plain persisted integer that starts at 1 for new objects. Nothing in this class
        /// increments it when the record is saved.
        /// </summary>
        [ColumnDbDefaultValue("((1))")]
        public int RowVersion
        {
            get => fRowVersion;
            set => SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value);
        }

        /// <summary>
        /// user_name() is a SQL Server column default. OnSaving fills this field with
        /// QESXPO_Globals.UserName, so rows inserted through XPO carry the application's user name
        /// rather than the database user.
        /// </summary>
        [Size(50)]
        [ColumnDbDefaultValue("(user_name())")]
        public string CreatedBy
        {
            get => fCreatedBy;
            set => SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value);
        }

        /// <summary>
        /// The getdate() default is database-side. Inserts through XPO take the local DateTime.Now
        /// that OnSaving assigns.
        /// </summary>
        [ColumnDbDefaultValue("(getdate())")]
        public DateTime CreateDate
        {
            get => fCreateDate;
            set => SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value);
        }

        [Size(50)]
        [ColumnDbDefaultValue("(user_name())")]
        public string LastModifiedBy
        {
            get => fLastModifiedBy;
            set => SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value);
        }

        /// <summary>
        /// No column default is declared here. A provider that has only been inserted keeps
        /// DateTime.MinValue in this property until a later save stamps it.
        /// </summary>
        public DateTime LastModifiedDate
        {
            get => fLastModifiedDate;
            set => SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value);
        }

        public int NoteID
        {
            get => fNoteID;
            set => SetPropertyValue<int>(nameof(NoteID), ref fNoteID, value);
        }

        /// <summary>
        /// Locked, LockedBy, LockedDate and LockedOnForm are plain persisted values; nothing in
        /// this class sets or checks them.
        /// </summary>
        public bool Locked
        {
            get => fLocked;
            set => SetPropertyValue<bool>(nameof(Locked), ref fLocked, value);
        }

        [Size(50)]
        public string LockedBy
        {
            get => fLockedBy;
            set => SetPropertyValue<string>(nameof(LockedBy), ref fLockedBy, value);
        }

        public DateTime LockedDate
        {
            get => fLockedDate;
            set => SetPropertyValue<DateTime>(nameof(LockedDate), ref fLockedDate, value);
        }

        [Size(50)]
        public string LockedOnForm
        {
            get => fLockedOnForm;
            set => SetPropertyValue<string>(nameof(LockedOnForm), ref fLockedOnForm, value);
        }

        [Association("HQMS_ServiceProviderReferencesHQMS_Vendor_1")]
        public HQMS_Vendor_1 VendorID
        {
            get => fVendorID;
            set => SetPropertyValue<HQMS_Vendor_1>(nameof(VendorID), ref fVendorID, value);
        }

        /// <summary>
        /// Preferred and PreferenceOrder are stored independently; no check here ties a
        /// PreferenceOrder value to Preferred being true.
        /// </summary>
        public bool Preferred
        {
            get => fPreferred;
            set => SetPropertyValue<bool>(nameof(Preferred), ref fPreferred, value);
        }

        public int PreferenceOrder
        {
            get => fPreferenceOrder;
            set => SetPropertyValue<int>(nameof(PreferenceOrder), ref fPreferenceOrder, value);
        }

        [Size(200)]
        public string City
        {
            get => fCity;
            set => SetPropertyValue<string>(nameof(City), ref fCity, value);
        }
        #endregion

        #region collections
        /// <summary>
        /// GetCollection loads this list on first access and keeps it for the object's lifetime. It
        /// holds the requests whose provider reference points here. The collection is not
        /// aggregated, so deleting a provider does not delete these requests.
        /// </summary>
        [Association("HQMS_ServiceRequestReferencesHQMS_ServiceProvider")]
        public XPCollection<HQMS_ServiceRequest> HQMS_ServiceRequests
        {
            get => GetCollection<HQMS_ServiceRequest>(nameof(HQMS_ServiceRequests));
        }

        /// <summary>
        /// Aggregated makes each offered test part of the provider: deleting the provider deletes
        /// these rows as well.
        /// </summary>
        [Association("HQMS_ServiceProviderTestReferencesHQMS_ServiceProvider")]
        [Aggregated]
        public XPCollection<HQMS_ServiceProviderTest> HQMS_ServiceProviderTests
        {
            get => GetCollection<HQMS_ServiceProviderTest>(nameof(HQMS_ServiceProviderTests));
        }

        /// <summary>
        /// Also aggregated, so a provider's customer exclusions are deleted along with the
        /// provider.
        /// </summary>
        [Association("HQMS_ServiceProviderExcludedTest_CustReferencesHQMS_ServiceProvider")]
        [Aggregated]
        public XPCollection<HQMS_ServiceProviderExcludedTest_Cust> HQMS_ServiceProviderExcludedTest_Custs
        {
            get => GetCollection<HQMS_ServiceProviderExcludedTest_Cust>(nameof(HQMS_ServiceProviderExcludedTest_Custs));
        }
        #endregion

        /// <summary>
        /// Typed handles for building XPO criteria. Each getter returns a new OperandProperty
        /// naming a persistent property, so callers get a fresh operand on every read. Only Code
        /// and Description are exposed. The names are string literals rather than nameof, so
        /// renaming either property must be mirrored here or filters will name a column that no
        /// longer exists.
        /// </summary>
        public class Fields
        {
            /// <summary>
            /// The private constructor leaves only the static members usable; the class cannot be
            /// instantiated.
            /// </summary>
            private Fields() { }

            public static OperandProperty Code
            {
                get => new OperandProperty("Code");
            }

            public static OperandProperty Description
            {
                get => new OperandProperty("Description");
            }
        }
    }//class HQMS_ServiceProvider

    /// <summary>
    /// Used to exclude the inclusion of tests for a specific customer even if
    /// the test is available with another service provider. Idea being that tests
    /// have one service provider associated with them. The customer can, e.g., exclude
    /// a test from that service provider be excluded and have the test availble through
    /// another service provider. 
    /// </summary>
    public class HQMS_ServiceProviderExcludedTest_Cust : XPLiteObject, INewRecordTracker
    {
        //these two are non-persistent fields to support the business rule engine and edit forms
        //they support tracking records for create, update and delete (i.e. CRUD) operations
        [NonPersistent]
        public int NewRecordIndex 
        {
            get => _newRecordIndex;
            // Same non-persistent index as on the provider, raised through SetPropertyValue so
            // bound forms see changes.
            set => SetPropertyValue(nameof(NewRecordIndex), ref _newRecordIndex, value); 
        }
        private int _newRecordIndex;

        #region persistent fields
        private int fServiceProviderExcludedTest_CustID;
        /// <summary>
        /// The provider, test and customer references together describe one exclusion. No
        /// uniqueness rule on that combination is declared here, so the same triple can be saved
        /// more than once.
        /// </summary>
        private HQMS_ServiceProvider fServiceProviderID;
        private HQMS_Test fTestID;
        private HQMS_Customer_1 fCustomerID;
        private string fComment;
        private int fSortOrder;
        private bool fIsActive;
        private int fRowVersion;
        private string fCreatedBy;
        private DateTime fCreateDate;
        private string fLastModifiedBy;
        private DateTime fLastModifiedDate;
        private int fNoteID;
        private bool fLocked;
        private string fLockedBy;
        private DateTime fLockedDate;
        private string fLockedOnForm;
        #endregion

        #region constructors & save fields
        public HQMS_ServiceProviderExcludedTest_Cust() : base(Session.DefaultSession) { }
        public HQMS_ServiceProviderExcludedTest_Cust(Session session) : base(session) { }
        /// <summary>
        /// Only the base call runs. Unlike the provider, no defaults are set, so a new exclusion
        /// starts with IsActive false and RowVersion 0 until assigned.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        //set values for Audit columns (CreatedBy, CreatedDate, LastModifiedBy, LastModifiedDate)
        protected override void OnSaving()
        {
            base.OnSaving();
            // Same audit stamping as the provider: the creation pair on the first save, the
            // last-modified pair on each save after that.
            if (Session.IsNewObject(this))
            {
                fCreatedBy = QESXPO_Globals.UserName;
                fCreateDate = DateTime.Now;
            }
            else
            {
                fLastModifiedBy = QESXPO_Globals.UserName;
                fLastModifiedDate = DateTime.Now;
            }
        }
        #endregion

        #region NonPersistent properties 
        [NonPersistent]
        public string CustomerName
        {
            get
            {
                // Returns an empty string rather than null when no customer is linked; otherwise
                // it reads the linked customer's Name each time.
                if (CustomerID == null) return string.Empty;

                return CustomerID.Name;
            }
        }

        [NonPersistent]
        public string CustomerCode
        {
            get
            {
                // Same null handling as CustomerName, reading the customer's code instead.
                if (CustomerID == null) return string.Empty;

                return CustomerID.CustomerCode;
            }
        }
        #endregion

        #region persistent properties
        [Key(true)]
        public int ServiceProviderExcludedTest_CustID
        {
            get => fServiceProviderExcludedTest_CustID;
            set => SetPropertyValue<int>(nameof(ServiceProviderExcludedTest_CustID), ref fServiceProviderExcludedTest_CustID, value);
        }

        /// <summary>
        /// Pairs with the aggregated collection on HQMS_ServiceProvider through the identical
        /// association name. Assigning this reference places the row in that provider's collection,
        /// and deleting the provider deletes the row.
        /// </summary>
        [Association("HQMS_ServiceProviderExcludedTest_CustReferencesHQMS_ServiceProvider")]
        public HQMS_ServiceProvider ServiceProviderID
        {
            get => fServiceProviderID;
            set => SetPropertyValue<HQMS_ServiceProvider>(nameof(ServiceProviderID), ref fServiceProviderID, value);
        }

        /// <summary>
        /// The test and customer references pair with collections on their own classes by
        /// association name, so each of those names must match the opposite end exactly.
        /// </summary>
        [Association("HQMS_ServiceProviderExcludedTest_CustReferencesHQMS_Test")]
        public HQMS_Test TestID
        {
            get => fTestID;
            set => SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value);
        }

        [Association("HQMS_ServiceProviderExcludedTest_CustReferencesHQMS_Customer_1")]
        public HQMS_Customer_1 CustomerID
        {
            get => fCustomerID;
            set => SetPropertyValue<HQMS_Customer_1>(nameof(CustomerID), ref fCustomerID, value);
        }

        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get => fComment;
            set => SetPropertyValue<string>(nameof(Comment), ref fComment, value);
        }

        /// <summary>
        /// Database default 0. New objects also start at 0 in code, because AfterConstruction sets
        /// nothing.
        /// </summary>
        [ColumnDbDefaultValue("((0))")]
        public int SortOrder
        {
            get => fSortOrder;
            set => SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value);
        }

        public bool IsActive
        {
            get => fIsActive;
            set => SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value);
        }

        [ColumnDbDefaultValue("((1))")]
        public int RowVersion
        {
            get => fRowVersion;
            set => SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value);
        }

        [Size(50)]
        [ColumnDbDefaultValue("(user_name())")]
        public string CreatedBy
        {
            get => fCreatedBy;
            set => SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value);
        }

        [ColumnDbDefaultValue("(getdate())")]
        public DateTime CreateDate
        {
            get => fCreateDate;
            set => SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value);
        }

        [Size(50)]
        [ColumnDbDefaultValue("(user_name())")]
        public string LastModifiedBy
        {
            get => fLastModifiedBy;
            set => SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value);
        }

        public DateTime LastModifiedDate
        {
            get => fLastModifiedDate;
            set => SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value);
        }

        public int NoteID
        {
            get => fNoteID;
            set => SetPropertyValue<int>(nameof(NoteID), ref fNoteID, value);
        }

        /// <summary>
        /// The lock fields are stored as given; nothing in this class sets or checks them.
        /// </summary>
        public bool Locked
        {
            get => fLocked;
            set => SetPropertyValue<bool>(nameof(Locked), ref fLocked, value);
        }

        [Size(50)]
        public string LockedBy
        {
            get => fLockedBy;
            set => SetPropertyValue<string>(nameof(LockedBy), ref fLockedBy, value);
        }

        public DateTime LockedDate
        {
            get => fLockedDate;
            set => SetPropertyValue<DateTime>(nameof(LockedDate), ref fLockedDate, value);
        }

        [Size(50)]
        public string LockedOnForm
        {
            get => fLockedOnForm;
            set => SetPropertyValue<string>(nameof(LockedOnForm), ref fLockedOnForm, value);
        }
        #endregion
    } //HQMS_ServiceProviderExcludedTest_Cust
        
    
    /// <summary>
    /// One test offered by one provider, with its cost, lead-time range and preference.
    /// HQMS_ServiceRequestDetail rows refer to these offerings through the collection at the end of
    /// the class.
    /// </summary>
    public class HQMS_ServiceProviderTest : XPLiteObject, INewRecordTracker
    {
        #region NonPersistent properties 
        //these two are non-persistent fields to support the business rule engine and edit forms
        //they support tracking records for create, update and delete (i.e. CRUD) operations
        [NonPersistent]
        public int NewRecordIndex 
        {
            get => _newRecordIndex;
            // Non-persistent, like the matching index on the other two classes, so it resets
            // whenever the object is reloaded.
            set => SetPropertyValue(nameof(NewRecordIndex), ref _newRecordIndex, value); 
        }
        private int _newRecordIndex;

        [NonPersistent]
        public string TestCode
        {
            get
            {
                // Display value taken from the linked test on every read. It is empty when no test
                // is linked, so grid columns bound to it need no null check.
                if (TestID == null) return string.Empty;

                return TestID.TestCode;
            }
        }
        [NonPersistent]
        public string TestDescription
        {
            get
            {
                // Same pattern as TestCode, returning the test's Description.
                if (TestID == null) return string.Empty;

                return TestID.Description;
            }
        }
        #endregion

        #region persistent fields
        /// <summary>
        /// Backing fields; OnSaving writes the audit fields directly, skipping the change
        /// notification.
        /// </summary>
        private int fServiceProviderTestID;
        private HQMS_ServiceProvider fServiceProviderID;
        private HQMS_Test fTestID;
        private decimal fCost;
        private int fMaxLeadTime;
        private int fMinLeadTime;
        private int fSortOrder;
        private string fComment;
        private int fPreferenceOrder;
        private bool fPreferred;
        private bool fIsActive;
        private int fRowVersion;
        private string fCreatedBy;
        private DateTime fCreateDate;
        private string fLastModifiedBy;
        private DateTime fLastModifiedDate;
        private int fNoteID;
        private bool fLocked;
        private string fLockedBy;
        private DateTime fLockedDate;
        private string fLockedOnForm;
        #endregion

        #region constructors & save fields 

        public HQMS_ServiceProviderTest() : base(Session.DefaultSession) { }
        public HQMS_ServiceProviderTest(Session session) : base(session) { }
        /// <summary>
        /// No defaults are set, so IsActive starts false and RowVersion 0 for new offerings, unlike
        /// new providers.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        //set values for Audit columns (CreatedBy, CreatedDate, LastModifiedBy, LastModifiedDate)
        protected override void OnSaving()
        {
            base.OnSaving();
            // Same audit stamping as the other two classes: the creation pair only on insert, the
            // last-modified pair on every later save.
            if (Session.IsNewObject(this))
            {
                fCreatedBy = QESXPO_Globals.UserName;
                fCreateDate = DateTime.Now;
            }
            else
            {
                fLastModifiedBy = QESXPO_Globals.UserName;
                fLastModifiedDate = DateTime.Now;
            }
        }
        #endregion

        #region persistent properties
        [Key(true)]
        public int ServiceProviderTestID
        {
            get => fServiceProviderTestID;
            set => SetPropertyValue<int>(nameof(ServiceProviderTestID), ref fServiceProviderTestID, value);
        }

        /// <summary>
        /// Pairs with the aggregated HQMS_ServiceProviderTests collection, so the offering is
        /// deleted with its provider.
        /// </summary>
        [Association("HQMS_ServiceProviderTestReferencesHQMS_ServiceProvider")]
        public HQMS_ServiceProvider ServiceProviderID
        {
            get => fServiceProviderID;
            set => SetPropertyValue<HQMS_ServiceProvider>(nameof(ServiceProviderID), ref fServiceProviderID, value);
        }

        /// <summary>
        /// The same test can appear under several providers, one row each. Nothing here stops one
        /// provider from listing the same test twice.
        /// </summary>
        [Association("HQMS_ServiceProviderTestReferencesHQMS_Test")]
        public HQMS_Test TestID
        {
            get => fTestID;
            set => SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value);
        }

        /// <summary>
        /// No range check is applied here, so zero or negative costs are accepted as entered.
        /// </summary>
        public decimal Cost
        {
            get => fCost;
            set => SetPropertyValue<decimal>(nameof(Cost), ref fCost, value);
        }

        /// <summary>
        /// MinLeadTime and MaxLeadTime carry no unit in this class. Nothing checks that MinLeadTime
        /// is not greater than MaxLeadTime, so a row with 5 and 3 saves unchanged.
        /// </summary>
        public int MaxLeadTime
        {
            get => fMaxLeadTime;
            set => SetPropertyValue<int>(nameof(MaxLeadTime), ref fMaxLeadTime, value);
        }

        public int MinLeadTime
        {
            get => fMinLeadTime;
            set => SetPropertyValue<int>(nameof(MinLeadTime), ref fMinLeadTime, value);
        }

        [ColumnDbDefaultValue("((0))")]
        public int SortOrder
        {
            get => fSortOrder;
            set => SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value);
        }

        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get => fComment;
            set => SetPropertyValue<string>(nameof(Comment), ref fComment, value);
        }

        /// <summary>
        /// The provider also carries a PreferenceOrder and Preferred pair. These fields hold a
        /// separate value per offered test, and nothing here keeps the two levels in step.
        /// </summary>
        public int PreferenceOrder
        {
            get => fPreferenceOrder;
            set => SetPropertyValue<int>(nameof(PreferenceOrder), ref fPreferenceOrder, value);
        }

        public bool Preferred
        {
            get => fPreferred;
            set => SetPropertyValue<bool>(nameof(Preferred), ref fPreferred, value);
        }

        public bool IsActive
        {
            get => fIsActive;
            set => SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value);
        }

        /// <summary>
        /// Stored as given; no save logic here changes it.
        /// </summary>
        [ColumnDbDefaultValue("((1))")]
        public int RowVersion
        {
            get => fRowVersion;
            set => SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value);
        }

        [Size(50)]
        [ColumnDbDefaultValue("(user_name())")]
        public string CreatedBy
        {
            get => fCreatedBy;
            set => SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value);
        }

        [ColumnDbDefaultValue("(getdate())")]
        public DateTime CreateDate
        {
            get => fCreateDate;
            set => SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value);
        }

        [Size(50)]
        [ColumnDbDefaultValue("(user_name())")]
        public string LastModifiedBy
        {
            get => fLastModifiedBy;
            set => SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value);
        }

        public DateTime LastModifiedDate
        {
            get => fLastModifiedDate;
            set => SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value);
        }

        public int NoteID
        {
            get => fNoteID;
            set => SetPropertyValue<int>(nameof(NoteID), ref fNoteID, value);
        }

        /// <summary>
        /// The lock fields are stored only; nothing in this class reads them before a save.
        /// </summary>
        public bool Locked
        {
            get => fLocked;
            set => SetPropertyValue<bool>(nameof(Locked), ref fLocked, value);
        }

        [Size(50)]
        public string LockedBy
        {
            get => fLockedBy;
            set => SetPropertyValue<string>(nameof(LockedBy), ref fLockedBy, value);
        }

        public DateTime LockedDate
        {
            get => fLockedDate;
            set => SetPropertyValue<DateTime>(nameof(LockedDate), ref fLockedDate, value);
        }

        [Size(50)]
        public string LockedOnForm
        {
            get => fLockedOnForm;
            set => SetPropertyValue<string>(nameof(LockedOnForm), ref fLockedOnForm, value);
        }
        #endregion

        #region collections
        /// <summary>
        /// Request details that point at this offering. The collection is not aggregated, so
        /// deleting the offering, or its provider, does not delete these details.
        /// </summary>
        [Association("HQMS_ServiceRequestDetailReferencesHQMS_ServiceProviderTest")]
        public XPCollection<HQMS_ServiceRequestDetail> HQMS_ServiceRequestDetails
        {
            get => GetCollection<HQMS_ServiceRequestDetail>(nameof(HQMS_ServiceRequestDetails));
        }
        #endregion
    } //HQMS_ServiceProviderTest
}
