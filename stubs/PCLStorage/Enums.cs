// Stand-in for the PCLStorage package (not served here): the enums the app passes and compares.
namespace PCLStorage
{
    public enum CreationCollisionOption
    {
        ReplaceExisting,
        OpenIfExists,
    }

    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists,
    }

    public enum FileAccess
    {
        Read,
        ReadAndWrite,
    }
}
