/*
 * A user's display name, login, image and contact details together with the vouchers they hold.
 */
namespace ELDANOR.Data.Models.Vouchers
{
    public class UserVoucherItem
    {
        public string DisplayName { get; set; }
        public string Login { get; set; }
        public string ImageUrl { get; set; }
        public string MobilePhone { get; set; }
        public string Activity { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Starts as an empty array, not null, so it can be looped over without a check unless a
        /// caller assigns null.
        /// </summary>
        public VoucherItem[] Vouchers { get; set; } = new VoucherItem[0];
    }
}
