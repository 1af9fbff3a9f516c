using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Data.Filtering;
using DevExpress.Data;
using TordaVo.SELVOZODev;

namespace TordaVo.Helpers {
    /// <summary>
    /// Shared helper for mapping stored procedure results into XPO objects.
    /// </summary>
    public static class SprocHelperEx {

        /// <summary>
        /// Executes dbo.ALVELIO_HQMS_prc_GetResultsForCOADetails and maps each row into HQMS_COAPrintDetail.
        /// </summary>
        /// <param name="session">XPO Session to use for querying and object resolution</param>
        /// <param name="InternalItemNumber">Internal item number parameter</param>
        /// <param name="SerialOrLotNumbers">Serial or lot numbers parameter (&quot;~&quot; delimited string)</param>
        /// <param name="CreatedBy">CreatedBy parameter</param>
        /// <param name="TemplateID">TemplateID parameter (optional)</param>
        /// <param name="CustomerItem">CustomerItem parameter</param>
        /// <param name="criteriaSID">CriteriaSID parameter</param>
        /// <returns>Enumerable of HQMS_COAPrintDetail objects from the stored procedure</returns>
        public static IEnumerable<HQMS_COAPrintDetail> ExecALVELIO_HQMS_prc_GetResultsForCOADetails(Session session, string InternalItemNumber, string SerialOrLotNumbers, string CreatedBy, int? TemplateID, string CustomerItem, int criteriaSID) {
            // Metadata probe
            var metadata = session.ExecuteQueryWithMetadata("EXEC dbo.ALVELIO_HQMS_prc_GetResultsForCOADetails null, null, null, null, null, 1101");

            // Execute sproc
            var result = session.ExecuteSproc("dbo.ALVELIO_HQMS_prc_GetResultsForCOADetails", 
                new OperandValue(InternalItemNumber),
                new OperandValue(SerialOrLotNumbers),
                new OperandValue(CreatedBy),
                new OperandValue(TemplateID),
                new OperandValue(CustomerItem),
                new OperandValue(criteriaSID != 0 ? criteriaSID : 1101));

            // Maps each column name from the metadata probe to its ordinal, so result values are
            // found by position. A duplicate column name makes ToDictionary throw.
            var metadataCache = metadata.ResultSet[0].Rows
                .Select((r, i) => new { Name = r.Values[0], Index = i })
                .ToDictionary(r => r.Name, r => r.Index);

            // Map rows to HQMS_COAPrintDetail objects
            return result.ResultSet[0].Rows.Select(row => {
                var obj = new HQMS_COAPrintDetail(session);
                var type = typeof(HQMS_COAPrintDetail);

                // 1. Map simple properties
                foreach (var prop in type.GetProperties().Where(p => !p.PropertyType.IsSubclassOf(typeof(XPLiteObject)))) {
                    // Properties with no matching column keep the defaults set by the constructor.
                    if (metadataCache.TryGetValue(prop.Name, out int idx)) {
                        // The raw database value is assigned as is, so a column type that differs
                        // from the property type throws here.
                        prop.SetValue(obj, row.Values[idx]);
                    }
                }

                // 2. Resolve related objects (Look for standard XPO associations)
                foreach (var prop in type.GetProperties().Where(p => p.PropertyType.IsSubclassOf(typeof(XPLiteObject)))) {
                    // Reference properties are filled in a second pass, once every scalar value is
                    // in place.
                    if (metadataCache.TryGetValue(prop.Name, out int idx)) {
                        var val = row.Values[idx];
                        // A null foreign key leaves the reference unset instead of searching for a
                        // null key.
                        if (val == null) continue;

                        // Turns the raw key into a persistent object from the same session, or
                        // null if no row has that key.
                        var relatedObj = session.GetObjectByKey(prop.PropertyType, val);
                        prop.SetValue(obj, relatedObj);
                    }
                }

                // New objects belong to the session, so committing its unit of work would save
                // these rows unless they are discarded.
                return obj;
            }).ToArray();
        }

        /// <summary>
        /// Executes dbo.ALVELIO_HQMS_prc_GetInspectionTestsForResultsEntry and maps each row into HQMS_Results.
        /// </summary>
        /// <param name="session">XPO Session to use for querying and object resolution</param>
        /// <param name="BatchQty">Batch quantity parameter</param>
        /// <param name="InspectionID">Inspection ID parameter</param>
        /// <param name="CreatedBy">CreatedBy parameter</param>
        /// <param name="ItemID">Item ID parameter</param>
        /// <returns>Enumerable of HQMS_Results objects from the stored procedure</returns>
        public static IEnumerable<HQMS_Results> ALVELIO_HQMS_prc_GetInspectionTestsForResultsEntry(Session session, decimal BatchQty, int InspectionID, string CreatedBy, string ItemID) {
            // Metadata probe
            var metadata = session.ExecuteQueryWithMetadata("EXEC dbo.ALVELIO_HQMS_prc_GetInspectionTestsForResultsEntry null, null, null, null");

            // Execute sproc
            var result = session.ExecuteSproc("dbo.ALVELIO_HQMS_prc_GetInspectionTestsForResultsEntry", 
                new OperandValue(BatchQty),
                new OperandValue(InspectionID),
                new OperandValue(CreatedBy),
                new OperandValue(ItemID));

            // Column name to ordinal, built from the parameterless probe; the probe's columns must
            // match the real call's column order.
            var metadataCache = metadata.ResultSet[0].Rows
                .Select((r, i) => new { Name = r.Values[0], Index = i })
                .ToDictionary(r => r.Name, r => r.Index);

            // Map rows to HQMS_Results objects
            return result.ResultSet[0].Rows.Select(row => {
                var obj = new HQMS_Results(session);
                var type = typeof(HQMS_Results);

                // 1. Map simple properties
                foreach (var prop in type.GetProperties().Where(p => !p.PropertyType.IsSubclassOf(typeof(XPLiteObject)))) {
                    // Only properties whose names match a result column are assigned; names must
                    // match exactly.
                    if (metadataCache.TryGetValue(prop.Name, out int idx)) {
                        prop.SetValue(obj, row.Values[idx]);
                    }
                }

                // 2. Resolve related objects (Look for standard XPO associations)
                foreach (var prop in type.GetProperties().Where(p => p.PropertyType.IsSubclassOf(typeof(XPLiteObject)))) {
                    if (metadataCache.TryGetValue(prop.Name, out int idx)) {
                        var val = row.Values[idx];
                        // Null keys are skipped, so the reference keeps its default.
                        if (val == null) continue;

                        // Resolving each key through the session can issue a query for every row
                        // and reference.
                        var relatedObj = session.GetObjectByKey(prop.PropertyType, val);
                        prop.SetValue(obj, relatedObj);
                    }
                }

                // ToArray runs all the mapping now, so every lookup happens before the method
                // returns.
                return obj;
            }).ToArray();
        }
    }
}
