/*
 * Tree cell type for department view models.
 */
namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public class DepartmentSchoolInfoCell : SchoolInfoCellItem<DepartmentViewModel>
	{
		public DepartmentSchoolInfoCell(DepartmentViewModel item) : base(item)
		{
		}
	}
}
