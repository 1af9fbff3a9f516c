/*
 * Validates a user-defined field's SID column against the setup entry for that property. A
 * disabled field must be empty. For an enabled field, number, integer, currency, text and boolean
 * types accept anything. A system code list field needs an integer that is an existing SysCode ID.
 * Any other data type requires an empty value.
 */
using System;
using System.Data;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Extensions;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class UDFSIDRule : IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;
        private readonly HQMS_Setup _setup;

        public UDFSIDRule(Session session, DataTable table, HQMS_Setup setup)
        {
            _session = session;
            _table = table;
            _setup = setup;
        }

        public ValidationError? Check(string property, object value, int rowIndex)
        {
            // Enabled, UDFNumber and DataType all come from the setup entry returned for this
            // property.
            var setupUserDefined = _setup.QueryUserDefinedSetup(property);

            if (!setupUserDefined.Enabled)
                return Utils.IsNullValue(value)
                    ? null
                    : new ValidationError(rowIndex, null, property,
                        $"045, Item UDF {setupUserDefined.UDFNumber} is not enabled so this column value '{value}' must be NULL", null);

            string msg = null;

            switch (setupUserDefined.DataType)
            {
                case (int)UDFDataTypes.Number:
                case (int)UDFDataTypes.Integer:
                case (int)UDFDataTypes.Currency:
                case (int)UDFDataTypes.TEXT:
                case (int)UDFDataTypes.Boolean:
                    break;
                case (int)UDFDataTypes.SystemCodeList:
                    // An empty value is allowed even for a list field.
                    if (Utils.IsNullValue(value))
                        break;
                    
                    // For example, "25001" parses to 25001 and passes only if a SysCode with that
                    // ID, above 20000, exists; "abc" fails the parse.
                    if (int.TryParse(value?.ToString(), out var id))
                        msg = _session.IsSysCodeIdExist(id) ? null : $"046, Datatype is 'System Code List' and SID value {value} is not in HQMS_SysCodes";
                    else
                        msg = $"Datatype is 'System Code List' and SID value {value} is not int";
                    break;
                default:
                    // This branch also covers Date and Time fields.
                    msg = Utils.IsNullValue(value) ? null : $"047, Field is not a System Code List Type this field value '{value}' must be NULL";
                    break;
            }

            return msg != null ? new ValidationError(rowIndex, null, property, msg, null) : null;
        }
    }
}
