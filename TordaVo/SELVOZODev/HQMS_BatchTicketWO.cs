/*
 * Persistent XPO record that pairs a batch ticket number with a work order number, along with
 * status, sort order, an active flag and audit columns. Every setter goes through
 * SetPropertyValue, so XPO tracks each change. It derives from XPLiteObject directly, so the
 * initialisation and audit hooks in HQMS_BaseEntity do not run for it.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace TordaVo.SELVOZODev
{
    public class HQMS_BatchTicketWO : XPLiteObject
    {
        /// <summary>
        /// This is the only constructor and it needs a session, so instances are created inside a
        /// Session or UnitOfWork.
        /// </summary>
        public HQMS_BatchTicketWO(DevExpress.Xpo.Session session) : base(session) { }

        /// <summary>
        /// Adds nothing beyond the base call. Defaults for new records must be set here or by the
        /// caller.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        int fBatchTicketWOID;
        /// <summary>
        /// Key(true) makes XPO generate the ID on insert, so a new object reads 0 until it is first
        /// saved.
        /// </summary>
        [Key(true)]
        public int BatchTicketWOID
        {
            get { return fBatchTicketWOID; }
            set { SetPropertyValue<int>(nameof(BatchTicketWOID), ref fBatchTicketWOID, value); }
        }

        string fBatchTicketNumber;
        /// <summary>
        /// Size(50) sizes the database column to 50 characters.
        /// </summary>
        [Size(50)]
        public string BatchTicketNumber
        {
            get { return fBatchTicketNumber; }
            set { SetPropertyValue<string>(nameof(BatchTicketNumber), ref fBatchTicketNumber, value); }
        }

        string fWorkOrderNumber;
        [Size(50)]
        public string WorkOrderNumber
        {
            get { return fWorkOrderNumber; }
            set { SetPropertyValue<string>(nameof(WorkOrderNumber), ref fWorkOrderNumber, value); }
        }

        int fStatusSID;
        public int StatusSID
        {
            get { return fStatusSID; }
            set { SetPropertyValue<int>(nameof(StatusSID), ref fStatusSID, value); }
        }

        int fSortOrder;
        public int SortOrder
        {
            get { return fSortOrder; }
            set { SetPropertyValue<int>(nameof(SortOrder), ref fSortOrder, value); }
        }

        bool fIsActive;
        public bool IsActive
        {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }

        /// <summary>
        /// A plain integer column. Nothing in this class increments it on save.
        /// </summary>
        int fRowVersion;
        public int RowVersion
        {
            get { return fRowVersion; }
            set { SetPropertyValue<int>(nameof(RowVersion), ref fRowVersion, value); }
        }

        string fCreatedBy;
        [Size(50)]
        public string CreatedBy
        {
            get { return fCreatedBy; }
            set { SetPropertyValue<string>(nameof(CreatedBy), ref fCreatedBy, value); }
        }

        /// <summary>
        /// DateTime is a value type, so an unset date holds DateTime.MinValue rather than null.
        /// </summary>
        DateTime fCreateDate;
        public DateTime CreateDate
        {
            get { return fCreateDate; }
            set { SetPropertyValue<DateTime>(nameof(CreateDate), ref fCreateDate, value); }
        }

        string fLastModifiedBy;
        [Size(50)]
        public string LastModifiedBy
        {
            get { return fLastModifiedBy; }
            set { SetPropertyValue<string>(nameof(LastModifiedBy), ref fLastModifiedBy, value); }
        }

        DateTime fLastModifiedDate;
        public DateTime LastModifiedDate
        {
            get { return fLastModifiedDate; }
            set { SetPropertyValue<DateTime>(nameof(LastModifiedDate), ref fLastModifiedDate, value); }
        }

        /// <summary>
        /// Stored as a bare integer ID rather than an XPO reference, so no related object is loaded
        /// through it.
        /// </summary>
        int fNoteID;
        public int NoteID
        {
            get { return fNoteID; }
            set { SetPropertyValue<int>(nameof(NoteID), ref fNoteID, value); }
        }

    }
}
