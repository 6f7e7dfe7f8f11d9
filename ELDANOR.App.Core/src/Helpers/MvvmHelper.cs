/*
 * Subscribes to change notifications for one named property and returns a handle that
 * unsubscribes. The local handler ignores other property names and calls onChange, and disposing
 * the returned DisposableAction removes that same handler.
 */
using System;
using System.ComponentModel;
using ELDANOR.App.Core.General;

namespace ELDANOR.App.Core.Helpers
{
    public static class MvvmHelper
    {
        public static IDisposable Listen(this INotifyPropertyChanged viewModel, string propertyName, Action onChange)
        {
            void Handler(object s, PropertyChangedEventArgs e)
            {
                // A null or empty name, as sent for all-properties notifications, does not match a
                // specific name.
                if (e.PropertyName != propertyName)
                {
                    return;
                }
                onChange();
            }
            viewModel.PropertyChanged += Handler;
            return new DisposableAction(
                () => viewModel.PropertyChanged -= Handler
            );
        }
    }
}
