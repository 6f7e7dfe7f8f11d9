/*
 * Builds a two-tab SMS page whose tabs come from the resolver and whose bar colours come from
 * shared styles. Whenever the selected tab changes, it logs an analytics event naming the selected
 * page's type.
 */
using System.Collections.Generic;

using ELDANOR.App.Core.Forms.Pages.SmsLog;
using ELDANOR.App.Core.Forms.Pages.SmsSend;
using ELDANOR.App.Core.Forms.Styles;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Sms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsTabbedPage : TabbedPage
    {
        public SmsTabbedPage(IResolver resolver)
        {
            InitializeComponent();
            // Tabs appear in the order they are added, so the send-activities page is the first
            // tab.
            Children.Add(resolver.Get<SmsSendActivitiesPage>());
            Children.Add(resolver.Get<SmsLogPage>());

            BarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
            BarBackgroundColor = EldanorStyles.ColorPrimary;
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // If CurrentPage is null, "N/A" is logged as the selected page instead of a type name.
            EldanorApp.LogAnalytic("SMS Changed page", new Dictionary<string, string>
            {
                { "Selected page", this.CurrentPage?.GetType().Name ?? "N/A" },
            });
        }
    }
}
