/*
 * Lenient interpretation of raw cell values: detecting empty cells and reading common spreadsheet
 * spellings of booleans.
 */
using System;

namespace TordaVo.Validation
{
    public static class Utils
    {
        /// <summary>
        /// Treats null, DBNull, an empty string and the text "null" in any casing as empty.
        /// Whitespace such as " " is not considered empty.
        /// </summary>
        public static bool IsNullValue(object value)
        {
            return value == null
                   || value == DBNull.Value
                   || string.Equals(value.ToString(), "null", StringComparison.OrdinalIgnoreCase)
                   || string.IsNullOrEmpty(value.ToString());
        }

        /// <summary>
        /// Empty values count as convertible because the importer replaces them with a default
        /// before converting.
        /// </summary>
        public static bool CanConvertToBool(object value)
        {
            var upperValue = value?.ToString().ToUpper();
            return IsNullValue(value)
                   || upperValue == "1"
                   || upperValue == "0"
                   || upperValue == "Y"
                   || upperValue == "N"
                   || upperValue == "T"
                   || upperValue == "F"
                   || upperValue == "TRUE"
                   || upperValue == "FALSE";
        }

        /// <summary>
        /// Empty gives false. Single-letter and 0/1 forms are handled directly. Anything else goes
        /// through Convert.ChangeType: the original "true" or "false" text parses
        /// case-insensitively, a nonzero number gives true, and other text such as "yes" throws
        /// FormatException.
        /// </summary>
        public static bool ToBool(object value)
        {
            if (IsNullValue(value))
                return false;

            var stringValue = value?.ToString().ToUpper() ?? "F";
            return stringValue switch
            {
                "1" or "0" => stringValue == "1",
                "Y" or "N" => stringValue == "Y",
                "T" or "F" => stringValue == "T",
                _ => (bool)Convert.ChangeType(value, typeof(bool))
            };
        }
    }
}
