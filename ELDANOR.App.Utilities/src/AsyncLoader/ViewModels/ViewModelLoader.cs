using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ELDANOR.App.Utilities.AsyncLoader.ViewModels
{
    /// <summary>
    /// Loads one piece of data for a view model and keeps the Status and Error an AsyncLoaderView
    /// binds to.
    /// </summary>
    public class ViewModelLoader<T> : INotifyPropertyChanged
    {
        private readonly Func<T, bool> isEmpty;
        private LoaderStatus status;
        private Exception error;

        /// <summary>
        /// isEmpty tells when loaded data counts as empty. Without it, null and a collection with
        /// no items are empty.
        /// </summary>
        public ViewModelLoader(Func<T, bool> isEmpty = null)
        {
            this.isEmpty = isEmpty ?? IsNullOrNoItems;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public LoaderStatus Status
        {
            get => status;
            private set
            {
                if (status == value)
                    return;

                status = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The failure of the last load, or null when it succeeded.
        /// </summary>
        public Exception Error
        {
            get => error;
            private set
            {
                if (Equals(error, value))
                    return;

                error = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the data and hands it to set, also when it is empty. A failure in either step
        /// does not throw: it becomes Error, the status becomes Error and the exception is
        /// returned. On success null is returned.
        /// </summary>
        public async Task<Exception> Load(Func<Task<T>> get, Action<T> set)
        {
            Error = null;
            Status = LoaderStatus.Loading;

            try
            {
                var data = await get();
                set(data);
                Status = isEmpty(data) ? LoaderStatus.Empty : LoaderStatus.Success;
                return null;
            }
            catch (Exception e)
            {
                Error = e;
                Status = LoaderStatus.Error;
                return e;
            }
        }

        private static bool IsNullOrNoItems(T data)
        {
            if (data == null)
                return true;

            return data is IEnumerable items && !items.GetEnumerator().MoveNext();
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
