// Persistent class of the system code table: every coded value (status, data type, unit...) is a
// row here, grouped by SysCodeType.
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace TordaVo.SELVOZODev {
    public class HQMS_SysCodes : XPLiteObject {
        public HQMS_SysCodes(Session session) : base(session) { }

        int fSysCodesID;
        /// <summary>
        /// This key is not generated, so each code's id must be set before commit, as the example
        /// does with 2001 for Number.
        /// </summary>
        [Key]
        public int SysCodesID {
            get { return fSysCodesID; }
            set { SetPropertyValue<int>(nameof(SysCodesID), ref fSysCodesID, value); }
        }

        int fSysCodeType;
        public int SysCodeType {
            get { return fSysCodeType; }
            set { SetPropertyValue<int>(nameof(SysCodeType), ref fSysCodeType, value); }
        }

        string fSysCodeDesc;
        [Size(200)]
        public string SysCodeDesc {
            get { return fSysCodeDesc; }
            set { SetPropertyValue<string>(nameof(SysCodeDesc), ref fSysCodeDesc, value); }
        }

        /// <summary>
        /// XPO pairs each of these three collections with the HQMS_ResultsHeader reference that has
        /// the same association name, so the three lists stay separate and one code can appear in
        /// any of them.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_SysCodes")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }

        [Association("HQMS_ResultsHeaderReferencesHQMS_SysCodes1")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders1 {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders1)); }
        }

        [Association("HQMS_ResultsHeaderReferencesHQMS_SysCodes2")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders2 {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders2)); }
        }

        /// <summary>
        /// The private constructor leaves only the static member; each read of SysCodesID returns a
        /// new OperandProperty for criteria such as Fields.SysCodesID == 2001.
        /// </summary>
        public class Fields {
            Fields() { }
            public static OperandProperty SysCodesID { get { return new OperandProperty(nameof(SysCodesID)); } }
        }
    }
}
