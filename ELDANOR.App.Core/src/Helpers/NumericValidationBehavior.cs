/*
 * A Xamarin.Forms behavior that keeps an Entry's text digits-only. It hooks TextChanged while
 * attached and unhooks it on detach, and when the new text holds any non-digit it removes the last
 * character.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Helpers
{
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // Empty or whitespace-only text is left alone, so clearing the field still works.
            if (string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                return;
            }

            // Char.IsDigit rejects signs and separators, so "-" and "1.5" are not accepted, and
            // "12a" becomes "12".
            var isValid = args.NewTextValue.ToCharArray().All(x => Char.IsDigit(x));

            ((Entry)sender).Text = isValid ? args.NewTextValue : args.NewTextValue.Remove(args.NewTextValue.Length - 1);
        }
    }
}
