/*
 * Wraps raw bytes as the typed result and passes null as the JSON text, so JsonResponse stays
 * null.
 */
using System.Net;
using ELDANOR.Common;

namespace ELDANOR.Data.Api.Transactions
{
    public class EldanorByteResponse : EldanorRawResponse<byte[]>
    {
        public EldanorByteResponse(ELDANORExceptionCode statusCode, HttpStatusCode httpStatusCode, byte[] result, int version) 
            : base(statusCode, httpStatusCode, version, result, null)
        {
            
        }
    }
}
