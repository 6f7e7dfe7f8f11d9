using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Vouchers;

namespace ELDANOR.App.Core.ViewModels.Vouchers
{
    /// <summary>
    /// Lists the user's vouchers by date, with a pause entry wherever a voucher does not start the
    /// day after the one before it ends.
    /// </summary>
    public class VouchersViewModel : BaseViewModel
    {
        private readonly IVoucherApi voucherApi;
        private VoucherPeriodWrapper[] vouchers = new VoucherPeriodWrapper[0];

        public VouchersViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IVoucherApi voucherApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.voucherApi = voucherApi;
            Loader = new ViewModelLoader<VoucherItem[]>();
        }

        public ViewModelLoader<VoucherItem[]> Loader { get; }

        protected override bool ShowLoadingOnInit()
        {
            return false;
        }

        public VoucherPeriodWrapper[] Vouchers
        {
            get => vouchers;
            private set => SetProperty(ref vouchers, value);
        }

        public string EmptyStateTextSource => Translate("VouchersViewModelEmptyStateMessage");

        public override void OnTextSourceChanged()
        {
            base.OnTextSourceChanged();
            OnPropertyChanged(nameof(EmptyStateTextSource));
        }

        /// <summary>
        /// The vouchers page does not initialise its view model itself, so the vouchers load each
        /// time the page comes into view.
        /// </summary>
        public override async void Focused()
        {
            base.Focused();

            await Initialize();
        }

        protected override async Task Init()
        {
            if (!ReadyToRunWebservice())
            {
                return;
            }

            await Loader.Load(voucherApi.GetVouchers, SetItems);
        }

        private void SetItems(VoucherItem[] items)
        {
            Vouchers = CreatePeriods(items ?? new VoucherItem[0]).ToArray();
        }

        /// <summary>
        /// Orders the vouchers by start date and puts a pause between two vouchers with days
        /// between them. A voucher ending on the 1st followed by one starting on the 2nd gets no
        /// pause; one starting on the 6th gets a pause from the 2nd to the 5th.
        /// </summary>
        private static IEnumerable<VoucherPeriodWrapper> CreatePeriods(IEnumerable<VoucherItem> items)
        {
            VoucherItemWrapper previous = null;

            foreach (var item in items.OrderBy(i => i.RealStartDate))
            {
                var voucher = new VoucherItemWrapper(item);

                if (previous != null && voucher.Start.Date > previous.End.Date.AddDays(1))
                {
                    yield return new PausedVoucherWrapper(previous.End.Date.AddDays(1), voucher.Start.Date.AddDays(-1));
                }

                yield return voucher;
                previous = voucher;
            }
        }
    }
}
