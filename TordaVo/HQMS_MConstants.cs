namespace TordaVo
{
    public static class HQMS_MConstants
    {
        /// <summary>
        /// System codes of the data types a test or criteria can have (sys code type 2).
        /// </summary>
        public static class CriteriaTestDataTypes
        {
            public const int NumericDecimalSID = 2001;
            public const int YesNoSID = 2002;
            public const int TextCollectionSID = 2003;
            public const int SysCodeCollectionSID = 2004;
            public const int DateSID = 2005;
            public const int TimeSID = 2006;
            public const int DateTimeSID = 2007;
            public const int RangedSID = 2008;
        }
    }
}
