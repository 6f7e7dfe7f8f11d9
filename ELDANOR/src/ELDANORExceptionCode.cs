namespace ELDANOR
{
    /// <summary>
    /// Codes are stored and compared as numbers, so existing values must never be renumbered or
    /// reused; new codes go at the end. Success, SuccessCreated and SuccessDelete are the only
    /// success values, and callers that test for zero alone will treat the other two as errors.
    /// </summary>
    public enum ELDANORExceptionCode
    {
        ///<summary>No error</summary>
        Success                 = 0,
        ///<summary>User was not found</summary>
        UserNotFound            = 1,
        ///<summary>Group was not found</summary>
        GroupNotFound           = 2,
        ///<summary>SiteNotFound</summary>
        SiteNotFound            = 3,
        ///<summary>Threshold limit was exceeded</summary>
        ThresholdExceeded       = 4,
        ///<summary>Access was denied to a resource</summary>
        AccessDenied            = 5,
        ///<summary>Mailbox size was exceeded</summary>
        MailboxSizeExceeded     = 6,
        ///<summary>Not found</summary>
        NotFound                = 7,
        ///<summary>Object already exists</summary>
        AllreadyExists          = 8,
        ///<summary>Version not supported</summary>
        VersionNotSupported     = 9,
        ///<summary>UserName/Password wrong</summary>
        WrongUsernameorPassword = 10,
        ///<summary>Old password is wrong</summary>
        WrongOldPassword        = 11,
        ///<summary>Password is wrong</summary>
        WrongPassword = 12,
        ///<summary>Passwords do not match</summary>
        PasswordsDoNotMatch     = 13,
        ///<summary>Password does not meet the password rule</summary>
        PasswordDoesNotMeetRules = 14,
        ///<summary>License Expiration</summary>
        LicenseExpiration = 15,
        ///<summary>License is expired</summary>
        LicenseExpired = 16,
        ///<summary>The path given was not found</summary>
        PathNotFound            = 17,
        ///<summary>Base address passed is not valid</summary>
        BadRequest = 18,
        ///<summary>File was not found</summary>
        FileNotFound = 19,
        ///<summary>Folder was not found</summary>
        FolderNotFound = 20,
        ///<summary>Notebook not found</summary>
        NoteBookNotFound = 21,
        ///<summary>Permission was not found</summary>
        PermissionNotFound = 22,
        ///<summary>Item was not updated</summary>
        NotUpdated = 23,
        ///<summary>User needs to change password at nextlogon</summary>
        ChangePasswordAtNextlogon = 24,
        ///<summary>Unexpected error after operation</summary>
        UnexpectedError = 25,
        ///<summary>Server error</summary>
        ServerError = 26,
        ///<summary>Invalid input parameter</summary>
        InvalidInput = 27,
        ///<summary>Invalid license</summary>
        InvalidLicense = 28,
        ///<summary>No data found on SQL query</summary>
        SqlNoDataFound = 29,
        ///<summary>Error running SQL query</summary>
        SqlError = 30,
        ///<summary>You are not authorized to perform this operation</summary>
        Unauthorized = 31,
        ///<summary>You are not allowed to perform this operation</summary>
        Forbidden = 32,
        ///<summary>Timeout</summary>
        Timeout = 33,
        ///<summary>No network is available</summary>
        NoNetworkAvailable = 34,
        ///<summary>Parameter(s) are missing</summary>
        NoInput = 35,
        ///<summary>Creation successful</summary>
        SuccessCreated = 36,
        ///<summary>Deletion successful</summary>
        SuccessDelete = 37,
        ///<summary>UserNotFoundInEldanor</summary>
        UserNotFoundInEldanor = 38,
        ///<summary>User is disabled</summary>
        UserDisabled = 39,
        ///<summary>User is locked</summary>
        UserIsLocked = 40,
        ///<summary>User has remaining timetable</summary>
        UserHasRemainingTimetable = 41,
        ///<summary>word document template not found</summary>
        TemplateNotFound = 42,
        ///<summary>a service user has been linked to the notification configuration and couldn't be found</summary>
        ServiceUserNotFound = 43,
        ///<summary>A value has not been set</summary>
        NotSet = 44,
        ///<summary>No owner has been set</summary>
        NoOwner = 45,
        ///<summary>At least one member could not be added to team</summary>
        TeamNotAdded = 46,
        ///<summary>The request was accepted</summary>
        Accepted = 47,
        ///<summary>The reply had no content</summary>
        WarningNoContent = 48,
        ///<summary>The server is down for maintenance</summary>
        ServerDownForMaintenance = 49,
        ///<summary>The device has no NFC</summary>
        NFCNotSupported = 50,
        ///<summary>The check-in time is later than the check-out time</summary>
        CheckInAfterCheckOut = 51,
        ///<summary>The time between check-in and check-out is too short</summary>
        CheckInPeriodTooShort = 52,
        ///<summary>Check-out needs a reason, which is then reviewed</summary>
        CheckOutButRewiewReason = 53,
        ///<summary>The server does not support this data</summary>
        DataNotSupported = 54,
        ///<summary>The function is not available in demo mode</summary>
        FunctionUnavailableOnDemo = 55,
        ///<summary>No timetable was found</summary>
        NoTimetable = 56,
        ///<summary>The device is not known to the server</summary>
        UnknownDevice = 57,
        ///<summary>Profile picture could not be loaded</summary>
        FailedToLoadProfilePicture = 58,
        ///<summary>The app settings controller returned an error</summary>
        AppSettingsControllerReturnedError = 59,
        ///<summary>The data received is missing or not valid</summary>
        InvalidData = 60,
    }
}
