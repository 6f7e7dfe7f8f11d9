// Stand-in for what an Android phone gives MSAL for a sign-in with Microsoft (no Android here): the
// browser tab in which the user signs in, shown on the device's screen as a window with fields for
// the account and password and a way to cancel, and the phone's route to login.microsoftonline.com,
// which here leads to the identity platform's stand-in at the --server address.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ELDANOR.App.Core.Services;
using ELDANOR.Data.Api.API;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensibility;
using Xamarin.Forms;

namespace ELDANOR.Device
{
    public class MicrosoftSignIn : IMsalHttpClientFactory, ICustomWebUi
    {
        private readonly HttpClient http = new HttpClient(new ToServer { InnerHandler = new HttpClientHandler { AllowAutoRedirect = false } });

        /// <summary>
        /// The sign-in window while it is open; the device shows it above the app.
        /// </summary>
        public static ContentPage Window { get; private set; }

        private static Action cancelWindow;

        /// <summary>
        /// The back key closes an open window as Cancel does; false when none is open.
        /// </summary>
        public static bool Back()
        {
            var open = Window != null;
            if (open)
                cancelWindow();
            return open;
        }

        /// <summary>
        /// Hands the phone's HTTP client factory and sign-in window to the app's AzureAuthService; a
        /// window left open by an app that ran before is gone.
        /// </summary>
        public static void Install()
        {
            Window = null;
            var signIn = new MicrosoftSignIn();
            AzureAuthService.HttpClientFactory = signIn;
            AzureAuthService.WebUi = signIn;
        }

        public HttpClient GetHttpClient() => http;

        /// <summary>
        /// Opens the window at the authorize address MSAL made. Signing in posts the account and
        /// password there, as the sign-in page's form does; the redirect to the app that a right one
        /// gets closes the window with the code, a refusal is shown in it. Cancel (or the back key)
        /// closes it and MSAL is told so.
        /// </summary>
        public Task<Uri> AcquireAuthorizationCodeAsync(Uri authorizationUri, Uri redirectUri, CancellationToken cancellationToken)
        {
            var done = new TaskCompletionSource<Uri>(TaskCreationOptions.RunContinuationsAsynchronously);
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                var account = new Entry { Placeholder = "Email, phone or Skype" };
                var password = new Entry { Placeholder = "Password", IsPassword = true };
                var message = new Label();
                var signIn = new Button { Text = "Sign in" };
                var cancel = new Button { Text = "Cancel" };
                var window = new ContentPage
                {
                    Title = "Microsoft: sign in",
                    Content = new StackLayout { Children = { new Label { Text = "Sign in to continue to the app" }, account, password, message, signIn, cancel } }
                };
                bool Close()
                {
                    var open = Window == window;
                    if (open)
                        Window = null;
                    return open;
                }
                signIn.Clicked += async (s, e) =>
                {
                    var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "login", account.Text ?? "" }, { "passwd", password.Text ?? "" } });
                    var reply = await http.PostAsync(authorizationUri, form);
                    if (reply.StatusCode == HttpStatusCode.Redirect && Close())
                        done.TrySetResult(reply.Headers.Location);
                    else
                        message.Text = await reply.Content.ReadAsStringAsync();
                };
                void Cancel()
                {
                    if (Close())
                        done.TrySetCanceled();
                }
                cancel.Clicked += (s, e) => Cancel();
                cancellationToken.Register(() => Xamarin.Forms.Device.BeginInvokeOnMainThread(Cancel));
                cancelWindow = Cancel;
                Window = window;
            });
            return done.Task;
        }

        /// <summary>
        /// Sends each request to the same path and query at the scheme, host and port of the
        /// --server address (AzureApi.BaseUrl), where the identity platform's stand-in answers.
        /// </summary>
        private class ToServer : DelegatingHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var server = new Uri(AzureApi.BaseUrl);
                request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
