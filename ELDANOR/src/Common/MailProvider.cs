/*
 * Mail hosting choice; Other is 0 and so is the default.
 */
using System.ComponentModel;

namespace ELDANOR.Common
{
    public enum MailProvider
    {
        [Description("Other")]
        Other = 0,
        [Description("Office 365")]
        Office365 = 1,
    }
}
