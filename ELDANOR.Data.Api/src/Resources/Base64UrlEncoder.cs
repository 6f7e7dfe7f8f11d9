using System;
using System.Text;

namespace ELDANOR.Data.Api.Resources
{
    /// <summary>
    /// Base64url (RFC 4648, section 5) without padding, as the server reads query values and
    /// bodies and as a JWT carries its payload.
    /// </summary>
    public static class Base64UrlEncoder
    {
        public static string Encode(string value)
        {
            return value == null ? null : Encode(Encoding.UTF8.GetBytes(value));
        }

        public static string Encode(byte[] bytes)
        {
            return bytes == null ? null : Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public static string Decode(string value)
        {
            var base64 = value.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
