/*
 * Asynchronously resizes raw image bytes and loads the logo at a requested float size.
 */
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface IImageService
    {
        Task<byte[]> ResizeImage(byte[] imageData, float width, float height);
        Task<byte[]> LoadLogo(float width, float height);
    }
}
