namespace Eldanor_App_Droid
{
    /// <summary>
    /// The name under which the Android build tools publish the app's resource ids, which
    /// MainActivity imports; the ids themselves are those of ELDANOR.App.Droid.Resource.
    /// </summary>
    public class Resource : ELDANOR.App.Droid.Resource
    {
    }
}
