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
    /// Reject code rows need an integer ID that is neither already in the database nor repeated in
    /// the sheet.
    /// </summary>
    public class CriteriaSysCodeRejectValidator : ValidatorBase<HQMS_CriteriaSysCodeReject>
    {
        /// <summary>
        /// CriteriaID, SysCodeSID and DefectID have no NotNullRule, so they are optional. A value
        /// that is given must match an existing criteria code, system code description or defect
        /// code in the database.
        /// </summary>
        public CriteriaSysCodeRejectValidator(Session session, DataTable table
            , IDictionary<string, XPClassInfo> xpClassInfos, Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper)
            : base(session, new Dictionary<string, IEnumerable<IRule>>                                  //; Dictionary Column - Validation Rules
            {
                { "CriteriaSysCodeRejectID", new IRule[] { new NotNullRule(), new TypeRule<int>(),      //; CriteriaSysCodeRejectID - Integer - Mandatory
                        new NotInDbRule<HQMS_CriteriaSysCodeReject>(session), new UniqueRule(table) }}  //;       * Check if the exist in the table or DB
                ,{ "CriteriaID", new IRule[] { new TypeRule<string>()                                   //; CriteriaID - String - Optional
                    , new InDbRule<HQMS_Criteria>(session, (s, o, row) => d => d.CriteriaCode == o.ToString() )     } }     //;       * Check if it exists in the DB Table
                ,{ "SysCodeSID", new IRule[] { new TypeRule<string>()                                   //; SysCodeSID - String - Optional
                    , new InDbRule<HQMS_SysCodes>(session, (s, o, row) => d => d.SysCodeDesc == o.ToString() )    } }     //;       * Check if it exists in the DB Table
                ,{ "DefectID", new IRule[] { new TypeRule<string>()                                     //; DefectID - String - Optional
                    , new InDbRule<HQMS_Defect>(session, (s, o, row) => d => d.DefectCode == o.ToString() )       } }   //;       * Check if it exists in the DB Table
            },
            table, xpClassInfos, executeInUi, disallowedColumns, keyMapper)
        {

        }
    }
}
