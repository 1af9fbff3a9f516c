// Persistent class of the item master, keyed by the ERP item id, with the user-defined slots
// that HQMS_Setup enables.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Item master row: an XPLiteObject whose key is a string supplied by the caller, so a deleted
    /// row is removed at once and no optimistic-lock column exists.
    /// </summary>
    public class HQMS_Items_1 : XPLiteObject {
        public HQMS_Items_1(Session session) : base(session) { }

        string fItemID;
        /// <summary>
        /// Plain [Key]: ItemID must be set before the first commit, and it is the value other
        /// classes store when they reference an item, such as HQMS_InspectionItems.ItemID.
        /// </summary>
        [Key]
        [Size(50)]
        public string ItemID {
            get { return fItemID; }
            set { SetPropertyValue<string>(nameof(ItemID), ref fItemID, value); }
        }

        /// <summary>
        /// ItemNumber is separate from the key, and nothing in this class keeps it unique.
        /// </summary>
        string fItemNumber;
        [Size(50)]
        public string ItemNumber {
            get { return fItemNumber; }
            set { SetPropertyValue<string>(nameof(ItemNumber), ref fItemNumber, value); }
        }

        string fDescription;
        [Size(200)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        /// <summary>
        /// Reference to an HQMS_SysCodes row, stored as a foreign key. Unlike the UserDefinedNSID
        /// numbers below, it is loaded as an object.
        /// </summary>
        HQMS_SysCodes fItemTrackingSID;
        public HQMS_SysCodes ItemTrackingSID {
            get { return fItemTrackingSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(ItemTrackingSID), ref fItemTrackingSID, value); }
        }

        /// <summary>
        /// First of eighteen user-defined slots; each pairs a text value of up to 200 characters
        /// with a nullable int. The two halves are independent properties: setting one does not
        /// touch the other, and nothing here keeps them consistent.
        /// </summary>
        string fUserDefined1;
        [Size(200)]
        public string UserDefined1 {
            get { return fUserDefined1; }
            set { SetPropertyValue<string>(nameof(UserDefined1), ref fUserDefined1, value); }
        }

        /// <summary>
        /// A plain nullable number, not a reference, so XPO resolves nothing from it. Null means
        /// the slot holds no number, while 0 is a stored value.
        /// </summary>
        int? fUserDefined1SID;
        public int? UserDefined1SID {
            get { return fUserDefined1SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined1SID), ref fUserDefined1SID, value); }
        }

        /// <summary>
        /// Slots 2 to 18 repeat the same text-plus-number pattern, and each property is its own
        /// column, so changing one slot's size or type affects that column alone.
        /// </summary>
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

        string fUserDefined4;
        [Size(200)]
        public string UserDefined4 {
            get { return fUserDefined4; }
            set { SetPropertyValue<string>(nameof(UserDefined4), ref fUserDefined4, value); }
        }

        int? fUserDefined4SID;
        public int? UserDefined4SID {
            get { return fUserDefined4SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined4SID), ref fUserDefined4SID, value); }
        }

        string fUserDefined5;
        [Size(200)]
        public string UserDefined5 {
            get { return fUserDefined5; }
            set { SetPropertyValue<string>(nameof(UserDefined5), ref fUserDefined5, value); }
        }

        int? fUserDefined5SID;
        public int? UserDefined5SID {
            get { return fUserDefined5SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined5SID), ref fUserDefined5SID, value); }
        }

        /// <summary>
        /// Every text slot has the same [Size(200)] limit, so a longer value does not fit its
        /// column.
        /// </summary>
        string fUserDefined6;
        [Size(200)]
        public string UserDefined6 {
            get { return fUserDefined6; }
            set { SetPropertyValue<string>(nameof(UserDefined6), ref fUserDefined6, value); }
        }

        /// <summary>
        /// New objects start with null in both halves of every slot, so readers must handle null
        /// text as well as null numbers.
        /// </summary>
        int? fUserDefined6SID;
        public int? UserDefined6SID {
            get { return fUserDefined6SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined6SID), ref fUserDefined6SID, value); }
        }

        string fUserDefined7;
        [Size(200)]
        public string UserDefined7 {
            get { return fUserDefined7; }
            set { SetPropertyValue<string>(nameof(UserDefined7), ref fUserDefined7, value); }
        }

        int? fUserDefined7SID;
        public int? UserDefined7SID {
            get { return fUserDefined7SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined7SID), ref fUserDefined7SID, value); }
        }

        string fUserDefined8;
        [Size(200)]
        public string UserDefined8 {
            get { return fUserDefined8; }
            set { SetPropertyValue<string>(nameof(UserDefined8), ref fUserDefined8, value); }
        }

        int? fUserDefined8SID;
        public int? UserDefined8SID {
            get { return fUserDefined8SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined8SID), ref fUserDefined8SID, value); }
        }

        string fUserDefined9;
        [Size(200)]
        public string UserDefined9 {
            get { return fUserDefined9; }
            set { SetPropertyValue<string>(nameof(UserDefined9), ref fUserDefined9, value); }
        }

        int? fUserDefined9SID;
        public int? UserDefined9SID {
            get { return fUserDefined9SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined9SID), ref fUserDefined9SID, value); }
        }

        /// <summary>
        /// The slot number is part of each property name, and XPO also uses that name as the column
        /// name, so renaming a slot's property maps it to a different column.
        /// </summary>
        string fUserDefined10;
        [Size(200)]
        public string UserDefined10 {
            get { return fUserDefined10; }
            set { SetPropertyValue<string>(nameof(UserDefined10), ref fUserDefined10, value); }
        }

        int? fUserDefined10SID;
        public int? UserDefined10SID {
            get { return fUserDefined10SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined10SID), ref fUserDefined10SID, value); }
        }

        string fUserDefined11;
        [Size(200)]
        public string UserDefined11 {
            get { return fUserDefined11; }
            set { SetPropertyValue<string>(nameof(UserDefined11), ref fUserDefined11, value); }
        }

        int? fUserDefined11SID;
        public int? UserDefined11SID {
            get { return fUserDefined11SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined11SID), ref fUserDefined11SID, value); }
        }

        string fUserDefined12;
        [Size(200)]
        public string UserDefined12 {
            get { return fUserDefined12; }
            set { SetPropertyValue<string>(nameof(UserDefined12), ref fUserDefined12, value); }
        }

        int? fUserDefined12SID;
        public int? UserDefined12SID {
            get { return fUserDefined12SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined12SID), ref fUserDefined12SID, value); }
        }

        string fUserDefined13;
        [Size(200)]
        public string UserDefined13 {
            get { return fUserDefined13; }
            set { SetPropertyValue<string>(nameof(UserDefined13), ref fUserDefined13, value); }
        }

        int? fUserDefined13SID;
        public int? UserDefined13SID {
            get { return fUserDefined13SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined13SID), ref fUserDefined13SID, value); }
        }

        /// <summary>
        /// As with every SID half, this class does not check a value here against any table.
        /// </summary>
        string fUserDefined14;
        [Size(200)]
        public string UserDefined14 {
            get { return fUserDefined14; }
            set { SetPropertyValue<string>(nameof(UserDefined14), ref fUserDefined14, value); }
        }

        int? fUserDefined14SID;
        public int? UserDefined14SID {
            get { return fUserDefined14SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined14SID), ref fUserDefined14SID, value); }
        }

        string fUserDefined15;
        [Size(200)]
        public string UserDefined15 {
            get { return fUserDefined15; }
            set { SetPropertyValue<string>(nameof(UserDefined15), ref fUserDefined15, value); }
        }

        int? fUserDefined15SID;
        public int? UserDefined15SID {
            get { return fUserDefined15SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined15SID), ref fUserDefined15SID, value); }
        }

        string fUserDefined16;
        [Size(200)]
        public string UserDefined16 {
            get { return fUserDefined16; }
            set { SetPropertyValue<string>(nameof(UserDefined16), ref fUserDefined16, value); }
        }

        int? fUserDefined16SID;
        public int? UserDefined16SID {
            get { return fUserDefined16SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined16SID), ref fUserDefined16SID, value); }
        }

        string fUserDefined17;
        [Size(200)]
        public string UserDefined17 {
            get { return fUserDefined17; }
            set { SetPropertyValue<string>(nameof(UserDefined17), ref fUserDefined17, value); }
        }

        int? fUserDefined17SID;
        public int? UserDefined17SID {
            get { return fUserDefined17SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined17SID), ref fUserDefined17SID, value); }
        }

        /// <summary>
        /// Last slot: these properties fix the count at eighteen, each its own column. More slots
        /// would need new field-and-property pairs and matching columns.
        /// </summary>
        string fUserDefined18;
        [Size(200)]
        public string UserDefined18 {
            get { return fUserDefined18; }
            set { SetPropertyValue<string>(nameof(UserDefined18), ref fUserDefined18, value); }
        }

        int? fUserDefined18SID;
        public int? UserDefined18SID {
            get { return fUserDefined18SID; }
            set { SetPropertyValue<int?>(nameof(UserDefined18SID), ref fUserDefined18SID, value); }
        }

        /// <summary>
        /// Back side of the link from HQMS_ResultsHeader; the association name must match that
        /// class's reference property exactly.
        /// </summary>
        [Association("HQMS_ResultsHeaderReferencesHQMS_Items_1")]
        public XPCollection<HQMS_ResultsHeader> HQMS_ResultsHeaders {
            get { return GetCollection<HQMS_ResultsHeader>(nameof(HQMS_ResultsHeaders)); }
        }

        /// <summary>
        /// Same pattern for HQMS_ServiceRequest.
        /// </summary>
        [Association("HQMS_ServiceRequestReferencesHQMS_Items_1")]
        public XPCollection<HQMS_ServiceRequest> HQMS_ServiceRequests {
            get { return GetCollection<HQMS_ServiceRequest>(nameof(HQMS_ServiceRequests)); }
        }

        /// <summary>
        /// HQMS_COAPrintHeader refers to items through three associations, whose names end in
        /// _Items_1, _Items_2 and _Items_3. Each collection here lists the headers that use this
        /// item in one of those references.
        /// </summary>
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Items_1")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders)); }
        }

        /// <summary>
        /// Second of the three. A header that names this item in more than one of its references
        /// appears in each matching collection.
        /// </summary>
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Items_2")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders2 {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders2)); }
        }

        /// <summary>
        /// Third of the three. The names must stay distinct, because two collections on one
        /// association name would pair with the same reference property.
        /// </summary>
        [Association("HQMS_COAPrintHeaderReferencesHQMS_Items_3")]
        public XPCollection<HQMS_COAPrintHeader> HQMS_COAPrintHeaders3 {
            get { return GetCollection<HQMS_COAPrintHeader>(nameof(HQMS_COAPrintHeaders3)); }
        }
    }
}
