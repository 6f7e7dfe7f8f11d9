/*
 * Attendance outcomes numbered 0 to 3, so an unset value reads as Attended; each Description gives
 * its display text.
 */
using System.ComponentModel;

namespace ELDANOR.Common.Absence
{
    public enum AbsenceCodes
    {
        [Description("Attended")]
        Attended = 0,

        [Description("Too late")]
        TooLate = 1,

        [Description("Approved absence")]
        ApprovedAbsence = 2,

        [Description("Illegal absence")]
        IllegalAbsence = 3
    }

}
