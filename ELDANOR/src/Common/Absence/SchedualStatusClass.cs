using System.ComponentModel;

namespace ELDANOR.Common.Absence
{
    /// <summary>
    /// Numbered from 1, so zero matches no card server.
    /// </summary>
    public enum CardServers
    {
        [Description("Buanco")]
        Buanco = 1,
        [Description("dalleFen")]
        dalleFen = 2,
        [Description("dalleFen QR")]
        dalleFenQR = 3,
    }

    /// <summary>
    /// LessonsBased is 0, so it is the default. For example, 6.5 lessons at 80% gives 5.2, which is
    /// truncated to 5 lessons.
    /// </summary>
    public enum CheckInCalculationStrategy
    {
        /// <summary>
        /// //Example: Lesson days = 6.5 [lessions]
        /// if student was attending all lessions 100% attendance   [Counter = 100]
        /// Student must attend 80% of the TOTAL lessions!!! 5.2 = 5
        /// </summary>
        [Description("Lessons based")]
        LessonsBased,        

        [Description("Minutes based")]
        MinutesBased
    }
}
