/*
 * Lets the user write the SMS text on a page whose BindingContext must be an SmsSendViewModel, set
 * by whoever creates the page. When the page appears with no text, the editor gets focus. Continue
 * refuses an empty message; otherwise it passes the same view model on to SmsSendExtraPage. The
 * template button fills or clears the message through an action sheet.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;

namespace ELDANOR.App.Core.Forms.Pages.SmsSend
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsSendWriteMessagePage : BaseContentPage
    {
        /// <summary>
        /// Used only to build the next page, so it gets its dependencies from the same container.
        /// </summary>
        private readonly IResolver resolver;

        public SmsSendWriteMessagePage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            //Had to workaround Editor not focusing editor on OnAppearing on page load.
            //Also only run this if no text in editor. If so we want to show it on postback.
            if (String.IsNullOrEmpty(ViewModel.TextMessage))
            {
                // The 500 ms wait runs before Focus, and only when the text is empty, so returning
                // to the page keeps the existing text unfocused.
                await Task.Delay(500);
                TxtMessage.Focus();
            }
        }

        /// <summary>
        /// This is null if the BindingContext is anything else, and every handler below reads it
        /// without a check.
        /// </summary>
        public SmsSendViewModel ViewModel => BindingContext as SmsSendViewModel;
        private async void BtnContinue_OnClicked(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(ViewModel.TextMessage))
            {
                ViewModel.ShowToast("SmsEmptyMessageError", ToastLevel.Warning);
                return;
            }

            var page = resolver.Get<SmsSendExtraPage>();
            // The next page shares this view model, so the text and template chosen here carry
            // forward.
            page.BindingContext = ViewModel;
            await Navigation.PushAsync(page);
        }

        private async void BtnSelectTemplate_OnClicked(object sender, EventArgs e)
        {
            var templates = ViewModel.Templates;

            var cancel = ViewModel.Translate("Cancel");
            var delete = ViewModel.Translate("Delete");
            var options = templates.Select(i => i.Description).ToList();
            //Add delete if something is selected.
            if (ViewModel.SelectedTemplate != null) options.Insert(0, delete);
            var result = await ViewModel.ShowActionSheet(String.Empty, cancel, options.ToArray());
            // The result is matched by its label, so a template whose description equals the
            // translated Cancel or Delete acts as that button.
            if (result == cancel) return;
            if (result == delete)
            {
                if (ViewModel.SelectedTemplate != null)
                {
                    ViewModel.SelectedTemplate = null;
                    ViewModel.TextMessage = string.Empty;
                }

                return;
            }

            // The first template with a matching description wins. Picking the selected template
            // again leaves any edited text alone.
            foreach (var smsTemplateBase in templates)
            {
                if (smsTemplateBase.Description == result)
                {
                    if (ViewModel.SelectedTemplate != smsTemplateBase)
                    {
                        ViewModel.SelectedTemplate = smsTemplateBase;
                        ViewModel.TextMessage = smsTemplateBase.TemplateText;
                    }

                    return;
                }
            }
        }
    }
}
