/*
 * Sets up the checks for imported inspection-item rows by giving ValidatorBase a map from
 * HQMS_InspectionItems column names to rules. The ID column must be a new, unique, non-null int.
 * The two link columns are looked up in other tables by code rather than by key.
 */
using System.Data;
using System.Collections.Generic;
using DevExpress.Xpo.Metadata;
using TordaVo.Validation.Rules;
using DevExpress.Xpo;
using System;
using TordaVo.Validation.Interfaces;
using TordaVo.SELVOZODev;
using System.Linq.Expressions;

namespace TordaVo.Validation.Validators
{
    /// <summary>
    /// Declares only the constructor, so a column left out of its map gets no rule from this class.
    /// </summary>
    public class InspectionItemsValidator : ValidatorBase<HQMS_InspectionItems>
    {
        /// <summary>
        /// Each InDbRule receives a factory that turns the cell value o into a filter on the target
        /// type. For example, an InspectionID cell holding "A1" becomes d =&gt; d.InspectionCode ==
        /// "A1" over HQMS_Inspection. An ItemID cell is matched against HQMS_Items_1.ItemNumber the
        /// same way. Neither link column lists a NotNullRule.
        /// </summary>
        public InspectionItemsValidator(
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
                        nameof(HQMS_InspectionItems.InspectionItemsID),
                        new IRule[]
                        {
                            new TypeRule<int>(),
                            new NotNullRule(),
                            new NotInDbRule<HQMS_InspectionItems>(session),
                            new UniqueRule(table)
                        }
                    },
                    {
                        nameof(HQMS_InspectionItems.InspectionID),
                        new IRule[]
                        {
                            new TypeRule<string>(),
                            new InDbRule<HQMS_Inspection>(session, (s, o, row) => d => d.InspectionCode == (string)o, false)
                        }
                    },
                    {
                        nameof(HQMS_InspectionItems.ItemID),
                        new IRule[]
                        {
                            new TypeRule<string>(),
                            new InDbRule<HQMS_Items_1>(session, (s, o, row) => d => d.ItemNumber == (string)o, false)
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
