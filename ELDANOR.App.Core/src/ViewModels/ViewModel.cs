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

        /// <summary>
        /// Stores the value and raises PropertyChanged for the calling property; an equal value
        /// changes nothing and gives false.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
