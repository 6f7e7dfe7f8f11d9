/*
 * Who borrows and which system handles the lending, each numbered from 0.
 */
namespace ELDANOR.Common
{
    public enum LenderType
    {
        Teacher = 0,
        Student = 1,
        External = 2,
    }

    public enum LendingType
    {
        ELDANOR = 0,
        BOSS = 1,
    }
}
