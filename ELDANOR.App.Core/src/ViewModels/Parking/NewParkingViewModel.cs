/*
 * Loads the list of parking places during Init and mirrors it into ParkingPlaces, an observable
 * collection that the page can bind to. Init runs the loader inside LongRunLoading. Any exception
 * from the load goes to the handler given to ExecuteAndCatch, which logs it. SetItems replaces the
 * collection's contents with the fetched places.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Parking;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using System.Linq;
using Microsoft.AppCenter.Analytics;
using System.Collections.Specialized;

namespace ELDANOR.App.Core.ViewModels.Parking
{
    public class NewParkingViewModel : BaseViewModel
    {
        private readonly INewParkingApi parkingApi;
        /// <summary>
        /// The getter-only property keeps one collection instance for the view model's life, so
        /// bindings stay attached while SetItems changes its contents.
        /// </summary>
        public ObservableRangeCollection<ParkingPlace> ParkingPlaces { get; } = new ObservableRangeCollection<ParkingPlace>();
        public NewParkingViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, INewParkingApi parkingApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.parkingApi = parkingApi;
            Loader = new ViewModelLoader<ParkingPlace[]>();
        }

        public ViewModelLoader<ParkingPlace[]> Loader { get; }
        protected override bool ShowLoadingOnInit() => false;

        protected override async Task Init()
        {
            await TaskHelper.LongRunLoading(
                AsyncHelpers.ExecuteAndCatch(async () =>
                {
                    // The loader sets the items only when the call succeeds and shows the page's
                    // list, empty or error view; on failure the existing list stays as it was.
                    await Loader.Load(parkingApi.GetParkingPlaces, SetItems);
                }, e => { EldanorApp.LogException(e); return true; }),
            this);
        }

        void SetItems(ParkingPlace[] items)
        {
            // Clearing first makes a reload replace the places rather than append to them; a null
            // result leaves the list empty.
            if (ParkingPlaces.Any())
                ParkingPlaces.Clear();

            if (items == null)
                return;

            // The whole batch is added in one call, which is reported with the Add action.
            ParkingPlaces.AddRange(items, NotifyCollectionChangedAction.Add);
        }
    }
}
