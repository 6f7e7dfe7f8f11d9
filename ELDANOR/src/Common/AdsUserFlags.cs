/*
 * Active Directory user account control flags, each a single bit, so one account's state is the
 * bitwise OR of several: AccountDisabled plus NormalAccount gives 0x0202, which is 514. With no
 * Flags attribute, ToString of a combined value such as 514 gives the number itself rather than
 * member names.
 */
using ELDANOR.Licenses;

namespace ELDANOR.Common
{
    public enum AdsUserFlags
    {
        Script = 0x0001,
        AccountDisabled = 0x0002,
        HomeDirectoryRequired = 0x0008,
        AccountLockedOut = 0x0010,
        PasswordNotRequired = 0x0020,
        PasswordCannotChange = 0x0040,
        EncryptedTextPasswordAllowed = 0x0080,
        TempDuplicateAccount = 0x0100,
        NormalAccount = 0x0200,
        InterDomainTrustAccount = 0x0800,
        WorkstationTrustAccount = 0x1000,
        ServerTrustAccount = 0x2000,
        PasswordDoesNotExpire = 0x10000,
        MnsLogonAccount = 0x20000,
        SmartCardRequired = 0x40000,
        TrustedForDelegation = 0x80000,
        AccountNotDelegated = 0x100000,
        UseDesKeyOnly = 0x200000,
        DontRequirePreauth = 0x400000,
        PasswordExpired = 0x800000,
        TrustedToAuthenticateForDelegation = 0x1000000,
        NoAuthDataRequired = 0x2000000
    }
}
