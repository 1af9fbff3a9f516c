// Stand-in for the two stored procedures of the product's SQL Server schema. Each computes its
// rows from the tables of the in-memory store and the parameters, with the columns that
// SprocHelperEx maps by name onto HQMS_Results and HQMS_COAPrintDetail.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo.DB
{
    /// <summary>
    /// Procedures are found by name with brackets stripped and case ignored. Each one reads the
    /// store's table rows and the positional parameter array, and it returns value arrays in the
    /// order of its declared columns. One gives a result line for each active test of an
    /// inspection; the other gives the stored results of the named lots with the criteria text of
    /// each test.
    /// </summary>
    public class StoredProcedure
    {
        public (string name, Type type)[] Columns { get; set; }
        public Func<InMemoryDataStore, object[], IEnumerable<object[]>> Run { get; set; }
    }

    public static class StoredProcedures
    {
        static readonly Dictionary<string, StoredProcedure> procedures = new Dictionary<string, StoredProcedure>(StringComparer.OrdinalIgnoreCase)
        {
            ["dbo.ALVELIO_HQMS_prc_GetInspectionTestsForResultsEntry"] = new StoredProcedure
            {
                Columns = new[] { ("InspectionTestID", typeof(int)), ("TestID", typeof(int)), ("ItemID", typeof(string)), ("QtyTested", typeof(decimal)),
                    ("SortOrder", typeof(int)), ("IsActive", typeof(bool)), ("RowVersion", typeof(int)), ("CreatedBy", typeof(string)), ("CreateDate", typeof(DateTime)) },
                Run = GetInspectionTestsForResultsEntry
            },
            ["dbo.ALVELIO_HQMS_prc_GetResultsForCOADetails"] = new StoredProcedure
            {
                Columns = new[] { ("TestID", typeof(int)), ("ItemNumber", typeof(string)), ("SerialLotNumber", typeof(string)), ("ResultValue", typeof(decimal)),
                    ("Specification", typeof(string)), ("SortOrder", typeof(int)), ("IsActive", typeof(bool)), ("RowVersion", typeof(int)), ("CreatedBy", typeof(string)), ("CreateDate", typeof(DateTime)) },
                Run = GetResultsForCOADetails
            },
        };

        public static StoredProcedure Find(string name) =>
            procedures.TryGetValue(name.Replace("[", "").Replace("]", ""), out var procedure) ? procedure : throw new InvalidOperationException("No stored procedure " + name);

        static IEnumerable<Dictionary<string, object>> Rows(InMemoryDataStore store, string table) => store.Table(table).Rows.Values;

        /// <summary>@BatchQty, @InspectionID, @CreatedBy, @ItemID: one result line per active test of the inspection.</summary>
        static IEnumerable<object[]> GetInspectionTestsForResultsEntry(InMemoryDataStore store, object[] p)
        {
            var itemId = string.IsNullOrEmpty(p[3] as string) ? null : p[3];
            return Rows(store, "HQMS_InspectionTest")
                .Where(r => Equals(r["InspectionID"], p[1]) && Equals(r["IsActive"], true))
                .OrderBy(r => r["SortOrder"]).ThenBy(r => r["InspectionTestID"])
                .Select(r => new[] { r["InspectionTestID"], r["TestID"], itemId, p[0], r["SortOrder"], true, 1, p[2], DateTime.Now })
                .ToList();
        }

        /// <summary>@InternalItemNumber, @SerialOrLotNumbers, @CreatedBy, @TemplateID, @CustomerItem, @CriteriaSID:
        /// the stored result lines of the item's result headers for the given lots, with the
        /// specification of the customer item's (else the item's) criteria for each test.</summary>
        static IEnumerable<object[]> GetResultsForCOADetails(InMemoryDataStore store, object[] p)
        {
            var item = p[0] as string;
            var lots = ((p[1] as string) ?? "").Split(',', '~').Select(s => s.Trim()).Where(s => s.Length > 0).ToHashSet();
            var specItem = string.IsNullOrEmpty(p[4] as string) ? item : (string)p[4];
            var headers = Rows(store, "HQMS_ResultsHeader").Where(h => Equals(h["ItemID"], item) && lots.Contains(h["LotNumber"] as string))
                .ToDictionary(h => h["ResultsHeaderID"], h => (string)h["LotNumber"]);
            return Rows(store, "HQMS_Results")
                .Where(r => r["ResultsHeaderID"] != null && headers.ContainsKey(r["ResultsHeaderID"]))
                .OrderBy(r => headers[r["ResultsHeaderID"]]).ThenBy(r => r["SortOrder"])
                .Select(r => new[] { r["TestID"], item, headers[r["ResultsHeaderID"]], r["ResultValue"], Specification(store, specItem, r["TestID"]),
                    r["SortOrder"], true, 1, p[2], DateTime.Now })
                .ToList();
        }

        static string Specification(InMemoryDataStore store, string item, object testId)
        {
            var link = Rows(store, "HQMS_CriteriaItems").FirstOrDefault(c => Equals(c["ItemID"], item) && Equals(c["TestID"], testId))
                ?? Rows(store, "HQMS_CriteriaTest").FirstOrDefault(c => Equals(c["TestID"], testId));
            if (link == null || !store.Table("HQMS_Criteria").Rows.TryGetValue(link["CriteriaID"], out var criteria)) return null;
            return $"{criteria["Value"]} +{criteria["PositiveTolerance"] ?? 0}/-{criteria["NegativeTolerance"] ?? 0}";
        }
    }
}
