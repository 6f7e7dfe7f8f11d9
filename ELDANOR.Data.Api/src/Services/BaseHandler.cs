/*
 * Base for response handlers bound to one version: HandleResponse checks that the response's
 * version equals the version fixed at construction, then passes it to the subclass's
 * InvokeHandler. A mismatch throws InvalidOperationException and no handler runs.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.Data.Api.Transactions;

namespace ELDANOR.Data.Api.Services
{
    public abstract class BaseHandler
    {
        protected BaseHandler(int version)
        {
            this.Version = version;
        }

        public int Version { get; private set; }
        public PayloadData Payload { get; set; }
        public Task HandleResponse(WebResponse response)
        {
            if(response.Version != this.Version)
            {
                throw new InvalidOperationException("This isn't the handler for this response. Check the version, dummy!");
            }

            return this.InvokeHandler(response);
        }
        protected abstract Task InvokeHandler(WebResponse result);
    }
}
