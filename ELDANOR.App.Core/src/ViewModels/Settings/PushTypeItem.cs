/*
 * Holds a bindable push type, its on/off state and a display text for one push setting. Each
 * setter raises a change notification only when the new value differs from the stored one. The row
 * also re-announces ToggledState whenever the parent's Items collection changes.
 */
using System;

namespace ELDANOR.App.Core.ViewModels.Settings
{
    public class PushTypeItem : ViewModel
    {
        private PushtypesEnum _pushType;
        private readonly PushTypesViewModel viewModel;
        private bool _toggledState;
        private string _text;

        public PushTypeItem(PushTypesViewModel viewModel)
        {
            this.viewModel = viewModel;

            // Re-raises ToggledState on any change to the parent collection, even when the stored
            // value stays the same, so that bindings read it again.
            this.viewModel.Items.CollectionChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(ToggledState));
            };
        }

        public PushtypesEnum PushType
        {
            get { return _pushType; }
            set
            {
                if (_pushType == value)
                {
                    return;
                }
                _pushType = value;
                OnPropertyChanged();
            }
        }

        public bool ToggledState
        {
            get { return _toggledState; }
            set
            {
                if (_toggledState == value)
                {
                    return;
                }
                _toggledState = value;
                OnPropertyChanged();
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Uses an ordinal comparison, so a value that differs only in letter case still
                // counts as a change and raises a notification.
                if (string.Equals(_text, value, StringComparison.Ordinal))
                {
                    return;
                }

                _text = value;
                OnPropertyChanged();
            }
        }
    }
}
