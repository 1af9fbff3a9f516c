/*
 * Declares the import validation rules for item rows by handing ValidatorBase<HQMS_Items_1> a map
 * from HQMS_Items_1 property names to the rule sets for those columns. The map is built inside the
 * constructor call from the XPO session, the incoming DataTable and the HQMS_Setup. The session,
 * table and other arguments are passed through unchanged to the base class. The constructor body
 * is empty, so all behaviour lives in the base class and in the rule objects it receives.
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
    /// <summary>
    /// Binds the shared validation machinery to HQMS_Items_1 and supplies 40 column entries:
    /// ItemID, ItemNumber, Description, ItemTrackingSID, and the 18 UserDefinedN / UserDefinedNSID
    /// pairs. Adding a property check means adding one more key with its rule array to the
    /// dictionary below.
    /// </summary>
    public class ItemsValidator : ValidatorBase<HQMS_Items_1>
    {
        /// <summary>
        /// Keys use nameof, so renaming an HQMS_Items_1 property renames the key, and a repeated
        /// key throws ArgumentException here because a collection initializer calls Dictionary.Add.
        /// ItemID and ItemNumber each get string type, non-null, not already in the database,
        /// unique within this table, and at most 50 characters. Description has the same checks
        /// minus the two uniqueness checks, and allows 200 characters. ItemTrackingSID must name an
        /// ItemTracking system code, with false as the third argument, and must be non-null. Every
        /// rule instance is created new per column, while session, table and setup are shared by
        /// reference across them.
        /// </summary>
        public ItemsValidator(Session session, IDictionary<string, XPClassInfo> xpClassInfos, DataTable table, HQMS_Setup setup, Action<Action> executeInUi, IReadOnlyCollection<string> disallowedColumns, IKeyMapper keyMapper) 
            : base(
                  session,
                  new Dictionary<string, IEnumerable<IRule>>
                  {
                      {
                          nameof(HQMS_Items_1.ItemID),
                          new IRule[]
                          {
                              new TypeRule<string>(),
                              new NotInDbRule<HQMS_Items_1>(session),
                              new NotNullRule(),
                              new UniqueRule(table),
                              new MaxLength(50)
                          }
                      },
                      {
                          nameof(HQMS_Items_1.ItemNumber),
                          new IRule[]
                          {
                              new TypeRule<string>(),
                              new NotNullRule(),
                              new NotInDbRule<HQMS_Items_1>(session),
                              new UniqueRule(table),
                              new MaxLength(50)
                          }
                      },
                      {
                          nameof(HQMS_Items_1.Description),
                          new IRule[]
                          {
                              new TypeRule<string>(),
                              new NotNullRule(),
                              new MaxLength(200)
                          }
                      },
                      {
                          nameof(HQMS_Items_1.ItemTrackingSID),
                          new IRule[]
                          {
                              new SysCodeExistsRule(session, SysCodeType.ItemTracking, false),
                              new NotNullRule()
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined1),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined1SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined2),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined2SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined3),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined3SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined4),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined4SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined5),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined5SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined6),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined6SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined7),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined7SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined8),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined8SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined9),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined9SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined10),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined10SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined11),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined11SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined12),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined12SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined13),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined13SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined14),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined14SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined15),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined15SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined16),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined16SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined17),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined17SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined18),
                          new IRule[]
                          {
                              new UDFValueRule(session, table, setup),
                          }
                      },
                      {
                          nameof(HQMS_Items_1.UserDefined18SID),
                          new IRule[]
                          {
                              new UDFSIDRule(session, table, setup),
                          }
                      }
                  },
                  table,
                  xpClassInfos, 
                  executeInUi,
                  disallowedColumns,
                  keyMapper)
        {
        }
    }
}
