using System.Threading.Tasks;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to news.
    /// </summary>
    public interface INewsApi
    {
        Task<NewsItem[]> GetNewsFeed();
        /// <summary>
        /// Fetches one item by its numeric id; GetNewsFeed returns all of them.
        /// </summary>
        Task<NewsItem> GetNewsEntity(int newsId);
        Task<NewsSettings> GetNewsSettings();
    }
}
