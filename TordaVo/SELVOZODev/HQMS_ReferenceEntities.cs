// Persistent classes that other records point to: report storage, company locations, COA
// templates, gradings, test plans, item specifications, service request files, the control
// document table map and spec change order actions.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Unlike the other classes in this file, this one derives from HQMS_BaseEntity rather than
    /// directly from XPLiteObject, so it also carries whatever that base declares.
    /// </summary>
    public class HQMS_ReportStorage : HQMS_BaseEntity {
        public HQMS_ReportStorage(Session session) : base(session) { }

        int fReportID;
        /// <summary>
        /// The key is generated by the database on insert and reads 0 on a new object until it is
        /// saved.
        /// </summary>
        [Key(true)]
        public int ReportID {
            get { return fReportID; }
            set { SetPropertyValue<int>(nameof(ReportID), ref fReportID, value); }
        }

        string fReportName;
        [Size(200)]
        public string ReportName {
            get { return fReportName; }
            set { SetPropertyValue<string>(nameof(ReportName), ref fReportName, value); }
        }

        /// <summary>
        /// Plain int that defaults to 0. The class itself sorts nothing, so the order only applies
        /// where a query or view uses this value.
        /// </summary>
        int fSortOrder;
        public int SortOrder {
            get { return fSortOrder; }
            set { SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }

        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }

        /// <summary>
        /// Ordinary int column. No code in this class increments it on save, so any version
        /// comparison depends on the code that assigns it.
        /// </summary>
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
        /// The column is non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        DateTime fCreateDate;
        public DateTime CreateDate {
            get { return fCreateDate; }
            set { SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value); }
        }

        /// <summary>
        /// Nothing in this class stamps LastModifiedBy or LastModifiedDate on its own; they hold
        /// whatever the saving code assigns.
        /// </summary>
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
        /// The collection is not aggregated, so deleting a report leaves its print headers in
        /// place. The other end is a reference in HQMS_COAPrintHeader that carries the same
        /// association name.
        /// </summary>
        [Association("HQMS_COAPrintHeaderReferencesHQMS_ReportStorage")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders)); }
        }

        /// <summary>
        /// Lists the service providers whose reference carries this association name. XPO loads the
        /// collection when it is first accessed.
        /// </summary>
        [Association("HQMS_ServiceProviderReferencesHQMS_ReportStorage")]
        public XPCollection<HQMS_ServiceProvider> HQMS_ServiceProviders {
            get { return GetCollection<HQMS_ServiceProvider>(nameof(HQMS_ServiceProviders)); }
        }

        /// <summary>
        /// The report takes part in three associations, each under its own name, so one report row
        /// can be referenced by print headers, service providers and service requests at once.
        /// </summary>
        [Association("HQMS_ServiceRequestReferencesHQMS_ReportStorage")]
        public XPCollection<HQMS_ServiceRequest> HQMS_ServiceRequests {
            get { return GetCollection<HQMS_ServiceRequest>(nameof(HQMS_ServiceRequests)); }
        }
    }

    /// <summary>
    /// Company location lookup. COA print headers and service requests point to it through two
    /// separately named associations.
    /// </summary>
    public class HQMS_CompanyLocation : XPLiteObject {
        public HQMS_CompanyLocation(Session session) : base(session) { }

        int fCompanyLocationID;
        [Key(true)]
        public int CompanyLocationID {
            get { return fCompanyLocationID; }
            set { SetPropertyValue<int>(nameof(CompanyLocationID), ref fCompanyLocationID, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        [Association("HQMS_COAPrintHeaderReferencesHQMS_CompanyLocation")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders)); }
        }

        /// <summary>
        /// Neither collection is aggregated, so removing a location does not remove the print
        /// headers or service requests that refer to it.
        /// </summary>
        [Association("HQMS_ServiceRequestReferencesHQMS_CompanyLocation")]
        public XPCollection<HQMS_ServiceRequest> HQMS_ServiceRequests {
            get { return GetCollection<HQMS_ServiceRequest>(nameof(HQMS_ServiceRequests)); }
        }
    }

    public class HQMS_COATemplateHeader : XPLiteObject {
        public HQMS_COATemplateHeader(Session session) : base(session) { }

        int fCOATemplateHeaderID;
        [Key(true)]
        public int COATemplateHeaderID {
            get { return fCOATemplateHeaderID; }
            set { SetPropertyValue<int>(nameof(COATemplateHeaderID), ref fCOATemplateHeaderID, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// One template header can serve many print headers. This collection is the read side of
        /// the single reference stored on each HQMS_COAPrintHeader.
        /// </summary>
        [Association("HQMS_COAPrintHeaderReferencesHQMS_COATemplateHeader")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders)); }
        }
    }

    public class HQMS_Grading : XPLiteObject {
        public HQMS_Grading(Session session) : base(session) { }

        int fGradeID;
        [Key(true)]
        public int GradeID {
            get { return fGradeID; }
            set { SetPropertyValue<int>(nameof(GradeID), ref fGradeID, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// Lists the results headers that reference this grade. The header class holds the single
        /// reference, and this collection is its inverse.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_Grading")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }
    }

    public class HQMS_TestPlanHeader : XPLiteObject {
        public HQMS_TestPlanHeader(Session session) : base(session) { }

        int fTestPlanHeaderID;
        [Key(true)]
        public int TestPlanHeaderID {
            get { return fTestPlanHeaderID; }
            set { SetPropertyValue<int>(nameof(TestPlanHeaderID), ref fTestPlanHeaderID, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// Each results header points to at most one test plan, while a plan may appear on many
        /// headers; this collection gathers those headers.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_TestPlanHeader")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }
    }

    public class HQMS_Items_Specification_Header : XPLiteObject {
        public HQMS_Items_Specification_Header(Session session) : base(session) { }

        int fItemSpecHeaderID;
        [Key(true)]
        public int ItemSpecHeaderID {
            get { return fItemSpecHeaderID; }
            set { SetPropertyValue<int>(nameof(ItemSpecHeaderID), ref fItemSpecHeaderID, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// Inverse of the specification reference on HQMS_ResultsHeader. Changing the association
        /// name here alone would break the link.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_Items_Specification_Header")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }
    }

    public class HQMS_ServiceRequestFile : XPLiteObject {
        public HQMS_ServiceRequestFile(Session session) : base(session) { }

        int fServiceRequestFileID;
        [Key(true)]
        public int ServiceRequestFileID {
            get { return fServiceRequestFileID; }
            set { SetPropertyValue<int>(nameof(ServiceRequestFileID), ref fServiceRequestFileID, value); }
        }

        /// <summary>
        /// A file row can link both to a service request and to a detail line. The two references
        /// are set independently of each other.
        /// </summary>
        HQMS_ServiceRequest fServiceRequestID;
        [Association("HQMS_ServiceRequestFileReferencesHQMS_ServiceRequest")]
        public HQMS_ServiceRequest ServiceRequestID {
            get { return fServiceRequestID; }
            set { SetPropertyValue<HQMS_ServiceRequest>(nameof(ServiceRequestID), ref fServiceRequestID, value); }
        }

        HQMS_ServiceRequestDetail fServiceRequestDetailID;
        [Association("HQMS_ServiceRequestFileReferencesHQMS_ServiceRequestDetail")]
        public HQMS_ServiceRequestDetail ServiceRequestDetailID {
            get { return fServiceRequestDetailID; }
            set { SetPropertyValue<HQMS_ServiceRequestDetail>(nameof(ServiceRequestDetailID), ref fServiceRequestDetailID, value); }
        }

        /// <summary>
        /// Holds up to 2000 characters, much wider than the 200 used for the descriptions in this
        /// file.
        /// </summary>
        string fFileName;
        [Size(2000)]
        public string FileName {
            get { return fFileName; }
            set { SetPropertyValue<string>(nameof(FileName), ref fFileName, value); }
        }
    }

    /// <summary>
    /// Mapping row with only a key and a 50-character MappingType. No association ties it to the
    /// other classes shown.
    /// </summary>
    public class HQMS_ControlDocumentTableMap : XPLiteObject {
        public HQMS_ControlDocumentTableMap(Session session) : base(session) { }

        int fControlDocumentTableMapID;
        [Key(true)]
        public int ControlDocumentTableMapID {
            get { return fControlDocumentTableMapID; }
            set { SetPropertyValue<int>(nameof(ControlDocumentTableMapID), ref fControlDocumentTableMapID, value); }
        }

        string fMappingType;
        [Size(50)]
        public string MappingType {
            get { return fMappingType; }
            set { SetPropertyValue<string>(nameof(MappingType), ref fMappingType, value); }
        }
    }

    public class HQMS_SpecChangeOrderAction : XPLiteObject {
        public HQMS_SpecChangeOrderAction(Session session) : base(session) { }

        int fSpecChangeOrderActionID;
        [Key(true)]
        public int SpecChangeOrderActionID {
            get { return fSpecChangeOrderActionID; }
            set { SetPropertyValue<int>(nameof(SpecChangeOrderActionID), ref fSpecChangeOrderActionID, value); }
        }

        /// <summary>
        /// One-way reference, so HQMS_SpecChangeOrder gets no collection of its actions from this
        /// class. Listing an order's actions needs a query on SpecChangeOrderID.
        /// </summary>
        HQMS_SpecChangeOrder fSpecChangeOrderID;
        public HQMS_SpecChangeOrder SpecChangeOrderID {
            get { return fSpecChangeOrderID; }
            set { SetPropertyValue<HQMS_SpecChangeOrder>(nameof(SpecChangeOrderID), ref fSpecChangeOrderID, value); }
        }

        string fActionCode;
        [Size(50)]
        public string ActionCode {
            get { return fActionCode; }
            set { SetPropertyValue<string>(nameof(ActionCode), ref fActionCode, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// The action type is a HQMS_SysCodes row, the same lookup type the mail event uses for
        /// MailEventSID. It is also one-way.
        /// </summary>
        HQMS_SysCodes fActionTypeSID;
        public HQMS_SysCodes ActionTypeSID {
            get { return fActionTypeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(ActionTypeSID), ref fActionTypeSID, value); }
        }

        /// <summary>
        /// Defaults to 0, so actions created without a sort order tie with each other and fall back
        /// to whatever order the query returns.
        /// </summary>
        int fSortOrder;
        public int SortOrder {
            get { return fSortOrder; }
            set { SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }

        /// <summary>
        /// A new action starts inactive (false) unless the code that creates it sets IsActive.
        /// </summary>
        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }
    }
}
