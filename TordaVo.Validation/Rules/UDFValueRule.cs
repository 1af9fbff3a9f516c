/*
 * Validates a user-defined field's value column by the data type in the setup entry for that
 * property. A disabled field must have an empty value. Numbers must convert to decimal, and dates
 * and times to DateTime. Text is capped at 200 characters, and booleans must satisfy
 * Utils.CanConvertToBool. List values are checked against HQMS_SysCodes of the configured type.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Extensions;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class UDFValueRule : IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;
        private readonly HQMS_Setup _setup;

        public UDFValueRule(Session session, DataTable table, HQMS_Setup setup)
        {
            _session = session;
            _table = table;
            _setup = setup;
        }

        public ValidationError? Check(string property, object value, int rowIndex)
        {
            var setupUserDefined = _setup.QueryUserDefinedSetup(property);

            if (!setupUserDefined.Enabled)
                return Utils.IsNullValue(value)
                    ? null
                    : new ValidationError(rowIndex, null, property,
                        $"Item UDF {setupUserDefined.UDFNumber} is not enabled so this column must be NULL", null);

            string msg = null;

            switch (setupUserDefined.DataType)
            {
                case (int)UDFDataTypes.Number:
                case (int)UDFDataTypes.Integer:
                case (int)UDFDataTypes.Currency:
                    if (Utils.IsNullValue(value))
                        break;
                    // The conversion to decimal is only a test, and any exception marks the value
                    // invalid; for example "12" passes and "abc" fails.
                    try { Convert.ChangeType(value, typeof(decimal)); }
                    catch
                    {
                        msg = $"048, UDF field {setupUserDefined.UDFNumber} is setup as number - Invalid Value {value}";
                    }
                    break;
                case (int)UDFDataTypes.SystemCodeList:
                    // For UDFNumber 3 this is UserDefined3SID. When the table has that column, its
                    // value in the same row is checked instead of this value.
                    var columnName = $"UserDefined{setupUserDefined.UDFNumber}SID";
                    var sysCodeSid = _table.Columns.Contains(columnName) ?
                        _table.Rows[rowIndex][columnName] :
                        value;

                    // An error needs either value to be non-empty and no SysCode above 20000, of
                    // the configured SELVOZOSysCodeType, whose description equals the SID text.
                    // When both values are empty, the check passes.
                    msg = (!Utils.IsNullValue(value) || !Utils.IsNullValue(sysCodeSid)) &&
                          !_session.IsSysCodeIdExist(sysCodeSid?.ToString(), setupUserDefined.SELVOZOSysCodeType) ?
                        $"Datatype is '049, System Code List' and UserDefined{setupUserDefined.UDFNumber} of type {setupUserDefined.SELVOZOSysCodeType} value '{value}' is not in DB":
                        null;
                    break;
                case (int)UDFDataTypes.TEXT:
                    // Exactly 200 characters passes; 201 fails.
                    if (Utils.IsNullValue(value) || value == null || value.ToString().Length <= 200)
                        break;
                    msg = $"050, '{value}' length must be 200 characters or less";
                    break;
                case (int)UDFDataTypes.Boolean:
                    // There is no empty-value shortcut here, so an empty value passes only if
                    // Utils.CanConvertToBool accepts it.
                    if (!Utils.CanConvertToBool(value))
                        msg = $"051, UDF field is setup as Boolean - Invalid Value {value}";
                    break;
                case (int)UDFDataTypes.Date:
                case (int)UDFDataTypes.Time:
                    if (Utils.IsNullValue(value)) 
                        break;
                    try { Convert.ChangeType(value, typeof(DateTime)); }
                    catch
                    {
                        msg = $"051, UDF field is setup as Date - Invalid Date {value}";
                    }
                    break;
                default:
                    // Any data type not listed above is a setup error, whatever the value.
                    msg = "052, Error in UDF Setup contact support";
                    break;
            }

            return msg != null ? new ValidationError(rowIndex, null, property, msg, null) : null;
        }
    }
}
