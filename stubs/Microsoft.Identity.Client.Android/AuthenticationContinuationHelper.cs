// Stand-in for MSAL's Android part (not in the served net build of Microsoft.Identity.Client):
// on Android it hands the browser's sign-in result back to MSAL. Sign-in here runs in MSAL's own
// desktop flow, so there is nothing to hand back.
using Android.App;
using Android.Content;

namespace Microsoft.Identity.Client
{
    public static class AuthenticationContinuationHelper
    {
        public static void SetAuthenticationContinuationEventArgs(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}
