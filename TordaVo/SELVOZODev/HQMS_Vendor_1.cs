// Persistent class of the vendor master, keyed by the ERP vendor id.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// The key is a string supplied by the caller rather than generated.
    /// </summary>
    public class HQMS_Vendor_1 : XPLiteObject {
        public HQMS_Vendor_1(Session session) : base(session) { }

        string fVendorID;
        /// <summary>
        /// VendorID must be set before saving, is limited to 50 characters, and must be unique
        /// because it is the key.
        /// </summary>
        [Key]
        [Size(50)]
        public string VendorID {
            get { return fVendorID; }
            set { SetPropertyValue<string>(nameof(VendorID), ref fVendorID, value); }
        }

        string fName;
        [Size(200)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }

        /// <summary>
        /// Each collection lists the rows whose reference with the matching association name points
        /// to this vendor, and it loads on first access.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_Vendor_1")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }

        [Association("HQMS_ServiceProviderReferencesHQMS_Vendor_1")]
        public XPCollection<HQMS_ServiceProvider> HQMS_ServiceProviders {
            get { return GetCollection<HQMS_ServiceProvider>(nameof(HQMS_ServiceProviders)); }
        }
    }
}
