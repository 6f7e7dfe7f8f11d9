namespace ELDANOR.Data.Api.Transactions
{
    /// <summary>
    /// Only sets the resource and version; Payload stays null, so a get request carries no body
    /// unless one is assigned later.
    /// </summary>
    public class EldanorGetRequest : EldanorRawRequest
    {
        /// <summary>
        /// Initialize a new instance of a ELDANOR get request.
        /// </summary>
        /// <param name="resourceUrl">The resource to request.</param>
        /// <param name="version">(Optional) The version of the API to use for that request.</param>
        public EldanorGetRequest(object resourceUrl, int version = 1)
            : base(resourceUrl, version)
        { }
    }
}
