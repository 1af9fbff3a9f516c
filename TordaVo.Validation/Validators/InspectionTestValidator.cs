/*
 * Declares the rules for imported inspection-test rows, which ValidatorBase receives as a map from
 * HQMS_InspectionTest column names to rule lists, along with the Session, the table and the other
 * arguments unchanged. The key column is checked for presence, type, novelty in the database and
 * uniqueness in the table. The two link columns are resolved by code in other tables, and the flag
 * and order columns are checked only by type.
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
    /// Declares nothing but the constructor, so the map below is all this class adds to
    /// ValidatorBase.
    /// </summary>
    public class InspectionTestValidator : ValidatorBase<HQMS_InspectionTest>
    {
        /// <summary>
        /// This constructor takes the DataTable before the Session, the reverse of the other
        /// validators here, so positional callers must swap them; both still reach the base in
        /// session-then-table order. InspectionID and TestID hold codes, not keys. For example, a
        /// cell "T7" under TestID becomes the filter d =&gt; d.TestCode == "T7" on HQMS_Test.
        /// ApplyCriteria is typed bool and SortOrder int, with no other checks.
        /// </summary>
        public InspectionTestValidator(
            DataTable table,
            Session session,
            IDictionary<string, XPClassInfo> xpClassInfos,
            Action<Action> executeInUi,
            IReadOnlyCollection<String> disallowedColumns,
            IKeyMapper keyMapper)
            : base(
                session,
                new Dictionary<string, IEnumerable<IRule>>()
                {
                    {
                        nameof(HQMS_InspectionTest.InspectionTestID),
                        new IRule[]
                        {
                            new TypeRule<int>(),
                            new NotNullRule(),
                            new NotInDbRule<HQMS_InspectionTest>(session),
                            new UniqueRule(table)
                        }
                    },
                    {
                        nameof(HQMS_InspectionTest.InspectionID),
                        new IRule[]
                        {
                            new TypeRule<string>(),
                            new InDbRule<HQMS_Inspection>(session, (s, o, row) => d => d.InspectionCode == (string)o, false)
                        }
                    },
                    {
                        nameof(HQMS_InspectionTest.TestID),
                        new IRule[]
                        {
                            new TypeRule<string>(),
                            new InDbRule<HQMS_Test>(session, (s, o, row) => d => d.TestCode == (string)o, false)
                        }
                    },
                    {
                        nameof(HQMS_InspectionTest.ApplyCriteria),
                        new IRule[]
                        {
                            new TypeRule<bool>()
                        }
                    },
                    {
                        nameof(HQMS_InspectionTest.SortOrder),
                        new IRule[]
                        {
                            new TypeRule<int>()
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
