using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Dialogs
{
    /// <summary>
    /// A popup that tells a result: the Title with an OK button and, when CancelButton is given, a
    /// second button. The dialog closes itself; Dismiss then completes with the button chosen
    /// (the back key counts as cancel).
    /// </summary>
    public class AnimDialog : PopupPage
    {
        public enum DialogResult
        {
            DismissOk,
            DismissCancel
        }

        private readonly Label titleLabel;
        private readonly Button okButton;
        private readonly Button cancelButton;
        private bool closing;

        public AnimDialog()
        {
            titleLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            okButton = new Button();
            okButton.Clicked += async (s, e) => await Close(DialogResult.DismissOk);

            cancelButton = new Button { IsVisible = false };
            cancelButton.Clicked += async (s, e) => await Close(DialogResult.DismissCancel);

            Content = new StackLayout
            {
                Padding = 16,
                Spacing = 16,
                BackgroundColor = Color.FromHex("#DDDDDD"),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(40, 0),
                Children = { titleLabel, okButton, cancelButton }
            };
        }

        /// <summary>
        /// Completes once the dialog has closed, so the next popup can open safely after it.
        /// </summary>
        public TaskCompletionSource<DialogResult> Dismiss { get; } = new TaskCompletionSource<DialogResult>();

        public string OkButton
        {
            get => okButton.Text;
            set => okButton.Text = value;
        }

        /// <summary>
        /// Null or empty leaves the dialog with the OK button only.
        /// </summary>
        public string CancelButton
        {
            get => cancelButton.Text;
            set
            {
                cancelButton.Text = value;
                cancelButton.IsVisible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// The name of the Lottie animation for the dialog's icon, e.g. "warning.json" for a
        /// failure, none for a success. No animation view is part of this build, so the dialog
        /// keeps the name without playing it.
        /// </summary>
        public string IconAnimation { get; set; }

        protected override bool OnBackButtonPressed()
        {
            // Handled here, so the popup host does not close the dialog a second time.
            _ = Close(DialogResult.DismissCancel);
            return true;
        }

        private async Task Close(DialogResult result)
        {
            // A second tap while closing would close the popup below this one.
            if (closing)
            {
                return;
            }

            closing = true;
            await Navigation.PopPopupAsync();
            Dismiss.TrySetResult(result);
        }
    }
}
