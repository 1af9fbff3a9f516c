/*
 * Builds a map from each HQMS_SpecChangeOrderAction property name to the rules for that column,
 * and does all of this in the constructor. It passes the map to ValidatorBase together with the
 * table, the class metadata, the UI callback, the disallowed columns and the key mapper. The
 * session and table given here are shared by the database rules and by the in-file UniqueRule
 * checks. The class adds no behaviour of its own.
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
    /// <summary>
    /// Validator for spec change order actions. The key and the action code are required and new;
    /// the change order must exist, and the action type, when given, must be a system code of the
    /// spec change order action type.
    /// </summary>
    public class SCOActionValidator : ValidatorBase<HQMS_SpecChangeOrderAction>
    {
        /// <summary>
        /// The InDbRule predicate compares a change order's ID with the lambda's o argument through
        /// Equals. SortOrder and IsActive carry no NotNullRule, so only their type is checked.
        /// ActionTypeSID is checked against system code type 16 (SpecChangeOrderAction).
        /// </summary>
        public SCOActionValidator(Session session, DataTable table, IDictionary<string, XPClassInfo> xpClassInfos,
            Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper, HQMS_Setup setup)
            : base(session, new Dictionary<string, IEnumerable<IRule>>
            {
                {
                    nameof(HQMS_SpecChangeOrderAction.SpecChangeOrderActionID),
                    new IRule[] { new NotNullRule(), new TypeRule<int>(), new NotInDbRule<HQMS_SpecChangeOrderAction>(session), new UniqueRule(table) }
                },
                {
                    nameof(HQMS_SpecChangeOrderAction.SpecChangeOrderID),
                    new IRule[] { new NotNullRule(), new InDbRule<HQMS_SpecChangeOrder>(session, (s, o, row) => d => d.ID.Equals(o), false) }
                },
                {
                    nameof(HQMS_SpecChangeOrderAction.ActionCode),
                    new IRule[] { new NotNullRule(), new MaxLength(50), new NotInDbRule<HQMS_SpecChangeOrderAction>(session), new UniqueRule(table) }
                },
                {
                    nameof(HQMS_SpecChangeOrderAction.Description),
                    new IRule[] { new NotNullRule(), new MaxLength(200) }
                },
                {
                    nameof(HQMS_SpecChangeOrderAction.ActionTypeSID),
                    new IRule[] { new SysCodeExistsRule(session, SysCodeType.SpecChangeOrderAction) }
                },
                {
                    nameof(HQMS_SpecChangeOrderAction.SortOrder),
                    new IRule[] { new TypeRule<int>() }
                },
                {
                    nameof(HQMS_SpecChangeOrderAction.IsActive),
                    new IRule[] { new TypeRule<bool>() }
                },
            }, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper)
        { }
    }
}
