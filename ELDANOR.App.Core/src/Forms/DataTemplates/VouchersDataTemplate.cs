using ELDANOR.App.Core.Forms.Controls.Vouchers;
using ELDANOR.App.Core.ViewModels.Vouchers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.DataTemplates
{
    /// <summary>
    /// Picks the cell for each entry of the voucher list: the pause cell for a pause between two
    /// vouchers, the voucher cell with its module and dates for everything else.
    /// </summary>
    public class VouchersDataTemplate : DataTemplateSelector
    {
        private readonly DataTemplate voucherTemplate = new DataTemplate(typeof(ExamPeriodVoucherItemCell));
        private readonly DataTemplate pauseTemplate = new DataTemplate(typeof(PausedVoucherItemCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is PausedVoucherWrapper ? pauseTemplate : voucherTemplate;
        }
    }
}
