using System.Collections.Generic;
using ELDANOR.Common;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// The other payload shape of the login token, whose aud holds UserTypes values.
    /// </summary>
    public class Token
    {
        public string name { get; set; }

        public List<UserTypes> aud { get; set; }
    }
}
