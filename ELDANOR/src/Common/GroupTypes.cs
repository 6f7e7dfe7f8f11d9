/*
 * Group scope; GlobalGroup is 0, so an unset value is global.
 */
namespace ELDANOR.Common
{
    public enum GroupTypes
    {
        GlobalGroup = 0,
        PersonalGroup = 1,
    }
}
