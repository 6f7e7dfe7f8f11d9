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
            // The status is read first; a body that is not valid JSON leaves the data at its default
            // value so the operation is still invoked.
            var status = WebService.WebserviceResult(result.JsonResponse, result.StatusCode, result.Version);
            T json = default(T);
            try
            {
                json = JsonConvert.DeserializeObject<T>(result.JsonResponse);
            }
            catch (JsonException)
            {
            }
            // Only the status code of this result is used; the operation receives it together with
            // the deserialized data.
            await this.operation.Invoke(status.StatusCode, json);
        }
    }
}
