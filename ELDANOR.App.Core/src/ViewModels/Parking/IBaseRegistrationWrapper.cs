/*
 * Read-only display of a registration's license plate and additional text.
 */
namespace ELDANOR.App.Core.ViewModels.Parking
{
    public interface IBaseRegistrationWrapper
    {
        string LicensePlate { get; }

        string AdditionalText { get; }
    }
}
