/*
 * Lets a user call in sick, using a view model resolved once at construction as the binding
 * context. Each time the page appears it initializes the view model and waits at least 500 ms. It
 * then starts a one-minute timer that refreshes `CanCallInSick`, and if calling in is not allowed
 * it shows an error and opens the main menu. Focusing the message box opens a template selector
 * instead of the keyboard, and choosing no template refocuses the box so the user can type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Pages.General;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.CallInSick;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.CallInSick
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallInSickPage : BaseContentPage
    {
        /// <summary>
        /// Returned from the timer callback, so the timer stops at its next tick after the page
        /// disappears.
        /// </summary>
        private bool alive = true;
        
        /// <summary>
        /// Stays false only during the programmatic refocus, so that focus event does not reopen
        /// the selector.
        /// </summary>
        private bool shouldPrompt = true;

        public CallInSickPage(IResolver resolver)
        {
            InitializeComponent();
            BindingContext = resolver.Get<CallInSickViewModel>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            alive = false;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            alive = true;

            // The delay makes the wait last at least 500 ms even when initialization finishes
            // sooner.
            await Task.WhenAll(ViewModel.Initialize(), Task.Delay(500));

            Device.StartTimer(TimeSpan.FromMinutes(1), () =>
            {
                // Re-raising the notification makes bindings read `CanCallInSick` again as time
                // passes.
                ViewModel.OnPropertyChanged(nameof(CallInSickViewModel.CanCallInSick));
                
                return alive;
            });
            
            if (!ViewModel.CanCallInSick)
            {
                await ViewModel.ShowDialogBox("CallInSickSickInvalidTime", "Error", "Continue");  
                
                (Application.Current.MainPage as Main.MainPage)?.OpenMenu();
            }
        }

        public CallInSickViewModel ViewModel => BindingContext as CallInSickViewModel;
        
        private async void BtnSend_OnClicked(object sender, EventArgs e)
        {
            // The menu opens only when `Submit` reports success.
            if (await ViewModel.Submit())
            {
                (Application.Current.MainPage as Main.MainPage)?.OpenMenu();
            }
        }

        private async void TxtAbsenceMessage_OnFocused(object sender, FocusEventArgs args)
        {
            var templates = ViewModel.Settings.Templates;
            if(templates == null || !templates.Any()) return;
            
            if(!shouldPrompt) return;
            // Stops a second focus event from pushing another selector on top of an open one.
            if(Navigation.NavigationStack.Any(p => p is AbsenceTemplateSelectorPage)) return;
            
            TxtAbsenceMessage.Unfocus();
            
            var textSource = ViewModel.TextSource;
            
            var settings = new AbsenceTemplateSelectorSettings
            {
                Title = textSource.GetText("CallInSickTemplate_Title"),
                AllowCustomMessage = true,
                PredefinedHeader = textSource.GetText("CallInSickTemplate_PredefinedMessages").ToUpper(),
                CustomMessageHeader = textSource.GetText("CallInSickTemplate_OptionalMessage").ToUpper(),
                CustomMessageText = textSource.GetText("CallInSickTemplate_EnterCustomMessage"),
                Items = templates.Select(msg => new Tuple<string, object>(msg.Text, msg)).ToArray()
            };

            var page = new AbsenceTemplateSelectorPage(settings);
            await Navigation.PushAsync(page);

            page.Selected += async (s, template) =>
            {
                ViewModel.SelectTemplate((Data.Models.Absence.AbsenceTemplateMessage)template);

                // A null selection means no template was chosen, so after a short pause the box is
                // focused for typing and prompting is turned back on 500 ms later.
                shouldPrompt = ViewModel.SelectedTemplate != null;

                if (!shouldPrompt)
                {
                    await Task.Delay(500);

                    Device.BeginInvokeOnMainThread(() => { TxtAbsenceMessage.Focus(); });

                    await Task.Delay(500);

                    shouldPrompt = true;
                }
            };
        }
    }
}
