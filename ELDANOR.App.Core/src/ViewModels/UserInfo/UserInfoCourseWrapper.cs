using ELDANOR.App.Core.Helpers;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.UserInfo
{
    /// <summary>
    /// Display text for one course of the user's profile: its name, and the period it runs.
    /// </summary>
    public class UserInfoCourseWrapper
    {
        private readonly UserinfoCourse course;

        public UserInfoCourseWrapper(UserinfoCourse course)
        {
            this.course = course;
        }

        /// <summary>
        /// The description, or the activity code when the course has no description.
        /// </summary>
        public string Title => !course.Description.IsNullOrEmpty() ? course.Description : course.Activity;

        /// <summary>
        /// Start and end date, e.g. "1 Aug 2018 - 30 Jun 2019". An open bound is left blank, and a
        /// course with neither date gives null.
        /// </summary>
        public string Duration
        {
            get
            {
                if (course.StartDate == null && course.EndDate == null)
                {
                    return null;
                }

                var start = course.StartDate?.GetEldanorShortDateString();
                var end = course.EndDate?.GetEldanorShortDateString();

                return $"{start} - {end}".Trim();
            }
        }
    }
}
