/*
 * Carries a numeric code and a message text.
 */
namespace ELDANOR.Data.Models
{ public class ErrorCode
    {
        /// <summary>
        /// Code starts at 1, not 0, so a new instance has a non-zero code even when no caller sets
        /// one.
        /// </summary>
        public int Code { get; set; } = 1;

        public string Message { get; set; }
    }
}
