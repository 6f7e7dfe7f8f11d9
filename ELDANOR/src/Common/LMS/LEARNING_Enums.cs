/*
 * Settings for LMS site handling: when sites are deleted, what decides site creation, how learners
 * are removed and how far sync is automated, each with a display Description.
 */
using System.ComponentModel;

namespace ELDANOR.Common.LMS
{
    public enum AutoDeleteSites
    {
        [Description("Auto delete when there are no more learners")]
        AutoDelete,
        [Description("Manual delete sites")]
        ManualDelete
    }
    public enum CreateSitesBasedOn
    {
        /// <summary>
        /// None is 0, so an unset value falls on this member.
        /// </summary>
        [Description("None")]
        None, //Empty this is not allowed
        [Description("LMS field has to be true in students table")]
        LMSHasToBeTrue,

        [Description("Based on filter")]
        BasedOnFilter,
        [Description("All")]
        All
    }


    public enum LearnerRemoveMethod
    {
        [Description("Left School")]
        Stopped,
        [Description("Stopped on activity/course")]
        StoppedOnActivityCourse
    }

    public enum AutomationType
    {
        /// <summary>
        /// Full is 0 and so is the default.
        /// </summary>
        [Description("Full")]
        Full, //Sync every hour
        [Description("Semi")]
        Semi  //Just click a button
    }
}
