/*
 * Push notification categories with fixed numeric values from 0 to 4.
 */
namespace ELDANOR.App.Core.ViewModels.Settings
{
    public enum PushtypesEnum
    {
        Grades = 0,

        News = 1,

        TimeTable = 2,

        TimeTableChanges = 3,

        TimeTableTime = 4
    }
}
