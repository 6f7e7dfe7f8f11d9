/*
 * Pairs a course name with the array of activity models that belong to it.
 */
namespace ELDANOR.Data.Models
{

    public class CourseActivitiesModel
    {
        public string Course { get; set; }

        public ActivityModel[] Activities { get; set; }
    }
}
