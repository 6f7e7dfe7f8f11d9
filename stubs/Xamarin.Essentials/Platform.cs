// Stand-in for Xamarin.Essentials' Platform (absent from the served package's netstandard build):
// the Android host calls Init(activity, bundle) at start. The parameters are object so that this
// library needs no Android types; nothing on this headless host needs the activity afterwards.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(object activity, object bundle)
        {
        }
    }
}
