// Persistent classes of criteria (the pass/fail rule of a test: ideal value with tolerances, a
// yes/no or code value, or a list of evaluations), how criteria link to tests and items, their
// evaluation rows and the system codes that reject, and the defects a failure raises.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Holds a criteria's value and tolerances, its data type, unit and code-list references, the
    /// statements and flags that choose how it is judged, and a default defect. CriteriaInfo in
    /// Extended_HQMS_Criteria formats its code, value, tolerances and unit name into one line. Its
    /// two collections are the reject codes and the service request details.
    /// </summary>
    public class HQMS_Criteria : XPLiteObject {
        public HQMS_Criteria(Session session) : base(session) { }

        int fCriteriaID;
        /// <summary>
        /// Key(true) means XPO assigns this on first save, so it reads 0 before that; the same
        /// holds for each key in this file.
        /// </summary>
        [Key(true)]
        public int CriteriaID {
            get { return fCriteriaID; }
            set { SetPropertyValue<int>(nameof(CriteriaID), ref fCriteriaID, value); }
        }

        /// <summary>
        /// Size(50) sets the column width; CriteriaInfo puts this code first in its display line.
        /// </summary>
        string fCriteriaCode;
        [Size(50)]
        public string CriteriaCode {
            get { return fCriteriaCode; }
            set { SetPropertyValue<string>(nameof(CriteriaCode), ref fCriteriaCode, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// A reference to the system code naming the data type;
        /// HQMS_MConstants.CriteriaTestDataTypes lists the data type code numbers from 2001 to
        /// 2008.
        /// </summary>
        HQMS_SysCodes fDataTypeSID;
        public HQMS_SysCodes DataTypeSID {
            get { return fDataTypeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(DataTypeSID), ref fDataTypeSID, value); }
        }

        /// <summary>
        /// Nullable, so a criteria can be stored without a numeric value.
        /// </summary>
        decimal? fValue;
        public decimal? Value {
            get { return fValue; }
            set { SetPropertyValue<decimal?>(nameof(Value), ref fValue, value); }
        }

        HQMS_SysCodes fUnitOfMeasureSID;
        public HQMS_SysCodes UnitOfMeasureSID {
            get { return fUnitOfMeasureSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(UnitOfMeasureSID), ref fUnitOfMeasureSID, value); }
        }

        HQMS_SysCodes fSysCodeTypeSID;
        public HQMS_SysCodes SysCodeTypeSID {
            get { return fSysCodeTypeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(SysCodeTypeSID), ref fSysCodeTypeSID, value); }
        }

        /// <summary>
        /// Stored as a magnitude, because CriteriaInfo adds the + and - signs itself: a value of 10
        /// with both tolerances at 0.5 prints as "10 (+0.5 / -0.5)".
        /// </summary>
        decimal? fPositiveTolerance;
        public decimal? PositiveTolerance {
            get { return fPositiveTolerance; }
            set { SetPropertyValue<decimal?>(nameof(PositiveTolerance), ref fPositiveTolerance, value); }
        }

        decimal? fNegativeTolerance;
        public decimal? NegativeTolerance {
            get { return fNegativeTolerance; }
            set { SetPropertyValue<decimal?>(nameof(NegativeTolerance), ref fNegativeTolerance, value); }
        }

        string fCriteriaStatement;
        [Size(200)]
        public string CriteriaStatement {
            get { return fCriteriaStatement; }
            set { SetPropertyValue<string>(nameof(CriteriaStatement), ref fCriteriaStatement, value); }
        }

        /// <summary>
        /// A nullable flag, so the column can hold no value as distinct from false; the same holds
        /// for UseEval, UseListDefects and ReferenceOnly.
        /// </summary>
        bool? fUsePassFailStmtDerivValue;
        public bool? UsePassFailStmtDerivValue {
            get { return fUsePassFailStmtDerivValue; }
            set { SetPropertyValue<bool?>(nameof(UsePassFailStmtDerivValue), ref fUsePassFailStmtDerivValue, value); }
        }

        string fPassStatement;
        /// <summary>
        /// Size(2000) sets the column width for the pass statement; FailStatement and CriteriaNotes
        /// use the same width.
        /// </summary>
        [Size(2000)]
        public string PassStatement {
            get { return fPassStatement; }
            set { SetPropertyValue<string>(nameof(PassStatement), ref fPassStatement, value); }
        }

        string fFailStatement;
        [Size(2000)]
        public string FailStatement {
            get { return fFailStatement; }
            set { SetPropertyValue<string>(nameof(FailStatement), ref fFailStatement, value); }
        }

        bool? fUseEval;
        public bool? UseEval {
            get { return fUseEval; }
            set { SetPropertyValue<bool?>(nameof(UseEval), ref fUseEval, value); }
        }

        bool? fUseListDefects;
        public bool? UseListDefects {
            get { return fUseListDefects; }
            set { SetPropertyValue<bool?>(nameof(UseListDefects), ref fUseListDefects, value); }
        }

        bool? fReferenceOnly;
        public bool? ReferenceOnly {
            get { return fReferenceOnly; }
            set { SetPropertyValue<bool?>(nameof(ReferenceOnly), ref fReferenceOnly, value); }
        }

        /// <summary>
        /// A defect reference without an association; the two derived properties at the end of the
        /// class read its code and description.
        /// </summary>
        HQMS_Defect fDefaultDefectID;
        public HQMS_Defect DefaultDefectID {
            get { return fDefaultDefectID; }
            set { SetPropertyValue<HQMS_Defect>(nameof(DefaultDefectID), ref fDefaultDefectID, value); }
        }

        int fSortOrder;
        public int SortOrder {
            get { return fSortOrder; }
            set { SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }

        bool fBlindResultsEntry;
        public bool BlindResultsEntry {
            get { return fBlindResultsEntry; }
            set { SetPropertyValue<bool>(nameof(BlindResultsEntry), ref fBlindResultsEntry, value); }
        }

        string fCriteriaNotes;
        [Size(2000)]
        public string CriteriaNotes {
            get { return fCriteriaNotes; }
            set { SetPropertyValue<string>(nameof(CriteriaNotes), ref fCriteriaNotes, value); }
        }

        /// <summary>
        /// Loaded on first access from the HQMS_CriteriaSysCodeReject rows whose CriteriaID is this
        /// criteria. Adding a row here sets that reference, and setting the reference adds the row
        /// here.
        /// </summary>
        [Association("HQMS_CriteriaSysCodeRejectReferencesHQMS_Criteria")]
        public XPCollection<HQMS_CriteriaSysCodeReject> HQMS_CriteriaSysCodeRejects {
            get { return GetCollection<HQMS_CriteriaSysCodeReject>(nameof(HQMS_CriteriaSysCodeRejects)); }
        }

        /// <summary>
        /// XPO fills this from the HQMS_ServiceRequestDetail reference that carries the same
        /// association name, loading it on first access.
        /// </summary>
        [Association("HQMS_ServiceRequestDetailReferencesHQMS_Criteria")]
        public XPCollection<HQMS_ServiceRequestDetail> HQMS_ServiceRequestDetails {
            get { return GetCollection<HQMS_ServiceRequestDetail>(nameof(HQMS_ServiceRequestDetails)); }
        }

        /// <summary>
        /// NonPersistent, so it is computed from DefaultDefectID on each read, has no column and
        /// cannot be used in criteria evaluated by the database. It is null when no default defect
        /// is set.
        /// </summary>
        [NonPersistent]
        public string DerivedDefaultDefectCode => DefaultDefectID?.DefectCode;

        [NonPersistent]
        public string DerivedDefaultDefectDescription => DefaultDefectID?.DefectDescription;
    }

    /// <summary>
    /// Links a criteria to a test with a sort order. Neither reference has an association, so a
    /// test's criteria are found by querying this class.
    /// </summary>
    public class HQMS_CriteriaTest : XPLiteObject {
        public HQMS_CriteriaTest(Session session) : base(session) { }

        int fCriteriaTestID;
        [Key(true)]
        public int CriteriaTestID {
            get { return fCriteriaTestID; }
            set { SetPropertyValue<int>(nameof(CriteriaTestID), ref fCriteriaTestID, value); }
        }

        HQMS_Criteria fCriteriaID;
        public HQMS_Criteria CriteriaID {
            get { return fCriteriaID; }
            set { SetPropertyValue<HQMS_Criteria>(nameof(CriteriaID), ref fCriteriaID, value); }
        }

        HQMS_Test fTestID;
        public HQMS_Test TestID {
            get { return fTestID; }
            set { SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value); }
        }

        int fSortOrder;
        public int SortOrder {
            get { return fSortOrder; }
            set { SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }
    }

    /// <summary>
    /// Links a criteria to an item and a test. CriteriaItemsTestUniqueRule queries this class by
    /// ItemID.ItemNumber and TestID.TestCode, rejecting an imported row whose pair already has a
    /// record.
    /// </summary>
    public class HQMS_CriteriaItems : XPLiteObject {
        public HQMS_CriteriaItems(Session session) : base(session) { }

        int fCriteriaItemsID;
        [Key(true)]
        public int CriteriaItemsID {
            get { return fCriteriaItemsID; }
            set { SetPropertyValue<int>(nameof(CriteriaItemsID), ref fCriteriaItemsID, value); }
        }

        HQMS_Criteria fCriteriaID;
        public HQMS_Criteria CriteriaID {
            get { return fCriteriaID; }
            set { SetPropertyValue<HQMS_Criteria>(nameof(CriteriaID), ref fCriteriaID, value); }
        }

        /// <summary>
        /// The unique rule compares this item's ItemNumber, not its key, with the file's ItemID
        /// column.
        /// </summary>
        HQMS_Items_1 fItemID;
        public HQMS_Items_1 ItemID {
            get { return fItemID; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(ItemID), ref fItemID, value); }
        }

        HQMS_Test fTestID;
        public HQMS_Test TestID {
            get { return fTestID; }
            set { SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value); }
        }
    }

    /// <summary>
    /// One evaluation of a criteria: an Operator text and a Value, with an optional defect. The
    /// criteria has no collection of these, so they are found by querying on CriteriaID.
    /// </summary>
    public class HQMS_CriteriaEvaluation : XPLiteObject {
        public HQMS_CriteriaEvaluation(Session session) : base(session) { }

        int fCriteriaEvaluationID;
        [Key(true)]
        public int CriteriaEvaluationID {
            get { return fCriteriaEvaluationID; }
            set { SetPropertyValue<int>(nameof(CriteriaEvaluationID), ref fCriteriaEvaluationID, value); }
        }

        HQMS_Criteria fCriteriaID;
        public HQMS_Criteria CriteriaID {
            get { return fCriteriaID; }
            set { SetPropertyValue<HQMS_Criteria>(nameof(CriteriaID), ref fCriteriaID, value); }
        }

        string fOperator;
        /// <summary>
        /// Size(10) caps the operator column at 10 characters.
        /// </summary>
        [Size(10)]
        public string Operator {
            get { return fOperator; }
            set { SetPropertyValue<string>(nameof(Operator), ref fOperator, value); }
        }

        /// <summary>
        /// Non-nullable, unlike HQMS_Criteria.Value, so an unset evaluation value is 0 rather than
        /// absent.
        /// </summary>
        decimal fValue;
        public decimal Value {
            get { return fValue; }
            set { SetPropertyValue<decimal>(nameof(Value), ref fValue, value); }
        }

        HQMS_Defect fDefectID;
        public HQMS_Defect DefectID {
            get { return fDefectID; }
            set { SetPropertyValue<HQMS_Defect>(nameof(DefectID), ref fDefectID, value); }
        }

        /// <summary>
        /// Each evaluation row carries its own data type reference, separate from the criteria's
        /// DataTypeSID.
        /// </summary>
        HQMS_SysCodes fDataTypeSID;
        public HQMS_SysCodes DataTypeSID {
            get { return fDataTypeSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(DataTypeSID), ref fDataTypeSID, value); }
        }

        string fLongDescription;
        [Size(2000)]
        public string LongDescription {
            get { return fLongDescription; }
            set { SetPropertyValue<string>(nameof(LongDescription), ref fLongDescription, value); }
        }

        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }

        /// <summary>
        /// Computed from DefectID on each read and not stored; null when the evaluation has no
        /// defect.
        /// </summary>
        [NonPersistent]
        public string DefectCodeDerived => DefectID?.DefectCode;

        [NonPersistent]
        public string DefectDescriptionDerived => DefectID?.DefectDescription;
    }

    /// <summary>
    /// A system code that rejects under a criteria, with the defect to record. Its CriteriaID is
    /// the reference end of HQMS_Criteria.HQMS_CriteriaSysCodeRejects.
    /// </summary>
    public class HQMS_CriteriaSysCodeReject : XPLiteObject {
        public HQMS_CriteriaSysCodeReject(Session session) : base(session) { }

        int fCriteriaSysCodeRejectID;
        [Key(true)]
        public int CriteriaSysCodeRejectID {
            get { return fCriteriaSysCodeRejectID; }
            set { SetPropertyValue<int>(nameof(CriteriaSysCodeRejectID), ref fCriteriaSysCodeRejectID, value); }
        }

        HQMS_Criteria fCriteriaID;
        [Association("HQMS_CriteriaSysCodeRejectReferencesHQMS_Criteria")]
        public HQMS_Criteria CriteriaID {
            get { return fCriteriaID; }
            set { SetPropertyValue<HQMS_Criteria>(nameof(CriteriaID), ref fCriteriaID, value); }
        }

        HQMS_SysCodes fSysCodeSID;
        public HQMS_SysCodes SysCodeSID {
            get { return fSysCodeSID; }
            // The rejecting system code itself, as a reference to an HQMS_SysCodes row.
            set { SetPropertyValue<HQMS_SysCodes>(nameof(SysCodeSID), ref fSysCodeSID, value); }
        }

        HQMS_Defect fDefectID;
        /// <summary>
        /// A plain reference, so HQMS_Defect has no collection of the reject rows that use it.
        /// </summary>
        public HQMS_Defect DefectID {
            get { return fDefectID; }
            set { SetPropertyValue<HQMS_Defect>(nameof(DefectID), ref fDefectID, value); }
        }
    }

    /// <summary>
    /// A defect with a code and a description. Criteria, evaluation and reject rows point at it,
    /// and the derived properties on those classes read its two text fields.
    /// </summary>
    public class HQMS_Defect : XPLiteObject {
        public HQMS_Defect(Session session) : base(session) { }

        int fDefectID;
        [Key(true)]
        public int DefectID {
            get { return fDefectID; }
            set { SetPropertyValue<int>(nameof(DefectID), ref fDefectID, value); }
        }

        string fDefectCode;
        [Size(50)]
        public string DefectCode {
            get { return fDefectCode; }
            set { SetPropertyValue<string>(nameof(DefectCode), ref fDefectCode, value); }
        }

        string fDefectDescription;
        [Size(200)]
        public string DefectDescription {
            get { return fDefectDescription; }
            set { SetPropertyValue<string>(nameof(DefectDescription), ref fDefectDescription, value); }
        }
    }

    /// <summary>
    /// Links a criteria, a test and an item; the criteria-items rule names its columns.
    /// </summary>
    public class HQMS_ValueTypeMapping : XPLiteObject {
        /// <summary>
        /// Holds the same three references as HQMS_CriteriaItems, each a plain reference without an
        /// association, so criteria, test and item have no collection of these rows.
        /// </summary>
        public HQMS_ValueTypeMapping(Session session) : base(session) { }

        int fValueTypeMappingID;
        [Key(true)]
        public int ValueTypeMappingID {
            get { return fValueTypeMappingID; }
            set { SetPropertyValue<int>(nameof(ValueTypeMappingID), ref fValueTypeMappingID, value); }
        }

        HQMS_Criteria fCriteriaID;
        public HQMS_Criteria CriteriaID {
            get { return fCriteriaID; }
            set { SetPropertyValue<HQMS_Criteria>(nameof(CriteriaID), ref fCriteriaID, value); }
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
    }
}
