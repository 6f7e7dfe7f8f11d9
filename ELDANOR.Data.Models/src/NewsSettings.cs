/*
 * Settings for one news feed: its URL, description, days back, access token and download id, all
 * held as strings.
 */
namespace ELDANOR.Data.Models
{
    public class NewsSettings
    {
        public string FeedUrl { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// DaysBack is text, so callers must parse it to get a number.
        /// </summary>
        public string DaysBack { get; set; }
        public string AccessToken { get; set; }
        public string RssFeedDownloadsId { get; set; }
    }
}
