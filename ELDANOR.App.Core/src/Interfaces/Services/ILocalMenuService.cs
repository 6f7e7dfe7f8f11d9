/*
 * Persists menu types locally through load and save calls, plus a check for whether a stored
 * collection exists.
 */
using System.Threading.Tasks;
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface ILocalMenuService
    {
        Task<MenuType[]> LoadItems();


        Task SaveItems(MenuType[] items);


        Task<bool> HasLocalCollection();
    }
}
