/*
 * Session extension methods that query HQMS_SysCodes through XPO LINQ. They either turn a
 * description into an ID or test whether a code exists. Every query here considers only IDs above
 * 20000.
 */
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using System.Linq;

namespace TordaVo.Validation.Extensions
{
    public static class SessionExtension
    {
        public static int SysCodeIdByDescription(this Session session, string? description)
        {
            // Only the word "list", in any casing, is replaced; for example "List" becomes "system
            // code list". Other descriptions are matched as given.
            if (description?.ToLower() == "list")
                description = "system code list";

            // FirstOrDefault on an int yields 0 when no type-0 code matches, so 0 means not found.
            return session.Query<HQMS_SysCodes>()
                .Where(c => c.SysCodeType == 0
                            && c.SysCodesID > 20000
                            && c.SysCodeDesc == description)
                .Select(c => c.SysCodesID)
                .FirstOrDefault();
        }

        public static int SysCodeIdByDescription(this Session session, string? description, int type)
        {
            if (description?.ToLower() == "list")
                description = "system code list";

            return session.Query<HQMS_SysCodes>()
                .Where(c => c.SysCodeType == type
                            && c.SysCodesID > 20000
                            && c.SysCodeDesc == description)
                .Select(c => c.SysCodesID)
                .FirstOrDefault();
        }

        public static bool IsSysCodeIdExist(this Session session, int id)
        {
            return session.Query<HQMS_SysCodes>()
                .Any(c => c.SysCodesID > 20000 && c.SysCodesID == id);
        }

        public static bool IsSysCodeIdExist(this Session session, string description , int? type)
        {
            // A null type matches codes of any type.
            return session.Query<HQMS_SysCodes>()
                .Any(c => c.SysCodesID > 20000 && c.SysCodeDesc == description
                                               && (type == null || c.SysCodeType == type));
        }
    }
}
