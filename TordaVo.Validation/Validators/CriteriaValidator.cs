/*
 * Defines the import checks for criteria rows, the most detailed rule map among these validators:
 * data type, identity, text lengths, tolerances and flags each get their own rules before
 * everything is handed to ValidatorBase. Some rules read other cells of the same row through the
 * shared table, such as the unit-of-measure check, which consults the row's DataTypeSID via
 * IsBoolDataType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.Rules;

namespace TordaVo.Validation.Validators
{
    public class CriteriaValidator : ValidatorBase<HQMS_Criteria>
    {
        /// <summary>
        /// Unlike the sibling validators, this passes an extra true to the base constructor, and
        /// its parameters put xpClassInfos ahead of table. Length limits range from 50 characters
        /// for CriteriaCode to 2000 for the pass and fail statements and the notes.
        /// </summary>
        public CriteriaValidator(Session session, IDictionary<string, XPClassInfo> xpClassInfos, DataTable table, Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper)
                : base(session, new Dictionary<string, IEnumerable<IRule>>
                                    {
                                        { "DataTypeSID", new IRule[] { new TypeRule<string>(), new NotNullRule(),
                                                new CriteriaDataType3ValuesRule(), //Verify if it is possible to have 3 values, they should be there combination of 3 
                                                new DataTypeSysCodeRule(session, table),  //Verify if it exists in Sys Codes
                                                new DataTypeValueRule(table, session),    //Verify that inside you find the correct numeric value
                                                new DataTypeToleranceRule(table)        //Verify if the Tolerance values as correct (If DataTypeValue + PosTol > DataTypeValue+1 || DataTypeValue + NegTol < DataTypeValue + 1) = False

                                            } }
                                        ,{ "CriteriaID", new IRule[] { new NotNullRule(), new TypeRule<int>(), new NotInDbRule<HQMS_Criteria>(session), new UniqueRule(table) } }

                                        ,{ "CriteriaCode", new IRule[] { new TypeRule<string>(), new NotNullRule(), new NotInDbRule<HQMS_Criteria>(session), new UniqueRule(table)
                                                , new MaxLength(50)} }

                                        ,{ "Description", new IRule[] { new TypeRule<string>(), new NotNullRule(), new MaxLength(200) } }

                                        ,{ "Value", new IRule[] { new NotNullRule()} }

                                        ,{ "UnitOfMeasureSID", new IRule[] { new SysCodeExistsRule(session, SysCodeType.UnitOfMeasure, true, (rowIndex) =>  IsBoolDataType(table, rowIndex)) } }

                                        ,{ "PositiveTolerance", new IRule[] { new TypeRule<decimal>() } }

                                        ,{ "NegativeTolerance", new IRule[] { new TypeRule<decimal>() } }

                                        ,{ "CriteriaStatement", new IRule[] { new MaxLength(200)} }

                                        ,{ "UsePassFailStmtDerivValue", new IRule[] { new TypeRule<bool>() } }

                                        ,{ "PassStatement", new IRule[] { new MaxLength(2000)} }

                                        ,{ "FailStatement", new IRule[] { new MaxLength(2000)} }

                                        ,{ "UseEval", new IRule[] { new TypeRule<bool>(), new CriteriaDataTypeRestrictionRule(table, "number", (v) =>  !Utils.IsNullValue(v) ) } }

                                        ,{ "UseListDefects", new IRule[] { new TypeRule<bool>(), new CriteriaDataTypeRestrictionRule(table, "System Code List", (v) =>  v?.ToString() == "1") } }

                                        ,{ "SortOrder", new IRule[] { new TypeRule<int>() } }

                                        ,{ "BlindResultsEntry", new IRule[] { new TypeRule<bool>() } }

                                        ,{ "CriteriaNotes", new IRule[] { new TypeRule<string>(), new MaxLength(2000) } }

                                    }, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper, true)
        {

        }

        /// <summary>
        /// Reports whether the given row's DataTypeSID cell reads exactly "Boolean"; the comparison
        /// is case-sensitive, so "Boolean" gives true and "boolean" gives false. It is static
        /// because the lambda that calls it is built inside the base-constructor argument list,
        /// where instance members cannot be referenced; the lambda captures the constructor's table
        /// parameter.
        /// </summary>
        private static bool IsBoolDataType(DataTable table, int rowIndex)
        {
            // A DBNull cell converts to text other than "Boolean", so rows without a data type
            // return false; rowIndex must lie within table.Rows or the indexer throws.
            return table.Rows[rowIndex]["DataTypeSID"]?.ToString() == "Boolean";
        }
    }
}
