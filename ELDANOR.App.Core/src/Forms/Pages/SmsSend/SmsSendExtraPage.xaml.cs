/*
 * Code-behind for a page whose send button asks the bound view model to send a message and, on
 * success, pauses, returns to the root page and opens the main page's menu.
 */
using MaterialDesign;
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Pages.Main;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsSend
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsSendExtraPage : BaseContentPage
    {
        public SmsSendExtraPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses an as cast, so this is null whenever the binding context is some other type.
        /// </summary>
        public SmsSendViewModel ViewModel => BindingContext as SmsSendViewModel;

        /// <summary>
        /// Event handlers must return void, so nothing awaits this method.
        /// </summary>
        private async void BtnSend_OnClicked(object sender, EventArgs e)
        {
            var result = await ViewModel.SendMessage();

            // if message was successfully sent
            // navigate to root and open menu
            if (result)
            {
                await Task.Delay(500);

                await Navigation.PopToRootAsync();
                (Application.Current.MainPage as MainPage)?.OpenMenu();
            }
        }
    }
}
