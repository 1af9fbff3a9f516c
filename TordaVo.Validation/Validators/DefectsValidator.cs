/*
 * Builds the import checks for defect rows in a DataTable by giving ValidatorBase a map from
 * HQMS_Defect column names to rule lists. The same Session goes to the base and to every
 * NotInDbRule, and the same table goes to the base and to every UniqueRule. The remaining
 * arguments pass through unchanged.
 */
using System.Data;
using System.Collections.Generic;
using DevExpress.Xpo.Metadata;
using TordaVo.Validation.Rules;
using DevExpress.Xpo;
using System;
using TordaVo.Validation.Interfaces;
using TordaVo.SELVOZODev;

namespace TordaVo.Validation.Validators
{
    /// <summary>
    /// Declares only a constructor, so the rule map it passes up is all this class adds to
    /// ValidatorBase.
    /// </summary>
    public class DefectsValidator : ValidatorBase<HQMS_Defect>
    {
        /// <summary>
        /// Each of the three mapped columns must be non-null, new to the database and unique in the
        /// table. DefectID has a TypeRule of int, while DefectCode and DefectDescription are
        /// strings capped at 50 characters. The keys come from nameof, so renaming an HQMS_Defect
        /// property renames the column its rules apply to.
        /// </summary>
        public DefectsValidator(
            Session session,
            DataTable table,
            IDictionary<string, XPClassInfo> xpClassInfos,
            Action<Action> executeInUi,
            IReadOnlyCollection<String> disallowedColumns,
            IKeyMapper keyMapper)
            : base(
                session,
                new Dictionary<string, IEnumerable<IRule>>()
                {
                    {
                        nameof(HQMS_Defect.DefectID),
                        new IRule[]
                        {
                            new NotNullRule(),
                            new TypeRule<int>(),
                            new NotInDbRule<HQMS_Defect>(session),
                            new UniqueRule(table)
                        }
                    },
                    {
                        nameof(HQMS_Defect.DefectCode),
                        new IRule[]
                        {
                            new NotNullRule(),
                            new TypeRule<string>(),
                            new NotInDbRule<HQMS_Defect>(session),
                            new UniqueRule(table),
                            new MaxLength(50)
                        }
                    },
                    {
                        nameof(HQMS_Defect.DefectDescription),
                        new IRule[]
                        {
                            new NotNullRule(),
                            new TypeRule<string>(),
                            new NotInDbRule<HQMS_Defect>(session),
                            new UniqueRule(table),
                            new MaxLength(50)
                        }
                    }
                },
                table,
                xpClassInfos,
                executeInUi,
                disallowedColumns,
                keyMapper,
                false)
        {
        }
    }
}
