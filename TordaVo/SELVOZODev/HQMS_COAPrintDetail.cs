// Persistent classes that hang off a COA print header: its result lines and their images,
// header images and PDFs, secondary items with their lots, and the selected serial/lot rows.
using System;
using DevExpress.Xpo;
using TordaVo.SelectedSL;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// One printed result line of a COA header, holding the test, the item number and serial/lot as
    /// text, the numeric result and its specification text. Unlike the other classes here, it
    /// derives from HQMS_BaseEntity rather than XPLiteObject.
    /// </summary>
    public class HQMS_COAPrintDetail : HQMS_BaseEntity {
        public HQMS_COAPrintDetail(Session session) : base(session) { }

        int fCOAPrintDetailID;
        /// <summary>
        /// Key(true) makes XPO generate this key when the object is first saved, so a new object
        /// reads 0 until then; the same holds for every Key(true) property in this file.
        /// </summary>
        [Key(true)]
        public int COAPrintDetailID {
            get { return fCOAPrintDetailID; }
            set { SetPropertyValue<int>(nameof(COAPrintDetailID), ref fCOAPrintDetailID, value); }
        }

        HQMS_COAPrintHeader fCOAPrintHeaderID;
        /// <summary>
        /// XPO links this reference to the collection on the other class that carries the same
        /// association name, so changing the string on one side alone breaks that pairing.
        /// </summary>
        [Association("HQMS_COAPrintDetailReferencesHQMS_COAPrintHeader")]
        public HQMS_COAPrintHeader COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<HQMS_COAPrintHeader>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }

        /// <summary>
        /// There is no Association attribute, so XPO stores the test's key in this row but gives
        /// the test no collection of print details; finding them means querying this class.
        /// </summary>
        HQMS_Test fTestID;
        public HQMS_Test TestID {
            get { return fTestID; }
            set { SetPropertyValue<HQMS_Test>(nameof(TestID), ref fTestID, value); }
        }

        string fItemNumber;
        /// <summary>
        /// Size(50) sets the width of the database column XPO creates for this string.
        /// </summary>
        [Size(50)]
        public string ItemNumber {
            get { return fItemNumber; }
            set { SetPropertyValue<string>(nameof(ItemNumber), ref fItemNumber, value); }
        }

        /// <summary>
        /// The serial/lot number is kept as text, not as a reference to a lot record.
        /// </summary>
        string fSerialLotNumber;
        [Size(50)]
        public string SerialLotNumber {
            get { return fSerialLotNumber; }
            set { SetPropertyValue<string>(nameof(SerialLotNumber), ref fSerialLotNumber, value); }
        }

        /// <summary>
        /// Nullable, so a line can be stored with no numeric result.
        /// </summary>
        decimal? fResultValue;
        public decimal? ResultValue {
            get { return fResultValue; }
            set { SetPropertyValue<decimal?>(nameof(ResultValue), ref fResultValue, value); }
        }

        string fSpecification;
        [Size(200)]
        public string Specification {
            get { return fSpecification; }
            set { SetPropertyValue<string>(nameof(Specification), ref fSpecification, value); }
        }

        bool fSecondaryItem;
        public bool SecondaryItem {
            get { return fSecondaryItem; }
            set { SetPropertyValue<bool>(nameof(SecondaryItem), ref fSecondaryItem, value); }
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
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null; the same holds
        /// for LastModifiedDate.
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

        [Association("HQMS_COAPrintDetailImageReferencesHQMS_COAPrintDetail")]
        public XPCollection<HQMS_COAPrintDetailImage> HQMS_COAPrintDetailImages {
            // GetCollection loads, on first access, the images whose COAPrintDetailID points to
            // this line. Adding an image here sets that reference, and setting the reference adds
            // the image here.
            get { return GetCollection<HQMS_COAPrintDetailImage>(nameof(HQMS_COAPrintDetailImages)); }
        }
    }

    /// <summary>
    /// An image attached to one result line. As an XPLiteObject it gets no optimistic-locking
    /// column and is deleted outright rather than marked deleted, as is each class in this file
    /// except HQMS_COAPrintDetail.
    /// </summary>
    public class HQMS_COAPrintDetailImage : XPLiteObject {
        public HQMS_COAPrintDetailImage(Session session) : base(session) { }

        int fCOAPrintDetailImageID;
        [Key(true)]
        public int COAPrintDetailImageID {
            get { return fCOAPrintDetailImageID; }
            set { SetPropertyValue<int>(nameof(COAPrintDetailImageID), ref fCOAPrintDetailImageID, value); }
        }

        HQMS_COAPrintDetail fCOAPrintDetailID;
        [Association("HQMS_COAPrintDetailImageReferencesHQMS_COAPrintDetail")]
        public HQMS_COAPrintDetail COAPrintDetailID {
            get { return fCOAPrintDetailID; }
            set { SetPropertyValue<HQMS_COAPrintDetail>(nameof(COAPrintDetailID), ref fCOAPrintDetailID, value); }
        }

        byte[] fImage;
        /// <summary>
        /// Size(SizeAttribute.Unlimited) maps the array to a large binary column, and the whole
        /// image is read into memory with the object.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public byte[] Image {
            get { return fImage; }
            set { SetPropertyValue<byte[]>(nameof(Image), ref fImage, value); }
        }
    }

    /// <summary>
    /// An image attached to the print header itself, linked under its own association name and kept
    /// separate from the per-line images.
    /// </summary>
    public class HQMS_COAPrintHeaderImage : XPLiteObject {
        public HQMS_COAPrintHeaderImage(Session session) : base(session) { }

        int fCOAPrintHeaderImageID;
        [Key(true)]
        public int COAPrintHeaderImageID {
            get { return fCOAPrintHeaderImageID; }
            set { SetPropertyValue<int>(nameof(COAPrintHeaderImageID), ref fCOAPrintHeaderImageID, value); }
        }

        HQMS_COAPrintHeader fCOAPrintHeaderID;
        [Association("HQMS_COAPrintHeaderImageReferencesHQMS_COAPrintHeader")]
        public HQMS_COAPrintHeader COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<HQMS_COAPrintHeader>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }

        byte[] fImage;
        [Size(SizeAttribute.Unlimited)]
        public byte[] Image {
            get { return fImage; }
            set { SetPropertyValue<byte[]>(nameof(Image), ref fImage, value); }
        }
    }

    /// <summary>
    /// Here COAPrintHeaderID is a plain int, not a reference, so XPO keeps no association, loads no
    /// header object, and gives the header no collection of these PDFs.
    /// </summary>
    public class HQMS_COAPrintHeaderPDF : XPLiteObject {
        public HQMS_COAPrintHeaderPDF(Session session) : base(session) { }

        int fCOAPrintHeaderPDFID;
        [Key(true)]
        public int COAPrintHeaderPDFID {
            get { return fCOAPrintHeaderPDFID; }
            set { SetPropertyValue<int>(nameof(COAPrintHeaderPDFID), ref fCOAPrintHeaderPDFID, value); }
        }

        int fCOAPrintHeaderID;
        /// <summary>
        /// Holds the header's COAPrintHeaderID value, so queries match it as a number, e.g.
        /// COAPrintHeaderID == header.COAPrintHeaderID.
        /// </summary>
        public int COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<int>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }

        byte[] fPDF;
        [Size(SizeAttribute.Unlimited)]
        public byte[] PDF {
            get { return fPDF; }
            set { SetPropertyValue<byte[]>(nameof(PDF), ref fPDF, value); }
        }
    }

    /// <summary>
    /// A secondary item of a print header with a COA template reference. ItemID and
    /// COATemplateHeaderID are plain references without an association, so neither item nor
    /// template lists these rows.
    /// </summary>
    public class HQMS_COAPrintSecondaryItem : XPLiteObject {
        public HQMS_COAPrintSecondaryItem(Session session) : base(session) { }

        int fCOAPrintSecondaryItemID;
        [Key(true)]
        public int COAPrintSecondaryItemID {
            get { return fCOAPrintSecondaryItemID; }
            set { SetPropertyValue<int>(nameof(COAPrintSecondaryItemID), ref fCOAPrintSecondaryItemID, value); }
        }

        HQMS_COAPrintHeader fCOAPrintHeaderID;
        [Association("HQMS_COAPrintSecondaryItemReferencesHQMS_COAPrintHeader")]
        public HQMS_COAPrintHeader COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<HQMS_COAPrintHeader>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }

        HQMS_Items_1 fItemID;
        public HQMS_Items_1 ItemID {
            get { return fItemID; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(ItemID), ref fItemID, value); }
        }

        HQMS_COATemplateHeader fCOATemplateHeaderID;
        public HQMS_COATemplateHeader COATemplateHeaderID {
            get { return fCOATemplateHeaderID; }
            set { SetPropertyValue<HQMS_COATemplateHeader>(nameof(COATemplateHeaderID), ref fCOATemplateHeaderID, value); }
        }
    }

    /// <summary>
    /// A serial/lot number for a secondary item of a print header; the item is a reference, while
    /// the lot is text.
    /// </summary>
    public class HQMS_COAPrintSecondaryProcessSL : XPLiteObject {
        public HQMS_COAPrintSecondaryProcessSL(Session session) : base(session) { }

        int fCOAPrintSecondaryProcessSLID;
        [Key(true)]
        public int COAPrintSecondaryProcessSLID {
            get { return fCOAPrintSecondaryProcessSLID; }
            set { SetPropertyValue<int>(nameof(COAPrintSecondaryProcessSLID), ref fCOAPrintSecondaryProcessSLID, value); }
        }

        HQMS_COAPrintHeader fCOAPrintHeaderID;
        [Association("HQMS_COAPrintSecondaryProcessSLReferencesHQMS_COAPrintHeader")]
        public HQMS_COAPrintHeader COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<HQMS_COAPrintHeader>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }

        HQMS_Items_1 fItemID;
        public HQMS_Items_1 ItemID {
            get { return fItemID; }
            set { SetPropertyValue<HQMS_Items_1>(nameof(ItemID), ref fItemID, value); }
        }

        string fSerialLotNumber;
        [Size(50)]
        public string SerialLotNumber {
            get { return fSerialLotNumber; }
            set { SetPropertyValue<string>(nameof(SerialLotNumber), ref fSerialLotNumber, value); }
        }
    }

    /// <summary>
    /// Members shared by the two selected serial/lot row classes; ISelectedSL sees the header as its key.
    /// </summary>
    [NonPersistent]
    public abstract class HQMS_COASelectedSL : XPLiteObject, ISelectedSL {
        /// <summary>
        /// Protected, so only subclasses construct it. The NonPersistent class attribute makes XPO
        /// map these members into each subclass's own table rather than a shared one.
        /// </summary>
        protected HQMS_COASelectedSL(Session session) : base(session) { }

        string fItemNumber;
        [Size(50)]
        public string ItemNumber {
            get { return fItemNumber; }
            set { SetPropertyValue<string>(nameof(ItemNumber), ref fItemNumber, value); }
        }

        string fSerialLotNumber;
        [Size(50)]
        public string SerialLotNumber {
            get { return fSerialLotNumber; }
            set { SetPropertyValue<string>(nameof(SerialLotNumber), ref fSerialLotNumber, value); }
        }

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

        /// <summary>
        /// Abstract so each subclass can put its own Association name on the override; both
        /// overrides read and write the shared fCOAPrintHeaderID below.
        /// </summary>
        public abstract HQMS_COAPrintHeader COAPrintHeaderID { get; set; }
        protected HQMS_COAPrintHeader fCOAPrintHeaderID;

        int ISelectedSL.COAPrintHeaderID {
            // Exposes the header to ISelectedSL as its int key: 0 when no header is set, so a
            // header with key 42 reads as 42.
            get { return COAPrintHeaderID?.COAPrintHeaderID ?? 0; }
            // Setting loads the header with that key from this object's Session and assigns it
            // through the overriding property, so the subclass's association is updated. A key
            // with no header leaves null.
            set { COAPrintHeaderID = Session.GetObjectByKey<HQMS_COAPrintHeader>(value); }
        }
    }

    /// <summary>
    /// Differs from HQMS_COAProcessSelectedSL only in its key property and association name, so XPO
    /// keeps the two in separate tables with separate links to the header.
    /// </summary>
    public class HQMS_COAPrintSelectedSL : HQMS_COASelectedSL {
        public HQMS_COAPrintSelectedSL(Session session) : base(session) { }

        int fCOAPrintSelectedSLID;
        [Key(true)]
        public int COAPrintSelectedSLID {
            get { return fCOAPrintSelectedSLID; }
            set { SetPropertyValue<int>(nameof(COAPrintSelectedSLID), ref fCOAPrintSelectedSLID, value); }
        }

        /// <summary>
        /// The association sits on the override, so this link to the header is distinct from the
        /// one HQMS_COAProcessSelectedSL declares.
        /// </summary>
        [Association("HQMS_COAPrintSelectedSLReferencesHQMS_COAPrintHeader")]
        public override HQMS_COAPrintHeader COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<HQMS_COAPrintHeader>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }
    }

    public class HQMS_COAProcessSelectedSL : HQMS_COASelectedSL {
        public HQMS_COAProcessSelectedSL(Session session) : base(session) { }

        int fCOAProcessSelectedSLID;
        [Key(true)]
        public int COAProcessSelectedSLID {
            get { return fCOAProcessSelectedSLID; }
            set { SetPropertyValue<int>(nameof(COAProcessSelectedSLID), ref fCOAProcessSelectedSLID, value); }
        }

        /// <summary>
        /// Uses the same backing field as HQMS_COAPrintSelectedSL, under a different association
        /// name.
        /// </summary>
        [Association("HQMS_COAProcessSelectedSLReferencesHQMS_COAPrintHeader")]
        public override HQMS_COAPrintHeader COAPrintHeaderID {
            get { return fCOAPrintHeaderID; }
            set { SetPropertyValue<HQMS_COAPrintHeader>(nameof(COAPrintHeaderID), ref fCOAPrintHeaderID, value); }
        }
    }
}
