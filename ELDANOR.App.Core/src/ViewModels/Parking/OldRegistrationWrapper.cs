/*
 * Wraps a registration from the old parking API as a row of the old detail view model. Its plate
 * is the first entry of the registration's plate list, so reading it throws for a registration
 * with no plates. The status text is need-to-create when there is no creation time, then
 * need-to-update when the item is flagged. Otherwise it is the created time, plus the updated time
 * on a second line. Edits go to the parent's UpdatePermit keyed by Parking_Users_ID.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Models.Parking;

namespace ELDANOR.App.Core.ViewModels.Parking
{
    public class OldRegistrationWrapper : BaseRegistrationWrapper
    {
        public Registration Item { get; }

        public override string LicensePlate => Item.Plates[0];

        public override string AdditionalText
        {
            get
            {
                var whenCreated = Item.WhenCreated?.GetEldanorDateTimeString();
                var whenUpdated = Item.WhenUpdated?.GetEldanorDateTimeString();
                var textSource = Parent.TextSource;

                if (string.IsNullOrWhiteSpace(whenCreated))
                    return textSource.GetText("ParkingNeedCreate");

                if (!string.IsNullOrWhiteSpace(whenCreated) && Item.NeedToBeUpdated)
                    return textSource.GetText("ParkingNeedUpdate");

                string additionalText = $"{textSource.GetText("WhenCreated")}{whenCreated}";

                if (!string.IsNullOrWhiteSpace(whenUpdated))
                    additionalText += $"{Environment.NewLine}{textSource.GetText("WhenUpdated")}{whenUpdated}";

                return additionalText;
            }
        }

        protected override Task UpdatePermit(string licensePlate)
        {
            return Parent.UpdatePermit(Item.Parking_Users_ID, licensePlate);
        }

        public OldRegistrationWrapper(Registration item, OldDetailParkingViewModel parent) : base(parent)
        {
            Item = item;
        }
    }
}
