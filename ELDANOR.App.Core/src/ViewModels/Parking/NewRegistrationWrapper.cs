/*
 * Presents a parking plate row for the newer detail view model, exposing its plate and a status
 * text taken from the parent's text source. With no creation time, the text is the need-to-create
 * message. Otherwise it is the created label and time, followed on a new line by the updated label
 * and time when an update time exists.
 */
using System;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.Data.Models.Parking;

namespace ELDANOR.App.Core.ViewModels.Parking
{
    public class NewRegistrationWrapper : IBaseRegistrationWrapper
    {
        private readonly NewDetailParkingViewModel parent;

        public ParkingPlate Plate { get; }
        public string LicensePlate => Plate.LicensePlate;

        public string AdditionalText
        {
            get
            {
                var whenCreated = Plate.WhenCreated?.GetEldanorDateTimeString();
                var whenUpdated = Plate.WhenUpdated?.GetEldanorDateTimeString();
                var textSource = parent.TextSource;

                if (string.IsNullOrWhiteSpace(whenCreated))
                    return textSource.GetText("ParkingNeedCreate");

                string additionalText = $"{textSource.GetText("WhenCreated")}{whenCreated}";

                if (!string.IsNullOrWhiteSpace(whenUpdated))
                    additionalText += $"{Environment.NewLine}{textSource.GetText("WhenUpdated")}{whenUpdated}";

                return additionalText;
            }
        }

        public NewRegistrationWrapper(ParkingPlate plate, NewDetailParkingViewModel parent)
        {
            Plate = plate;
            this.parent = parent;
        }
    }
}
