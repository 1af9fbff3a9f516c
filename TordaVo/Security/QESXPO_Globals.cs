using System;

namespace TordaVo.Security
{
    /// <summary>
    /// Who is working: the name stamped into the created-by, modified-by and locked-by fields.
    /// It starts as the operating system user; the application sets it after sign-in.
    /// </summary>
    public static class QESXPO_Globals
    {
        public static string UserName { get; set; } = Environment.UserName;
    }
}
