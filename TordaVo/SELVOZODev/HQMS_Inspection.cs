// Persistent classes of inspections (a named set of tests), the tests and the items each
// inspection is linked to.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Inspection header: an XPLiteObject with an auto-numbered int key, so a deleted row is
    /// removed at once rather than marked.
    /// </summary>
    public class HQMS_Inspection : XPLiteObject {
        public HQMS_Inspection(Session session) : base(session) { }

        int fInspectionID;
        [Key(true)]
        public int InspectionID {
            get { return fInspectionID; }
            set { SetPropertyValue<int>(nameof(InspectionID), ref fInspectionID, value); }
        }

        /// <summary>
        /// InspectionCode is not the key, and nothing in this class keeps it unique.
        /// </summary>
        string fInspectionCode;
        [Size(50)]
        public string InspectionCode {
            get { return fInspectionCode; }
            set { SetPropertyValue<string>(nameof(InspectionCode), ref fInspectionCode, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// Persisted flag only; no behaviour in this class depends on it.
        /// </summary>
        bool fExternalTest;
        public bool ExternalTest {
            get { return fExternalTest; }
            set { SetPropertyValue<bool>(nameof(ExternalTest), ref fExternalTest, value); }
        }

        /// <summary>
        /// ApplyToSID and the four reference properties below each point to an HQMS_SysCodes row
        /// and are stored as separate foreign-key columns. None has an Association attribute, so
        /// HQMS_SysCodes gets no collections back to inspections, and any of them may be null.
        /// </summary>
        HQMS_SysCodes fApplyToSID;
        public HQMS_SysCodes ApplyToSID {
            get { return fApplyToSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(ApplyToSID), ref fApplyToSID, value); }
        }

        HQMS_SysCodes fInspectionCategorySID;
        public HQMS_SysCodes InspectionCategorySID {
            get { return fInspectionCategorySID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(InspectionCategorySID), ref fInspectionCategorySID, value); }
        }

        HQMS_SysCodes fInspectionGroupSID;
        public HQMS_SysCodes InspectionGroupSID {
            get { return fInspectionGroupSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(InspectionGroupSID), ref fInspectionGroupSID, value); }
        }

        HQMS_SysCodes fInPlaceGroupSID;
        public HQMS_SysCodes InPlaceGroupSID {
            get { return fInPlaceGroupSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(InPlaceGroupSID), ref fInPlaceGroupSID, value); }
        }

        HQMS_SysCodes fFrequencySID;
        public HQMS_SysCodes FrequencySID {
            get { return fFrequencySID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(FrequencySID), ref fFrequencySID, value); }
        }

        /// <summary>
        /// Plain int starting at 0; this class checks no range.
        /// </summary>
        int fMinimumBaseDataEntries;
        public int MinimumBaseDataEntries {
            get { return fMinimumBaseDataEntries; }
            set { SetPropertyValue<int>(nameof(MinimumBaseDataEntries), ref fMinimumBaseDataEntries, value); }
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
        /// Non-nullable: if left unset, it stays DateTime.MinValue.
        /// </summary>
        DateTime fCreateDate;
        public DateTime CreateDate {
            get { return fCreateDate; }
            set { SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value); }
        }

        /// <summary>
        /// NoteID is a nullable number, not a reference object, so XPO loads no related note with
        /// it. Null means no note is linked.
        /// </summary>
        int? fNoteID;
        public int? NoteID {
            get { return fNoteID; }
            set { SetPropertyValue<int?>(nameof(NoteID), ref fNoteID, value); }
        }

        /// <summary>
        /// Pairs with a reference property on HQMS_ResultsHeader under the same association name.
        /// GetCollection loads the collection on first access.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_Inspection")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }

        /// <summary>
        /// Same pattern for HQMS_ServiceRequest.
        /// </summary>
        [Association("HQMS_ServiceRequestReferencesHQMS_Inspection")]
        public XPCollection<HQMS_ServiceRequest> HQMS_ServiceRequests {
            get { return GetCollection<HQMS_ServiceRequest>(nameof(HQMS_ServiceRequests)); }
        }
    }

    /// <summary>
    /// Link row that joins one inspection to one test and has its own auto-numbered key. Neither
    /// InspectionID nor TestID has an Association attribute, so an inspection's tests are found by
    /// querying this class. Nothing here stops the same inspection and test from being linked
    /// twice.
    /// </summary>
    public class HQMS_InspectionTest : XPLiteObject {
        public HQMS_InspectionTest(Session session) : base(session) { }

        int fInspectionTestID;
        [Key(true)]
        public int InspectionTestID {
            get { return fInspectionTestID; }
            set { SetPropertyValue<int>(nameof(InspectionTestID), ref fInspectionTestID, value); }
        }

        /// <summary>
        /// Despite its name, InspectionID holds the HQMS_Inspection object; its foreign-key column
        /// stores that inspection's int key.
        /// </summary>
        HQMS_Inspection fInspectionID;
        public HQMS_Inspection InspectionID {
            get { return fInspectionID; }
            set { SetPropertyValue<HQMS_Inspection>(nameof(InspectionID), ref fInspectionID, value); }
        }

        HQMS_Test fTestID;
        public HQMS_Test TestID {
            get { return fTestID; }
            set { SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value); }
        }

        /// <summary>
        /// Nullable flag with three states: null is stored and read back as distinct from false.
        /// </summary>
        bool? fApplyCriteria;
        public bool? ApplyCriteria {
            get { return fApplyCriteria; }
            set { SetPropertyValue<bool?>(nameof(ApplyCriteria), ref fApplyCriteria, value); }
        }

        /// <summary>
        /// Starts at 0; ordering the tests of an inspection by it is up to the query.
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
    }

    /// <summary>
    /// Link row that joins an inspection to an item, holding only the two references and its key.
    /// Unlike HQMS_InspectionTest, it has no SortOrder or IsActive.
    /// </summary>
    public class HQMS_InspectionItems : XPLiteObject {
        public HQMS_InspectionItems(Session session) : base(session) { }

        int fInspectionItemsID;
        [Key(true)]
        public int InspectionItemsID {
            get { return fInspectionItemsID; }
            set { SetPropertyValue<int>(nameof(InspectionItemsID), ref fInspectionItemsID, value); }
        }

        HQMS_Inspection fInspectionID;
        public HQMS_Inspection InspectionID {
            get { return fInspectionID; }
            set { SetPropertyValue<HQMS_Inspection>(nameof(InspectionID), ref fInspectionID, value); }
        }

        /// <summary>
        /// Holds the HQMS_Items_1 object. Because that class has a string key, this foreign-key
        /// column stores a string, not an int.
        /// </summary>
        HQMS_Items_1 fItemID;
        public HQMS_Items_1 ItemID {
            get { return fItemID; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(ItemID), ref fItemID, value); }
        }
    }
}
