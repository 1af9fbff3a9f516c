/*
 * A Session that, when it writes an update with property-modification tracking on, sends only the
 * members whose values changed instead of every property. It filters the list the base class
 * builds. Inserts, and updates with tracking off, get the base list unchanged.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.DB;

namespace TordaVo.UpdateOnlyModFields
{
    public class FastSession : Session
    {
        public FastSession(IDataLayer dataLayer) : base(dataLayer) { }

        // Update only modified properties
        protected override MemberInfoCollection GetPropertiesListForUpdateInsert(
            object theObject, 
            bool isUpdate, 
            bool addDelayedReference)
        {
            MemberInfoCollection memberInfoCollection = base.GetPropertiesListForUpdateInsert(theObject, isUpdate, addDelayedReference);

            // TrackPropertiesModifications : Gets or sets a value specifying whether property modifications should be recorded for persistent objects. - DevExpress
            if (TrackPropertiesModifications & isUpdate)
            {
                MemberInfoCollection modifiedCollection = new MemberInfoCollection(GetClassInfo(theObject));
                foreach (XPMemberInfo mi in base.GetPropertiesListForUpdateInsert(theObject, isUpdate, addDelayedReference))
                {
                    // Service fields are kept even when unchanged, so XPO's own bookkeeping
                    // columns are still written with each update.
                    if ((mi is ServiceField) || (mi.GetModified(theObject))) modifiedCollection.Add(mi);
                }
                return modifiedCollection;
            }
            else
            {
                return memberInfoCollection;
            }
        }
    }
}
