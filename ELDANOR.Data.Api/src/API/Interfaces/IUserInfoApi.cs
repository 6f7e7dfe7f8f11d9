/*
 * Declares reading the user's profile, courses and edit settings, and writing profile changes and
 * a new image as raw bytes, plus DeletePendImage.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Userinfo;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to userInfo.
    /// </summary>
    public interface IUserInfoApi
    {
        Task<UserInfoItem> GetUserInfo();

        Task<UserinfoCourse[]> GetUserCourses();

        Task<UserInfoSettings> GetUserInfoSettings();

        Task UpdateUserInfo(UpdateUserInfoCommand item);

        Task UpdateUserImage(byte[] imageBytes);

        Task DeletePendImage();
    }
}
