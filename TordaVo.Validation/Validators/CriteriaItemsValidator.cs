/*
 * Configures import validation for rows that link items to criteria and tests by passing
 * ValidatorBase a per-column rule map. TestID, CriteriaID and ItemID are all required, and ItemID
 * must match an existing item number in the database. The test and uniqueness rules are attached
 * to more than one column, each as a separate instance built over the same session and table.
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
    public class CriteriaItemsValidator : ValidatorBase<HQMS_CriteriaItems>
    {
        /// <summary>
        /// The parameter order differs from the base call: xpClassInfos comes before table and
        /// keyMapper is fourth, so callers must follow this signature rather than the base one.
        /// </summary>
        public CriteriaItemsValidator(Session session, IDictionary<string, XPClassInfo> xpClassInfos, DataTable table, IKeyMapper keyMapper
                    ,Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns)
            :base(session, new Dictionary<string, IEnumerable<IRule>>
                                    {
                                        { "TestID", new IRule[] { 
                                                        new NotNullRule(), 
                                                        new CriteriaItemsTestUniqueRule(session, table), //Ensure that the CriteriaID and TestID are unique
                                                        new CriteriaItemsTestRule(session, table) } }
                                        ,{ "CriteriaID", new IRule[] { 
                                                        new NotNullRule(), 
                                                        new CriteriaItemsTestRule(session, table) } }


                                        ,{ "ItemID", new IRule[] { 
                                                        new NotNullRule(),
                                                        new InDbRule<HQMS_Items_1>(session
                                                            , (s, o, row) =>  i => i.ItemNumber == o.ToString()
                                                            , false), //Ensure that the value inside the cell is correct
                                                        new CriteriaItemsTestUniqueRule(session, table) } } 

                                    }, table, xpClassInfos, executeInUi, disallowedColumns, keyMapper)
        {

        }
    }
}
