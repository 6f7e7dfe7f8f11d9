/*
 * Wraps one education entry for both the school-info detail page and list selection; Init stores
 * the entry and every property reads from it, so Init must come first.
 */
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.Data.Models.SchoolInformation;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
    public class EducationViewModel : SchoolInfoDetailsViewModel, ISchoolInfoItem
    {
        private EducationItem education;

        public void Init(EducationItem item)
        {
            education = item;
        }

        public string Name => education.Name;

        public override string Title => Name;

        public override string Icon { get; } = null;

        public override string ImageUrl => education.ImageUrlLarge ?? education.ImageUrlSmall;

        public override string Headline => education.Headline;

        public override string Description => HtmlHelper.ReplaceHtml(education.ShortDescription);

        public int Id => education.Id;

        /// <summary>
        /// An entry is selectable only when it has something beyond its name to show: an image of
        /// either size, a headline or a short description.
        /// </summary>
        public bool CanBeSelected()
        {
            if (!string.IsNullOrEmpty(education.ImageUrlLarge) || !string.IsNullOrEmpty(education.ImageUrlSmall))
                return true;

            if (!string.IsNullOrEmpty(education.Headline))
                return true;

            if (!string.IsNullOrEmpty(education.ShortDescription))
                return true;

            return false;
        }

        public int ParentId => education.ParentId;
    }
}
