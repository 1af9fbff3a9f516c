/*
 * Validates an imported DataTable row by row against the entity type T and its XPO class metadata.
 * ValidateTable walks every cell and calls Validate. Validate rejects columns that T lacks or that
 * are excluded, then resolves reference-typed values to database objects by key, then runs the
 * rules registered for that column. Each row's errors may be narrowed to the first rule column,
 * are written into the table as column errors through the UI callback, and are returned flattened
 * with a key label per row. The key column name and whether the table contains it are cached in
 * fields after first use.
 */
using DevExpress.Xpo;
using TordaVo.Validation.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using TordaVo.Validation.ValidationErrors;
using DevExpress.Xpo.Metadata;

namespace TordaVo.Validation.Validators
{
    public class ValidatorBase<T> : IValidator
    {
        /// <summary>
        /// Rules per column name. When firstRulesArePrimary is set, the first entry in enumeration
        /// order picks the primary column.
        /// </summary>
        private readonly IDictionary<string, IEnumerable<IRule>> _validations;
        private readonly DataTable _table;
        /// <summary>
        /// XPO class metadata keyed by short type name (Type.Name), used to find T's key and
        /// members and the class behind each reference property.
        /// </summary>
        private IDictionary<string, XPClassInfo> _xpClassInfos;
        private string _key;
        private bool? _hasKeysInTable;
        private readonly Action<Action> _executeInUi;
        private readonly bool _firstRulesArePrimary;
        private readonly IReadOnlyCollection<string> _disallowedColumns;
        private readonly Session _session;
        private readonly IKeyMapper _keyMapper;

        public ValidatorBase(
            Session session,
            IDictionary<string, IEnumerable<IRule>> validations,
            DataTable table,
            IDictionary<string, XPClassInfo> xpClassInfos,
            Action<Action> executeInUi,
            IReadOnlyCollection<string> disallowedColumns,
            IKeyMapper keyMapper,
            bool firstRulesArePrimary = false)
        {
            _table = table ?? throw new ArgumentNullException(nameof(table));
            _validations = validations ?? throw new ArgumentNullException(nameof(validations));
            _xpClassInfos = xpClassInfos ?? throw new ArgumentNullException(nameof(xpClassInfos));
            _executeInUi = executeInUi ?? throw new ArgumentNullException(nameof(executeInUi));
            _firstRulesArePrimary = firstRulesArePrimary;
            _disallowedColumns = disallowedColumns ?? throw new ArgumentNullException(nameof(disallowedColumns));
            _session = session ?? throw new ArgumentNullException(nameof(session));
            _keyMapper = keyMapper ?? throw new ArgumentNullException(nameof(keyMapper));
        }

        public ValidationError[] Validate(string propertyName, object value, int rowIndex)
        {
            var propertyInfo = typeof(T).GetProperty(propertyName);
            if (propertyInfo == null)
            {
                return new[]
                {
                    new ValidationError(rowIndex, null, propertyName,
                        $"054, There is no {propertyName} column in the destination table",
                        $"Remove {propertyName} column from the grid")
                };
            }

            if (_disallowedColumns.Contains(propertyName))
            {
                return new[]
                {
                    new NotAllowedColumnValidationError(rowIndex, null, propertyName)
                };
            }

            // If the reference check fails, Validate returns that error at once, so the column
            // rules never see a value that could not be resolved to an object.
            var referenceTypeValidation = TryToValidateReferenceType(propertyInfo, value, rowIndex);
            if (referenceTypeValidation != null)
            {
                return new[] { referenceTypeValidation };
            }

            if (!_validations.TryGetValue(propertyName, out var validators))
            {
                return null;
            }

            // Every rule for the column runs and all non-null results are kept, so one cell can
            // carry several errors; an empty result becomes null.
            var error = validators
                .Select(r => r.Check(propertyName, value, rowIndex))
                .Where(v => v != null)
                .ToArray();

            return error.Any() ? error : null;
        }

        private ValidationError TryToValidateReferenceType(PropertyInfo propertyInfo, object value, int rowIndex)
        {
            var propertyType = propertyInfo.PropertyType;

            // Without metadata for T, no reference check is made and the value goes on to the
            // column rules.
            if (!_xpClassInfos.TryGetValue(typeof(T).Name, out var xpClassInfo))
            {
                return null;
            }

            if (!propertyType.IsValueType && propertyType != typeof(string))
            {
                if (Utils.IsNullValue(value) ||
                    !_xpClassInfos.TryGetValue(propertyType.Name, out var referenceXpClassInfo))
                {
                    // A member missing from T's object properties counts as nullable, so only an
                    // explicitly non-nullable member gives error 055. A referenced class with no
                    // metadata is handled the same way as a null value.
                    var isNullable = (xpClassInfo.ObjectProperties.Cast<XPMemberInfo>().FirstOrDefault(m =>
                          m.Name == propertyInfo.Name))?.IsNullable;

                    if (!(isNullable ?? true))
                    {
                        return new ValidationError(
                            rowIndex,
                            null,
                            propertyInfo.Name,
                            "055, Unable to insert NULL to NOT NULLABLE column: " + propertyInfo.Name);
                    }
                    return null;
                }

                try
                {
                    if (propertyInfo.PropertyType == typeof(SELVOZODev.HQMS_SysCodes))
                    {
                        // For system code references, the cell text "list" in any letter case is
                        // replaced with "system code list" before the lookup.
                        if (value?.ToString().ToLower() == "list")
                        {
                            value = "system code list";
                        }
                    }

                    var receivedValue = value;

                    try
                    {
                        // A failed conversion and a key with no matching object both end in the
                        // inner catch (the second by throwing). Either way, the key mapper then
                        // gets a second try with the unconverted value.
                        var key = Convert.ChangeType(value, referenceXpClassInfo.KeyProperty.MemberType);
                        value = _session.GetObjectByKey(propertyType, key);

                        if (value == null) throw new NullReferenceException();
                    }
                    catch
                    {
                        if (_keyMapper != null)
                            value = _keyMapper.TryToGetObjectByMappedKey(_session, propertyType, referenceXpClassInfo, receivedValue);
                    }

                    if (value == null)
                    {
                        return new ValidationError(
                                rowIndex,
                                null,
                                propertyInfo.Name,
                                $"056, Unable to find key: {receivedValue} in table: {referenceXpClassInfo.TableName}"
                            );
                    }
                }
                catch
                {
                    // Any exception raised outside the inner try, such as one from the key mapper,
                    // is reported as a parse failure.
                    return new ValidationError(
                            rowIndex,
                            null,
                            propertyInfo.Name,
                            $"057, Unable to parse column: {propertyInfo.Name} value: {value} to Key Column Type: {referenceXpClassInfo.KeyProperty.MemberType}");
                }
            }
            return null;
        }

        /// <summary>
        /// Computed on first use and cached. Missing class info for T throws error 058, and a null
        /// key property name is not cached, so it is looked up again on each access.
        /// </summary>
        public string KeyColumn => _key ?? (_key = (!_xpClassInfos.TryGetValue(typeof(T).Name, out var xpClassInfo)
                 ? throw new ArgumentException(
                     $"058, Type {typeof(T)} can't be find in {nameof(_xpClassInfos)}"
                 )
                 : xpClassInfo.KeyProperty?.Name));

        private bool HasKeysInTable => _hasKeysInTable ?? (_hasKeysInTable = _table.Columns.Contains(KeyColumn)).Value;

        public ValidationError[] ValidateTable(IProgressWithTotal<int> progress, CancellationToken cancellationToken)
        {
            if (_table == null)
            {
                throw new NullReferenceException(nameof(_table));
            }

            var validationErrors = new Dictionary<int, List<ValidationError>>();
            var keys = new Dictionary<int, string>();

            // Progress counts rows; Report(1) is called once for each processed row, whether or
            // not the row had errors.
            progress?.SetTotal(_table.Rows.Count);

            for (var rowIndex = 0; rowIndex < _table.Rows.Count; rowIndex++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                foreach (DataColumn column in _table.Columns)
                {
                    // On cancellation the current row stops part way through, but its gathered
                    // errors are still applied below. The outer check then ends the loop, and the
                    // errors found so far are returned.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    var propertyName = column.ColumnName;
                    var value = _table.Rows[rowIndex][propertyName];

                    var error = Validate(propertyName, value, rowIndex);
                    if (error != null)
                    {
                        if (!validationErrors.ContainsKey(rowIndex))
                        {
                            // Built once, on the row's first error, e.g. " Id(42)" with a leading
                            // space, or an empty string when the table has no key column.
                            var keyId = HasKeysInTable ? $" {KeyColumn}({_table.Rows[rowIndex][KeyColumn]})" : "";
                            validationErrors[rowIndex] = new List<ValidationError>();
                            keys[rowIndex] = keyId;
                        }

                        validationErrors[rowIndex].AddRange(error);
                    }
                }

                if (!validationErrors.ContainsKey(rowIndex))
                {
                    progress?.Report(1);
                    continue;
                }

                // If the first registered column has errors on this row, the errors on every other
                // column are dropped, both from the table markers and from the returned list.
                // Otherwise all errors stay.
                if (_firstRulesArePrimary && _validations.Any())
                {
                    var firstRuleColumn = _validations.First().Key;
                    var primaryErrors = validationErrors[rowIndex].Where(e => e.Column == firstRuleColumn).ToList();

                    if (primaryErrors.Any())
                    {
                        validationErrors[rowIndex] = primaryErrors;
                    }
                }

                // Errors are grouped by column and their texts joined with commas, so errors A and
                // B on one column become "A,B", because SetColumnError holds one message per cell.
                foreach (var error in validationErrors[rowIndex].GroupBy(e => e.Column))
                {
                    var validationMessage = string.Join(",", error.Select(v => v.Error));

                    // A for-loop variable is a single shared variable, so without this copy a
                    // deferred UI action would read whatever index the loop had reached by the
                    // time it runs.
                    var closureRowIndex = rowIndex; // <-- Create copy of index for closure

                    _executeInUi(() =>
                    {
                        _table.Rows[closureRowIndex]
                            .SetColumnError(error.Key, validationMessage);
                    });
                }

                progress?.Report(1);
            }

            if (!validationErrors.Any())
            {
                return null;
            }

            // Each returned error is rebuilt with its row index and the row's key label as KeyId,
            // keeping Column, Error and Note.
            return validationErrors
                .SelectMany(kvp => kvp.Value.Select(v => new ValidationError(kvp.Key, keys[kvp.Key], v.Column, v.Error, v.Note)))
                .ToArray();
        }
    }
}
