/*
 * Base for requests: holds the resource as an untyped object, an API version, an optional payload
 * and a username flag that starts true.
 */
namespace ELDANOR.Data.Api.Transactions
{
    public abstract class EldanorRawRequest
    {
        protected EldanorRawRequest(object resourceUrl, int version)
        {
            ResourceUrl = resourceUrl;
            XUMSVersion = version;
            IncludeUsername = true;
        }

        public object ResourceUrl { get; set; }

        public int XUMSVersion { get; set; }

        public PayloadData Payload { get; set; }

        public bool IncludeUsername { get; set; }
    }
}
