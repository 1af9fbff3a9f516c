/*
 * Declares the import validation rules for test definitions by mapping HQMS_Test property names to
 * rule arrays and passing that map, with the session, table and helpers, to
 * ValidatorBase<HQMS_Test>. Seventeen columns, such as the audit, lock, RTF/PDF and
 * SpreadsheetData fields, receive only NotAllowedToImportRule. Code columns are checked against
 * system-code types. Sample size, data type, base calculation and decimal places use test-specific
 * rules that read the same table.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.Rules;
using System;
using System.Collections.Generic;
using System.Data;

namespace TordaVo.Validation.Validators
{
    /// <summary>
    /// Binds the shared validation machinery to HQMS_Test with 38 column entries. This includes
    /// only three user-defined pairs, against eighteen for items.
    /// </summary>
    public class TestValidator : ValidatorBase<HQMS_Test>
    {
        /// <summary>
        /// The parameter order differs from ItemsValidator, with table before xpClassInfos and
        /// setup last, so positional call sites must match this signature. Single-rule entries use
        /// new[] and infer a concrete rule array, which converts to IEnumerable&lt;IRule&gt;
        /// through array covariance. Entries that mix rule types need an explicit IRule[], because
        /// the types share no best common type for inference. SampleSizeAmt and DataTypeSID both
        /// pass Number and SelectList as the first int set of TestSampleSizeConditionRule.
        /// SampleSizeAmt adds Date, DateTime, True_False and Spreadsheet as the second set, while
        /// DataTypeSID passes an empty array. SampleSizeSID alone passes false to
        /// SysCodeExistsRule.
        /// </summary>
        public TestValidator(Session session, DataTable table, IDictionary<string, XPClassInfo> xpClassInfos, Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper, HQMS_Setup setup) : base(session, new Dictionary<string, IEnumerable<IRule>>
        {
            {
                nameof(HQMS_Test.RTF1),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.RTF2),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.PDF1),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.PDF2),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.IsActive),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.SortOrder),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.RowVersion),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.CreatedBy),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.CreateDate),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.LastModifiedBy),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.LastModifiedDate),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.NoteID),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.Locked),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.LockedBy),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.LockedDate),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.LockedOnForm),
                new[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.TestCategorySID),
                new[] { new SysCodeExistsRule(session, SysCodeType.TestCategory) }
            },
            {
                nameof(HQMS_Test.TestGroupSID),
                new[] { new SysCodeExistsRule(session, SysCodeType.TestGroup) }
            },
            {
                nameof(HQMS_Test.SampleSizeSID),
                new[] { new SysCodeExistsRule(session, SysCodeType.SampleSize, false) }
            },
	    		{
                nameof(HQMS_Test.ApplyToSID),
                new[] { new SysCodeExistsRule(session, SysCodeType.ApplyTo) }
            },
            {
                nameof(HQMS_Test.SysCodeTypeSID),
                new[] { new TestSysCodeTypeSIDRule(session, table) }
            },
            {
                nameof(HQMS_Test.UnitOfMeasureSID),
                new IRule[]
                {
                    new SysCodeExistsRule(session, SysCodeType.UnitOfMeasure), new TestDataTypeRequiredRule(session, table)
                }
            },
            {
                nameof(HQMS_Test.SampleSizeAmt),
                new IRule[] { new TypeRule<decimal>(),  new TestSampleSizeConditionRule(session, table,
                    new[] { (int)DataType.Number, (int)DataType.SelectList },
                    new[] { (int)DataType.Date, (int)DataType.DateTime, (int)DataType.True_False, (int)DataType.Spreadsheet  }) }
            },
            {
                nameof(HQMS_Test.DataTypeSID),
                new IRule[] { new SysCodeExistsRule(session, SysCodeType.DataType), new TestSampleSizeConditionRule(session, table,
                            new[] { (int)DataType.Number, (int)DataType.SelectList },
                            new int[0])
                    }
            },
            {
                nameof(HQMS_Test.BaseDataTest),
                new[] { new TypeRule<bool>() }
            },
            {
                nameof(HQMS_Test.BaseCalculationSID),
                new IRule[] { new SysCodeExistsRule(session, SysCodeType.BaseCalculations), new TestBaseCalculationSIDRule(table) }
            },
            {
                nameof(HQMS_Test.DecimalPlaces),
                new IRule[]{ new TestDecimalPlaceRule(table) }
            },
            {
                nameof(HQMS_Test.ReportingDecimalPlaces),
                new IRule[]{ new TestDecimalPlaceRule(table) }
            },
            {
                nameof(HQMS_Test.ExternalTest),
                new[] { new TypeRule<bool>() }
            },
	    	{
	        	nameof(HQMS_Test.TestMethod),
	        	new[] { new MaxLength(200) }
	    	},
            {
                nameof(HQMS_Test.DashboardAnalysisSID),
                new[] { new SysCodeExistsRule(session, SysCodeType.DashboardAnalysis) }
            },
            {
                nameof(HQMS_Test.SpreadsheetData),
                new IRule[] { new NotAllowedToImportRule(table) }
            },
            {
                nameof(HQMS_Test.UserDefined1),
                new IRule[]
                {
                    new UDFValueRule(session, table, setup)
                }
            },
            {
                nameof(HQMS_Test.UserDefined1SID),
                new IRule[]
                {
                    new UDFSIDRule(session, table, setup)
                }
            },
            {
                nameof(HQMS_Test.UserDefined2),
                new IRule[]
                {
                    new UDFValueRule(session, table, setup)
                }
            },
            {
                nameof(HQMS_Test.UserDefined2SID),
                new IRule[]
                {
                    new UDFSIDRule(session, table, setup)
                }
            },
            {
                nameof(HQMS_Test.UserDefined3),
                new IRule[]
                {
                    new UDFValueRule(session, table, setup)
                }
            },
            {
                nameof(HQMS_Test.UserDefined3SID),
                new IRule[]
                {
                    new UDFSIDRule(session, table, setup)
                }
            },
        }, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper) { }
    }
}
