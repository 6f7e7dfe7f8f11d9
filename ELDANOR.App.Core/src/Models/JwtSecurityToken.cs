using System.Collections.Generic;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// The payload of the login token. The members keep the claim names of the JSON; aud holds
    /// the user types as numbers, read as strings ("0" employee, "1" student).
    /// </summary>
    public class JwtSecurityToken
    {
        public string name { get; set; }

        public List<string> aud { get; set; }
    }
}
