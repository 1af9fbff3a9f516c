// Persistent class of the test master: what is measured, its data type and unit, sample size and
// reporting settings.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// XPLiteObject adds no object id or optimistic locking column, so RowVersion below is an
    /// ordinary int column that nothing in this class changes.
    /// </summary>
    public class HQMS_Test : XPLiteObject {
        public HQMS_Test(Session session) : base(session) { }

        int fTestID;
        /// <summary>
        /// Key(true) makes XPO generate TestID when a new test is first saved, so callers leave it
        /// unset, as the example does for Length.
        /// </summary>
        [Key(true)]
        public int TestID {
            get { return fTestID; }
            set { SetPropertyValue<int>(nameof(TestID), ref fTestID, value); }
        }

        /// <summary>
        /// TestCode is limited to 50 characters, while the text fields below allow 200.
        /// </summary>
        string fTestCode;
        [Size(50)]
        public string TestCode {
            get { return fTestCode; }
            set { SetPropertyValue<string>(nameof(TestCode), ref fTestCode, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        string fTestMethod;
        [Size(200)]
        public string TestMethod {
            get { return fTestMethod; }
            set { SetPropertyValue<string>(nameof(TestMethod), ref fTestMethod, value); }
        }

        /// <summary>
        /// None of these SID references has an Association attribute, so XPO stores each one as a
        /// foreign key to an HQMS_SysCodes row with no collection going back, and any of them may
        /// be null. The example's import sets TestCategorySID from a category name by matching
        /// SysCodeDesc through its KeyMapper.
        /// </summary>
        HQMS_SysCodes fTestCategorySID;
        public HQMS_SysCodes TestCategorySID {
            get { return fTestCategorySID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(TestCategorySID), ref fTestCategorySID, value); }
        }

        HQMS_SysCodes fTestGroupSID;
        public HQMS_SysCodes TestGroupSID {
            get { return fTestGroupSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(TestGroupSID), ref fTestGroupSID, value); }
        }

        HQMS_SysCodes fSampleSizeSID;
        public HQMS_SysCodes SampleSizeSID {
            get { return fSampleSizeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(SampleSizeSID), ref fSampleSizeSID, value); }
        }

        HQMS_SysCodes fApplyToSID;
        public HQMS_SysCodes ApplyToSID {
            get { return fApplyToSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(ApplyToSID), ref fApplyToSID, value); }
        }

        /// <summary>
        /// This is a reference to one code row. It is not the int SysCodeType by which
        /// HQMS_SysCodes groups its rows.
        /// </summary>
        HQMS_SysCodes fSysCodeTypeSID;
        public HQMS_SysCodes SysCodeTypeSID {
            get { return fSysCodeTypeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(SysCodeTypeSID), ref fSysCodeTypeSID, value); }
        }

        HQMS_SysCodes fUnitOfMeasureSID;
        public HQMS_SysCodes UnitOfMeasureSID {
            get { return fUnitOfMeasureSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(UnitOfMeasureSID), ref fUnitOfMeasureSID, value); }
        }

        /// <summary>
        /// The example points this at the same Number code (2001) that its criteria use, so a test
        /// and a criterion can share one data type row.
        /// </summary>
        HQMS_SysCodes fDataTypeSID;
        public HQMS_SysCodes DataTypeSID {
            get { return fDataTypeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(DataTypeSID), ref fDataTypeSID, value); }
        }

        HQMS_SysCodes fBaseCalculationSID;
        public HQMS_SysCodes BaseCalculationSID {
            get { return fBaseCalculationSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(BaseCalculationSID), ref fBaseCalculationSID, value); }
        }

        HQMS_SysCodes fDashboardAnalysisSID;
        public HQMS_SysCodes DashboardAnalysisSID {
            get { return fDashboardAnalysisSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(DashboardAnalysisSID), ref fDashboardAnalysisSID, value); }
        }

        /// <summary>
        /// This is nullable, so a missing amount is stored as NULL and is kept apart from an amount
        /// of 0.
        /// </summary>
        decimal? fSampleSizeAmt;
        public decimal? SampleSizeAmt {
            get { return fSampleSizeAmt; }
            set { SetPropertyValue<decimal?>(nameof(SampleSizeAmt), ref fSampleSizeAmt, value); }
        }

        /// <summary>
        /// This is a non-nullable bool, so a new test starts as false until it is set.
        /// </summary>
        bool fBaseDataTest;
        public bool BaseDataTest {
            get { return fBaseDataTest; }
            set { SetPropertyValue<bool>(nameof(BaseDataTest), ref fBaseDataTest, value); }
        }

        /// <summary>
        /// Neither this count nor ReportingDecimalPlaces is range-checked here, and either may be
        /// null. Code that rounds with them has to handle the null case.
        /// </summary>
        int? fDecimalPlaces;
        public int? DecimalPlaces {
            get { return fDecimalPlaces; }
            set { SetPropertyValue<int?>(nameof(DecimalPlaces), ref fDecimalPlaces, value); }
        }

        int? fReportingDecimalPlaces;
        public int? ReportingDecimalPlaces {
            get { return fReportingDecimalPlaces; }
            set { SetPropertyValue<int?>(nameof(ReportingDecimalPlaces), ref fReportingDecimalPlaces, value); }
        }

        bool fExternalTest;
        public bool ExternalTest {
            get { return fExternalTest; }
            set { SetPropertyValue<bool>(nameof(ExternalTest), ref fExternalTest, value); }
        }

        /// <summary>
        /// With unlimited size the column is an unbounded binary field. None of the five blobs is
        /// marked Delayed, so XPO loads all of them every time a test is loaded.
        /// </summary>
        byte[] fRTF1;
        [Size(SizeAttribute.Unlimited)]
        public byte[] RTF1 {
            get { return fRTF1; }
            set { SetPropertyValue<byte[]>(nameof(RTF1), ref fRTF1, value); }
        }

        byte[] fRTF2;
        [Size(SizeAttribute.Unlimited)]
        public byte[] RTF2 {
            get { return fRTF2; }
            set { SetPropertyValue<byte[]>(nameof(RTF2), ref fRTF2, value); }
        }

        byte[] fPDF1;
        [Size(SizeAttribute.Unlimited)]
        public byte[] PDF1 {
            get { return fPDF1; }
            set { SetPropertyValue<byte[]>(nameof(PDF1), ref fPDF1, value); }
        }

        byte[] fPDF2;
        [Size(SizeAttribute.Unlimited)]
        public byte[] PDF2 {
            get { return fPDF2; }
            set { SetPropertyValue<byte[]>(nameof(PDF2), ref fPDF2, value); }
        }

        byte[] fSpreadsheetData;
        [Size(SizeAttribute.Unlimited)]
        public byte[] SpreadsheetData {
            get { return fSpreadsheetData; }
            set { SetPropertyValue<byte[]>(nameof(SpreadsheetData), ref fSpreadsheetData, value); }
        }

        /// <summary>
        /// Each UserDefined text has a paired nullable SID. That SID is a plain int, not a
        /// reference, so XPO enforces no link from it to HQMS_SysCodes.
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

        /// <summary>
        /// This is a plain int, so a new test sorts with 0 unless a value is given.
        /// </summary>
        int fSortOrder;
        public int SortOrder {
            get { return fSortOrder; }
            set { SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }

        /// <summary>
        /// This defaults to false, so a test created as in the example, without setting it, is
        /// saved as inactive.
        /// </summary>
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

        /// <summary>
        /// This date is not nullable, so an unset date holds DateTime.MinValue rather than null.
        /// The same holds for LastModifiedDate and LockedDate.
        /// </summary>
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

        /// <summary>
        /// This is a plain nullable int. It is not a persistent reference, so no note object is
        /// loaded or checked through it.
        /// </summary>
        int? fNoteID;
        public int? NoteID {
            get { return fNoteID; }
            set { SetPropertyValue<int?>(nameof(NoteID), ref fNoteID, value); }
        }

        /// <summary>
        /// Locked, LockedBy, LockedDate and LockedOnForm are independent columns. Nothing here sets
        /// or clears them together, so code that locks or unlocks a test must write each one.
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
        /// GetCollection loads these rows on first access. XPO ties the collection to the
        /// HQMS_ServiceProviderTest reference that has the same association name, and adding a row
        /// to the collection sets that reference to this test.
        /// </summary>
        [Association("HQMS_ServiceProviderTestReferencesHQMS_Test")]
        public XPCollection<HQMS_ServiceProviderTest> HQMS_ServiceProviderTests {
            get { return GetCollection<HQMS_ServiceProviderTest>(nameof(HQMS_ServiceProviderTests)); }
        }

        /// <summary>
        /// This links through its own association name, so excluded-test rows stay apart from the
        /// service provider tests above.
        /// </summary>
        [Association("HQMS_ServiceProviderExcludedTest_CustReferencesHQMS_Test")]
        public XPCollection<HQMS_ServiceProviderExcludedTest_Cust> HQMS_ServiceProviderExcludedTest_Custs {
            get { return GetCollection<HQMS_ServiceProviderExcludedTest_Cust>(nameof(HQMS_ServiceProviderExcludedTest_Custs)); }
        }

        /// <summary>
        /// This lists the service request detail rows whose test reference points to this test.
        /// </summary>
        [Association("HQMS_ServiceRequestDetailReferencesHQMS_Test")]
        public XPCollection<HQMS_ServiceRequestDetail> HQMS_ServiceRequestDetails {
            get { return GetCollection<HQMS_ServiceRequestDetail>(nameof(HQMS_ServiceRequestDetails)); }
        }
    }
}
