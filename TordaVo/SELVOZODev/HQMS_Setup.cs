// Persistent class of the setup table. The application uses the row with key 1: document
// numbering, mail server, COA labels and the item user-defined field slots.
using System;
using DevExpress.Xpo;

namespace TordaVo.SELVOZODev {
    /// <summary>
    /// One wide row: every setting is its own column, with fixed blocks of 12 COA label slots and
    /// 18 item slots rather than child rows. Adding a slot therefore means adding columns and
    /// properties.
    /// </summary>
    public class HQMS_Setup : XPLiteObject {
        public HQMS_Setup(Session session) : base(session) { }

        int fSetupID;
        /// <summary>
        /// The key is assigned by code, not generated. Creating the setup row means setting SetupID
        /// (1 for the row the application reads) before saving, and a second row with the same key
        /// cannot be stored.
        /// </summary>
        [Key]
        public int SetupID {
            get { return fSetupID; }
            set { SetPropertyValue<int>(nameof(SetupID), ref fSetupID, value); }
        }

        /// <summary>
        /// Up to 50 characters. This class does not combine the prefix with LastDocumentNumber;
        /// that is left to the code that reads them.
        /// </summary>
        string fDocumentPrefix;
        [Size(50)]
        public string DocumentPrefix {
            get { return fDocumentPrefix; }
            set { SetPropertyValue<string>(nameof(DocumentPrefix), ref fDocumentPrefix, value); }
        }

        /// <summary>
        /// Plain int, 0 on a new row. Nothing in this class increments it.
        /// </summary>
        int fLastDocumentNumber;
        public int LastDocumentNumber {
            get { return fLastDocumentNumber; }
            set { SetPropertyValue<int>(nameof(LastDocumentNumber), ref fLastDocumentNumber, value); }
        }

        /// <summary>
        /// XPLiteObject brings no lock field of its own, so any concurrency check on this shared
        /// row has to compare this value explicitly.
        /// </summary>
        int fRowVersion;
        public int RowVersion {
            get { return fRowVersion; }
            set { SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value); }
        }

        /// <summary>
        /// LastModifiedBy and LastModifiedDate are plain columns that are not stamped automatically
        /// on save.
        /// </summary>
        string fLastModifiedBy;
        [Size(50)]
        public string LastModifiedBy {
            get { return fLastModifiedBy; }
            set { SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value); }
        }

        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until some code assigns it.
        /// </summary>
        DateTime fLastModifiedDate;
        public DateTime LastModifiedDate {
            get { return fLastModifiedDate; }
            set { SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value); }
        }

        string fEmailFrom;
        [Size(200)]
        public string EmailFrom {
            get { return fEmailFrom; }
            set { SetPropertyValue<string>(nameof(EmailFrom), ref fEmailFrom, value); }
        }

        /// <summary>
        /// SMTP host name. SmtpServerPort, SmtpEnableSSL, SmtpUserName and SmtpPassword complete
        /// the connection settings, all held on this same row.
        /// </summary>
        string fSmtpServerName;
        [Size(200)]
        public string SmtpServerName {
            get { return fSmtpServerName; }
            set { SetPropertyValue<string>(nameof(SmtpServerName), ref fSmtpServerName, value); }
        }

        /// <summary>
        /// Non-nullable int, so an unconfigured row holds port 0 rather than null. Code reading it
        /// cannot tell an unset port from a stored 0.
        /// </summary>
        int fSmtpServerPort;
        public int SmtpServerPort {
            get { return fSmtpServerPort; }
            set { SetPropertyValue<int>(nameof(SmtpServerPort), ref fSmtpServerPort, value); }
        }

        /// <summary>
        /// False on a new row, so a setup row that was never configured does not request SSL.
        /// </summary>
        bool fSmtpEnableSSL;
        public bool SmtpEnableSSL {
            get { return fSmtpEnableSSL; }
            set { SetPropertyValue<bool>(nameof(SmtpEnableSSL), ref fSmtpEnableSSL, value); }
        }

        string fSmtpUserName;
        [Size(200)]
        public string SmtpUserName {
            get { return fSmtpUserName; }
            set { SetPropertyValue<string>(nameof(SmtpUserName), ref fSmtpUserName, value); }
        }

        string fSmtpPassword;
        [Size(200)]
        public string SmtpPassword {
            get { return fSmtpPassword; }
            set { SetPropertyValue<string>(nameof(SmtpPassword), ref fSmtpPassword, value); }
        }

        /// <summary>
        /// COA label slot 1 of 12: 50 characters wide and null until set. No property ties label N
        /// to item slot N; the two blocks are counted separately, with 12 labels here and 18 item
        /// slots below.
        /// </summary>
        string fCOA_UserDef1Label;
        [Size(50)]
        public string COA_UserDef1Label {
            get { return fCOA_UserDef1Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef1Label), ref fCOA_UserDef1Label, value); }
        }

        /// <summary>
        /// Label slot 2, with the same width and the same null default as slot 1.
        /// </summary>
        string fCOA_UserDef2Label;
        [Size(50)]
        public string COA_UserDef2Label {
            get { return fCOA_UserDef2Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef2Label), ref fCOA_UserDef2Label, value); }
        }

        /// <summary>
        /// Label slot 3. Each label is its own column with no array behind the block, so code that
        /// needs label N has to name COA_UserDefNLabel directly.
        /// </summary>
        string fCOA_UserDef3Label;
        [Size(50)]
        public string COA_UserDef3Label {
            get { return fCOA_UserDef3Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef3Label), ref fCOA_UserDef3Label, value); }
        }

        /// <summary>
        /// Label slot 4. Its setter stores the value without reference to any other label, so slots
        /// can be filled in any order or left null.
        /// </summary>
        string fCOA_UserDef4Label;
        [Size(50)]
        public string COA_UserDef4Label {
            get { return fCOA_UserDef4Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef4Label), ref fCOA_UserDef4Label, value); }
        }

        /// <summary>
        /// Label slot 5. An empty string and null are different stored values for this column.
        /// </summary>
        string fCOA_UserDef5Label;
        [Size(50)]
        public string COA_UserDef5Label {
            get { return fCOA_UserDef5Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef5Label), ref fCOA_UserDef5Label, value); }
        }

        /// <summary>
        /// Label slot 6, the middle of the 12-slot block, with the same Size(50) as every label.
        /// </summary>
        string fCOA_UserDef6Label;
        [Size(50)]
        public string COA_UserDef6Label {
            get { return fCOA_UserDef6Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef6Label), ref fCOA_UserDef6Label, value); }
        }

        /// <summary>
        /// Label slot 7. Changing it marks the whole setup object as modified in its session, like
        /// any other setting on this row.
        /// </summary>
        string fCOA_UserDef7Label;
        [Size(50)]
        public string COA_UserDef7Label {
            get { return fCOA_UserDef7Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef7Label), ref fCOA_UserDef7Label, value); }
        }

        /// <summary>
        /// Label slot 8, a plain string column with no link to Items_UserDefinedEnabled8.
        /// </summary>
        string fCOA_UserDef8Label;
        [Size(50)]
        public string COA_UserDef8Label {
            get { return fCOA_UserDef8Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef8Label), ref fCOA_UserDef8Label, value); }
        }

        /// <summary>
        /// Label slot 9. Text beyond 50 characters does not fit the column width set above.
        /// </summary>
        string fCOA_UserDef9Label;
        [Size(50)]
        public string COA_UserDef9Label {
            get { return fCOA_UserDef9Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef9Label), ref fCOA_UserDef9Label, value); }
        }

        /// <summary>
        /// Label slot 10. Names carry no zero padding, so sorting by name puts COA_UserDef10Label
        /// before COA_UserDef2Label.
        /// </summary>
        string fCOA_UserDef10Label;
        [Size(50)]
        public string COA_UserDef10Label {
            get { return fCOA_UserDef10Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef10Label), ref fCOA_UserDef10Label, value); }
        }

        /// <summary>
        /// Label slot 11, the same pattern as the other labels.
        /// </summary>
        string fCOA_UserDef11Label;
        [Size(50)]
        public string COA_UserDef11Label {
            get { return fCOA_UserDef11Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef11Label), ref fCOA_UserDef11Label, value); }
        }

        /// <summary>
        /// Label slot 12 ends the label block; a thirteenth label would need a new column and
        /// property.
        /// </summary>
        string fCOA_UserDef12Label;
        [Size(50)]
        public string COA_UserDef12Label {
            get { return fCOA_UserDef12Label; }
            set { SetPropertyValue<string>(nameof(COA_UserDef12Label), ref fCOA_UserDef12Label, value); }
        }

        /// <summary>
        /// Item slot 1 of 18. Each slot is three columns: this enable flag, false on a new row, and
        /// the two nullable ints below. The flag's name puts the number after Enabled
        /// (Items_UserDefinedEnabled1), while its partners are Items_UserDef1DataTypeSID and
        /// Items_UserDef1ListSID.
        /// </summary>
        bool fItems_UserDefinedEnabled1;
        public bool Items_UserDefinedEnabled1 {
            get { return fItems_UserDefinedEnabled1; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled1), ref fItems_UserDefinedEnabled1, value); }
        }

        /// <summary>
        /// Null when no data type is stored. It is a bare number, not a HQMS_SysCodes reference
        /// like MailEventSID, so XPO loads no object for it and treats it as a plain value.
        /// </summary>
        int? fItems_UserDef1DataTypeSID;
        public int? Items_UserDef1DataTypeSID {
            get { return fItems_UserDef1DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef1DataTypeSID), ref fItems_UserDef1DataTypeSID, value); }
        }

        /// <summary>
        /// Nullable like the data type. The class does not tie a list to a data type, so both,
        /// either or neither can be set.
        /// </summary>
        int? fItems_UserDef1ListSID;
        public int? Items_UserDef1ListSID {
            get { return fItems_UserDef1ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef1ListSID), ref fItems_UserDef1ListSID, value); }
        }

        /// <summary>
        /// Item slot 2. Turning the flag off leaves the two ints below unchanged, since no setter
        /// here clears them.
        /// </summary>
        bool fItems_UserDefinedEnabled2;
        public bool Items_UserDefinedEnabled2 {
            get { return fItems_UserDefinedEnabled2; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled2), ref fItems_UserDefinedEnabled2, value); }
        }

        /// <summary>
        /// For this int?, null and 0 are different stored values: 0 is a stored number, not an
        /// absence.
        /// </summary>
        int? fItems_UserDef2DataTypeSID;
        public int? Items_UserDef2DataTypeSID {
            get { return fItems_UserDef2DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef2DataTypeSID), ref fItems_UserDef2DataTypeSID, value); }
        }

        int? fItems_UserDef2ListSID;
        public int? Items_UserDef2ListSID {
            get { return fItems_UserDef2ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef2ListSID), ref fItems_UserDef2ListSID, value); }
        }

        /// <summary>
        /// Item slot 3. All 18 flags default to false, so a freshly created setup row has every
        /// item slot off.
        /// </summary>
        bool fItems_UserDefinedEnabled3;
        public bool Items_UserDefinedEnabled3 {
            get { return fItems_UserDefinedEnabled3; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled3), ref fItems_UserDefinedEnabled3, value); }
        }

        /// <summary>
        /// Slot 3's data type, stored the same way as slot 1's: a nullable number, not an object
        /// reference.
        /// </summary>
        int? fItems_UserDef3DataTypeSID;
        public int? Items_UserDef3DataTypeSID {
            get { return fItems_UserDef3DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef3DataTypeSID), ref fItems_UserDef3DataTypeSID, value); }
        }

        int? fItems_UserDef3ListSID;
        public int? Items_UserDef3ListSID {
            get { return fItems_UserDef3ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef3ListSID), ref fItems_UserDef3ListSID, value); }
        }

        /// <summary>
        /// Item slot 4. The triplets are independent, so in this class enabling slot 4 does not
        /// require slots 1 to 3 to be enabled.
        /// </summary>
        bool fItems_UserDefinedEnabled4;
        public bool Items_UserDefinedEnabled4 {
            get { return fItems_UserDefinedEnabled4; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled4), ref fItems_UserDefinedEnabled4, value); }
        }

        int? fItems_UserDef4DataTypeSID;
        public int? Items_UserDef4DataTypeSID {
            get { return fItems_UserDef4DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef4DataTypeSID), ref fItems_UserDef4DataTypeSID, value); }
        }

        /// <summary>
        /// Slot 4's list value; setting it has no effect on Items_UserDefinedEnabled4 or
        /// Items_UserDef4DataTypeSID.
        /// </summary>
        int? fItems_UserDef4ListSID;
        public int? Items_UserDef4ListSID {
            get { return fItems_UserDef4ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef4ListSID), ref fItems_UserDef4ListSID, value); }
        }

        /// <summary>
        /// Item slot 5, the same three-column pattern as slot 1.
        /// </summary>
        bool fItems_UserDefinedEnabled5;
        public bool Items_UserDefinedEnabled5 {
            get { return fItems_UserDefinedEnabled5; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled5), ref fItems_UserDefinedEnabled5, value); }
        }

        int? fItems_UserDef5DataTypeSID;
        public int? Items_UserDef5DataTypeSID {
            get { return fItems_UserDef5DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef5DataTypeSID), ref fItems_UserDef5DataTypeSID, value); }
        }

        int? fItems_UserDef5ListSID;
        public int? Items_UserDef5ListSID {
            get { return fItems_UserDef5ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef5ListSID), ref fItems_UserDef5ListSID, value); }
        }

        /// <summary>
        /// Item slot 6. For example, setting this flag to true with Items_UserDef6ListSID left null
        /// gives an enabled slot that stores no list value.
        /// </summary>
        bool fItems_UserDefinedEnabled6;
        public bool Items_UserDefinedEnabled6 {
            get { return fItems_UserDefinedEnabled6; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled6), ref fItems_UserDefinedEnabled6, value); }
        }

        /// <summary>
        /// Slot 6's data type, null until a value is assigned.
        /// </summary>
        int? fItems_UserDef6DataTypeSID;
        public int? Items_UserDef6DataTypeSID {
            get { return fItems_UserDef6DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef6DataTypeSID), ref fItems_UserDef6DataTypeSID, value); }
        }

        int? fItems_UserDef6ListSID;
        public int? Items_UserDef6ListSID {
            get { return fItems_UserDef6ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef6ListSID), ref fItems_UserDef6ListSID, value); }
        }

        /// <summary>
        /// Item slot 7. Like every property here, the setter stores the value through
        /// SetPropertyValue with no further checks.
        /// </summary>
        bool fItems_UserDefinedEnabled7;
        public bool Items_UserDefinedEnabled7 {
            get { return fItems_UserDefinedEnabled7; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled7), ref fItems_UserDefinedEnabled7, value); }
        }

        int? fItems_UserDef7DataTypeSID;
        public int? Items_UserDef7DataTypeSID {
            get { return fItems_UserDef7DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef7DataTypeSID), ref fItems_UserDef7DataTypeSID, value); }
        }

        int? fItems_UserDef7ListSID;
        public int? Items_UserDef7ListSID {
            get { return fItems_UserDef7ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef7ListSID), ref fItems_UserDef7ListSID, value); }
        }

        /// <summary>
        /// Item slot 8. Its number does not line up with any label slot; COA_UserDef8Label is a
        /// separate setting.
        /// </summary>
        bool fItems_UserDefinedEnabled8;
        public bool Items_UserDefinedEnabled8 {
            get { return fItems_UserDefinedEnabled8; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled8), ref fItems_UserDefinedEnabled8, value); }
        }

        int? fItems_UserDef8DataTypeSID;
        public int? Items_UserDef8DataTypeSID {
            get { return fItems_UserDef8DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef8DataTypeSID), ref fItems_UserDef8DataTypeSID, value); }
        }

        int? fItems_UserDef8ListSID;
        public int? Items_UserDef8ListSID {
            get { return fItems_UserDef8ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef8ListSID), ref fItems_UserDef8ListSID, value); }
        }

        /// <summary>
        /// Item slot 9, the middle of the 18-slot block.
        /// </summary>
        bool fItems_UserDefinedEnabled9;
        public bool Items_UserDefinedEnabled9 {
            get { return fItems_UserDefinedEnabled9; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled9), ref fItems_UserDefinedEnabled9, value); }
        }

        int? fItems_UserDef9DataTypeSID;
        public int? Items_UserDef9DataTypeSID {
            get { return fItems_UserDef9DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef9DataTypeSID), ref fItems_UserDef9DataTypeSID, value); }
        }

        int? fItems_UserDef9ListSID;
        public int? Items_UserDef9ListSID {
            get { return fItems_UserDef9ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef9ListSID), ref fItems_UserDef9ListSID, value); }
        }

        /// <summary>
        /// Item slot 10. Without zero padding, sorting by name places Items_UserDefinedEnabled10
        /// before Items_UserDefinedEnabled2.
        /// </summary>
        bool fItems_UserDefinedEnabled10;
        public bool Items_UserDefinedEnabled10 {
            get { return fItems_UserDefinedEnabled10; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled10), ref fItems_UserDefinedEnabled10, value); }
        }

        int? fItems_UserDef10DataTypeSID;
        public int? Items_UserDef10DataTypeSID {
            get { return fItems_UserDef10DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef10DataTypeSID), ref fItems_UserDef10DataTypeSID, value); }
        }

        int? fItems_UserDef10ListSID;
        public int? Items_UserDef10ListSID {
            get { return fItems_UserDef10ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef10ListSID), ref fItems_UserDef10ListSID, value); }
        }

        /// <summary>
        /// Item slot 11, the same pattern as the other item slots.
        /// </summary>
        bool fItems_UserDefinedEnabled11;
        public bool Items_UserDefinedEnabled11 {
            get { return fItems_UserDefinedEnabled11; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled11), ref fItems_UserDefinedEnabled11, value); }
        }

        int? fItems_UserDef11DataTypeSID;
        public int? Items_UserDef11DataTypeSID {
            get { return fItems_UserDef11DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef11DataTypeSID), ref fItems_UserDef11DataTypeSID, value); }
        }

        int? fItems_UserDef11ListSID;
        public int? Items_UserDef11ListSID {
            get { return fItems_UserDef11ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef11ListSID), ref fItems_UserDef11ListSID, value); }
        }

        /// <summary>
        /// Item slot 12, the last slot whose number still has a matching COA label number.
        /// </summary>
        bool fItems_UserDefinedEnabled12;
        public bool Items_UserDefinedEnabled12 {
            get { return fItems_UserDefinedEnabled12; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled12), ref fItems_UserDefinedEnabled12, value); }
        }

        int? fItems_UserDef12DataTypeSID;
        public int? Items_UserDef12DataTypeSID {
            get { return fItems_UserDef12DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef12DataTypeSID), ref fItems_UserDef12DataTypeSID, value); }
        }

        int? fItems_UserDef12ListSID;
        public int? Items_UserDef12ListSID {
            get { return fItems_UserDef12ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef12ListSID), ref fItems_UserDef12ListSID, value); }
        }

        /// <summary>
        /// Item slot 13, the first slot numbered beyond the 12 COA labels.
        /// </summary>
        bool fItems_UserDefinedEnabled13;
        public bool Items_UserDefinedEnabled13 {
            get { return fItems_UserDefinedEnabled13; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled13), ref fItems_UserDefinedEnabled13, value); }
        }

        int? fItems_UserDef13DataTypeSID;
        public int? Items_UserDef13DataTypeSID {
            get { return fItems_UserDef13DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef13DataTypeSID), ref fItems_UserDef13DataTypeSID, value); }
        }

        int? fItems_UserDef13ListSID;
        public int? Items_UserDef13ListSID {
            get { return fItems_UserDef13ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef13ListSID), ref fItems_UserDef13ListSID, value); }
        }

        /// <summary>
        /// Item slot 14. Its flag, data type and list are again three separate columns.
        /// </summary>
        bool fItems_UserDefinedEnabled14;
        public bool Items_UserDefinedEnabled14 {
            get { return fItems_UserDefinedEnabled14; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled14), ref fItems_UserDefinedEnabled14, value); }
        }

        int? fItems_UserDef14DataTypeSID;
        public int? Items_UserDef14DataTypeSID {
            get { return fItems_UserDef14DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef14DataTypeSID), ref fItems_UserDef14DataTypeSID, value); }
        }

        int? fItems_UserDef14ListSID;
        public int? Items_UserDef14ListSID {
            get { return fItems_UserDef14ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef14ListSID), ref fItems_UserDef14ListSID, value); }
        }

        /// <summary>
        /// Item slot 15.
        /// </summary>
        bool fItems_UserDefinedEnabled15;
        public bool Items_UserDefinedEnabled15 {
            get { return fItems_UserDefinedEnabled15; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled15), ref fItems_UserDefinedEnabled15, value); }
        }

        int? fItems_UserDef15DataTypeSID;
        public int? Items_UserDef15DataTypeSID {
            get { return fItems_UserDef15DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef15DataTypeSID), ref fItems_UserDef15DataTypeSID, value); }
        }

        int? fItems_UserDef15ListSID;
        public int? Items_UserDef15ListSID {
            get { return fItems_UserDef15ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef15ListSID), ref fItems_UserDef15ListSID, value); }
        }

        /// <summary>
        /// Item slot 16.
        /// </summary>
        bool fItems_UserDefinedEnabled16;
        public bool Items_UserDefinedEnabled16 {
            get { return fItems_UserDefinedEnabled16; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled16), ref fItems_UserDefinedEnabled16, value); }
        }

        int? fItems_UserDef16DataTypeSID;
        public int? Items_UserDef16DataTypeSID {
            get { return fItems_UserDef16DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef16DataTypeSID), ref fItems_UserDef16DataTypeSID, value); }
        }

        int? fItems_UserDef16ListSID;
        public int? Items_UserDef16ListSID {
            get { return fItems_UserDef16ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef16ListSID), ref fItems_UserDef16ListSID, value); }
        }

        /// <summary>
        /// Item slot 17, false on a new row like every flag.
        /// </summary>
        bool fItems_UserDefinedEnabled17;
        public bool Items_UserDefinedEnabled17 {
            get { return fItems_UserDefinedEnabled17; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled17), ref fItems_UserDefinedEnabled17, value); }
        }

        int? fItems_UserDef17DataTypeSID;
        public int? Items_UserDef17DataTypeSID {
            get { return fItems_UserDef17DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef17DataTypeSID), ref fItems_UserDef17DataTypeSID, value); }
        }

        int? fItems_UserDef17ListSID;
        public int? Items_UserDef17ListSID {
            get { return fItems_UserDef17ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef17ListSID), ref fItems_UserDef17ListSID, value); }
        }

        /// <summary>
        /// Item slot 18 ends the block; a slot 19 would need three new properties and columns
        /// following the same naming pattern.
        /// </summary>
        bool fItems_UserDefinedEnabled18;
        public bool Items_UserDefinedEnabled18 {
            get { return fItems_UserDefinedEnabled18; }
            set { SetPropertyValue<bool>(nameof(Items_UserDefinedEnabled18), ref fItems_UserDefinedEnabled18, value); }
        }

        /// <summary>
        /// Data type for the last slot, a nullable int like all the others.
        /// </summary>
        int? fItems_UserDef18DataTypeSID;
        public int? Items_UserDef18DataTypeSID {
            get { return fItems_UserDef18DataTypeSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef18DataTypeSID), ref fItems_UserDef18DataTypeSID, value); }
        }

        /// <summary>
        /// The final list value. It is null on a new row, as are all 36 nullable slot ints in this
        /// class.
        /// </summary>
        int? fItems_UserDef18ListSID;
        public int? Items_UserDef18ListSID {
            get { return fItems_UserDef18ListSID; }
            set { SetPropertyValue<int?>(nameof(Items_UserDef18ListSID), ref fItems_UserDef18ListSID, value); }
        }
    }
}
