/*
 * Tree cell type for education view models.
 */
namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public class EducationSchoolInfoCell : SchoolInfoCellItem<EducationViewModel>
	{
		public EducationSchoolInfoCell(EducationViewModel item) : base(item)
		{
		}
	}
}
