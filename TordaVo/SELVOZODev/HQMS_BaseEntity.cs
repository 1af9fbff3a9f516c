/*
 * Shared base for persisted entities. It calls ModelHelpers.InitializeStandardFields on each newly
 * constructed object. Just before a save, it calls ModelHelpers.UpdateAuditFields for five named
 * entity types, but only when their key is not zero.
 */
using DevExpress.Xpo;
using TordaVo.Helpers;

namespace TordaVo.SELVOZODev
{
    /// <summary>
    /// NonPersistent stops XPO from giving this class a table of its own.
    /// </summary>
    [NonPersistent]
    public class HQMS_BaseEntity:XPLiteObject
    {
        /// <summary>
        /// Binds the object to the global Session.DefaultSession instead of a session passed in by
        /// the caller.
        /// </summary>
        public HQMS_BaseEntity()
            : base(Session.DefaultSession)
        {

        }
        public HQMS_BaseEntity(Session session)
            : base(session)
        {
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            ModelHelpers.InitializeStandardFields(this);
        }
        protected override void OnSaving()
        {
            // The match uses the exact runtime class name, so a class derived from one of these
            // five types falls to the default branch and gets no audit call.
            switch (GetType().Name)
            {
                case("HQMS_COAPrintHeader"):
                    HQMS_COAPrintHeader iCOAHeader = (HQMS_COAPrintHeader)this;
                    // Only an object with a nonzero key gets the audit call. An object whose ID is
                    // still 0 is saved without it.
                    if (iCOAHeader.COAPrintHeaderID != 0) ModelHelpers.UpdateAuditFields(this);
                break;
                case ("HQMS_COAPrintDetail"):
                    HQMS_COAPrintDetail iCOADetail = (HQMS_COAPrintDetail)this;
                    if (iCOADetail.COAPrintDetailID != 0) ModelHelpers.UpdateAuditFields(this);
                    break;

                case ("HQMS_CustomerAddress"):
                    HQMS_CustomerAddress iCustomerAddress = (HQMS_CustomerAddress)this;
                    if (iCustomerAddress.CustomerAddressID != 0) ModelHelpers.UpdateAuditFields(this);
                    break;
                case ("HQMS_ReportStorage"):
                    HQMS_ReportStorage iReportStorage = (HQMS_ReportStorage)this;
                    if (iReportStorage.ReportID != 0) ModelHelpers.UpdateAuditFields(this);
                    break;
                case ("HQMS_ServiceRequest"):
                    HQMS_ServiceRequest iServiceRequest = (HQMS_ServiceRequest)this;
                    if (iServiceRequest.ServiceRequestID != 0) ModelHelpers.UpdateAuditFields(this);
                    break;
                default: break;
            }

            base.OnSaving();
        }
    }
}
