using DataTypes = TordaVo.HQMS_MConstants.CriteriaTestDataTypes;

namespace TordaVo.Validation
{
    /// <summary>
    /// HQMS_SysCodes.SysCodeType of each code list that the validators check against. A type's
    /// codes are numbered from type * 1000 + 1 (apply-to 1001, data types 2001...).
    /// </summary>
    public static class SysCodeType
    {
        public const int ApplyTo = 1;
        public const int DataType = 2;
        public const int TestCategory = 8;
        public const int TestGroup = 9;
        public const int SampleSize = 10;
        public const int UnitOfMeasure = 12;
        public const int BaseCalculations = 13;
        public const int DashboardAnalysis = 14;
        public const int ItemTracking = 15;
        public const int SpecChangeOrderAction = 16;
    }

    /// <summary>
    /// Data type system codes as the test rules name them.
    /// </summary>
    public enum DataType
    {
        Number = DataTypes.NumericDecimalSID,
        True_False = DataTypes.YesNoSID,
        SelectList = DataTypes.SysCodeCollectionSID,
        Date = DataTypes.DateSID,
        DateTime = DataTypes.DateTimeSID,
        Spreadsheet = 2009
    }

    /// <summary>
    /// Data types of the item user-defined fields (HQMS_Setup.Items_UserDef{n}DataTypeSID).
    /// </summary>
    public enum UDFDataTypes
    {
        Number = DataTypes.NumericDecimalSID,
        Boolean = DataTypes.YesNoSID,
        TEXT = DataTypes.TextCollectionSID,
        SystemCodeList = DataTypes.SysCodeCollectionSID,
        Date = DataTypes.DateSID,
        Time = DataTypes.TimeSID,
        Integer = 2010,
        Currency = 2011
    }
}
