namespace ELDANOR.Common
{
    /// <summary>
    /// Adding a system also requires the exclusion and the auto-push handling noted below. The
    /// members after None are implicitly numbered 1 to 8.
    /// </summary>
    public enum PasswordSystemsName
    {
        //Remember to exclude in PasswordPushed once new systems are added
        //Remember to add special auto push in PasswordPushed system

        None = 0,
        ActiveDirectory,
        UNIC,
        LiveAtEdu,       
        Fronter,
        Lectio,
        GoogleApps,
        ELDANORServers,

        Office365
    }
}
