/*
 * Wraps one SchemaActive with a Checked flag for a selectable list. DisplayName is read through
 * from the wrapped item.
 */
using ELDANOR.Data.Models.App;

namespace ELDANOR.App.Core.ViewModels.Sms
{
    public class SchemaActiveWrapper : ViewModel
    {
        private SchemaActive _item;
        private bool _checked;

        /// <summary>
        /// Returns null when no item is set.
        /// </summary>
        public string DisplayName => Item?.DisplayName;

        public SchemaActive Item
        {
            get { return _item; }
            set
            {
                // Equals(object, object) skips the update when both are the same reference, both
                // are null, or the item type's Equals reports a match.
                if (Equals(_item, value))
                {
                    return;
                }
                _item = value;
                // DisplayName is derived from Item, so replacing Item must also notify
                // DisplayName.
                OnPropertyChanged(nameof(DisplayName));
                OnPropertyChanged();
            }
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                OnPropertyChanged();
            }
        }

        public SchemaActiveWrapper(SchemaActive item)
        {
            Item = item;
        }
    }
}
