// Stand-in for the Xam.Plugins.Forms.ImageCircle package (not served here): an image a phone
// crops to a circle. The app sets only Image's own properties on it.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
