using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Dialogs
{
    /// <summary>
    /// A popup that asks for one line of text: the Title and Message above a field, with OK and
    /// cancel buttons. The dialog closes itself; Dismiss then completes with true for OK and false
    /// for cancel or the back key, and Text holds what was typed.
    /// </summary>
    public class InputDialog : PopupPage
    {
        private readonly Label titleLabel;
        private readonly Label messageLabel;
        private readonly Entry entry;
        private readonly Button okButton;
        private readonly Button cancelButton;
        private bool closing;

        public InputDialog()
        {
            titleLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            messageLabel = new Label
            {
                TextColor = Color.Black,
                IsVisible = false
            };

            entry = new Entry
            {
                TextColor = Color.Black
            };

            okButton = new Button();
            okButton.Clicked += async (s, e) => await Close(true);

            cancelButton = new Button();
            cancelButton.Clicked += async (s, e) => await Close(false);

            var buttons = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            buttons.Children.Add(cancelButton, 0, 0);
            buttons.Children.Add(okButton, 1, 0);

            Content = new StackLayout
            {
                Padding = 16,
                Spacing = 12,
                BackgroundColor = Color.FromHex("#DDDDDD"),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(40, 0),
                Children = { titleLabel, messageLabel, entry, buttons }
            };
        }

        public TaskCompletionSource<bool> Dismiss { get; } = new TaskCompletionSource<bool>();

        /// <summary>
        /// Null or empty hides the message line.
        /// </summary>
        public string Message
        {
            get => messageLabel.Text;
            set
            {
                messageLabel.Text = value;
                messageLabel.IsVisible = !string.IsNullOrEmpty(value);
            }
        }

        public string Placeholder
        {
            get => entry.Placeholder;
            set => entry.Placeholder = value;
        }

        /// <summary>
        /// The field's text, never null: an untouched empty field reads as "", so confirming it
        /// is told apart from cancelling.
        /// </summary>
        public string Text
        {
            get => entry.Text ?? string.Empty;
            set => entry.Text = value;
        }

        public Keyboard Keyboard
        {
            get => entry.Keyboard;
            set => entry.Keyboard = value;
        }

        public string OkButton
        {
            get => okButton.Text;
            set => okButton.Text = value;
        }

        public string CancelButton
        {
            get => cancelButton.Text;
            set => cancelButton.Text = value;
        }

        protected override bool OnBackButtonPressed()
        {
            // Handled here, so the popup host does not close the dialog a second time.
            _ = Close(false);
            return true;
        }

        private async Task Close(bool confirmed)
        {
            // A second tap while closing would close the popup below this one.
            if (closing)
            {
                return;
            }

            closing = true;
            await Navigation.PopPopupAsync();
            Dismiss.TrySetResult(confirmed);
        }
    }
}
