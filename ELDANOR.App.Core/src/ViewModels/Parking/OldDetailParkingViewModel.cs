/*
 * Loads, lists, adds, edits and deletes parking registrations for one user setting through the old
 * parking API. Init fetches the parking places, stores them for CanAdd, then fetches the
 * registrations for UserSetting and rebuilds Registrations from them. UserSetting must be set
 * before any call reaches the API, since the request builders read its system type and ids. Every
 * change validates the plate, calls the API under the long-run loading indicator, then reloads the
 * whole list from the server instead of patching it. ELDANORException failures become error toasts
 * and end the loading state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Parking;


namespace ELDANOR.App.Core.ViewModels.Parking
{
    public sealed class OldDetailParkingViewModel : BaseViewModel
    {
        private readonly IOldParkingApi oldParkingApi;

        private ParkingUserSettingNew userSetting;

        public ObservableRangeCollection<BaseRegistrationWrapper> Registrations { get; } = new ObservableRangeCollection<BaseRegistrationWrapper>();

        public OldDetailParkingViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, IOldParkingApi oldParkingApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.oldParkingApi = oldParkingApi;
        }

        /// <summary>
        /// Returns at once when ReadyToRunWebservice refuses. LoadFirstStage runs after the places
        /// arrive but before registrations are requested. An ELDANORException from either request
        /// only ends loading.
        /// </summary>
        protected override async Task Init()
        {
            if (!ReadyToRunWebservice())
                return;

            try
            {
                var placesRequestTask = ApiGetParkingSettings();

                var getPlacesResult = await TaskHelper.LongRunLoading(placesRequestTask, this);

                LoadFirstStage();

                await GetParkingSettingsResult(getPlacesResult);
            }
            catch (ELDANORException)
            {
                 LoadFinalStage();
            }

        }

        /// <summary>
        /// licensePlate must match a loaded row, because ApiDeletePermit finds it with First. After
        /// the delete succeeds, the list is cleared, a success toast is shown and the list is
        /// reloaded. Any ELDANORException along the way passes its code to LoadFirstStage, then
        /// shows the failure toast.
        /// </summary>
        public async Task DeletePermit(string licensePlate)
        {
            try
            {
                Task request = ApiDeletePermit(licensePlate);
                await TaskHelper.LongRunLoading(request, this);

                Registrations.Clear();

                ShowToast("DeletedMessageParking", ToastLevel.Success);

                var respones = await ApiGetParking();

                GetParkingResult(respones);
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);

                ShowToast("DeletedMessageFailParking", ToastLevel.Error);
                LoadFinalStage();
            }
        }

        /// <summary>
        /// A null dialog result means cancel. Any other text, even empty, goes to
        /// SaveNewRegistration, which does the validation.
        /// </summary>
        public async Task AddAction()
        {
            string addPermitText = await ShowInputDialog(
                "MessageAddParking",
                "Add",
                "Add",
                "Cancel",
                "HintParking");

            if (addPermitText == null)
                return;

            await SaveNewRegistration(addPermitText);
        }

        /// <summary>
        /// Replaces the list with the given registrations; a null array leaves it empty. It then
        /// re-announces CanAdd, since CanAdd depends on the row count, and ends the loading state.
        /// </summary>
        public void GetParkingResult(Registration[] registrations)
        {
            if (Registrations.Any())
                Registrations.Clear();

            PopulateRegistrations(registrations);

            OnPropertyChanged(nameof(CanAdd));

            LoadFinalStage();
        }

        public async Task GetParkingSettingsResult(ParkingPlace[] places)
        {
            ParseSettings(places);

            var respones = await ApiGetParking();

            GetParkingResult(respones);
        }

        /// <summary>
        /// Rejects blank plates, plates of two or fewer trimmed characters and plates over 30. It
        /// also rejects plates that equal any row after upper-casing, including the row being
        /// edited: changing "ABC123" to "abc123" yields "ABC123" and shows PermitAlreadyInTheList.
        /// Each rejection ends loading before its toast.
        /// </summary>
        public async Task UpdatePermit(int id, string newPlate)
        {
            if (!ReadyToRunWebservice())
                return;

            if (string.IsNullOrWhiteSpace(newPlate) || IsRegNoTooShort(newPlate))
            {
                LoadFinalStage();
                ShowToast("LicenseTooShort", ToastLevel.Error);
                return;
            }
            else if (IsRegNoTooLong(newPlate))
            {
                LoadFinalStage();
                ShowToast("LicenseTooLong", ToastLevel.Error);
                return;
            }

            newPlate = newPlate.ToUpper();
            if (Registrations.Any(p => p.LicensePlate == newPlate))
            {
                LoadFinalStage();
                ShowToast("PermitAlreadyInTheList", ToastLevel.Error);
                return;
            }

            // Activate long running indicator if loading is prolonged
            await TaskHelper.LongRunLoading(UpdateAndRefresh(), this);

            // Keeps the update, success toast and reload under one long-run loading call. On
            // failure, the error code reaches LoadFirstStage before the toast and LoadFinalStage.
            async Task UpdateAndRefresh()
            {
                try
                {
                    await ApiUpdatePermit(id, newPlate);

                    ShowToast("UpdatedMessageParking", ToastLevel.Success);

                    var getResponseTask = ApiGetParking();

                    var respones = await getResponseTask;

                    GetParkingResult(respones);
                }
                catch (ELDANORException e)
                {
                    LoadFirstStage(e.ExceptionCode);

                    ShowToast("UpdatedFailedMessageParking", ToastLevel.Error);
                    LoadFinalStage();
                }
            }
        }

        /// <summary>
        /// Upper-cases first, so the duplicate check compares upper-case text. The length checks
        /// use trimmed text: "  ab " counts as 2 characters and is rejected as too short.
        /// </summary>
        public async Task SaveNewRegistration(string regNo)
        {
            if (!ReadyToRunWebservice())
                return;

            if (!string.IsNullOrWhiteSpace(regNo))
                regNo = regNo.ToUpper();

            if (string.IsNullOrWhiteSpace(regNo) || IsRegNoTooShort(regNo))
            {
                LoadFinalStage();
                ShowToast("LicenseTooShort", ToastLevel.Error);
                return;
            }
            else if (IsRegNoTooLong(regNo))
            {
                LoadFinalStage();
                ShowToast("LicenseTooLong", ToastLevel.Error);
                return;
            }

            if (Registrations.Any(reg => reg.LicensePlate == regNo))
            {
                LoadFinalStage();
                ShowToast("PermitAlreadyInTheList", ToastLevel.Error);
                return;
            }

            // Activate long running indicator if loading is prolonged
            await TaskHelper.LongRunLoading(((Func<Task>)(async () =>
            {
                try
                {
                    // Start API communication
                    var result = ApiCreatePermit(regNo);

                    // Await results
                    await result;

                    var refreshTask = ApiGetParking();

                    var responses = await refreshTask;

                    GetParkingResult(responses);

                    ShowToast("AddedMessageParking", ToastLevel.Success);

                }

                // Handles exceptions if API fail
                catch (ELDANORException e)
                {
                    // The local duplicate check passed, yet the server already has this plate. The
                    // list is reloaded before the duplicate toast, and the method returns early
                    // because GetParkingResult has already ended loading.
                    if (e.ExceptionCode == ELDANORExceptionCode.AllreadyExists)
                    {
                        var refreshTask = ApiGetParking();

                        var responses = await refreshTask;

                        GetParkingResult(responses);

                        ShowToast("PermitAlreadyInTheList", ToastLevel.Error);
                        return;
                    }

                    // A non-empty exception message is wrapped and shown in place of the
                    // AddFailParking key. Either toast stays for ten seconds.
                    TranslationString translationKey =
                        !string.IsNullOrEmpty(e.Message) ?
                        new TranslationString(e.Message, true) : "AddFailParking";

                    ShowToast(translationKey, ToastLevel.Error, TimeSpan.FromSeconds(10));
                    LoadFinalStage();
                }
            }))(), this);

        }

        /// <summary>
        /// Together with IsRegNoTooLong, this accepts trimmed lengths 3 through 30: "AB1" passes
        /// and "AB" fails. Both throw on null, which is why callers test for blank first.
        /// </summary>
        public bool IsRegNoTooShort(string regNo)
        {
            return regNo.Trim().Length <= 2;
        }

        public bool IsRegNoTooLong(string regNo)
        {
            return regNo.Trim().Length > 30;
        }

        /// <summary>
        /// Assigning a different value raises change notifications for this property and for
        /// TitleTextSource, which reads its description.
        /// </summary>
        public ParkingUserSettingNew UserSetting
        {
            get => userSetting;
            set
            {
                if (Equals(userSetting, value))
                    return;
                userSetting = value;
                OnPropertyChanged(nameof(TitleTextSource));
                OnPropertyChanged(nameof(UserSetting));
            }
        }

        public override string TitleTextSource => UserSetting?.Description;

        /// <summary>
        /// True while places or the list are unknown, or when places is empty. Otherwise it is true
        /// only if the count is below every place's MaxLicensePlates: limits 3 and 5 with 3 rows
        /// give false.
        /// </summary>
        public bool CanAdd => ParkingPlaces == null || Registrations == null
            || ParkingPlaces.All(s => Registrations.Count < s.MaxLicensePlates);

        List<ParkingPlace> parkingPlaces;
        public List<ParkingPlace> ParkingPlaces
        {
            get => parkingPlaces;
            set
            {
                if (Equals(parkingPlaces, value))
                    return;
                parkingPlaces = value;
                OnPropertyChanged(nameof(CanAdd));
                OnPropertyChanged(nameof(ParkingPlaces));

            }
        }


        /// <summary>
        /// Wraps each registration with this view model as parent and adds them in one range
        /// notification. A null response leaves the list untouched.
        /// </summary>
        protected void PopulateRegistrations(Registration[] response)
        {
            if (response is null)
                return;

            var registrations = response.Select(item => new OldRegistrationWrapper(item, this)).ToList();

            Registrations.AddRange(registrations, NotifyCollectionChangedAction.Add);
        }

        protected void ParseSettings(ParkingPlace[] places)
        {
            ParkingPlaces = places?.ToList();
        }

        protected Task<ParkingPlace[]> ApiGetParkingSettings()
        {
            return oldParkingApi.GetParkingPlaces();
        }

        /// <summary>
        /// Reads UserSetting, so a setting must be assigned first. The request carries only the new
        /// plate.
        /// </summary>
        protected Task ApiCreatePermit(string licensePlate)
        {
            var request = new Registration
            {
                SystemType = UserSetting.SystemType,
                ParkingAdminServers_ID = UserSetting.ParkingAdminServers_ID,
                ParkingPlaces_ID = UserSetting.ParkingPlaces_ID,
                Plates = new List<string> { licensePlate },
            };

            return oldParkingApi.CreateParkingRegistration(request);
        }

        protected Task ApiUpdatePermit(int id, string newPlate)
        {
            // json-roundtrip to create a copy of registration,
            // becuase is need fix WhenCreated and WhenUpdated fields
            var registration =
                JsonConvert
                .DeserializeObject<Registration>(
                    JsonConvert
                    .SerializeObject(Registrations.OfType<OldRegistrationWrapper>().First(w => w.Item.Parking_Users_ID == id).Item));

            // First throws when no loaded row has this Parking_Users_ID. The plate list of the
            // copy is replaced by the single new plate.
            registration.Plates = new List<string> { newPlate };

            switch (registration.SystemType)
            {
                // As far as we know the ExternalIDs for these systems should be equal to the Parking_Users_ID
                case ELDANOR.Common.Parking.ParkZone:
                case ELDANOR.Common.Parking.CityParking:
                    registration.ExternalParkingPlaceID = registration.Parking_Users_ID.ToString();
                    break;
            }

            return oldParkingApi.UpdateParkingRegistration(registration);
        }

        /// <summary>
        /// Needs UserSetting assigned; its system type, place id and admin server id scope the
        /// query.
        /// </summary>
        protected Task<Registration[]> ApiGetParking()
        {
            return oldParkingApi.GetParkingRegistrations(UserSetting.SystemType, UserSetting.ParkingPlaces_ID, UserSetting.ParkingAdminServers_ID);
        }

        /// <summary>
        /// Finds the row by exact plate, taking the first match. It then copies the row and sets
        /// ExternalParkingPlaceID as ApiUpdatePermit does before sending the delete.
        /// </summary>
        protected Task ApiDeletePermit(string licensePlate)
        {
            // json-roundtrip to create a copy of registration,
            // becuase is need fix WhenCreated and WhenUpdated fields

            var registration =
            JsonConvert
                .DeserializeObject<Registration>(
                    JsonConvert
                    .SerializeObject(Registrations.OfType<OldRegistrationWrapper>().First(w => w.LicensePlate == licensePlate).Item));

            switch (registration.SystemType)
            {
                // As far as we know the ExternalIDs for these systems should be equal to the Parking_Users_ID
                case ELDANOR.Common.Parking.ParkZone:
                case ELDANOR.Common.Parking.CityParking:
                    registration.ExternalParkingPlaceID = registration.Parking_Users_ID.ToString();
                    break;
            }

            return oldParkingApi.DeleteParkingRegistration(registration);
        }
    }
}
