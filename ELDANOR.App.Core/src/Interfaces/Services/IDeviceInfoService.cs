/*
 * Describes device and platform details: version strings, operating system and network state,
 * device identity, push token registration and permission, and opening a store.
 */
using System.Threading.Tasks;
using ELDANOR.Common;
using ELDANOR.Data.Models.App;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface IDeviceInfoService
    {
        string AppVersion { get; }
        string BuildVersion { get; }
        int OperatingSystem { get; }
        bool IsNetworkAvailable { get; }
        string DeviceId { get; }
        string DeviceName { get; }
        /// <summary>
        /// Registering a push token needs a username, while unregistering needs only the settings.
        /// </summary>
        Task UpdatePushToken(AppPushSettings settings, string username);
        Task UnregisterPushToken(AppPushSettings settings);
        PhoneTypeClass DevicePlatform { get; }
        void OpenPelvarexStore();
        Task<string> GetDeviceToken();
        Task<bool> AcceptPush();
        bool IsPelvarex();
    }
}
