/*
 * Login mechanism choices, with None as the zero default.
 */
namespace ELDANOR.App.Core.Resources
{
    public enum AuthenticationType
    {
        None,
        Uag,
        Tmg
    }
}
