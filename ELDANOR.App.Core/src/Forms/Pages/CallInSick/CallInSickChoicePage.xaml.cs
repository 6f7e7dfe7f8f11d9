/*
 * Shows two ways to report sickness: calling in sick for today, or going to absences in the past.
 * Each button handler blocks repeat taps with a flag and by making its button input-transparent.
 * It then plays a colour animation, logs an analytics event and navigates. The today path opens
 * the sick-report page only when the view model's settings allow it. The past path opens a tabbed
 * absence page, initializes its view model and selects the occurrences tab, with pages and the
 * view model coming from the constructor's resolver.
 */
namespace ELDANOR.App.Core.Forms.Pages.CallInSick
{
    using System.Linq;
    using System.Threading.Tasks;
    using ELDANOR.App.Core.Forms.Pages.MyAbsence;
    using ELDANOR.App.Core.Forms.Styles;
    using ELDANOR.App.Core.Helpers;
    using ELDANOR.App.Core.Interfaces;
    using ELDANOR.App.Core.ViewModels.Base;
    using ELDANOR.App.Core.ViewModels.CallInSick;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallInSickChoicePage : BaseContentPage
    {
        /// <summary>
        /// Each flag is set while its tap animation runs, so a second tap in that time returns
        /// early; it is cleared as soon as the animation ends.
        /// </summary>
        bool todayTapped = false;
        bool pastTapped = false;

        private readonly IResolver resolver;

        public CallInSickChoicePage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();
            this.BindingContext = resolver.Get<CallInSickChoiceViewModel>();
        }

        /// <summary>
        /// Null if BindingContext is ever replaced with an object of another type.
        /// </summary>
        public CallInSickChoiceViewModel ViewModel => BindingContext as CallInSickChoiceViewModel;

        private async void BtnToday_Clicked(object sender, System.EventArgs e)
        {
            BtnToday.InputTransparent = true;

            if (todayTapped == true)
            {
                BtnToday.InputTransparent = false;
                return;
            }
            todayTapped = true;

            await AnimateTap(ImgTodayIcon, LblTodayHeader, LblTodayDescription);
            todayTapped = false;

            EldanorApp.LogAnalytic(
                "CallInSick choice",
                new System.Collections.Generic.Dictionary<string, string> { { "Selected choice", "Today" } });

            // With no settings loaded, the tap does nothing beyond the animation and the analytics
            // log.
            if (this.ViewModel.CallInSickSettings == null)
            {
                BtnToday.InputTransparent = false;
                return;
            }

            // When neither an absence nor a sick report may be registered, a warning toast shows
            // for three seconds instead of navigating.
            if (!this.ViewModel.CallInSickSettings.RegisterAbsence && !this.ViewModel.CallInSickSettings.RegisterSick)
            {
                this.ViewModel.ShowToast(
                    "CallInSickChoicePageCallInDisabled",
                    ToastLevel.Warning,
                    System.TimeSpan.FromSeconds(3));

                BtnToday.InputTransparent = false;
                return;
            }

            await this.Navigation.PushAsync(this.resolver.Get<CallInSickPage>());
            BtnToday.InputTransparent = false;
        }

        private async void BtnPast_Clicked(object sender, System.EventArgs e)
        {
            BtnPast.InputTransparent = true;

            if (pastTapped == true)
            {
                BtnPast.InputTransparent = false;
                return;
            }
            pastTapped = true;

            await AnimateTap(ImgPastIcon, LblPastHeader, LblPastDescription);
            pastTapped = false;

            EldanorApp.LogAnalytic(
                "CallInSick choice",
                new System.Collections.Generic.Dictionary<string, string> { { "Selected choice", "Past" } });

            var myAbsenceTabbedPage = this.resolver.Get<MyAbsenceTabbedPage>();
            await this.Navigation.PushAsync(myAbsenceTabbedPage);
            // Initialize runs after the push, so the tabbed page is already on screen while its
            // data loads.
            await myAbsenceTabbedPage.ViewModel.Initialize();

            // If no child is a MyAbsenceOccurrencesPage, the tabbed page keeps whichever tab it
            // opened on.
            var pageToOpen = myAbsenceTabbedPage.Children.FirstOrDefault(p => p is MyAbsenceOccurrencesPage);
            if (pageToOpen != null)
            {
                BtnPast.InputTransparent = false;
                myAbsenceTabbedPage.CurrentPage = pageToOpen;
            }

            BtnPast.InputTransparent = false;
        }

        async Task AnimateTap(Plugin.CrossPlatformTintedImage.Abstractions.TintedImage icon, Label header, Label description)
        {
            // All three elements fade to the primary colour at once, each with duration 250, and
            // WhenAll completes when the last animation does.
            var normalColor = EldanorStyles.ColorPrimary;
            await Task.WhenAll(
                icon.AnimateColor(icon.TintColor, normalColor, (c) => icon.TintColor = c, 250),
                header.AnimateColor(header.TextColor, normalColor, (c) => header.TextColor = c, 250),
                description.AnimateColor(description.TextColor, normalColor, (c) => description.TextColor = c, 250));
        }
    }
}
