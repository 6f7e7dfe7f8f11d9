using System.Linq;

namespace ELDANOR.Common.Absence
{
    /// <summary>
    /// The values are implicit from 0, so Teacher is the default and BeAwareNote is 5.
    /// </summary>
    public enum NoteType
    {
        /// <summary>
        /// Only teachers notes
        /// </summary>
        Teacher,

        /// <summary>
        /// Visit note from student
        /// Noteid på vores eksterne noter:
        /// 0 Fravær fra fravær
        /// -1 Fravær fra statistik
        /// -2 Fra Vejleder
        /// 0 Fra Administrator
        /// 0 Fra Forældre
        /// </summary>
        FromStatistics,

        /// <summary>
        /// When counselor is done saying something to student
        /// </summary>
        Counselor,

        /// <summary>
        /// When administrator is done saying something to student
        /// </summary>
        Admin,

        /// <summary>
        /// When parents is done saying something to student
        /// </summary>
        Guardian,
        
        BeAwareNote
    }
}
