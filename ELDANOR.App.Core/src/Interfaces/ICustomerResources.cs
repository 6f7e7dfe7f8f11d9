/*
 * Exposes three Xamarin.Forms image sources and raises PropertyChanged so bindings can update;
 * initialisation reports a boolean, and teardown is asynchronous.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Interfaces
{
    public interface ICustomerResources : INotifyPropertyChanged
    {
        ImageSource Logo { get; }

        ImageSource LoginBackground { get;  }

        ImageSource MenuBackground { get; }

        Task<bool> InitializeResources();

        Task DisposeResources();
    }
}
