/*
 * Three enums with explicit numeric values sit inside a class that holds nothing else but an empty
 * constructor. Fixing each value means reordering or adding members does not change the numbers of
 * existing ones.
 */
namespace TordaVo
{
    public class Enums_Listing
    {

        /// <summary>
        /// Enums_Listing
        /// </summary>
        public Enums_Listing() { }

        public enum EmailEventNumbers
        {
            COAPrintFinalize = 3700,
            AllInOneResultsFailure = 3701,
            AllInOneHeaderChange = 3702,
        }

        public enum SaveResultStatus
        {
            Cancelled = 0,
            NoDontSave = 1,
            SaveError = 2,
            SaveSuccessful = 3,
            DataValidationErrors = 4,
            NoChangesToSave = 5,
            NoRecordsExist = 6
        }

        public enum TestingStatus
        {
            Passed = 1,
            /// <summary>
            /// Failed is zero, so default(TestingStatus) and an unset field of this type read as
            /// Failed, not Passed.
            /// </summary>
            Failed = 0,
            ReferenceOnly = 2,
            CriteriaNotSet = 3,
        }

    }
}
