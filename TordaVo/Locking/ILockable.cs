using System;
using System.Collections.Generic;

namespace TordaVo.Locking {
    /// <summary>
    /// A record that edit forms lock while a user works on it.
    /// </summary>
    public interface ILockable {
        bool IsLocked { get; set; }
        IList<LockDescriptor> GetLocks();
        void LockRelatedEntities(string userName, DateTime lockedDate, string formName);
        void UnLockRelatedEntities();
    }
}
