// Stand-in for the ZXing.Net.Mobile package (not served here): the Android host hands it the
// answers to permission requests. The stand-in scanner asks for no camera permission, so there is
// never a request waiting; the grant results are typed Array because the stand-in has no Android
// types.
using System;

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults)
        {
        }
    }
}
