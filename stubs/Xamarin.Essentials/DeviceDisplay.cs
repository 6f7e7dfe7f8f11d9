// Stand-in for Xamarin.Essentials' DeviceDisplay (the served package throws): the screen's
// density, 1 unless a device program sets another display.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1d);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double density)
        {
            Density = density;
        }

        /// <summary>Pixels per device-independent unit.</summary>
        public double Density { get; }
    }
}
