/*
 * Exercises the import checks. Factory builds validators and converters per persistent class,
 * validators check a DataTable cell by cell, and XpoDataImporter validates rows and saves the
 * accepted ones as XPO objects. Each test gets a freshly seeded store, which the constructor
 * extends with a test, two criteria, an inspection, two items, a spec change order and extra
 * codes. classInfos maps class names to their metadata, and keyMapper lets system code references
 * be given by description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TordaVo.SELVOZODev;
using TordaVo.Validation;
using TordaVo.Validation.Extensions;
using TordaVo.Validation.ValidationErrors;
using Xunit;

namespace TordaVo.Tests
{
    [Collection("store")]
    public class ValidationTests
    {
        /// <summary>
        /// As a field initializer this runs before the constructor, and xUnit makes a new instance
        /// for each test, so every test starts on a freshly emptied and reseeded store.
        /// </summary>
        readonly UnitOfWork uow = TestStore.Connect();
        readonly IDictionary<string, XPClassInfo> classInfos;
        /// <summary>
        /// Only HQMS_SysCodes is mapped, to SysCodeDesc, so import cells may name a code by its
        /// description. Other types keep the value as given, as the key mapper test shows.
        /// </summary>
        readonly KeyMapper keyMapper = new KeyMapper(new Dictionary<Type, IEnumerable<string>>
            { { typeof(HQMS_SysCodes), new[] { nameof(HQMS_SysCodes.SysCodeDesc) } } });

        public ValidationTests()
        {
            var number = uow.GetObjectByKey<HQMS_SysCodes>(2001);
            // Extra codes for the theory rows: Physical is a test category and Approve is a change
            // order action. The bad rows name Chemistry, which is absent, and Receiving, which
            // exists under another type.
            TestStore.Code(uow, 8001, SysCodeType.TestCategory, "Physical");
            TestStore.Code(uow, 16001, SysCodeType.SpecChangeOrderAction, "Approve");
            new HQMS_Test(uow) { TestCode = "LEN", Description = "Length", DataTypeSID = number };
            new HQMS_Criteria(uow) { CriteriaCode = "LEN10", DataTypeSID = number, Value = 10 };
            new HQMS_Criteria(uow) { CriteriaCode = "YES", DataTypeSID = uow.GetObjectByKey<HQMS_SysCodes>(2002) };
            new HQMS_Inspection(uow) { InspectionCode = "IN1", Description = "Incoming" };
            new HQMS_Items_1(uow) { ItemID = "ITEM1", ItemNumber = "ITEM1" };
            new HQMS_Items_1(uow) { ItemID = "ITEM2", ItemNumber = "ITEM2" };
            new HQMS_SpecChangeOrder(uow);
            uow.CommitChanges();
            // Built after the commit and keyed by class name, so tests can fetch metadata with
            // strings such as HQMS_Criteria.
            classInfos = ConnectionHelper.GetPersistentTypes().ToDictionary(t => t.Name, t => uow.GetClassInfo(t));
        }

        /// <summary>
        /// The action lambda runs each action passed to it at once.
        /// </summary>
        Factory FactoryFor(DataTable table) =>
            new Factory(uow, table, uow.GetObjectByKey<HQMS_Setup>(1), keyMapper, classInfos, a => a(), new string[0]);

        /// <summary>
        /// Errors the importer reports are appended to the caller's list, and select picks the
        /// target class from the class names and a suggested one.
        /// </summary>
        XpoDataImporter ImporterFor(DataTable table, Func<IEnumerable<string>, string, string> select, List<ValidationError> reported) =>
            new XpoDataImporter(FactoryFor(table), uow, classInfos, uow.GetObjectByKey<HQMS_Setup>(1), select, reported.AddRange, keyMapper,
                new Dictionary<Type, IDictionary<string, Func<Session, DataRow, object>>>(), new Dictionary<string, object>(),
                new Dictionary<string, HashSet<string>>(), table, "import.xlsx");

        /// <summary>
        /// Columns and cells are split on '|', and an empty cell becomes DBNull. For example,
        /// Table("A|B", "1|") gives one row with A as "1" and B as DBNull.
        /// </summary>
        static DataTable Table(string columns, params string[] rows)
        {
            var table = new DataTable();
            foreach (var column in columns.Split('|'))
                table.Columns.Add(column);
            foreach (var row in rows)
                table.Rows.Add(row.Split('|').Select(v => v == "" ? DBNull.Value : (object)v).ToArray());
            return table;
        }

        [Theory]
        [InlineData("HQMS_Criteria", "Description", "Length", "", "032")]
        [InlineData("HQMS_Items_1", "ItemID", "ITEM3", "ITEM1", "031")]
        [InlineData("HQMS_CriteriaItems", "ItemID|TestID|CriteriaID", "ITEM1|LEN|LEN10", "ITEM2|LEN|YES", "009")]
        [InlineData("HQMS_Inspection", "InspectionCode", "IN2", "", "032")]
        [InlineData("HQMS_CriteriaTest", "SortOrder", "1", "first", "044")]
        [InlineData("HQMS_InspectionItems", "InspectionID", "IN1", "IN9", "027")]
        [InlineData("HQMS_InspectionTest", "TestID", "LEN", "WID", "027")]
        [InlineData("HQMS_CriteriaEvaluation", "Value", "1.5", "abc", "044")]
        [InlineData("HQMS_Defect", "DefectCode", "D1", "", "032")]
        [InlineData("HQMS_CriteriaSysCodeReject", "CriteriaSysCodeRejectID", "1", "x", "044")]
        [InlineData("HQMS_Test", "TestCategorySID", "Physical", "Chemistry", "056")]
        [InlineData("HQMS_SpecChangeOrderAction", "ActionTypeSID", "Approve", "Receiving", "033")]
        [InlineData("HQMS_SpecChangeOrderAction", "SpecChangeOrderID", "1", "99", "027")]
        public void EachValidatorAcceptsAGoodRowAndReportsABadOne(string type, string columns, string good, string bad, string code)
        {
            // Row 0 is the good row and row 1 the bad one. Every error must point at row 1, one
            // must carry the expected code, and the validator must also set that cell's column
            // error on the DataTable.
            var table = Table(columns, good, bad);
            var errors = FactoryFor(table).CreateValidator(classInfos[type]).ValidateTable(null, CancellationToken.None);

            Assert.All(errors, e => Assert.Equal(1, e.Row));
            Assert.Contains(errors, e => e.Error.StartsWith(code));
            Assert.NotEqual("", table.Rows[1].GetColumnError(errors[0].Column));
        }

        [Fact]
        public void EmptyCellsPassAndAListCriteriaWithoutItsCodeTypeColumnIsReported()
        {
            // An empty statement passes, but a System Code List criteria without a SysCodeTypeSID
            // column is reported; a Boolean test with an empty DecimalPlaces also passes.
            var criteria = FactoryFor(Table("CriteriaCode|DataTypeSID|Value", "LST|System Code List|Red")).CreateValidator(classInfos["HQMS_Criteria"]);
            Assert.Null(criteria.Validate("CriteriaStatement", null, 0));
            Assert.Contains(criteria.ValidateTable(null, CancellationToken.None), e => e.Error.StartsWith("025"));
            var tests = FactoryFor(Table("DataTypeSID|DecimalPlaces", "Boolean|")).CreateValidator(classInfos["HQMS_Test"]);
            Assert.Null(tests.Validate("DecimalPlaces", DBNull.Value, 0));
        }

        [Fact]
        public void ItemUdfValuesAreCheckedByTheirSetupDataType()
        {
            var setup = uow.GetObjectByKey<HQMS_Setup>(1);
            (setup.Items_UserDefinedEnabled1, setup.Items_UserDef1DataTypeSID) = (true, (int)UDFDataTypes.Boolean);
            (setup.Items_UserDefinedEnabled2, setup.Items_UserDef2DataTypeSID) = (true, (int)UDFDataTypes.Integer);
            // UDF 1 is Boolean and UDF 2 is Integer. The cells "true", empty and "5" are accepted,
            // which leaves "maybe" in row 1 as the one error.
            var errors = FactoryFor(Table("UserDefined1|UserDefined2", "true|", "maybe|5")).CreateValidator(classInfos["HQMS_Items_1"]).ValidateTable(null, CancellationToken.None);

            var error = Assert.Single(errors);
            Assert.Equal((1, "UserDefined1"), (error.Row, error.Column));
            Assert.StartsWith("051", error.Error);
        }

        [Fact]
        public void ValidateTableReportsUnknownColumnsAndDuplicatesWithTheRowKey()
        {
            // InspectionID 1 already belongs to the seeded IN1, IN5 repeats across both rows, and
            // Colour gets its own error. The expected list flags the duplicate on both rows and
            // Colour on both rows, even where it is empty. Errors come in row-then-column order,
            // each tagged with the row's key.
            var table = Table("InspectionID|InspectionCode|Colour", "1|IN5|red", "2|IN5|");
            var errors = FactoryFor(table).CreateValidator(classInfos["HQMS_Inspection"]).ValidateTable(null, CancellationToken.None);

            Assert.Equal(new[] { (0, " InspectionID(1)", "InspectionID"), (0, " InspectionID(1)", "InspectionCode"), (0, " InspectionID(1)", "Colour"),
                    (1, " InspectionID(2)", "InspectionCode"), (1, " InspectionID(2)", "Colour") },
                errors.Select(e => (e.Row, e.KeyId, e.Column)));
            Assert.StartsWith("031, 1 already exists", errors[0].Error);
            Assert.StartsWith("Duplicated value: IN5", errors[1].Error);
            Assert.StartsWith("054", errors[2].Error);
            // A table with no problems gives null, not an empty list.
            Assert.Null(FactoryFor(Table("InspectionCode", "IN5")).CreateValidator(classInfos["HQMS_Inspection"]).ValidateTable(null, CancellationToken.None));
        }

        [Fact]
        public void ImportSkipsAReportedRowAndSavesTheRest()
        {
            // Row 0 resolves Receiving to code 1001 and is saved. Row 1 names Shipping, which has
            // no code, so only that row is reported and Import still returns true.
            var table = Table("InspectionCode|Description|ApplyToSID", "IN2|Outgoing|Receiving", "IN3|Audit|Shipping");
            var reported = new List<ValidationError>();
            string guessed = null;
            XpoDataImporter Importer(Func<IEnumerable<string>, string, string> select) => ImporterFor(table, select, reported);

            // The select delegate records the importer's suggested class, which for these columns
            // is HQMS_Inspection.
            Assert.Equal(true, Importer((classes, guess) => guessed = guess).Import(null, CancellationToken.None));
            Assert.Equal("HQMS_Inspection", guessed);
            var error = Assert.Single(reported);
            Assert.Equal((1, "ApplyToSID"), (error.Row, error.Column));
            Assert.StartsWith("056, Unable to find key: Shipping", error.Error);
            var stored = new XPCollection<HQMS_Inspection>(new Session()).ToDictionary(i => i.InspectionCode);
            Assert.Equal(new[] { "IN1", "IN2" }, stored.Keys.OrderBy(k => k));
            Assert.Equal(1001, stored["IN2"].ApplyToSID.SysCodesID);

            // Declining the choice makes Import return false, and an unknown class name throws
            // ArgumentException.
            Assert.Equal(false, Importer((classes, guess) => null).Import(null, CancellationToken.None));
            Assert.Throws<ArgumentException>(() => Importer((classes, guess) => "HQMS_Nothing").Import(null, CancellationToken.None));
        }

        [Fact]
        public void ImportReportsAnExistingIntKeyAndStoresAListCriteriaWithItsCodeType()
        {
            // Adds a code type Colours with its member Red. Row 1 names both by description, and
            // its Value Red is expected to be stored as the member's id 90001. Row 0 reuses
            // CriteriaID 1, already held by LEN10, and is reported.
            TestStore.Code(uow, 20900, 0, "Colours");
            TestStore.Code(uow, 90001, 20900, "Red");
            uow.CommitChanges();
            var table = Table("CriteriaID|CriteriaCode|Description|DataTypeSID|SysCodeTypeSID|Value",
                "1|DUP|Duplicate|Number||5", "50|RED|Colour|System Code List|Colours|Red");
            var reported = new List<ValidationError>();

            Assert.Equal(true, ImporterFor(table, (classes, guess) => "HQMS_Criteria", reported).Import(null, CancellationToken.None));
            var error = Assert.Single(reported);
            Assert.Equal((0, "CriteriaID"), (error.Row, error.Column));
            Assert.StartsWith("031, 1 already exists", error.Error);
            var stored = new Session().GetObjectByKey<HQMS_Criteria>(50);
            Assert.Equal((20900, 90001m), (stored.SysCodeTypeSID.SysCodesID, stored.Value));
        }

        [Fact]
        public void KeyMapperAndSessionExtensionFindCodesByDescription()
        {
            // Adds a type-0 code whose text matches the seeded 2004 apart from case, so the
            // lookups below are checked against two codes sharing one description; the expected
            // results pick 20005.
            TestStore.Code(uow, 20005, 0, "system code list");
            uow.CommitChanges();

            Assert.Equal(2001, ((HQMS_SysCodes)keyMapper.TryToGetObjectByMappedKey(uow, typeof(HQMS_SysCodes), classInfos["HQMS_SysCodes"], "Number")).SysCodesID);
            Assert.Null(keyMapper.TryToGetObjectByMappedKey(uow, typeof(HQMS_SysCodes), classInfos["HQMS_SysCodes"], "Weight"));
            Assert.Equal("LEN", keyMapper.TryToGetObjectByMappedKey(uow, typeof(HQMS_Test), classInfos["HQMS_Test"], "LEN"));

            Assert.Equal((20005, 0), (uow.SysCodeIdByDescription("LIST"), uow.SysCodeIdByDescription("Number", 2)));
            Assert.Equal((true, false), (uow.IsSysCodeIdExist(20005), uow.IsSysCodeIdExist(2001)));
            Assert.Equal((true, false), (uow.IsSysCodeIdExist("system code list", null), uow.IsSysCodeIdExist("system code list", 2)));
        }

        [Fact]
        public void FactoryHasAConverterForInspectionsAloneAndNoValidatorForOtherTypes()
        {
            var factory = FactoryFor(new DataTable());
            // Of the types tried, only the inspection yields a converter, and that converter
            // returns the code unchanged; the other two requests throw.
            Assert.Equal("IN1", factory.CreateConverter(classInfos["HQMS_Inspection"]).Convert("IN1"));
            Assert.Throws<ArgumentException>(() => factory.CreateConverter(classInfos["HQMS_Test"]));
            Assert.Throws<ArgumentException>(() => factory.CreateValidator(classInfos["HQMS_Results"]));
        }
    }
}
