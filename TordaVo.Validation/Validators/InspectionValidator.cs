/*
 * Defines the rule set for imported inspection header rows: ValidatorBase gets a map from
 * HQMS_Inspection column names to rule lists, along with the Session, the DataTable and the
 * pass-through arguments. The identifier, code and description columns carry presence,
 * database-novelty and in-table uniqueness checks, so a row is refused if it repeats an existing
 * inspection or another row in the same import. InspectionItemsValidator and
 * InspectionTestValidator look up HQMS_Inspection by InspectionCode, and here that column is
 * checked against both the database and the rest of the table.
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
    /// Declares only the constructor, so the map passed to the base is all this class adds.
    /// InspectionID, SortOrder and MinimumBaseDataEntries are given a TypeRule of int, ExternalTest
    /// and IsActive of bool, and CreateDate of DateTime. None of these type-only columns, nor any
    /// SID column, lists a NotNullRule. InspectionID is the only column here that has both a
    /// TypeRule and the presence, database and table checks. One Session instance is shared by the
    /// base, each NotInDbRule and every SysCodeExistsRule.
    /// </summary>
    public class InspectionValidator : ValidatorBase<HQMS_Inspection>
    {
        /// <summary>
        /// InspectionCode and Description must be present, new to the database and unique in the
        /// table, within 50 and 200 characters. Neither has a TypeRule, unlike the matching defect
        /// columns. Each SID column is checked against its own system code list (apply-to, then 7,
        /// 26, 27, 33) passed to SysCodeExistsRule, and any NoteID value is refused by
        /// NotAllowedToImportRule.
        /// </summary>
        public InspectionValidator(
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
                        nameof(HQMS_Inspection.InspectionID),
                        new IRule[]
                        {
                            new NotNullRule(),
                            new TypeRule<int>(),
                            new NotInDbRule<HQMS_Inspection>(session),
                            new UniqueRule(table)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.InspectionCode),
                        new IRule[]
                        {
                            new NotNullRule(),
                            new MaxLength(50),
                            new NotInDbRule<HQMS_Inspection>(session),
                            new UniqueRule(table)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.Description),
                        new IRule[]
                        {
                            new NotNullRule(),
                            new NotInDbRule<HQMS_Inspection>(session),
                            new UniqueRule(table),
                            new MaxLength(200)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.SortOrder),
                        new IRule[]
                        {
                            new TypeRule<int>()
                        }
                    },
                    {
                        nameof(HQMS_Inspection.ExternalTest),
                        new IRule[]
                        {
                            new TypeRule<bool>()
                        }
                    },
                    {
                        nameof(HQMS_Inspection.ApplyToSID),
                        new IRule[]
                        {
                            new SysCodeExistsRule(
                                session,
                                SysCodeType.ApplyTo,
                                true)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.InspectionCategorySID),
                        new IRule[]
                        {
                            new SysCodeExistsRule(
                                session,
                               7,
                                true)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.InspectionGroupSID),
                        new IRule[]
                        {
                            new SysCodeExistsRule(
                                session,
                                26,
                                true)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.InPlaceGroupSID),
                        new IRule[]
                        {
                            new SysCodeExistsRule(
                                session,
                                27,
                                true)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.FrequencySID),
                        new IRule[]
                        {
                            new SysCodeExistsRule(
                                session,
                                33,
                                true)
                        }
                    },
                    {
                        nameof(HQMS_Inspection.MinimumBaseDataEntries),
                        new IRule[]
                        {
                            new TypeRule<int>()
                        }
                    },
                    {
                        nameof(HQMS_Inspection.IsActive),
                        new IRule[]
                        {
                            new TypeRule<bool>()
                        }
                    },
                    {
                        nameof(HQMS_Inspection.CreateDate),
                        new IRule[]
                        {
                            new TypeRule<DateTime>()
                        }
                    },
                    {
                        nameof(HQMS_Inspection.NoteID),
                        new IRule[]
                        {
                            new NotAllowedToImportRule(table)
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
