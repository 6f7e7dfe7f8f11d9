namespace ELDANOR.Data.Api.Config
{
    /// <summary>
    /// Api Configuration
    /// </summary>
    public interface IApiConfig
    {
        /// <summary>
        /// Username
        /// </summary>
        string Username { get; }
        /// <summary>
        /// Base64 encoded username
        /// </summary>
        string Base64Username { get; }
        /// <summary>
        /// Token
        /// </summary>
        string Token { get; }
        /// <summary>
        /// Base url
        /// </summary>
        string BaseUrl { get; }
    }
}
