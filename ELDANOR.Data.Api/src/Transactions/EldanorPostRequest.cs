/*
 * Builds a request whose payload body is the given object's JSON text, or the object itself when
 * serializeToJson is false.
 */
using Newtonsoft.Json;

namespace ELDANOR.Data.Api.Transactions
{
    public class EldanorPostRequest : EldanorRawRequest
    {
        public EldanorPostRequest(object resourceUrl, object body = null, bool serializeToJson = true, int version = 1)
            : base(resourceUrl, version)
        {
            // A null body gives no payload at all, so there is no URL parameter list either.
            if (body == null)
            {
                Payload = null;
            }
            else
            {
                Payload = new PayloadData()
                {
                    Body = serializeToJson ? JsonConvert.SerializeObject(body) : body
                };
            }
        }
    }
}
