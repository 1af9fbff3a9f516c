// A short run of the two libraries: connect, seed a few rows, import a table of tests, enter a
// reading on a results header and evaluate it against its criteria. Without SQL Server the data
// layer of stubs/DevExpress keeps the tables in memory. Mail events stay off without a licence.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TordaVo.CriteriaProcessing;
using TordaVo.SELVOZODev;
using TordaVo.Validation;

ConnectionHelper.Connect(AutoCreateOption.DatabaseAndSchema);
var uow = new UnitOfWork();
HQMS_SysCodes Code(int id, int type, string description) =>
    new HQMS_SysCodes(uow) { SysCodesID = id, SysCodeType = type, SysCodeDesc = description };
var number = Code(2001, SysCodeType.DataType, "Number");
Code(5003, 5, "New");
Code(8001, SysCodeType.TestCategory, "Physical");
Code(10001, SysCodeType.SampleSize, "Each");
new HQMS_Setup(uow) { SetupID = 1, DocumentPrefix = "QA", LastDocumentNumber = 100, RowVersion = 1 };
new HQMS_Customer_1(uow) { CustomerID = "C1", CustomerCode = "ACME", Name = "Acme Ltd" };
var length = new HQMS_Test(uow) { TestCode = "LEN", Description = "Length", DataTypeSID = number };
var criteria = new HQMS_Criteria(uow)
{
    CriteriaCode = "LEN10", DataTypeSID = number, Value = 10, PositiveTolerance = 0.5m, NegativeTolerance = 0.3m,
    PassStatement = "Length within 9.7 - 10.5", FailStatement = "Length out of tolerance"
};
new HQMS_CriteriaTest(uow) { CriteriaID = criteria, TestID = length };
var inspection = new HQMS_Inspection(uow) { InspectionCode = "IN1", Description = "Incoming" };
new HQMS_InspectionTest(uow) { InspectionID = inspection, TestID = length, ApplyCriteria = true, IsActive = true };
new HQMS_Items_1(uow) { ItemID = "ITEM1", ItemNumber = "ITEM1" };
uow.CommitChanges();

// Import a table of tests; its second row names a test category that does not exist.
var table = new DataTable("HQMS_Test");
foreach (var column in new[] { "TestCode", "Description", "TestCategorySID", "DataTypeSID", "SampleSizeSID" })
    table.Columns.Add(column);
table.Rows.Add("WID", "Width", "Physical", "Number", "Each");
table.Rows.Add("HGT", "Height", "Chemistry", "Number", "Each");
var classInfos = ConnectionHelper.GetPersistentTypes().ToDictionary(t => t.Name, t => uow.GetClassInfo(t));
var keyMapper = new KeyMapper(new Dictionary<Type, IEnumerable<string>>
    { { typeof(HQMS_SysCodes), new[] { nameof(HQMS_SysCodes.SysCodeDesc) } } });
var setup = uow.GetObjectByKey<HQMS_Setup>(1);
var factory = new Factory(uow, table, setup, keyMapper, classInfos, a => a(), new string[0]);
foreach (var error in factory.CreateValidator(classInfos[nameof(HQMS_Test)]).ValidateTable(null, CancellationToken.None) ?? new TordaVo.Validation.ValidationErrors.ValidationError[0])
    Console.WriteLine($"Row {error.Row} {error.Column}: {error.Error}");
new XpoDataImporter(factory, uow, classInfos, setup, (classes, guess) => guess, errors => { }, keyMapper,
    new Dictionary<Type, IDictionary<string, Func<Session, DataRow, object>>>(), new Dictionary<string, object>(),
    new Dictionary<string, HashSet<string>>(), table, nameof(HQMS_Test)).Import(null, CancellationToken.None);
Console.WriteLine("Tests: " + string.Join(", ", new XPCollection<HQMS_Test>(new Session()).Select(t => t.TestCode)));

// A results header for the inspection, its result lines, and a reading checked against the criteria.
var header = HQMS_ResultsHeader.Create(uow, "demo");
header.DocumentNumber = HQMS_ResultsHeader.GetNextDocumentNumber();
header.InspectionID = inspection;
header.ItemID = uow.GetObjectByKey<HQMS_Items_1>("ITEM1");
header.BatchQty = 1;
var line = header.RecreateDetails().First();
uow.CommitChanges();
Console.WriteLine($"{header.DocumentNumber}: tests remaining {header.TestsRemaining}");
var logic = new Criteria_Logic(uow, line.InspectionTestID.InspectionTestID, 10.6m, "ITEM1");
logic.CalculateCriteriaInfo(false);
Console.WriteLine($"{line.TestID.TestCode} = 10.6: {logic.Passed} ({logic.Result_PassFailStatement})");
line.ResultValue = 10.6m;
line.QtyFailed = 1;
uow.CommitChanges();
Console.WriteLine($"{header.DocumentNumber}: tests remaining {header.TestsRemaining}");
