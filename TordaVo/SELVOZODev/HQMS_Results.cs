// Persistent classes of result lines (one tested line of a results header), the header's base
// data and images, and the text and date values that a result line of such a data type refers to.
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Only the header link below is a two-way association; the test, inspection test, item and
    /// defect are one-way references.
    /// </summary>
    public class HQMS_Results : XPLiteObject {
        public HQMS_Results(Session session) : base(session) { }

        int fResultsID;
        [Key(true)]
        public int ResultsID {
            get { return fResultsID; }
            set { SetPropertyValue<int>(nameof(ResultsID), ref fResultsID, value); }
        }

        /// <summary>
        /// Paired by this name with a collection on HQMS_ResultsHeader, which lists the header's
        /// result lines.
        /// </summary>
        HQMS_ResultsHeader fResultsHeaderID;
        [Association("HQMS_ResultsReferencesHQMS_ResultsHeader")]
        public HQMS_ResultsHeader ResultsHeaderID {
            get { return fResultsHeaderID; }
            set { SetPropertyValue<HQMS_ResultsHeader>(nameof(ResultsHeaderID), ref fResultsHeaderID, value); }
        }

        /// <summary>
        /// One-way from here on: HQMS_InspectionTest, HQMS_Test and HQMS_Items_1 get no collection
        /// of result lines from this class.
        /// </summary>
        HQMS_InspectionTest fInspectionTestID;
        public HQMS_InspectionTest InspectionTestID {
            get { return fInspectionTestID; }
            set { SetPropertyValue<HQMS_InspectionTest>(nameof(InspectionTestID), ref fInspectionTestID, value); }
        }

        HQMS_Test fTestID;
        public HQMS_Test TestID {
            get { return fTestID; }
            set { SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value); }
        }

        HQMS_Items_1 fItemID;
        public HQMS_Items_1 ItemID {
            get { return fItemID; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(ItemID), ref fItemID, value); }
        }

        /// <summary>
        /// Null means no quantity was entered, which is not the same as 0. Each quantity is stored
        /// as given and none is derived from another, so 10 tested, 8 passed and 2 failed is kept
        /// exactly as entered.
        /// </summary>
        decimal? fQtyTested;
        public decimal? QtyTested {
            get { return fQtyTested; }
            set { SetPropertyValue<decimal?>(nameof(QtyTested), ref fQtyTested, value); }
        }

        decimal? fQtyPassed;
        public decimal? QtyPassed {
            get { return fQtyPassed; }
            set { SetPropertyValue<decimal?>(nameof(QtyPassed), ref fQtyPassed, value); }
        }

        decimal? fQtyFailed;
        public decimal? QtyFailed {
            get { return fQtyFailed; }
            set { SetPropertyValue<decimal?>(nameof(QtyFailed), ref fQtyFailed, value); }
        }

        /// <summary>
        /// Nullable, so a line can exist with no numeric reading stored.
        /// </summary>
        decimal? fResultValue;
        public decimal? ResultValue {
            get { return fResultValue; }
            set { SetPropertyValue<decimal?>(nameof(ResultValue), ref fResultValue, value); }
        }

        /// <summary>
        /// Null when the line records no defect.
        /// </summary>
        HQMS_Defect fDefectID;
        public HQMS_Defect DefectID {
            get { return fDefectID; }
            set { SetPropertyValue<HQMS_Defect>(nameof(DefectID), ref fDefectID, value); }
        }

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
        /// XPLiteObject supplies no optimistic-lock field of its own, so this int changes only when
        /// code assigns it.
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
        /// Non-nullable, so an unset value is DateTime.MinValue. This class has no last-modified
        /// columns, unlike HQMS_ReportStorage.
        /// </summary>
        DateTime fCreateDate;
        public DateTime CreateDate {
            get { return fCreateDate; }
            set { SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value); }
        }
    }

    /// <summary>
    /// Only the key and the header link are declared for this base data row.
    /// </summary>
    public class HQMS_ResultsBaseData : XPLiteObject {
        public HQMS_ResultsBaseData(Session session) : base(session) { }

        int fResultsBaseDataID;
        [Key(true)]
        public int ResultsBaseDataID {
            get { return fResultsBaseDataID; }
            set { SetPropertyValue<int>(nameof(ResultsBaseDataID), ref fResultsBaseDataID, value); }
        }

        HQMS_ResultsHeader fResultsHeaderID;
        /// <summary>
        /// Paired by this name with a collection on HQMS_ResultsHeader, so one header can have many
        /// base data rows.
        /// </summary>
        [Association("HQMS_ResultsBaseDataReferencesHQMS_ResultsHeader")]
        public HQMS_ResultsHeader ResultsHeaderID {
            get { return fResultsHeaderID; }
            set { SetPropertyValue<HQMS_ResultsHeader>(nameof(ResultsHeaderID), ref fResultsHeaderID, value); }
        }
    }

    public class HQMS_ResultsHeaderImage : XPLiteObject {
        public HQMS_ResultsHeaderImage(Session session) : base(session) { }

        int fResultsHeaderImageID;
        [Key(true)]
        public int ResultsHeaderImageID {
            get { return fResultsHeaderImageID; }
            set { SetPropertyValue<int>(nameof(ResultsHeaderImageID), ref fResultsHeaderImageID, value); }
        }

        HQMS_ResultsHeader fResultsHeaderID;
        /// <summary>
        /// One header can own many image rows through this association.
        /// </summary>
        [Association("HQMS_ResultsHeaderImageReferencesHQMS_ResultsHeader")]
        public HQMS_ResultsHeader ResultsHeaderID {
            get { return fResultsHeaderID; }
            set { SetPropertyValue<HQMS_ResultsHeader>(nameof(ResultsHeaderID), ref fResultsHeaderID, value); }
        }
    }

    /// <summary>
    /// Text value row. Both this class and HQMS_ResultsDate use a decimal key instead of the
    /// generated int keys used elsewhere.
    /// </summary>
    public class HQMS_ResultsText : XPLiteObject {
        public HQMS_ResultsText(Session session) : base(session) { }

        decimal fResultsTextID;
        /// <summary>
        /// The key is not generated. Code must assign a value before saving, and two rows with the
        /// same key cannot both be stored.
        /// </summary>
        [Key]
        public decimal ResultsTextID {
            get { return fResultsTextID; }
            set { SetPropertyValue<decimal>(nameof(ResultsTextID), ref fResultsTextID, value); }
        }

        string fDescription;
        [Size(2000)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        string fCreatedBy;
        [Size(50)]
        public string CreatedBy {
            get { return fCreatedBy; }
            set { SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value); }
        }

        /// <summary>
        /// Criteria helper: Fields.ResultsTextID yields an OperandProperty for the key, so criteria
        /// can be built without writing the property name as a literal. The private constructor
        /// keeps the class from being instantiated, and each access returns a new OperandProperty.
        /// </summary>
        public class Fields {
            Fields() { }
            /// <summary>
            /// Here nameof names the Fields property itself, giving "ResultsTextID". This matches
            /// the persistent property only while both keep the same name; renaming one alone
            /// leaves criteria pointing at a missing property.
            /// </summary>
            public static OperandProperty ResultsTextID { get { return new OperandProperty(nameof(ResultsTextID)); } }
        }
    }

    public class HQMS_ResultsDate : XPLiteObject {
        public HQMS_ResultsDate(Session session) : base(session) { }

        decimal fResultsDateID;
        /// <summary>
        /// Manual key, as in HQMS_ResultsText: code assigns it before saving, and duplicate values
        /// cannot both be stored.
        /// </summary>
        [Key]
        public decimal ResultsDateID {
            get { return fResultsDateID; }
            set { SetPropertyValue<decimal>(nameof(ResultsDateID), ref fResultsDateID, value); }
        }

        /// <summary>
        /// Nullable, so a date row can exist with no date recorded.
        /// </summary>
        DateTime? fRecordedDateTime;
        public DateTime? RecordedDateTime {
            get { return fRecordedDateTime; }
            set { SetPropertyValue<DateTime?>(nameof(RecordedDateTime), ref fRecordedDateTime, value); }
        }

        string fCreatedBy;
        [Size(50)]
        public string CreatedBy {
            get { return fCreatedBy; }
            set { SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value); }
        }

        /// <summary>
        /// Same criteria helper as in HQMS_ResultsText, here for the ResultsDateID key; it stays
        /// correct only while the names of both properties match.
        /// </summary>
        public class Fields {
            Fields() { }
            public static OperandProperty ResultsDateID { get { return new OperandProperty(nameof(ResultsDateID)); } }
        }
    }
}
