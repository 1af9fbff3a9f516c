// Persistent classes of the customer master, keyed by the ERP customer id, and of the customer's
// addresses, from which a COA print header takes its ship-to fields.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Derives from XPLiteObject, so deleting a customer removes its row at once and no
    /// optimistic-lock column is added. The key is a string the caller supplies, not a number the
    /// database generates.
    /// </summary>
    public class HQMS_Customer_1 : XPLiteObject {
        public HQMS_Customer_1(Session session) : base(session) { }

        string fCustomerID;
        /// <summary>
        /// Plain [Key] without auto-generation: CustomerID must be set before the first commit.
        /// Because this column is the primary key, a second new object with the same value cannot
        /// be saved as another row.
        /// </summary>
        [Key]
        [Size(50)]
        public string CustomerID {
            get { return fCustomerID; }
            set { SetPropertyValue<string>(nameof(CustomerID), ref fCustomerID, value); }
        }

        /// <summary>
        /// CustomerCode is separate from the key, and nothing in this class keeps it unique.
        /// </summary>
        string fCustomerCode;
        [Size(50)]
        public string CustomerCode {
            get { return fCustomerCode; }
            set { SetPropertyValue<string>(nameof(CustomerCode), ref fCustomerCode, value); }
        }

        string fName;
        [Size(200)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }

        /// <summary>
        /// EmailAddresses keeps every address in one column of up to 2000 characters. This class
        /// does not set how several addresses are separated, so readers and writers of the value
        /// must agree on it.
        /// </summary>
        string fEmailAddresses;
        [Size(2000)]
        public string EmailAddresses {
            get { return fEmailAddresses; }
            set { SetPropertyValue<string>(nameof(EmailAddresses), ref fEmailAddresses, value); }
        }

        /// <summary>
        /// Back side of a one-to-many link: HQMS_COAPrintHeader must carry a reference property
        /// with this exact association name. GetCollection loads the headers the first time the
        /// property is read.
        /// </summary>
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Customer_1")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders)); }
        }

        /// <summary>
        /// Same pattern for HQMS_ServiceProviderExcludedTest_Cust; changing the association string
        /// on only one side breaks the pairing.
        /// </summary>
        [Association("HQMS_ServiceProviderExcludedTest_CustReferencesHQMS_Customer_1")]
        public XPCollection<HQMS_ServiceProviderExcludedTest_Cust> HQMS_ServiceProviderExcludedTest_Custs {
            get { return GetCollection<HQMS_ServiceProviderExcludedTest_Cust>(nameof(HQMS_ServiceProviderExcludedTest_Custs)); }
        }
    }

    public class HQMS_CustomerAddress : HQMS_BaseEntity {
        public HQMS_CustomerAddress(Session session) : base(session) { }

        int fCustomerAddressID;
        /// <summary>
        /// Key(true): the data layer assigns CustomerAddressID when the row is first saved, so code
        /// does not set it.
        /// </summary>
        [Key(true)]
        public int CustomerAddressID {
            get { return fCustomerAddressID; }
            set { SetPropertyValue<int>(nameof(CustomerAddressID), ref fCustomerAddressID, value); }
        }

        /// <summary>
        /// Reference to the owning customer, stored as a foreign key that holds the customer's
        /// string key. It has no Association attribute, so HQMS_Customer_1 has no collection of
        /// addresses, and finding a customer's addresses takes a query on CustomerID1. Nothing here
        /// forbids null.
        /// </summary>
        HQMS_Customer_1 fCustomerID1;
        public HQMS_Customer_1 CustomerID1 {
            get { return fCustomerID1; }
            set { SetPropertyValue<HQMS_Customer_1>(nameof(CustomerID1), ref fCustomerID1, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        string fContactName;
        [Size(200)]
        public string ContactName {
            get { return fContactName; }
            set { SetPropertyValue<string>(nameof(ContactName), ref fContactName, value); }
        }

        string fAddress1;
        [Size(200)]
        public string Address1 {
            get { return fAddress1; }
            set { SetPropertyValue<string>(nameof(Address1), ref fAddress1, value); }
        }

        string fAddress2;
        [Size(200)]
        public string Address2 {
            get { return fAddress2; }
            set { SetPropertyValue<string>(nameof(Address2), ref fAddress2, value); }
        }

        string fCity;
        [Size(50)]
        public string City {
            get { return fCity; }
            set { SetPropertyValue<string>(nameof(City), ref fCity, value); }
        }

        string fStateProv;
        [Size(50)]
        public string StateProv {
            get { return fStateProv; }
            set { SetPropertyValue<string>(nameof(StateProv), ref fStateProv, value); }
        }

        string fZipPostal;
        [Size(50)]
        public string ZipPostal {
            get { return fZipPostal; }
            set { SetPropertyValue<string>(nameof(ZipPostal), ref fZipPostal, value); }
        }

        string fCountry;
        [Size(50)]
        public string Country {
            get { return fCountry; }
            set { SetPropertyValue<string>(nameof(Country), ref fCountry, value); }
        }

        string fPhone;
        [Size(50)]
        public string Phone {
            get { return fPhone; }
            set { SetPropertyValue<string>(nameof(Phone), ref fPhone, value); }
        }

        /// <summary>
        /// Nothing in this class limits how many addresses of one customer carry IsDefault, so code
        /// that picks the default address must decide what to do with none or several.
        /// </summary>
        bool fIsDefault;
        public bool IsDefault {
            get { return fIsDefault; }
            set { SetPropertyValue<bool>(nameof(IsDefault), ref fIsDefault, value); }
        }

        /// <summary>
        /// New objects start at 0; ordering by it is left to the code that queries addresses.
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
        /// RowVersion is an ordinary persisted int; nothing in this class reads or increments it.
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
        /// Non-nullable: an address saved without setting CreateDate keeps DateTime.MinValue. This
        /// class fills in none of the created and modified fields itself.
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
    }
}
