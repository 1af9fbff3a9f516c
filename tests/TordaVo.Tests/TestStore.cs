using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TordaVo.SELVOZODev;

namespace TordaVo.Tests
{
    /// <summary>
    /// Connects as a caller does and seeds the rows the jobs read. Every test class shares the one
    /// store of ConnectionHelper's connection string, so the tests run one after another and each
    /// empties the store first.
    /// </summary>
    public static class TestStore
    {
        public static UnitOfWork Connect()
        {
            ConnectionHelper.Connect(AutoCreateOption.DatabaseAndSchema);
            var store = (InMemoryDataStore)XpoDefault.DataLayer.ConnectionProvider;
            foreach (var type in ConnectionHelper.GetPersistentTypes().Append(typeof(HQMS_ValueTypeMapping)))
            {
                var table = store.Table(XpoDefault.DataLayer.Dictionary.GetClassInfo(type).TableName);
                table.Rows.Clear();
                table.LastIdentity = 0;
                table.IdentityInsert = false;
            }
            var uow = new UnitOfWork();
            Code(uow, 1001, 1, "Receiving");
            Code(uow, 2001, 2, "Number");
            Code(uow, 2002, 2, "Boolean");
            Code(uow, 2004, 2, "System Code List");
            Code(uow, 5001, 5, "History");
            Code(uow, 5003, 5, "New");
            Code(uow, 3700, 3, "COA Print Finalize");
            Code(uow, 3701, 3, "Results Failure");
            new HQMS_Setup(uow) { SetupID = 1, DocumentPrefix = "QA", LastDocumentNumber = 42, RowVersion = 1 };
            uow.CommitChanges();
            return new UnitOfWork();
        }

        public static HQMS_SysCodes Code(Session session, int id, int type, string description) =>
            new HQMS_SysCodes(session) { SysCodesID = id, SysCodeType = type, SysCodeDesc = description };
    }
}
