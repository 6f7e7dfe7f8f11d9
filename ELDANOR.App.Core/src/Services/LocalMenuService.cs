/*
 * Stores the menu as a list of enum names in one file and caches the parsed array in memory.
 * LoadItems reads and parses the file only while nothing is cached. SaveItems writes the names and
 * then replaces the cache, so later loads return the saved array without rereading.
 */
using System;
using PCLStorage;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using static ELDANOR.Common.App;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.App.Core.Interfaces.Services;

namespace ELDANOR.App.Core.Services
{
    public class LocalMenuService : ILocalMenuService
    {
        private readonly IFileManager fileManager;
        private MenuType[] items;

        public LocalMenuService(IFileManager fileManager)
        {
            this.fileManager = fileManager;
        }

        public async Task<MenuType[]> LoadItems()
        {
            // Empty file contents yield null, which leaves the cache unset, so the next call reads
            // the file again.
            if (items != null)
                return items;

            items = await GetNewItems();
            return items;
        }

        private async Task<MenuType[]> GetNewItems()
        {
            var fileContents = await fileManager.ReadFromFile(FilePaths.FileNameMenu);

            return string.IsNullOrEmpty(fileContents)
                    ? null
                    : ConvertNamesToEnum(JsonHandler.DeserializeObject<List<string>>(fileContents)).ToArray();
        }

        public async Task SaveItems(MenuType[] menuItems)
        {
            var itemsToSave = menuItems.Select(i => i.ToString("G")).ToList();
            await fileManager.SaveFile(itemsToSave, FilePaths.FileNameMenu);
            // The cache is set only after the write completes; if SaveFile throws, the previous
            // array stays cached.
            items = menuItems;
        }

        public async Task<bool> HasLocalCollection()
        {
            return await fileManager.ExistsFile(FilePaths.FileNameMenu);
        }

        private static IEnumerable<MenuType> ConvertNamesToEnum(IEnumerable<string> names)
        {
            foreach (var name in names)
            {
                // Names that do not parse are dropped, so a file listing three names with one
                // unknown yields two items.
                if (Enum.TryParse(name, out MenuType menuType))
                    yield return menuType;
            }
        }
    }
}
