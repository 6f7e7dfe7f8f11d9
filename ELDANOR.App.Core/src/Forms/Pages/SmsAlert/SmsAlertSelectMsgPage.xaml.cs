/*
 * Lists SMS alert messages for the bound view model: a custom-text section shown only when the
 * view model allows it, then one cell per predefined message. Tapping a predefined cell selects
 * that message and opens the confirm page. Tapping the custom-text cell selects an empty
 * placeholder message and opens the write page. Both pages get this same view model, so the
 * selection carries forward.
 */
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsAlert
{
    public partial class SmsAlertSelectMsgPage : ContentPage
    {
        private readonly IResolver resolver;

        public SmsAlertSelectMsgPage (IResolver resolver)
		{
            this.resolver = resolver;
			InitializeComponent ();
		}

        public SmsAlertViewModel ViewModel => BindingContext as SmsAlertViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null view model fails this check, so the custom section is removed.
            if (ViewModel?.CanEnterCustomMessage == true)
            {
                // The Contains checks stop the section being inserted twice or removed when
                // absent, since the binding context can change repeatedly.
                if (!TblMessages.Root.Contains(SectionEnterMessage))
                    TblMessages.Root.Insert(0, SectionEnterMessage);
            }
            else
            {
                if (TblMessages.Root.Contains(SectionEnterMessage))
                    TblMessages.Root.Remove(SectionEnterMessage);
            }
            
            UpdateContent();
        }

        private void UpdateContent()
        {
            // Clearing before the null check leaves no stale cells when the context becomes null.
            SectionPredefined.Clear();

            if (ViewModel == null)
                return;

            foreach (var message in ViewModel.AvailableAlertMessages)
            {
                var cell = new SmsAlertMessageCell
                {
                    BindingContext = message
                };
                cell.Tapped += CellPredefined_OnTapped;
                SectionPredefined.Add(cell);
            }
        }

        private void CellOptionalText_OnTapped(object sender, System.EventArgs e)
        {
            ViewModel.SelectedMessage = new SmsAlertMessage
            {
                Id = -1,
                LocationId = -1,
                Title = "Custom text",
                Message = string.Empty
            };

            var page = resolver.Get<SmsAlertWriteMsgPage>();
            page.BindingContext = ViewModel;
            Navigation.PushAsync(page);
        }

        private void CellPredefined_OnTapped(object sender, System.EventArgs e)
        {
            // The sender's BindingContext is the message assigned in UpdateContent, so the cast
            // holds for those cells.
            ViewModel.SelectedMessage = (SmsAlertMessage)((BindableObject)sender).BindingContext;

            var page = resolver.Get<SmsAlertConfirmPage>();
            page.BindingContext = ViewModel;
            Navigation.PushAsync(page);
        }
    }
}
