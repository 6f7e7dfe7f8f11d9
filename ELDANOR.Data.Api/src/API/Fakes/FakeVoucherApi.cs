/*
 * Returns a fixed list of five vouchers after a fixed delay. Each call builds new VoucherItem
 * objects, so callers can change the result freely. All five share the same SliId, education and
 * module fields. They differ only in their dates and in ModuleNumber and VoucherNumber, which both
 * run from 1 to 5.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.Vouchers;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakeVoucherApi : IVoucherApi
    {
        public async Task<VoucherItem[]> GetVouchers()
        {
            // Task.Delay(500) frees the calling thread and resumes about half a second later.
            // There is no cancellation, so callers always wait for the full delay.
            await Task.Delay(500);

            var voucher1 = new VoucherItem
            {
                VoucherStartDate = new DateTime(2018, 1, 10),
                VoucherEndDate = new DateTime(2018, 7, 5),
                SliId = 123,
                EducationType = "DU",
                Education = "1",
                Module = "Mo",
                ModuleNumber = 1,
                VoucherNumber = 1,
            };

            var voucher2 = new VoucherItem
            {
                VoucherStartDate = new DateTime(2018, 9, 6),
                VoucherEndDate = new DateTime(2019, 2, 1),
                SliId = 123,
                EducationType = "DU",
                Education = "1",
                Module = "Mo",
                ModuleNumber = 2,
                VoucherNumber = 2,
            };

            var voucher3 = new VoucherItem
            {
                VoucherStartDate = new DateTime(2019, 2, 2),
                VoucherEndDate = new DateTime(2019, 5, 30),
                SliId = 123,
                EducationType = "DU",
                Education = "1",
                Module = "Mo",
                ModuleNumber = 3,
                VoucherNumber = 3,
            };

            var voucher4 = new VoucherItem
            {
                VoucherStartDate = new DateTime(2019, 5, 31),
                VoucherEndDate = new DateTime(2019, 8, 28),
                SliId = 123,
                EducationType = "DU",
                Education = "1",
                Module = "Mo",
                ModuleNumber = 4,
                VoucherNumber = 4,
            };

            var voucher5 = new VoucherItem
            {
                VoucherStartDate = new DateTime(2019, 9, 3),
                VoucherEndDate = new DateTime(2019, 11, 14),
                SliId = 123,
                EducationType = "DU",
                Education = "1",
                Module = "Mo",
                ModuleNumber = 5,
                VoucherNumber = 5,
            };

            // The items are ordered by start date and never overlap. Vouchers 3 and 4 each start
            // the day after the previous one ends. Gaps come before voucher 2, about two months,
            // and before voucher 5, six days.
            var vouchersData = new[] { voucher1, voucher2, voucher3, voucher4, voucher5 };

            return vouchersData;
        }
    }
}
