/*
 * Holds one validator per importable record class and a converter for the Inspection class, and
 * hands them out by the XPO class info of the chosen target. The public constructor builds every
 * validator at once over the same session, DataTable, key mapper, UI-dispatch callback and
 * disallowed-column list, so all of them check the same loaded file. XpoDataImporter reads
 * SupportedClasses to suggest and offer a target class. It then calls CreateValidator once per
 * import and runs the returned validator over each cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.Validators;
using TordaVo.Validation.Converters;

namespace TordaVo.Validation
{
    /// <summary>
    /// Maps each importable record type to the validator built for it, and the types that have
    /// one to their converter.
    /// </summary>
    public class Factory : IValidatorFactory, IConversionFactory
    {
        /// <summary>
        /// Keyed by CLR type. CreateValidator matches it against XPClassInfo.ClassType, so the key
        /// must be the exact persistent class and not a base type.
        /// </summary>
        private readonly IDictionary<Type, IValidator> _validators;
        /// <summary>
        /// May be null when the private constructor is used without converters; CreateConverter
        /// checks for that.
        /// </summary>
        private readonly IDictionary<Type, IConverter> _converters;

        /// <summary>
        /// Only validators is required. Leaving converters null makes every CreateConverter call
        /// throw.
        /// </summary>
        private Factory(IDictionary<Type, IValidator> validators,
            IDictionary<Type, IConverter> converters = null)
        {
            _validators = validators ?? throw new ArgumentNullException(nameof(validators));
            _converters = converters;
        }

        /// <summary>
        /// Builds twelve validators. Only the Items, Test and SpecChangeOrderAction validators
        /// receive the setup record. Constructor argument order differs between validator classes,
        /// so each entry has to follow its own signature.
        /// </summary>
        public Factory(Session session, DataTable table, HQMS_Setup setup, IKeyMapper keyMapper,
            IDictionary<string, XPClassInfo> xpClassInfos,
            Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns) :
            this(new Dictionary<Type, IValidator>
            {
                {
                    typeof(HQMS_Criteria), new CriteriaValidator(session, xpClassInfos, table,
                        executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_Items_1),
                    new ItemsValidator(session, xpClassInfos, table, setup, executeInUi, disallowedColumns,
                        keyMapper)
                },
                {
                    typeof(HQMS_CriteriaItems), new CriteriaItemsValidator(
                        session, xpClassInfos, table, keyMapper, executeInUi, disallowedColumns)
                },
                {
                    typeof(HQMS_Inspection),
                    new InspectionValidator(session, table, xpClassInfos, executeInUi, disallowedColumns,
                        keyMapper)
                },
                {
                    typeof(HQMS_CriteriaTest), new CriteriaTestValidator(session, table, xpClassInfos,
                    executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_InspectionItems), new InspectionItemsValidator(session, table,
                    xpClassInfos, executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_InspectionTest), new InspectionTestValidator(table, session, xpClassInfos,
                    executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_CriteriaEvaluation), new CriteriaEvaluationValidator(
                        session, table,
                        xpClassInfos, executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_Defect), new DefectsValidator(
                        session, table,
                        xpClassInfos, executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_CriteriaSysCodeReject), new CriteriaSysCodeRejectValidator(session, table,
                    xpClassInfos, executeInUi, disallowedColumns, keyMapper)
                },
                {
                    typeof(HQMS_Test),
                    new TestValidator(session, table, xpClassInfos, executeInUi, disallowedColumns,
                        keyMapper, setup)
                },
                {
                    typeof(HQMS_SpecChangeOrderAction), new SCOActionValidator(
                        session, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper, setup)
                },
            }, new Dictionary<Type, IConverter>
            {
                { typeof(HQMS_Inspection), new InspectionConverter() },
            })
        { }

        /// <summary>
        /// Returns the same shared instance on every call for a type. An unregistered type raises
        /// ArgumentException instead of returning null.
        /// </summary>
        public IValidator CreateValidator(XPClassInfo type)
        {
            if (!_validators.TryGetValue(type.ClassType, out var validator))
                throw new ArgumentException(string.Format("No validator for the type {0}", type));

            return validator;
        }

        /// <summary>
        /// Uses Type.Name without the namespace. The importer compares these names with the file
        /// name and with the keys of its class-info dictionary, so both must use the same short
        /// names.
        /// </summary>
        public IEnumerable<string> SupportedClasses =>
            _validators.Keys.Select(t => t.Name);

        /// <summary>
        /// Throws for a type with no registered converter; the public constructor registers the
        /// one for HQMS_Inspection.
        /// </summary>
        public IConverter CreateConverter(XPClassInfo type)
        {
            // A null map and a missing entry are treated alike and both throw ArgumentException.
            if (_converters == null || !_converters.TryGetValue(type.ClassType, out var converter))
                throw new ArgumentException(string.Format("No converter for the type {0}", type));

            return converter;
        }
    }
}
