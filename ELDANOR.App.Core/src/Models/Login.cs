using System;
using ELDANOR.Data.Models.App;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// The signed-in user as stored in Login.JSON: the server's token, the push token last sent,
    /// when the settings were last fetched, and the settings themselves.
    /// </summary>
    public class Login
    {
        public string Token { get; set; }

        public string PushToken { get; set; }

        public DateTime LastUpdated { get; set; }

        public AppSettings AppSettings { get; set; }
    }
}
