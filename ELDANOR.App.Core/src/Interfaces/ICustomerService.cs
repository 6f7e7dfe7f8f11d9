/*
 * Holds the current customer's info and offers asynchronous initialise, update, clear and
 * public-settings refresh operations; the refresh takes an optional last version.
 */
using System.Threading.Tasks;
using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.Interfaces
{
    public interface ICustomerService
    {
        CustomerInfo Info { get; }

        Task Initialize();

        Task<bool> UpdatePublicSettings(string lastversion = null);

        Task UpdateCustomer(string name, string url, int id);

        Task ClearCustomer();
    }
}
