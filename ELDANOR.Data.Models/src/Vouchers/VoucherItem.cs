/*
 * One voucher with its education, module, course dates, voucher dates and future and test flags.
 * RealStartDate and RealEndDate choose which dates count.
 */
using System;

namespace ELDANOR.Data.Models.Vouchers
{
    public class VoucherItem
    {
        public int? SliId { get; set; }
        public string EducationType { get; set; }
        public string Education { get; set; }
        public string Module { get; set; }
        public int ModuleNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime VoucherStartDate { get; set; }
        public DateTime VoucherEndDate { get; set; }
        public int VoucherNumber { get; set; }
        public bool Future { get; set; }
        public bool Test { get; set; }

        /// <summary>
        /// Returns VoucherStartDate every time; StartDate is never consulted.
        /// </summary>
        public DateTime RealStartDate
        {
            get { return VoucherStartDate; }
        }

        /// <summary>
        /// Uses EndDate when it has a value and otherwise falls back to VoucherEndDate. For
        /// example, with EndDate null and VoucherEndDate on day X, it returns day X.
        /// </summary>
        public DateTime RealEndDate
        {
            get { return EndDate ?? VoucherEndDate; }
        }
    }
}
