/*
 * Phone platforms by position; Unspecified is 0 and so is the default.
 */
namespace ELDANOR.Common
{
    public enum PhoneTypeClass
    {
        Unspecified,
        Iphone,
        Android,
        WindowsPhone
    }

}
