/*
 * Sets up import validation for criteria-to-test rows by mapping each column to its rules and
 * forwarding everything to ValidatorBase; CriteriaTestID must be an integer that is unique in the
 * table and not yet in the database.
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
    public class CriteriaTestValidator : ValidatorBase<HQMS_CriteriaTest>
    {
        /// <summary>
        /// The SortOrder entry is typed TypeRule&lt;int&gt;[], which still fits the
        /// IEnumerable&lt;IRule&gt; value slot because IEnumerable&lt;T&gt; is covariant.
        /// CriteriaTestRule is attached to both CriteriaID and TestID.
        /// </summary>
        public CriteriaTestValidator(Session session, DataTable table, IDictionary<string, XPClassInfo> xpClassInfos
                    , Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper)
            : base(session, new Dictionary<string, IEnumerable<IRule>>
                                {
                                    { "CriteriaTestID", new IRule[] { new TypeRule<int>(), new NotNullRule(), 
                                                    new NotInDbRule<HQMS_CriteriaTest>(session)
                                                    , new UniqueRule(table) } }

                                    ,{ "CriteriaID", new IRule[] { new NotNullRule(), new CriteriaTestRule(session, table) } }

                                    ,{ "TestID", new IRule[] { new NotNullRule(), new CriteriaTestUniqueRule(session, table), new CriteriaTestRule(session, table) } }

                                    ,{ "SortOrder", new TypeRule<int>[] { new TypeRule<int>() } }

                                }, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper)
        {

        }
    }
}
