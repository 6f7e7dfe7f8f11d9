/*
 * Backs the settings screen. Init logs an analytics event for the view and reads the stored
 * customer ID from Xamarin.Essentials Preferences. Properties expose a push flag, the analytics
 * switch and the list of view mode names. pushEnabled is only an in-memory flag that notifies on
 * change, while IsAnalyticsEnabled reads and writes Helpers.Settings.CollectAnalytics directly.
 * The menu service and event aggregator are kept from construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.LocalizationResources;
using ELDANOR.Data.Api.Interfaces;
using Xamarin.Essentials;

namespace ELDANOR.App.Core.ViewModels.Settings
{

    public class SettingsViewModel : BaseViewModel
    {
        private readonly IMenuService menuService;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Set only in Init, so it holds 0 until Init has run.
        /// </summary>
        private int customerID;

        public SettingsViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IMenuService menuService,
            IEventAggregator eventAggregator,
            IAuthService authService)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.menuService = menuService;
            this.eventAggregator = eventAggregator;
        }

        protected override async Task Init()
        {
            EldanorApp.LogAnalytic("Settings viewed", new Dictionary<string, string>());

            // Defaults to 0 when no customer ID has been stored.
            customerID = Preferences.Get("CurrentCID", 0);
        }

        /// <summary>
        /// Starts false and is not persisted by this class.
        /// </summary>
        private bool pushIsEnabled;
        public bool pushEnabled
        {
            get { return this.pushIsEnabled; }
            set
            {
                if (this.pushIsEnabled == value) return;
                this.pushIsEnabled = value;
                OnPropertyChanged(nameof(this.pushEnabled));
            }
        }

        /// <summary>
        /// Each call returns a new collection, so callers do not share one instance.
        /// </summary>
        public ObservableCollection<string> GetViewModes()
        {
            // Order matters for index-based pickers; string.Empty + turns a null resource into an
            // empty string.
            return new ObservableCollection<string>
            {
                string.Empty + Strings.ViewModeUndefined,
                string.Empty + Strings.ViewModeMonth,
                string.Empty + Strings.ViewModeWeek,
                string.Empty + Strings.ViewModeDay,
            };
        }

        public bool IsAnalyticsEnabled
        {
            // Compared with true so an unset (null) value reads as disabled.
            get => Helpers.Settings.CollectAnalytics == true;
            set
            {
                // Comparing through the getter means setting false on an unset value does nothing:
                // null reads as false, so CollectAnalytics stays null.
                if (IsAnalyticsEnabled == value) return;

                // Written before notifying, so bindings that re-read IsAnalyticsEnabled see the
                // new value.
                Helpers.Settings.CollectAnalytics = value;
                OnPropertyChanged(nameof(IsAnalyticsEnabled));
            }
        }
    }
}
