/*
 * Tags an AD attribute's value kind, numbered 1 to 4, with no zero member.
 */
namespace ELDANOR.Common.ADAttributes
{
    public enum ADAttributeTypeName
    {
        StringValue = 1,
        IntegerValue = 2,
        BooleanValue = 3,
        MultiValue = 4,
    }
}
