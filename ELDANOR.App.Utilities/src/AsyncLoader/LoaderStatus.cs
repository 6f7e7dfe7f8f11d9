namespace ELDANOR.App.Utilities.AsyncLoader
{
    /// <summary>
    /// Where a load stands; AsyncLoaderView shows the view that matches.
    /// </summary>
    public enum LoaderStatus
    {
        /// <summary>
        /// Nothing has been loaded yet, so nothing is shown.
        /// </summary>
        None,
        Loading,
        Success,
        Empty,
        Error
    }
}
