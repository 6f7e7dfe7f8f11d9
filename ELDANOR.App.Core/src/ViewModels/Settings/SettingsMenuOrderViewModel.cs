/*
 * Loads the saved main menu items from the menu service, wraps each one in a MainMenuOrderItem
 * tied to this view model, and exposes them as an observable collection the screen can reorder.
 * Once Init has filled the list, each later change to the collection writes the whole current
 * order back through the service. It then publishes a MainMenuItemsChanged message with the same
 * items and logs an analytics event. The save is awaited before the broadcast, so listeners get
 * the new order only after the service call has finished.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.ViewModels.Settings
{
    using LocalizationResources;
    using static global::ELDANOR.Common.App;

    public class SettingsMenuOrderViewModel : BaseViewModel
    {
        private readonly IMenuService menuService;
        private readonly IEventAggregator aggregator;

        public ObservableCollection<MainMenuOrderItem> Items { get; } = new ObservableCollection<MainMenuOrderItem>();

        public SettingsMenuOrderViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IMenuService menuService,
            IEventAggregator aggregator,
            IEventAggregator eventAggregator)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.menuService = menuService;
            // This aggregator is the one used for broadcasts, while eventAggregator goes to the
            // base class; the two parameters may or may not be the same instance.
            this.aggregator = aggregator;
        }

        public override string TitleTextSource => Translate("SettingsViewModelTitle");

        protected override async Task Init()
        {
            var items = await menuService.LoadItems();
            foreach (var item in items)
            {
                // Items keep the order returned by LoadItems, so the screen starts from the saved
                // order.
                Items.Add(new MainMenuOrderItem(this, item));
            }

            // Subscribed after the initial fill so loading the saved order does not trigger a
            // save.
            Items.CollectionChanged += ItemsOnCollectionChanged;
        }

        /// <summary>
        /// Any add, remove or move saves the entire current order and broadcasts it; async void, so
        /// failures are not observed by the caller.
        /// </summary>
        private async void ItemsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Snapshot taken when the event fires, in display order; the save and the message both
            // use this array, so a change during the await cannot make them differ.
            var mainMenuItems = Items.Select(i => i.Item).ToArray();

            await this.menuService.SaveItems(mainMenuItems);
            // ToList builds a separate list from the array for the message payload.
            this.aggregator.SendMessage(new Events.Commands.MainMenuItemsChanged(mainMenuItems.ToList()));

            EldanorApp.LogAnalytic("Settings Menu order changed", new Dictionary<string, string>());
        }
    }
}
