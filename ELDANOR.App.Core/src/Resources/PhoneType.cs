/*
 * Device platform kinds, with Unspecified as the zero default.
 */
namespace ELDANOR.App.Core.Resources
{
    public enum PhoneType
    {
        Unspecified,
        Iphone,
        Android,
        WindowsPhone
    }
}
