// Stand-in for the Rg.Plugins.Popup package (not served here): the host's hooks. Init takes the
// Android activity, typed object because the stand-in has no Android types.
using System;
using System.Linq;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(object context)
        {
        }

        /// <summary>
        /// The back key: the top popup gets it first and is closed unless it handles it itself;
        /// with no popup open the host's own back handling runs. Returns true when a popup took it.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var top = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (top == null)
            {
                backPressedHandler?.Invoke();
                return false;
            }

            if (!top.SendBackButtonPressed())
            {
                PopupNavigation.Instance.PopAsync();
            }

            return true;
        }
    }
}
