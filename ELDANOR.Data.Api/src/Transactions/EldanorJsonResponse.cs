/*
 * Carries a JSON reply as text: the constructor stores one string as both result and JsonResponse.
 * Result is overridden to read JsonResponse, so setting JsonResponse later changes it, and
 * GetModel deserializes that text.
 */
using System.Net;
using Newtonsoft.Json;
using ELDANOR.Common;

namespace ELDANOR.Data.Api.Transactions
{
    public class EldanorJsonResponse : EldanorRawResponse<string>
    {
        public EldanorJsonResponse(ELDANORExceptionCode statusCode, HttpStatusCode httpStatusCode, string result = null, int version = 1) 
            : base(statusCode, httpStatusCode, version, result, result)
        {

        }

        public EldanorJsonResponse()
        { }

        /// <summary>
        /// Returns the RAW json message as a string.
        /// </summary>
        public override string Result => JsonResponse;

        public T GetModel<T>()
        {
            return JsonConvert.DeserializeObject<T>(Result);
        }
    }
}
