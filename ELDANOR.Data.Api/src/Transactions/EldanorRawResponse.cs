/*
 * Describes a call's outcome: the base class holds the application status code, HTTP status,
 * version and JSON text. The generic subclass adds a typed Result that only its constructor sets.
 */
using System.Net;
using ELDANOR.Common;

namespace ELDANOR.Data.Api.Transactions
{
    public class EldanorRawResponse
    {
        public EldanorRawResponse(ELDANORExceptionCode statusCode, HttpStatusCode httpStatusCode, int version, string json)
        {
            StatusCode = statusCode;
            HttpStatusCode = httpStatusCode;
            Version = version;
            JsonResponse = json;
        }

        public EldanorRawResponse()
        { }

        public string JsonResponse { get; set; }

        public ELDANORExceptionCode StatusCode { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }

        public int Version { get; set; }

        public override string ToString()
        {
            // Writes one labelled line per field and shows the HTTP code as number then name, for
            // example (404) NotFound.
            return
                $"\r\nELDANOR Code: {StatusCode}\r\nHTTP Code: ({(int) HttpStatusCode}) {HttpStatusCode}\r\nVersion: {Version}\r\nJson: {JsonResponse}\r\n";
        }

    }

    public class EldanorRawResponse<T> : EldanorRawResponse
    {
        public EldanorRawResponse(ELDANORExceptionCode statusCode, HttpStatusCode httpStatusCode, int version, T result, string json)
            : base(statusCode, httpStatusCode, version, json)
        {
            Result = result;
        }
        
        public EldanorRawResponse() // must be parameterless for models used in serialization/deserialization
        { }

        /// <summary>
        /// Get-only, so the parameterless constructor leaves it at default(T); subclasses may
        /// override it.
        /// </summary>
        public virtual T Result { get; }
    }
}
