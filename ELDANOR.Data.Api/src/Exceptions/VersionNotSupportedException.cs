using System;

namespace ELDANOR.Data.Api.Exceptions
{
    /// <summary>
    /// The server only accepts another version of a resource, and no handler for it was given.
    /// </summary>
    public class VersionNotSupportedException : Exception
    {
        public VersionNotSupportedException(int supportedVersion, object resourceUrl)
            : base($"{resourceUrl} is only supported in version {supportedVersion}")
        {
        }
    }
}
