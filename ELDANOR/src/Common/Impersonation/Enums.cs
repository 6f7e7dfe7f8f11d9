/*
 * Win32 LogonUser logon type and provider values, matching its constants so either can be cast to
 * int for that call.
 */
namespace ELDANOR.Common.Impersonation
{
    public enum LogonType
    {      
        Interactive = 2,
        Network = 3,
        Batch = 4,
        Service = 5,
        Unlock = 7,
        NetworkClearText = 8,
        NewCredentials = 9
    }

    public enum LogonProvider
    {        
        Default = 0,
        WinNT35 = 1,
        WinNT40 = 2,
        WinNT50 = 3
    }
}
