/*
 * Looks up how a numbered user-defined column is configured by reading the matching numbered
 * properties of the setup record through reflection.
 */
using System.Text.RegularExpressions;

public static class SetupExtensions
{
    /// <summary>
    /// Example: "Items_UserDefined3" gives index 3, then reads Items_UserDefinedEnabled3,
    /// Items_UserDef3DataTypeSID and Items_UserDef3ListSID. A missing property yields false or
    /// null. A name with no digits, or digits too large for int, gives (-1, false, null, null).
    /// </summary>
    public static (int UDFNumber, bool Enabled, int? DataType, int? SELVOZOSysCodeType) QueryUserDefinedSetup(
        this TordaVo.SELVOZODev.HQMS_Setup setup, string columnName)
    {
        string numberStr = GetNumberInString(columnName);
        if (numberStr == null || !int.TryParse(numberStr, out int index))
        {
            return (-1, false, null, null);
        }

        var isEnabled = (bool?)typeof(TordaVo.SELVOZODev.HQMS_Setup)
            .GetProperty($"Items_UserDefinedEnabled{index}")?.GetValue(setup) ?? false;
        var dataType = (int?)typeof(TordaVo.SELVOZODev.HQMS_Setup)
            .GetProperty($"Items_UserDef{index}DataTypeSID")?.GetValue(setup);
        var listSid = (int?)typeof(TordaVo.SELVOZODev.HQMS_Setup)
            .GetProperty($"Items_UserDef{index}ListSID")?.GetValue(setup);

        return (index, isEnabled, dataType, listSid);
    }

    private static string GetNumberInString(string columnName)
    {
        // Only the first run of digits counts, so "UD12Text5" yields "12".
        var match = Regex.Match(columnName, @"(\d+)");
        return match.Success ? match.Groups[1].Value : null;
    }
}
