/*
 * Builds the validator for imported criteria-evaluation rows by handing ValidatorBase a table that
 * maps each column name to its rules, along with the session, the data table and the other
 * collaborators, which are passed through unchanged. The rules check types and presence, keep IDs
 * unique, and confirm that referenced criteria and defects exist in the database.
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
    public class CriteriaEvaluationValidator : ValidatorBase<HQMS_CriteriaEvaluation>
    {
        /// <summary>
        /// The CriteriaID lookup accepts a code only if a criterion with that CriteriaCode exists
        /// and its data type description, lowercased, equals "number". For example, a code whose
        /// criterion has data type "Number" passes, while one typed "Boolean" fails. DataTypeSID
        /// carries only NotAllowedToImportRule.
        /// </summary>
        public CriteriaEvaluationValidator(Session session, DataTable table
            , IDictionary<string, XPClassInfo> xpClassInfos, Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper)
            : base(session, new Dictionary<string, IEnumerable<IRule>>
                {
                    { "CriteriaEvaluationID", new IRule[]
                        {
                            new TypeRule<int>(),
                            new NotNullRule(),
                            //Always check if the row already exists in the DB in the case of importing it will be removed from the dictionary if it updating
                            new NotInDbRule<HQMS_CriteriaEvaluation>(session),
                            new UniqueRule(table) //But make sure that there are not 2 rows with the same CriteriaEvaluationID
                        }
                    }
                    ,{ "CriteriaID", new IRule[] { new TypeRule<string>(),
                        new InDbRule<HQMS_Criteria>(session, (s, o, row) => criteria => criteria.CriteriaCode == o.ToString() && criteria.DataTypeSID.SysCodeDesc.ToLower() == "number") } }
                    ,{ "DefectID", new IRule[] { new TypeRule<string>(), 
                        new InDbRule<HQMS_Defect>(session, (s, o, row) => d => d.DefectCode == o.ToString() ) } }
                    ,{ "Operator", new IRule[] { new CriteriaEvaluationOperatorRule(session, table) } }
                    ,{ "Value", new IRule[] { new TypeRule<decimal>() } }
                    ,{ "DataTypeSID", new IRule[] { new NotAllowedToImportRule(table)} }
                }, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper)
        { }
    }
}
