/*
 * Collects a free-text reason and checks the user out through the bound check-in/out view model.
 * Focusing the reason entry can push a selector page listing the absence templates. The selector
 * page's Selected callback writes the chosen template's text into the entry. The two fields carry
 * state between focus events and selections. On checkout, success shows a dialog and returns to
 * the root page, while failure logs the status code and can retry.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using static ELDANOR.App.Core.Forms.Dialogs.AnimDialog;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.CheckInOut;
using ELDANOR.Data.Api.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.CheckInOut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckoutReasonPage : BaseContentPage
    {
        /// <summary>
        /// Last item reported by the selector. It is compared by reference, so choosing the same
        /// template again leaves any edits to the entry text in place.
        /// </summary>
        object oldTemplate;

        /// <summary>
        /// Gates the focus handler. It is cleared briefly after a null selection so the
        /// programmatic refocus does not reopen the selector.
        /// </summary>
        bool shouldPrompt = true;
        public CheckoutReasonPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when the binding context is another type; both handlers dereference it without a
        /// check.
        /// </summary>
        public CheckInOutViewModel ViewModel => BindingContext as CheckInOutViewModel;

        async void BtnCheckout_Clicked(object sender, EventArgs e)
        {
            // An empty reason never reaches the view model; the entry shakes instead.
            if (string.IsNullOrEmpty(TxtReason.Text))
            {
                await TxtReason.AnimateShake(15, 400);
                return;
            }

            var code = await ViewModel.CheckOut(TxtReason.Text);

            if (code.IsSuccessful())
            {
                await CheckInOutHelper.ShowCheckOutSuccess(this, ViewModel);
                await Navigation.PopToRootAsync();
            }
            else
            {
                // The status code is logged in its general format before the failure dialog is
                // shown.
                EldanorApp.LogAnalytic("QR_CheckOut", new System.Collections.Generic.Dictionary<string, string> { { "StatusCode", code.ToString("G") } });
                DialogResult result = await CheckInOutHelper.ShowCheckOutFailed(this, ViewModel);

                // Confirming the failure dialog reruns the whole handler with the same reason
                // text, so each further failure shows the dialog again.
                if (result == DialogResult.DismissOk)
                    BtnCheckout_Clicked(null, null);
            }
        }

        async void TxtReason_OnFocused(object sender, FocusEventArgs e)
        {
            // No selector is shown when there are no templates, so the entry behaves as a plain
            // text field.
            if (ViewModel.AbsenceSettings.Templates == null || !ViewModel.AbsenceSettings.Templates.Any())
            {
                return;
            }

            if (!shouldPrompt)
            {
                return;
            }

            // Guards against pushing a second selector if focus fires again while one is already
            // on the stack.
            if (Navigation.NavigationStack.Any(p => p is General.AbsenceTemplateSelectorPage))
            {
                return;
            }

            //Hide keyboked before navigating
            TxtReason.Unfocus();

            var translator = ViewModel.TextSource;
            var templates = ViewModel.AbsenceSettings.Templates;

            var settings = new General.AbsenceTemplateSelectorSettings
            {
                Title = translator.GetText("CallInSickTemplate_Title"),
                AllowCustomMessage = true,
                PredefinedHeader = translator.GetText("CallInSickTemplate_PredefinedMessages").ToUpper(),
                CustomMessageHeader = translator.GetText("CallInSickTemplate_OptionalMessage").ToUpper(),
                CustomMessageText = translator.GetText("CallInSickTemplate_EnterCustomMessage"),
                Items = templates.Select(msg => new Tuple<string, object>(msg.Text, msg)).ToArray()
            };

            var page = new General.AbsenceTemplateSelectorPage(settings);
            await Navigation.PushAsync(page);

            // The handler is attached after the push completes and may run more than once for this
            // page.
            page.Selected += async (s, template) =>
            {
                var tmpl = (Data.Models.Absence.AbsenceTemplateMessage)template;

                if (oldTemplate != tmpl)
                    TxtReason.Text = tmpl?.Text ?? string.Empty;

                oldTemplate = template;

                // Only a null selection disables prompting. The entry is then refocused after 500
                // ms, and prompting is re-enabled 500 ms after that.
                shouldPrompt = tmpl != null; //Disable promting if the user selected a template. When returning from the page it will focus in the Entry again
                if (!shouldPrompt)
                {
                    //Hide the slide down animation when focusing input
                    await Task.Delay(500);
                    Device.BeginInvokeOnMainThread(() => TxtReason.Focus());
                    await Task.Delay(500);

                    //Re-enable to prompt
                    shouldPrompt = true;
                }
            };
        }
    }
}
