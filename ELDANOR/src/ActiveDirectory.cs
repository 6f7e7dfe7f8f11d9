/*
 * Names raw Active Directory numbers as nested enums: access rights, ACE types and flags, an
 * account-control flag, group type bits and password error codes. The class has no state or
 * methods.
 */
using System.Security.Principal;


namespace ELDANOR
{
    public class ActiveDirectory
    {

        /// <summary>
        /// Members come from separate value families, so values repeat: ACCESS_DENIED and
        /// OBJECT_TYPE_PRESENT are both 1, and 1 converts back to only one name. Compare values
        /// within one family.
        /// </summary>
        public enum ADS : int
        {
            ADS_RIGHT_DS_CONTROL_ACCESS = 0x100,
            ADS_ACETYPE_ACCESS_ALLOWED = 0x0,
            ADS_ACETYPE_ACCESS_DENIED = 0x1,
            ADS_ACETYPE_ACCESS_ALLOWED_OBJECT = 0x5,
            ADS_ACETYPE_ACCESS_DENIED_OBJECT = 0x6,
            ADS_ACEFLAG_INHERITED_ACE = 0x10,
            ADS_ACEFLAG_OBJECT_TYPE_PRESENT = 0x1,
            ADS_UF_ACCOUNTDISABLE = 0x0002,
        }
        

            public enum GroupType : int
        {
            GROUP_TYPE_BUILTIN_LOCAL_GROUP = 1,
            GROUP_TYPE_ACCOUNT_GROUP = 2,
            GROUP_TYPE_RESOURCE_GROUP = 4,
            GROUP_TYPE_UNIVERSAL_GROUP = 8,
            GROUP_TYPE_APP_BASIC_GROUP = 0x10,
            GROUP_TYPE_APP_QUERY_GROUP = 0x20,
            GROUP_TYPE_SECURITY_ENABLED = unchecked((int)0x80000000),
            /// <summary>
            /// The sign bit needs unchecked to fit in int; 0x80000008 is SECURITY_ENABLED combined
            /// with UNIVERSAL_GROUP (8), and 0x80000002 is SECURITY_ENABLED combined with
            /// ACCOUNT_GROUP (2).
            /// </summary>
            GROUP_TYPE_UNIVERSAL_SECURITY_GROUP = unchecked((int)0x80000008),
            GROUP_TYPE_GLOBAL_SECURITY_GROUP = unchecked((int)0x80000002)
        }

        public enum PasswordErrors : int
        {
            //http://msdn.microsoft.com/en-us/library/windows/desktop/ms681381(v=vs.85).aspx
            PasswordDoesNotMeetRules = -2146233087,
            //http://msdn.microsoft.com/en-us/library/windows/desktop/bb432383(v=vs.85).aspx
            WrongOldPassword = -2147023570,
            NotFound = -2147016656,
            History = -2147016657
        }
    }
}
