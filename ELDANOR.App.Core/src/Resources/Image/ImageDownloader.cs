using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.Resources.Image
{
    /// <summary>
    /// Downloads pictures over HTTP. A reply that is not a success throws, so callers decide
    /// whether a missing picture matters.
    /// </summary>
    public static class ImageDownloader
    {
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// Fetches a picture with the signed-in user's token. A relative url is taken from the
        /// school's server.
        /// </summary>
        public static async Task<byte[]> GetImageBytes(IAuthService authService, string url)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, new Uri(GlobalConfig.Config.Uri, url));
            if (!string.IsNullOrEmpty(authService.Token))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authService.Token);

            using (var response = await httpClient.SendAsync(request))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        /// <summary>
        /// Fetches a branding image only if it changed since version lastChanged, sent as the
        /// ETag the server gave with it. Item1 is the version in the reply's ETag (0 when it
        /// has none); Item2 is null when the server answers 304 Not Modified. A lastChanged of 0
        /// means no copy is stored, so the image is always sent.
        /// </summary>
        public static async Task<Tuple<int, byte[]>> GetLastChangedImage(string url, int lastChanged)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (lastChanged > 0)
                request.Headers.IfNoneMatch.Add(new EntityTagHeaderValue($"\"{lastChanged}\""));

            using (var response = await httpClient.SendAsync(request))
            {
                if (response.StatusCode == HttpStatusCode.NotModified)
                    return Tuple.Create(lastChanged, (byte[])null);

                response.EnsureSuccessStatusCode();

                int.TryParse(response.Headers.ETag?.Tag.Trim('"'), out var version);
                return Tuple.Create(version, await response.Content.ReadAsByteArrayAsync());
            }
        }
    }
}
