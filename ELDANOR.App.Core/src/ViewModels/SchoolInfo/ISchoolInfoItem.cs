/*
 * Item in a hierarchy linked by Id and ParentId, with a check for whether it can be selected.
 */
namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
    public interface ISchoolInfoItem
    {
        int Id { get; }

        bool CanBeSelected();

        int ParentId { get; }
    }
}
