/*
 * Formats a criteria as a single display line from its code, value, tolerances and unit name.
 */
using TordaVo.SELVOZODev;

namespace TordaVo.CriteriaProcessing
{
    public static class Extended_HQMS_Criteria
    {
        /// <summary>
        /// One-line description of a criteria, e.g. "LEN-10: 10 (+0.5 / -0.5) mm".
        /// </summary>
        public static string CriteriaInfo(HQMS_Criteria criteria)
        {
            // If only one tolerance is set, the other prints as 0, so +0.5 alone gives " (+0.5 /
            // -0)".
            string tolerance = criteria.PositiveTolerance.HasValue || criteria.NegativeTolerance.HasValue
                ? $" (+{criteria.PositiveTolerance ?? 0} / -{criteria.NegativeTolerance ?? 0})"
                : string.Empty;
            // TrimEnd drops the trailing space left when there is no unit.
            return $"{criteria.CriteriaCode}: {criteria.Value}{tolerance} {criteria.UnitOfMeasureSID?.SysCodeDesc}".TrimEnd();
        }
    }
}
