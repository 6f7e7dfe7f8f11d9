/*
 * Builds menu wrapper view models and loads or saves the menu type list, using sequences where the
 * local menu service uses arrays.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.ViewModels.Menu;
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface IMenuService
    {
        Task<MenuWrapper[]> CreateMenuItems();

        Task<IEnumerable<MenuType>> LoadItems();

        Task SaveItems(IEnumerable<MenuType> items);
    }
}
