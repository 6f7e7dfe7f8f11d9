// Stand-in for the Plugin.SegmentedControl package (not served here): the Android host's start-up
// call, which on a phone registers the renderer; kept in this project, as nothing else of the
// Android assembly is used.
namespace SegmentedControl.FormsPlugin.Android
{
    public class SegmentedControlRenderer
    {
        public static void Init()
        {
        }
    }
}
