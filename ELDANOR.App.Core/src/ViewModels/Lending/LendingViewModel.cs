/*
 * Loads the user's lent items and shows them as wrapped rows. Init hands the lending API call and
 * SetItems to Loader. SetItems replaces the contents of Lendings, and LendingItemWrapper exposes
 * each item's fields plus a translated price line.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.LocalizationResources;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using System.Linq;
using ELDANOR.Data.Models.Lending;
using Xamarin.Forms;
using System.Collections.Specialized;
using ELDANOR.Common;

namespace ELDANOR.App.Core.ViewModels.Lending
{
    public class LendingViewModel : BaseViewModel
    {
        private readonly ILendingApi lendingApi;

        public ObservableRangeCollection<LendingItemWrapper> Lendings { get; } = new ObservableRangeCollection<LendingItemWrapper>();

        public LendingViewModel(
            IDeviceInfoService deviceInfo, 
            IDialogManager dialogs, 
            IFileManager fileManager, 
            IAuthService authService, 
            IEventAggregator eventAggregator, 
            ILendingApi lendingApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator) {
            this.lendingApi = lendingApi;
            Loader = new ViewModelLoader<LendingItem[]>();
        }

        public ViewModelLoader<LendingItem[]> Loader { get; }

        /// <summary>
        /// Init does not use the base loading display; the call runs through Loader.
        /// </summary>
        protected override bool ShowLoadingOnInit() {
            return false;
        }

        protected override async Task Init() {
            await Loader.Load(lendingApi.GetLending, SetItems);
        }

        private async void SetItems(LendingItem[] items) {
            // A null result leaves the current list as it was.
            if (items is null)
                return;

            Lendings.Clear();
            // The list is cleared, then filled with one ranged Add; the translator goes to every
            // wrapper for PriceText.
            Lendings.AddRange(items.Select(i => new LendingItemWrapper(TextSource, i)), NotifyCollectionChangedAction.Add);
            // On iPhone, after half a second, a placeholder row is added and removed again. This
            // raises two more change notifications while the contents stay the same.
            if(DeviceInfo.DevicePlatform == PhoneTypeClass.Iphone) {
                await Task.Delay(500);
                var dummy = new LendingItemWrapper(TextSource, new LendingItem());
                Lendings.Add(dummy);
                Lendings.Remove(dummy);
            }
        }
    }

    public class LendingItemWrapper {
        private readonly LendingItem item;
        private readonly ITranslator translator;

        public LendingItemWrapper(ITranslator translator, LendingItem item) {
            this.item = item;
            this.translator = translator;
        }
        public string Title => item.Title;
        public string SubTitle => item.SubTitle;
        public string Author => item.Author;
        public string Publisher => item.Publisher;
        public string Edition => item.Edition;
        public bool Recalled => item.Recalled;
        public decimal Price => item.Price;
        public string ISBN => item.ISBN;
        public string PriceText {
            get {
                // Zero or negative prices give null, so a price of 0 shows no price line. A price
                // of 12.5 gives the translated label, a space and 12.50, using the current
                // culture's decimal separator.
                if (Price <= 0)
                    return null;
                var translated = translator.GetText("LendingPrice");
                return $"{translated} {Price:F2}";
            }
        }
    }
}
