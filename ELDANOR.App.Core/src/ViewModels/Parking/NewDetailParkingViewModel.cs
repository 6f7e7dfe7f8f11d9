/*
 * Shows and edits the license plates registered to one parking place. SetParkingPlace stores the
 * place and reloads. FetchParkingPlates asks the parking API for the plates of that place's ID and
 * System, wraps each one, and SetItems publishes them as MyPlates. CreateLicensePlate prompts for
 * a plate, normalizes and validates it, posts it and reloads; DeleteLicensePlate confirms, deletes
 * and reloads. SelectedPlace must be set before CanAdd, a create or a delete is used, because each
 * of them reads the place's fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Parking;
using ELDANOR.Data.Models.Parking.Commands;
using ELDANOR.App.Core.Events;
using Microsoft.AppCenter.Analytics;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using PCLStorage;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Parking
{
    public class NewDetailParkingViewModel : BaseViewModel
    {
        public NewDetailParkingViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, INewParkingApi parkingApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.parkingApi = parkingApi;
            Loader = new ViewModelLoader<NewRegistrationWrapper[]>();
        }

        public ViewModelLoader<NewRegistrationWrapper[]> Loader { get; }

        private readonly INewParkingApi parkingApi;

        /// <summary>
        /// Falls back to a fixed title while no place is selected.
        /// </summary>
        public override string TitleTextSource => SelectedPlace?.Description ?? "Parkeringsplads";

        ParkingPlace selectedPlace;
        public ParkingPlace SelectedPlace
        {
            get => selectedPlace;
            private set
            {
                // Skipping an unchanged value avoids raising the three change notifications for
                // nothing.
                if (Equals(selectedPlace, value))
                    return;

                selectedPlace = value;

                // TitleTextSource and CanAdd are derived from the place, so bound views are told
                // to re-read them too.
                OnPropertyChanged(nameof(TitleTextSource));
                OnPropertyChanged(nameof(CanAdd));
                OnPropertyChanged(nameof(SelectedPlace));
            }
        }

        NewRegistrationWrapper[] myPlates;
        public NewRegistrationWrapper[] MyPlates
        {
            get => myPlates;

            private set
            {
                // Arrays do not override Equals, so this is a reference check: every fetch builds
                // a fresh array and always passes.
                if (Equals(myPlates, value))
                    return;

                myPlates = value;
                OnPropertyChanged(nameof(CanAdd));
                OnPropertyChanged(nameof(MyPlates));
            }
        }

        /// <summary>
        /// A null plate list counts as zero. With MaxLicensePlates 3, two loaded plates give true
        /// and three give false.
        /// </summary>
        public bool CanAdd => SelectedPlace.MaxLicensePlates > (MyPlates?.Length ?? 0);

        public async Task SetParkingPlace(ParkingPlace place)
        {
            // The place is stored before the refresh because FetchParkingPlates reads
            // SelectedPlace.ID and System.
            SelectedPlace = place;

            await RefreshContent();
        }

        async Task RefreshContent()
        {
            await TaskHelper.LongRunLoading(
                Loader.Load(FetchParkingPlates, SetItems),
            this);
        }

        void SetItems(NewRegistrationWrapper[] data)
        {
            MyPlates = data;
        }

        /// <summary>
        /// Logs an ELDANORException and returns null instead of rethrowing it; other exception
        /// types propagate to the caller.
        /// </summary>
        async Task<NewRegistrationWrapper[]> FetchParkingPlates()
        {
            try
            {
                var data = await parkingApi.GetParkingPlates(SelectedPlace.ID, SelectedPlace.System);
                // Each wrapper is given this view model along with its plate.
                return data.Select(p => new NewRegistrationWrapper(p, this)).ToArray();
            }
            catch (ELDANORException e)
            {
                EldanorApp.LogException(e);
            }
            return null;
        }

        public async Task CreateLicensePlate()
        {
            string regNo = await ShowInputDialog("MessageAddParking", "Add", "Add", "Cancel", "HintParking", null);

            // A cancelled dialog returns here without a message, while an empty entry goes on to
            // the too-short toast below.
            if (regNo == null)
            {
                return;
            }

            if (!ReadyToRunWebservice())
            {
                return;
            }

            // Upper-cases the plate and removes every space, so " ab 12 cd" becomes "AB12CD"
            // before the checks and the API call.
            if (!string.IsNullOrWhiteSpace(regNo))
            {
                regNo = regNo.ToUpper();
                regNo = regNo.Replace(" ", "");
            }

            // The length checks run on the normalized text: "A 1" becomes "A1" with length 2 and
            // is rejected, while "AB1" passes.
            if (string.IsNullOrWhiteSpace(regNo) || IsRegNoTooShort(regNo))
            {
                LoadFinalStage();
                ShowToast("LicenseTooShort", ToastLevel.Error);
                return;
            }

            if (IsRegNoTooLong(regNo))
            {
                LoadFinalStage();
                ShowToast("LicenseTooLong", ToastLevel.Error);
                return;
            }
            
            // Checked only against the plates already loaded; the server's AllreadyExists error
            // covers plates added elsewhere since the last refresh.
            if (MyPlates?.Any(reg => string.Equals(reg.LicensePlate, regNo, StringComparison.InvariantCultureIgnoreCase))
                        == true)
            {
                LoadFinalStage();
                ShowToast("PermitAlreadyInTheList", ToastLevel.Error);
                return;
            }
            await TaskHelper.LongRunLoading(CreateToAPI(regNo), this);
        }

        private async Task CreateToAPI(string regNo)
        {
            try
            {
                await parkingApi.CreateLicensePlate(new CreateLicensePlateCommand
                {
                    LicensePlate = regNo,
                    PlaceId = SelectedPlace.ID,
                    System = SelectedPlace.System

                });
                await RefreshContent();
                ShowToast("AddedMessageParking", ToastLevel.Success);
            }
            catch (ELDANORException e)
            {
                EldanorApp.LogException(e);
                // The list is reloaded so that it shows the plate the server already holds.
                if (e.ExceptionCode == ELDANORExceptionCode.AllreadyExists)
                {
                    // refresh and inform trying to create a duplicate plate
                    await RefreshContent();
                    ShowToast("PermitAlreadyInTheList", ToastLevel.Error);
                }
                else
                {
                    // Shows the server's message when there is one, otherwise the AddFailParking
                    // text, for 10 seconds.
                    var errorText = !string.IsNullOrEmpty(e.Message)
                                    ? new TranslationString(e.Message, true)
                                    : (TranslationString)"AddFailParking";

                    ShowToast(errorText, ToastLevel.Error, TimeSpan.FromSeconds(10));
                    LoadFinalStage();
                }
            }
        }
        /// <summary>
        /// Two characters or fewer count as too short, after trimming.
        /// </summary>
        public bool IsRegNoTooShort(string regNo) => regNo.Trim().Length <= 2;

        /// <summary>
        /// More than 30 characters after trimming count as too long.
        /// </summary>
        public bool IsRegNoTooLong(string regNo) => regNo.Trim().Length > 30;

        /// <summary>
        /// Takes a ParkingPlate, not the wrapper, and sends only its ID together with the selected
        /// place's ID and System.
        /// </summary>
        public async Task DeleteLicensePlate(ParkingPlate plate)
        {
            if (!await ShowDialogBoxDeleteAction())
            {
                return;
            }

            if (!ReadyToRunWebservice())
            {
                return;
            }

            try
            {
                await TaskHelper.LongRunLoading(parkingApi.DeleteLicensePlate(new DeleteLicensePlateCommand
                {
                    PlaceId = SelectedPlace.ID,
                    System = SelectedPlace.System,
                    LicensePlateId = plate.ID,
                }), this);

                await RefreshContent();
                ShowToast("DeletedMessageParking", ToastLevel.Success);

            }
            catch (ELDANORException e)
            {
                EldanorApp.LogException(e);
                // The first stage is loaded with the failure's code, then the toast is shown and
                // the final stage is loaded.
                LoadFirstStage(e.ExceptionCode);
                ShowToast("DeletedMessageFailParking", ToastLevel.Error);
                LoadFinalStage();
            }
             // Runs after a successful delete and also after a caught ELDANORException, so failed
             // deletions are logged here as well.
             EldanorApp.LogAnalytic("ParkingRegistration Item deleted", new Dictionary<string, string>());


        }
    }
}
