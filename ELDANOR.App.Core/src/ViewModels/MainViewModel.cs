using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.Interfaces;
using Xamarin.Forms;
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.ViewModels
{
    /// <summary>
    /// The signed-in shell: picks the page MainPage opens with and the page of a menu entry, both
    /// from the same menu the sidebar shows.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        private readonly IMenuService menuService;
        private readonly IResolver resolver;

        private bool isLoading;

        public MainViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IMenuService menuService,
            IResolver resolver)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.menuService = menuService;
            this.resolver = resolver;
        }

        /// <summary>
        /// True while the first page is being chosen and built.
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            private set => SetProperty(ref isLoading, value);
        }

        /// <summary>
        /// The page of the first menu entry that has one, or null when nobody is signed in or the
        /// menu has no page at all (settings always has one, so a signed-in user gets a page).
        /// </summary>
        public async Task<Page> GetDefaultView()
        {
            // The menu can only be built for a signed-in user.
            if (AuthService.CurrentUser?.AppSettings == null)
                return null;

            IsLoading = true;
            try
            {
                var items = await menuService.CreateMenuItems();
                var pageType = items.FirstOrDefault(i => i.PageType != null)?.PageType;

                return pageType == null ? null : resolver.Get<Page>(pageType);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Null when the menu has no entry of that type, i.e. the user may not open it.
        /// </summary>
        public async Task<Type> GetViewFor(MenuType menuType)
        {
            var items = await menuService.CreateMenuItems();

            return items.FirstOrDefault(i => i.ViewType == menuType)?.PageType;
        }

        /// <summary>
        /// The transition cannot be declined: the only button opens the Pelvarex app's store page.
        /// </summary>
        public async Task PromptPelvarexTransition()
        {
            await ShowDialogBox("PelvarexTransitionMessage", "PelvarexTransitionTitle", "PelvarexTransitionOpenStore");
            DeviceInfo.OpenPelvarexStore();
        }
    }
}
