using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Keeps the chosen school in Customer.JSON, so it is still known after a restart. The login
    /// API is taken at construction, which is why demo mode binds a new instance.
    /// </summary>
    public class CustomerService : ICustomerService
    {
        private const string FileNameCustomer = "Customer.JSON";

        private readonly ILoginApi loginApi;
        private readonly IFileManager fileManager;
        private bool initialized;

        public CustomerService(ILoginApi loginApi, IFileManager fileManager)
        {
            this.loginApi = loginApi;
            this.fileManager = fileManager;
        }

        public CustomerInfo Info { get; private set; }

        /// <summary>
        /// Reads the stored school once; later calls keep what is in memory.
        /// </summary>
        public async Task Initialize()
        {
            if (initialized)
                return;

            var json = await fileManager.ReadFromFile(FileNameCustomer);
            if (!string.IsNullOrEmpty(json))
                Info = JsonHandler.DeserializeObject<CustomerInfo>(json);

            initialized = true;
        }

        /// <summary>
        /// Asks the school's server for its public settings. A null reply leaves the stored
        /// settings as they were and returns false; errors reach the caller.
        /// </summary>
        public async Task<bool> UpdatePublicSettings(string lastversion = null)
        {
            var settings = await loginApi.GetPublicSettings(lastversion);
            if (settings == null)
                return false;

            Info.PublicSettings = settings;
            await fileManager.SaveFile(Info, FileNameCustomer);
            return true;
        }

        /// <summary>
        /// Replaces the school; the settings of the previous one are dropped with it.
        /// </summary>
        public async Task UpdateCustomer(string name, string url, int id)
        {
            Info = new CustomerInfo
            {
                CustomerName = name,
                Url = url,
                CustomerId = id
            };
            await fileManager.SaveFile(Info, FileNameCustomer);
        }

        public async Task ClearCustomer()
        {
            Info = null;
            // Saving null deletes the file.
            await fileManager.SaveFile(null, FileNameCustomer);
        }
    }
}
