/*
 * Describes record locks and writes them onto entities. LockDescriptor carries a document number,
 * the locking user, form and time, while SetLockingFields writes lock values onto an XPO entity by
 * member name.
 */
using System;
using DevExpress.Xpo;

namespace TordaVo.Locking {
    public class LockDescriptor {
        public string DocumentNumber { get; set; }
        public string LockedBy { get; set; }
        public string LockedOnForm { get; set; }
        public DateTime LockedDate { get; set; }
    }

    public static class LockingHelpers {
        /// <summary>
        /// All four members are written whatever the value of locked, so the caller must also pass
        /// the values to store when it clears a lock.
        /// </summary>
        public static void SetLockingFields(XPLiteObject entity, bool locked, string userName, DateTime lockedDate, string formName) {
            entity.SetMemberValue("Locked", locked);
            entity.SetMemberValue("LockedBy", userName);
            entity.SetMemberValue("LockedDate", lockedDate);
            entity.SetMemberValue("LockedOnForm", formName);
        }
    }
}
