using System.Collections.Generic;
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.Events.Commands
{
    /// <summary>
    /// Sent after the user has saved a new menu order. The listeners read the saved order, so the
    /// entries given here are not kept.
    /// </summary>
    public class MainMenuItemsChanged
    {
        public MainMenuItemsChanged(List<MenuType> items)
        {
        }
    }
}
