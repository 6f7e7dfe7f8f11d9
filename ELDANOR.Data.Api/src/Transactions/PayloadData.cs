/*
 * Holds a request body and URL parameters; the parameter list starts empty rather than null.
 */
using System.Collections.Generic;

namespace ELDANOR.Data.Api.Transactions
{
    public sealed class PayloadData
    {
        public object Body { get; set; }

        public List<UrlParameter> UrlParameters { get; set; } = new List<UrlParameter>();
    }
}
