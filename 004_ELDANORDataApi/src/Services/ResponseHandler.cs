using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.Data.Api.Transactions;

namespace ELDANOR.Data.Api.Services
{
    public class ResponseHandler<T> : BaseHandler
    {
        private readonly Func<ELDANORExceptionCode, T, Task> operation;

        public ResponseHandler(int version, Func<ELDANORExceptionCode, T, Task> operation) : base(version)
        {
            this.operation = operation;
        }

        protected override async Task InvokeHandler(WebResponse result)
        {
            // The body is deserialized before the status is read, so malformed JSON throws and the
            // operation is never invoked.
            var json = JsonConvert.DeserializeObject<T>(result.JsonResponse);
            // Only the status code of this result is used; the operation receives it together with
            // the already deserialized data.
            var x = WebService.WebserviceResult(result.JsonResponse, result.StatusCode, result.Version);
            await this.operation.Invoke(x.StatusCode, json);
        }
    }
}
