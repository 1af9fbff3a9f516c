/*
 * Stamps audit fields on XPO objects by member name, using the current user name and the local
 * clock. One method sets creation values, an active flag, a starting row version and an optional
 * sort order. The other sets the last-modified user and time.
 */
using DevExpress.Xpo;
using System;

namespace TordaVo.Helpers {
    public static class ModelHelpers {
        public static void InitializeStandardFields(XPLiteObject entity) {
            entity.SetMemberValue("CreatedBy", Security.QESXPO_Globals.UserName);
            entity.SetMemberValue("CreateDate", DateTime.Now);
            entity.SetMemberValue("IsActive", true);
            // SortOrder is set only when the entity's class metadata declares that member, so
            // classes without it are left untouched.
            if (entity.ClassInfo.FindMember("SortOrder") != null) {
                entity.SetMemberValue("SortOrder", 1);
            }
            entity.SetMemberValue("RowVersion", 1);
        }

        public static void UpdateAuditFields(XPLiteObject entity) {
            entity.SetMemberValue("LastModifiedBy", Security.QESXPO_Globals.UserName);
            entity.SetMemberValue("LastModifiedDate", DateTime.Now);
        }
    }
}
