using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ELDANOR.App.Core.ViewModels
{
    /// <summary>
    /// Light base for bindable objects: only raises PropertyChanged.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so a page can ask its bindings to read a value again. Without a name, the name
        /// of the calling member is used.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
