/*
 * Imports the rows of a loaded DataTable as new XPO objects of a user-chosen class. Import first
 * settles the target class: it guesses from the file name or from column overlap and confirms the
 * guess through a callback. It then allows explicit keys when the file carries them and creates
 * one object per row. ImportRow validates each cell, resolves references by key, key mapper or
 * system-code description, and converts value cells with configured defaults. A row with an error
 * is reported and deleted, valid rows are saved, and a single commit on the shared unit of work
 * ends the run.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace TordaVo.Validation
{
    public class XpoDataImporter
    {
        /// <summary>
        /// Receives the supported class names and a suggested name, and returns the chosen class
        /// name, or a blank value to cancel.
        /// </summary>
        private readonly Func<IEnumerable<string>, string, string> _destinationSelector;
        /// <summary>
        /// Optional; ReportError skips reporting when it is null.
        /// </summary>
        private readonly Action<ValidationError[]> _errorReporter;
        private readonly UnitOfWork _unitOfWork;
        private readonly IDictionary<string, XPClassInfo> _xpClassInfos;
        private readonly IValidatorFactory _validatorFactory;
        private readonly HQMS_Setup _setup;
        private readonly IKeyMapper _keyMapper;
        /// <summary>
        /// Per class and member name, factories that compute a default from the unit of work and
        /// the current row.
        /// </summary>
        private readonly IDictionary<Type, IDictionary<string, Func<Session, DataRow, object>>> _defaultValues;
        /// <summary>
        /// Keyed by member name. A file column with one of these names has its value discarded, so
        /// the default is used instead.
        /// </summary>
        private readonly IDictionary<string, object> _universalDefaultValues;
        /// <summary>
        /// Keyed by database table name; the members listed are always set to their default,
        /// whatever the file contains.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _forceDefaultFields;
        public XPClassInfo TypeToImport { get; private set; }
        private readonly DataTable _table;
        private readonly string _fileName;

        public XpoDataImporter(IValidatorFactory validatorFactory,
            UnitOfWork unitOfWork,
            IDictionary<string, XPClassInfo> xpClassInfos,
            HQMS_Setup setup,
            Func<IEnumerable<string>, string, string> destinationSelector,
            Action<ValidationError[]> errorReporter,
            IKeyMapper keyMapper,
            IDictionary<Type, IDictionary<string, Func<Session, DataRow, object>>> defaultValues,
            IDictionary<string, object> universalDefaultValues,
            Dictionary<string, HashSet<string>> forceDefaultFields,
            DataTable table, string fileName)
        {
            if (validatorFactory == null)
                throw new ArgumentNullException(nameof(validatorFactory));
            _validatorFactory = validatorFactory;
            _unitOfWork = unitOfWork;
            _xpClassInfos = xpClassInfos;
            _setup = setup;
            _destinationSelector = destinationSelector;
            _errorReporter = errorReporter;
            _keyMapper = keyMapper;
            _defaultValues = defaultValues;
            _universalDefaultValues = universalDefaultValues;
            _forceDefaultFields = forceDefaultFields;
            _table = table;
            _fileName = fileName;
        }

         private bool IsInitialized => _xpClassInfos != null;

        /// <summary>
        /// Returns false when no class is chosen, null when the import was cancelled midway, and
        /// true after a full run.
        /// </summary>
        public bool? Import(
            IProgressWithTotal<int> progress,
            CancellationToken cancellationToken)
        {
            TypeToImport = ShowSelectImportType();

            if (TypeToImport == null)
                return false;

            return Import(TypeToImport, progress, cancellationToken);
        }

        /// <summary>
        /// Uses a callback (<see cref="_destinationSelector"/>) to have a user 'Select Import Type'
        /// </summary>
        public XPClassInfo ShowSelectImportType()
        {
            if (!IsInitialized)
                Initialize();

            var selectedFileName = _fileName;

            // When the file name is not a supported class name, suggests the known class whose CLR
            // properties match the most column names. Example: with columns ID, Code and Desc, a
            // class matching three beats one matching two. Ties go to the earlier class in
            // SupportedClasses, and with no candidates the file name stays as the suggestion.
            if (!_validatorFactory.SupportedClasses.Contains(selectedFileName))
            {
                selectedFileName = _validatorFactory.SupportedClasses
                        .Where(c => _xpClassInfos.ContainsKey(c))
                        .Select(
                            c => new
                            {
                                ClassName = c,
                                Matches = _table.Columns
                                    .OfType<DataColumn>()
                                    .Count(dc => _xpClassInfos[c].ClassType.GetProperty(dc.ColumnName) != null)
                            })
                        .OrderByDescending(c => c.Matches)
                        .FirstOrDefault()?.ClassName ??
                    _fileName;
            }

            // The suggestion is only a preset; the callback's answer decides.
            var classFromFile =
                _destinationSelector.Invoke(_validatorFactory.SupportedClasses, selectedFileName);

            if (string.IsNullOrWhiteSpace(classFromFile))
                return null;

            if (!_xpClassInfos.ContainsKey(classFromFile))
                throw new ArgumentException("Incorrect type selected", nameof(_destinationSelector));

            return _xpClassInfos[classFromFile];
        }

        private bool? Import(XPClassInfo typeToImport,
            IProgressWithTotal<int> progress,
            CancellationToken cancellationToken)
        {
            bool oldAutoGenerate = false;
            KeyAttribute keyAttribute =
                typeToImport.KeyProperty.GetAttributeInfo("KeyAttribute") as KeyAttribute;
            bool keyAutoGenerated = false;

            // When the file supplies key values, identity insert is switched on for the table and
            // XPO key generation is disabled, so the explicit keys are stored as given.
            if (typeToImport.KeyProperty != null && _table.Columns.Contains(typeToImport.KeyProperty.Name))
            {
                if (typeToImport.KeyProperty.IsIdentity)
                {
                    _unitOfWork.ExecuteNonQuery($"SET IDENTITY_INSERT {typeToImport.TableName} ON;");
                }

                if (keyAttribute != null)
                {
                    keyAutoGenerated = true;
                    oldAutoGenerate = keyAttribute.AutoGenerate;
                    keyAttribute.AutoGenerate = false;
                }
            }

            try
            {
                var res = ImportData(_table, typeToImport, progress, cancellationToken);
                if (res != true)
                    return res;
            }
            finally
            {
                // Restores AutoGenerate even if ImportData throws, so the change does not outlive
                // this import.
                if (keyAutoGenerated)
                    keyAttribute.AutoGenerate = oldAutoGenerate;
            }

            return true;
        }

        private bool? ImportData(DataTable dataTableToImport, XPClassInfo typeToImport,
            IProgressWithTotal<int> progress, CancellationToken cancellationToken)
        {
           // Keyed by CLR property name; table columns matching no property are ignored in
           // ImportRow.
           Dictionary<string, PropertyInfo> members = typeToImport.ClassType.GetProperties().ToDictionary(p => p.Name);
           // Kept public so callers can read the validator used for the last import.
           Validator = _validatorFactory.CreateValidator(typeToImport);
            if (progress != null)
                progress.SetTotal(dataTableToImport.Rows.Count);
            foreach (DataRow row in dataTableToImport.Rows)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                // The object is created before validation; a failed row's object is deleted below
                // so it is not saved.
                var newItem = typeToImport.CreateNewObject(_unitOfWork);

                var rowIndex = dataTableToImport.Rows.IndexOf(row);

                var validImport = ImportRow(dataTableToImport, typeToImport, members, row, Validator, rowIndex, newItem);

                // Aborts the whole import without committing anything.
                if (validImport == false)
                    return false;

                // Null means an error was already reported for this row; the row is dropped and
                // the next row is processed.
                if (validImport == null)
                    _unitOfWork.Delete(newItem);
                else
                {
                    _unitOfWork.Save(newItem);

                    // Progress counts saved rows only, so it can end below the total set above.
                    if (progress != null)
                        progress.Report(1);
                }
            }
            // Also runs after a cancellation break, so rows saved before the cancel are committed;
            // the null return then signals cancellation.
            _unitOfWork.CommitChanges();
            
            return !cancellationToken.IsCancellationRequested ? true : default(bool?);
        }

        public IValidator Validator { get; private set; }

        /// <summary>
        /// Assigns cells in column order and stops at the first problem: it reports the problem and
        /// returns null, or returns true once every cell and default is set.
        /// </summary>
        private bool? ImportRow(DataTable dataTableToImport, XPClassInfo typeToImport,
            Dictionary<string, PropertyInfo> members, DataRow row,
            IValidator validator, int rowIndex, object newItem)
        {
            foreach (DataColumn column in dataTableToImport.Columns)
            {
                var columnName = column.ColumnName;
                if (!members.TryGetValue(columnName, out var memberInfo))
                    continue;
                var value = row[columnName];
                var errors = validator.Validate(columnName, value, rowIndex);
                // Any non-null result, even an empty array, ends the row.
                if (errors != null)
                {
                    ReportError(errors);
                    return null;
                }

                if (_universalDefaultValues.ContainsKey(column.ColumnName))
                    value = null;


                var propertyType = memberInfo.PropertyType;

                // Reference properties are resolved to persistent objects; value types and strings
                // are converted below.
                if (!propertyType.IsValueType && propertyType != typeof(string))
                {
                    if (Utils.IsNullValue(value) || !_xpClassInfos.TryGetValue(propertyType.Name, out var info))
                    {
                        // A member not found among the object properties is treated as nullable,
                        // so its cell is skipped.
                        var nullable = typeToImport.ObjectProperties.Cast<XPMemberInfo>()
                                .FirstOrDefault(m => m.Name == memberInfo.Name)
                                ?.IsNullable ??
                            true;
                        if (nullable)
                            continue;

                        ReportError(new[]
                        {
                            new ValidationError(rowIndex, null, columnName,
                                "Unable to insert NULL to NOT NULLABLE column: " + columnName, null)
                        });
                        return null;
                    }
                    try
                    {
                        // System codes are matched by description, not by key.
                        if (propertyType == typeof(HQMS_SysCodes))
                        {
                            var sysCodeResult = ImportSysCode(value, columnName, rowIndex, memberInfo, newItem);
                            if (sysCodeResult != true)
                                return sysCodeResult;
                            
                            //jump out of the current iteration of the "foreach (DataColumn column in dataTableToImport.Columns)" loop.
                            continue;
                        }

                        // Keeps the raw cell for key-mapper fallback and error messages.
                        var objectKey = value;

                        try
                        {
                            value = Convert.ChangeType(value, info.KeyProperty.MemberType);
                            value = _unitOfWork.GetObjectByKey(propertyType, value);

                            // Turns a missing object into an exception so the key-mapper fallback
                            // below runs.
                            if (value == null)
                                throw new NullReferenceException();
                        }
                        catch
                        {
                            if (_keyMapper != null)
                                value = _keyMapper.TryToGetObjectByMappedKey(_unitOfWork, propertyType, info, objectKey);
                        }

                        if (value == null)
                        {
                            ReportError(new[]
                            {
                                new ValidationError(rowIndex, null, columnName,
                                    string.Format("Unable to find key: {0}",
                                        objectKey),
                                    null)
                            });
                            return null;
                        }

                        memberInfo.SetValue(newItem, value);
                    }
                    catch
                    {
                        ReportError(new[]
                        {
                            new ValidationError(rowIndex, null, columnName,
                                string.Format("Unable to parse value: {0} to Key Column Type: {1}", value,
                                    info.KeyProperty.MemberType), null)
                        });
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        // Numbered user-defined columns of Items are skipped when setup disables
                        // them, leaving the property at its constructed value; a column name
                        // without digits also counts as disabled.
                        if (typeToImport.ClassType == typeof(HQMS_Items_1) && columnName.Contains("UserDefined") && !_setup.QueryUserDefinedSetup(columnName).Enabled)
                        {
                            continue;
                        }

                        if (typeToImport.ClassType == typeof(HQMS_Criteria) && columnName == "Value"
                                                                                && dataTableToImport.Columns.Contains(
                                                                                    "DataTypeSID"))
                        {
                            // For Criteria rows whose DataTypeSID names a list type, Value holds a
                            // system-code description and is stored as that code's numeric ID.
                            if (row["DataTypeSID"]?.ToString().ToLower() == "list"
                                || row["DataTypeSID"]?.ToString().ToLower() == "system code list")
                            {
                                var stringValue = value?.ToString();
                                
                                int sysCodeSid = _unitOfWork.Query<HQMS_SysCodes>().Where(s => s.SysCodeDesc == stringValue).Select(v=>v.SysCodesID).FirstOrDefault();
                                // FirstOrDefault yields 0 when no description matches, which is
                                // treated as not found.
                                if (sysCodeSid == 0)
                                {
                                    ReportError(new[]
                                    {
                                        new ValidationError(rowIndex, null, columnName,
                                            $"Unable to find SysCode {value}; for column {columnName}; on Row: {rowIndex} ",
                                            null)
                                    });
                                    return null;
                                }
                                memberInfo.SetValue(newItem, (Decimal)sysCodeSid);
                                continue;
                            } 
                        }
                        var defaultValue = GetDefaultValue(typeToImport, memberInfo, dataTableToImport.Rows[rowIndex]);
                        // Forced defaults are looked up by database table name but matched by CLR
                        // member name.
                        var forceDefaultValue = _forceDefaultFields.TryGetValue(typeToImport.TableName, out var forceColumns)
                                     && forceColumns.Contains(memberInfo.Name);
                        value = ImportValueTypeValue(newItem, value, memberInfo, propertyType, defaultValue, forceDefaultValue);
                    }
                    catch (Exception ex)
                    {
                        ReportError(new[]
                        {
                            new ValidationError(rowIndex, null, columnName,
                                $"Unable to parse column: {columnName}; value: {value}; to Type: {propertyType.Name}; on Row: {rowIndex} ",
                                null)
                        });
                        return null;
                    }
                }
            }
            // Runs only after every cell succeeded, so members absent from the file get defaults
            // on valid rows only.
            SetDefaultValuesForNotInTableMembers(dataTableToImport, typeToImport, members, newItem, rowIndex);
            return true;
        }

        private void SetDefaultValuesForNotInTableMembers(DataTable dataTableToImport, XPClassInfo typeToImport,
            Dictionary<string, PropertyInfo> members, object newItem, int rowIndex)
        {
            var columnNames = dataTableToImport.Columns.OfType<DataColumn>().Select(c => c.ColumnName).ToHashSet();
            // Only writable value-type or string properties qualify; reference properties without
            // a column stay unset.
            var membersNotInTable = members
                .Where(kvp => !columnNames.Contains(kvp.Key))
                .Select(kvp => kvp.Value)
                .Where(mi =>
                    mi.MemberType == MemberTypes.Property &&
                    (mi.PropertyType.IsValueType || mi.PropertyType == typeof(string)) &&
                    mi.CanWrite);
            
            foreach (var member in membersNotInTable)
            {
                var defaultValue = GetDefaultValue(typeToImport, member, dataTableToImport.Rows[rowIndex]);
                // A null default leaves the member at whatever the constructor set.
                if(defaultValue != null)
                    member.SetValue(newItem, defaultValue);
            }
        }

        /// <summary>
        /// The per-class factory takes precedence. If it is missing or returns null, the universal
        /// default for the member name is used; otherwise the result is null.
        /// </summary>
        private object GetDefaultValue(XPClassInfo typeToImport,
            PropertyInfo memberInfo, DataRow row)
        {
            var defaultValue = _defaultValues.TryGetValue(typeToImport.ClassType, out var defaults)
                               && defaults.TryGetValue(memberInfo.Name, out var defaultValueFactory)
                ? defaultValueFactory(_unitOfWork, row)
                : null;
            if (defaultValue == null)
            {
                if (!_universalDefaultValues.TryGetValue(memberInfo.Name, out defaultValue))
                    return null;
            }

            return defaultValue;
        }

        private object ImportValueTypeValue(object newItem, object value, PropertyInfo memberInfo,
            Type propertyType, object defaultValue, bool forceDefaultValue)
        {
            // An empty or forced cell takes the default, or else the type's zero value.
            // Activator.CreateInstance gives 0 or false for plain value types, and null for
            // strings and Nullable types.
            if (Utils.IsNullValue(value) | forceDefaultValue)
                memberInfo.SetValue(newItem,
                    defaultValue ?? (propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null));
            else
            {
                // Converts to the underlying type, so "12" for an int? property becomes 12.
                // Booleans go through Utils.ToBool to accept Y/N, T/F and 1/0.
                var nonNullableType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
                value = nonNullableType == typeof(bool)
                    ? Utils.ToBool(value)
                    : Convert.ChangeType(value, nonNullableType);

                memberInfo.SetValue(newItem, value);
            }

            return value;
        }

        private void ReportError(ValidationError[] errors)
        {
            _errorReporter?.Invoke(errors);
        }

        private bool? ImportSysCode(object value, string columnName, int rowIndex, PropertyInfo memberInfo, object newItem)
        {
            // Only the word "list", in any casing, is rewritten to "system code list". Other
            // descriptions must match SysCodeDesc exactly. ImportRow only calls this with
            // non-empty values.
            value = value?.ToString().ToLower() == "list" ? "system code list" : value;
            HQMS_SysCodes sysCode = _unitOfWork.Query<HQMS_SysCodes>().FirstOrDefault(c => c.SysCodeDesc == value.ToString());
            if (sysCode == null)
            {
                ReportError(new[]
                    {
                        new ValidationError(rowIndex, null, columnName,
                            $"Unknown SysCode: {value}", null)
                    });
                return null;
            }
            memberInfo.SetValue(newItem, sysCode);

            return true;
        }

        private void Initialize()
        {
        }
    }

}
