// Persistent classes of mail events: the event (which system event, subject, .docx body,
// whether to attach the COA), its TO/CC/BCC recipient rows with an optional filter criteria, and
// the list of approved addresses the recipient rows point to.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// Mail event row. As an XPLiteObject it gets no optimistic-lock column and no deferred
    /// deletion from XPO, so deleting an event removes its row outright.
    /// </summary>
    public class HQMS_MailEvent : XPLiteObject {
        public HQMS_MailEvent(Session session) : base(session) { }

        int fMailEventID;
        /// <summary>
        /// The database generates this key when the row is inserted. A new object reads 0 here
        /// until it has been saved, so it can't identify the event before the commit.
        /// </summary>
        [Key(true)]
        public int MailEventID {
            get { return fMailEventID; }
            set { SetPropertyValue<int>(nameof(MailEventID), ref fMailEventID, value); }
        }

        /// <summary>
        /// One-way reference with no association, so HQMS_SysCodes gets no collection of mail
        /// events. The property accepts null.
        /// </summary>
        HQMS_SysCodes fMailEventSID;
        public HQMS_SysCodes MailEventSID {
            get { return fMailEventSID; }
            set { SetPropertyValue<HQMS_SysCodes>(nameof(MailEventSID), ref fMailEventSID, value); }
        }

        string fMailTemplateSubject;
        [Size(200)]
        public string MailTemplateSubject {
            get { return fMailTemplateSubject; }
            set { SetPropertyValue<string>(nameof(MailTemplateSubject), ref fMailTemplateSubject, value); }
        }

        /// <summary>
        /// The whole body document sits in one unbounded binary column and is null until a body is
        /// stored.
        /// </summary>
        byte[] fBodyBinary;
        [Size(SizeAttribute.Unlimited)]
        public byte[] BodyBinary {
            get { return fBodyBinary; }
            set { SetPropertyValue<byte[]>(nameof(BodyBinary), ref fBodyBinary, value); }
        }

        bool fSendAttachment;
        public bool SendAttachment {
            get { return fSendAttachment; }
            set { SetPropertyValue<bool>(nameof(SendAttachment), ref fSendAttachment, value); }
        }

        bool fMailAddressFromDatabase;
        public bool MailAddressFromDatabase {
            get { return fMailAddressFromDatabase; }
            set { SetPropertyValue<bool>(nameof(MailAddressFromDatabase), ref fMailAddressFromDatabase, value); }
        }

        /// <summary>
        /// Nothing in the class sets this, so a newly created event starts inactive (false) until
        /// the creating code sets it.
        /// </summary>
        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }

        /// <summary>
        /// Because the collection is Aggregated, deleting the event also deletes its TO rows. The
        /// association name must be the same string as the one on HQMS_MailEventTO.MailEventID;
        /// renaming only one side breaks the pairing.
        /// </summary>
        [Association("HQMS_MailEventTOReferencesHQMS_MailEvent")]
        [Aggregated]
        public XPCollection<HQMS_MailEventTO> HQMS_MailEventTOs {
            get { return GetCollection<HQMS_MailEventTO>(nameof(HQMS_MailEventTOs)); }
        }

        /// <summary>
        /// CC rows pair the same way, matched to HQMS_MailEventCC.MailEventID by this exact name
        /// string, and are deleted with the event.
        /// </summary>
        [Association("HQMS_MailEventCCReferencesHQMS_MailEvent")]
        [Aggregated]
        public XPCollection<HQMS_MailEventCC> HQMS_MailEventCCs {
            get { return GetCollection<HQMS_MailEventCC>(nameof(HQMS_MailEventCCs)); }
        }

        /// <summary>
        /// BCC rows pair with HQMS_MailEventBCC.MailEventID under this name and are also removed
        /// with the event.
        /// </summary>
        [Association("HQMS_MailEventBCCReferencesHQMS_MailEvent")]
        [Aggregated]
        public XPCollection<HQMS_MailEventBCC> HQMS_MailEventBCCs {
            get { return GetCollection<HQMS_MailEventBCC>(nameof(HQMS_MailEventBCCs)); }
        }
    }

    /// <summary>
    /// Members shared by the TO, CC and BCC recipient rows.
    /// </summary>
    [NonPersistent]
    public abstract class HQMS_MailEventRecipient : XPLiteObject {
        /// <summary>
        /// Because the class is NonPersistent, XPO creates no table for it. Its three properties
        /// become columns in each of the TO, CC and BCC tables. The protected constructor means
        /// only those subclasses create it.
        /// </summary>
        protected HQMS_MailEventRecipient(Session session) : base(session) { }

        /// <summary>
        /// One-way reference to an approved address row. HQMS_MailEventAddressList has no
        /// collection back, so finding the recipient rows that use an address needs a query.
        /// </summary>
        HQMS_MailEventAddressList fApprovedEmailID;
        public HQMS_MailEventAddressList ApprovedEmailID {
            get { return fApprovedEmailID; }
            set { SetPropertyValue<HQMS_MailEventAddressList>(nameof(ApprovedEmailID), ref fApprovedEmailID, value); }
        }

        /// <summary>
        /// The column is unbounded, so criteria text longer than XPO's default string column of 100
        /// characters is stored whole.
        /// </summary>
        string fFilterCriteria;
        [Size(SizeAttribute.Unlimited)]
        public string FilterCriteria {
            get { return fFilterCriteria; }
            set { SetPropertyValue<string>(nameof(FilterCriteria), ref fFilterCriteria, value); }
        }

        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }
    }

    public class HQMS_MailEventTO : HQMS_MailEventRecipient {
        public HQMS_MailEventTO(Session session) : base(session) { }

        int fMailEventTOID;
        [Key(true)]
        public int MailEventTOID {
            get { return fMailEventTOID; }
            set { SetPropertyValue<int>(nameof(MailEventTOID), ref fMailEventTOID, value); }
        }

        /// <summary>
        /// Setting this puts the row into the event's HQMS_MailEventTOs collection, because XPO
        /// keeps both ends in step through the shared association name.
        /// </summary>
        HQMS_MailEvent fMailEventID;
        [Association("HQMS_MailEventTOReferencesHQMS_MailEvent")]
        public HQMS_MailEvent MailEventID {
            get { return fMailEventID; }
            set { SetPropertyValue<HQMS_MailEvent>(nameof(MailEventID), ref fMailEventID, value); }
        }
    }

    public class HQMS_MailEventCC : HQMS_MailEventRecipient {
        public HQMS_MailEventCC(Session session) : base(session) { }

        int fMailEventCCID;
        [Key(true)]
        public int MailEventCCID {
            get { return fMailEventCCID; }
            set { SetPropertyValue<int>(nameof(MailEventCCID), ref fMailEventCCID, value); }
        }

        /// <summary>
        /// This is the same two-way link as on the TO row, under the CC association name.
        /// </summary>
        HQMS_MailEvent fMailEventID;
        [Association("HQMS_MailEventCCReferencesHQMS_MailEvent")]
        public HQMS_MailEvent MailEventID {
            get { return fMailEventID; }
            set { SetPropertyValue<HQMS_MailEvent>(nameof(MailEventID), ref fMailEventID, value); }
        }
    }

    public class HQMS_MailEventBCC : HQMS_MailEventRecipient {
        public HQMS_MailEventBCC(Session session) : base(session) { }

        int fMailEventBCCID;
        [Key(true)]
        public int MailEventBCCID {
            get { return fMailEventBCCID; }
            set { SetPropertyValue<int>(nameof(MailEventBCCID), ref fMailEventBCCID, value); }
        }

        /// <summary>
        /// The BCC row links to its event the same way, under the BCC association name.
        /// </summary>
        HQMS_MailEvent fMailEventID;
        [Association("HQMS_MailEventBCCReferencesHQMS_MailEvent")]
        public HQMS_MailEvent MailEventID {
            get { return fMailEventID; }
            set { SetPropertyValue<HQMS_MailEvent>(nameof(MailEventID), ref fMailEventID, value); }
        }
    }

    /// <summary>
    /// Recipient rows point to this row through ApprovedEmailID, but nothing here lists those rows
    /// or records that the address is in use.
    /// </summary>
    public class HQMS_MailEventAddressList : XPLiteObject {
        public HQMS_MailEventAddressList(Session session) : base(session) { }

        int fMailEventAddressListID;
        [Key(true)]
        public int MailEventAddressListID {
            get { return fMailEventAddressListID; }
            set { SetPropertyValue<int>(nameof(MailEventAddressListID), ref fMailEventAddressListID, value); }
        }

        string fEmailAddress;
        [Size(200)]
        public string EmailAddress {
            get { return fEmailAddress; }
            set { SetPropertyValue<string>(nameof(EmailAddress), ref fEmailAddress, value); }
        }
    }
}
