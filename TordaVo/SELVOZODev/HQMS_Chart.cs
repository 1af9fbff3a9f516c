/*
 * Persistent XPO record for a chart definition: a type number, a code and a description. It also
 * holds the chart's query text and layout as unlimited-length strings, plus an active flag and
 * audit columns. Setters go through SetPropertyValue for change tracking. It derives from
 * XPLiteObject rather than HQMS_BaseEntity, so no standard-field initialisation or audit update
 * happens automatically.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace TordaVo.SELVOZODev
{
    public class HQMS_Chart : XPLiteObject
    {
        /// <summary>
        /// Needs a session, so objects exist only within a Session or UnitOfWork.
        /// </summary>
        public HQMS_Chart(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        int fChartID;
        /// <summary>
        /// Generated on insert; a new object reads 0 until it is committed.
        /// </summary>
        [Key(true)]
        public int ChartID
        {
            get { return fChartID; }
            set { SetPropertyValue<int>(nameof(ChartID), ref fChartID, value); }
        }

        /// <summary>
        /// Kept as a raw integer; nothing in this class limits its values.
        /// </summary>
        int fChartType;
        public int ChartType
        {
            get { return fChartType; }
            set { SetPropertyValue<int>(nameof(ChartType), ref fChartType, value); }
        }

        string fChartCode;
        [Size(50)]
        public string ChartCode
        {
            get { return fChartCode; }
            set { SetPropertyValue<string>(nameof(ChartCode), ref fChartCode, value); }
        }

        /// <summary>
        /// Has no Size attribute, so XPO maps it with its default string length, unlike the
        /// 50-character ChartCode.
        /// </summary>
        string fDescription;
        public string Description
        {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }

        string fChartQuery;
        /// <summary>
        /// Unlimited size maps this column to the database's unbounded text type instead of a
        /// fixed-length column.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string ChartQuery
        {
            get { return fChartQuery; }
            set { SetPropertyValue<string>(nameof(ChartQuery), ref fChartQuery, value); }
        }

        string fChartLayout;
        /// <summary>
        /// Uses the same unlimited mapping as ChartQuery; this class treats the layout as opaque
        /// text.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string ChartLayout
        {
            get { return fChartLayout; }
            set { SetPropertyValue<string>(nameof(ChartLayout), ref fChartLayout, value); }
        }

        bool fIsActive;
        public bool IsActive
        {
            get { return fIsActive; }
            set { SetPropertyValue<bool>(nameof(IsActive), ref fIsActive, value); }
        }

        /// <summary>
        /// A plain column with no versioning logic of its own.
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
        /// A bare integer reference to a note; XPO loads no related object for it.
        /// </summary>
        int fNoteID;
        public int NoteID
        {
            get { return fNoteID; }
            set { SetPropertyValue<int>(nameof(NoteID), ref fNoteID, value); }
        }

    }
}
