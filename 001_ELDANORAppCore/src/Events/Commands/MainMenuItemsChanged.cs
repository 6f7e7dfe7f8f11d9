using System.Collections.Generic;
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.Events.Commands
{
    /// <summary>
    /// Sent after the user has saved a new menu order.
    /// </summary>
    public class MainMenuItemsChanged
    {
        public MainMenuItemsChanged(List<MenuType> items)
        {
            Items = items;
        }

        /// <summary>
        /// The menu entries in their new order.
        /// </summary>
        public List<MenuType> Items { get; }
    }
}
