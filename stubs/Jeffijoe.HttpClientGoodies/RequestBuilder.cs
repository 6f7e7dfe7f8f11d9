// Stand-in for the Jeffijoe.HttpClientGoodies package (not served here): a fluent builder of a
// real HttpRequestMessage, with only the members the API classes call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Jeffijoe.HttpClientGoodies
{
    public class RequestBuilder
    {
        private readonly List<KeyValuePair<string, object>> queries = new List<KeyValuePair<string, object>>();
        private readonly Dictionary<string, object> segments = new Dictionary<string, object>();
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private HttpMethod method = HttpMethod.Get;
        private string baseUri;
        private string resourceUri = string.Empty;
        private HttpContent content;

        public RequestBuilder Method(HttpMethod method)
        {
            this.method = method;
            return this;
        }

        public RequestBuilder BaseUri(string baseUri)
        {
            this.baseUri = baseUri;
            return this;
        }

        /// <summary>
        /// The resource path, absolute or relative to the base address; {name} placeholders are
        /// filled by AddUriSegment.
        /// </summary>
        public RequestBuilder ResourceUri(string resourceUri)
        {
            this.resourceUri = resourceUri;
            return this;
        }

        public RequestBuilder AddUriSegment(string name, object value)
        {
            segments[name] = value;
            return this;
        }

        public RequestBuilder AddQuery(string name, object value)
        {
            queries.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }

        public RequestBuilder AddQueries(IEnumerable<KeyValuePair<string, object>> values)
        {
            queries.AddRange(values);
            return this;
        }

        public RequestBuilder AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        public RequestBuilder Content(HttpContent content)
        {
            this.content = content;
            return this;
        }

        public HttpRequestMessage ToHttpRequestMessage()
        {
            var path = segments.Aggregate(resourceUri, (p, s) => p.Replace("{" + s.Key + "}", Uri.EscapeDataString(Convert.ToString(s.Value))));
            var uri = baseUri == null ? new Uri(path, UriKind.RelativeOrAbsolute) : new Uri(new Uri(baseUri.EndsWith("/") ? baseUri : baseUri + "/"), path);
            if (queries.Count > 0)
            {
                var query = string.Join("&", queries.Select(q => Uri.EscapeDataString(q.Key) + "=" + Uri.EscapeDataString(Convert.ToString(q.Value))));
                uri = new Uri(uri + (uri.ToString().Contains("?") ? "&" : "?") + query, UriKind.RelativeOrAbsolute);
            }

            var request = new HttpRequestMessage(method, uri) { Content = content };
            foreach (var header in headers)
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            return request;
        }
    }

    /// <summary>
    /// A reply whose status is not a success.
    /// </summary>
    public class HttpResponseException : Exception
    {
    }
}
