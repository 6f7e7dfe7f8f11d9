/*
 * Declares an internal class with no members, usable only inside this assembly.
 */
namespace ELDANOR.Data.Models.OneRoster
{
    class AcademicSessions
    {
    }
}
