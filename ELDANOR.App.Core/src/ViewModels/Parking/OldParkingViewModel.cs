/*
 * Holds the parking user settings shown in a list, plus a loader typed for arrays of those
 * settings, and returns false from ShowLoadingOnInit. SetItems replaces the collection's contents.
 * It clears existing entries first, so a null array leaves the list empty; otherwise the whole
 * array is added with a single range notification.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Exceptions;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Parking;


namespace ELDANOR.App.Core.ViewModels.Parking
{
    public class OldParkingViewModel : BaseViewModel
    {
        private readonly IOldParkingApi oldParkingApi;

        public ObservableRangeCollection<ParkingUserSettingNew> UserSettings { get; } = new ObservableRangeCollection<ParkingUserSettingNew>();

        public OldParkingViewModel(
            ELDANOR.App.Core.Interfaces.Services.IDeviceInfoService deviceInfo,
            ELDANOR.App.Core.Interfaces.IDialogManager dialogs,
            ELDANOR.Data.Api.Interfaces.IFileManager fileManager,
            ELDANOR.App.Core.Interfaces.Services.IAuthService authService,
            ELDANOR.App.Core.Events.IEventAggregator eventAggregator,
            IOldParkingApi oldParkingApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.oldParkingApi = oldParkingApi;
            // The loader is created once here and exposed only through a read-only property.
            this.Loader = new ViewModelLoader<ParkingUserSettingNew[]>();
        }

        public ViewModelLoader<ParkingUserSettingNew[]> Loader { get; }

        protected override bool ShowLoadingOnInit() => false;

        private void SetItems(ParkingUserSettingNew[] items)
        {
            if (UserSettings.Any())
                UserSettings.Clear();

            if (items is null)
                return;

            UserSettings.AddRange(items, NotifyCollectionChangedAction.Add);
        }
    }
}
