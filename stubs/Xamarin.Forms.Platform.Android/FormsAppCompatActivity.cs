// Stand-in for Xamarin.Forms' Android platform (not available here): the activity that hosts the
// app. It inflates the toolbar layout the app names, loads the application and, in place of the
// renderers, tells pages when they come on and off the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private static FormsAppCompatActivity current;
        private Xamarin.Forms.Application application;
        private List<Page> shown = new List<Page>();
        private readonly HashSet<NavigationPage> navigations = new HashSet<NavigationPage>();
        private readonly List<TaskCompletionSource<bool>> pushes = new List<TaskCompletionSource<bool>>();
        private bool started;

        public static int ToolbarResource { get; set; }

        public static int TabLayoutResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Inflate(ToolbarResource);
            Inflate(TabLayoutResource);
        }

        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            this.application = application;
            if (current != null)
                Looper.MainLooper.Idle -= current.ShowPages;
            current = this;
            Looper.MainLooper.Idle += ShowPages;
            if (Intent?.Action == Intent.ActionView && Intent.Data != null)
                application.SendOnAppLinkRequestReceived(new Uri(Intent.Data.ToString()));
            ShowPages();
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!started)
                application?.SendStart();
            else
                application?.SendResume();
            started = true;
        }

        protected override void OnStop()
        {
            base.OnStop();
            application?.SendSleep();
        }

        /// <summary>
        /// Back closes the top modal page, else the main page handles it (a navigation page pops);
        /// when nothing handles it the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            var navigation = application?.MainPage?.Navigation;
            if (navigation?.ModalStack.Count > 0)
                navigation.PopModalAsync();
            else if (application?.MainPage?.SendBackButtonPressed() != true)
                base.OnBackPressed();
        }

        /// <summary>
        /// The pages on the screen, outermost first: the main page or the modal on top, and inside
        /// each container the page it shows (a flyout page shows its detail, and its flyout while
        /// that is open).
        /// </summary>
        public IReadOnlyList<Page> VisiblePages()
        {
            var pages = new List<Page>();
            var root = application?.MainPage;
            var page = root?.Navigation.ModalStack.LastOrDefault() ?? root;
            while (page != null)
            {
                pages.Add(page);
                switch (page)
                {
                    case FlyoutPage flyout:
                        if (flyout.IsPresented)
                            pages.Add(flyout.Flyout);
                        page = flyout.Detail;
                        break;
                    case IPageContainer<Page> container:
                        page = container.CurrentPage;
                        break;
                    default:
                        page = null;
                        break;
                }
            }
            return pages.Where(p => p != null).ToList();
        }

        /// <summary>
        /// A navigation page's push ends once the pushed page has appeared, as the renderers'
        /// transitions end after the new page is on the screen.
        /// </summary>
        private void ShowPages()
        {
            var pushed = pushes.ToList();
            pushes.Clear();
            var now = VisiblePages();
            foreach (var page in shown.Except(now).Reverse())
                page.SendDisappearing();
            foreach (var page in now)
            {
                page.IsPlatformEnabled = true;
                if (page is NavigationPage navigation && navigations.Add(navigation))
                    ((INavigationPageController)navigation).PushRequested += (s, e) =>
                    {
                        var push = new TaskCompletionSource<bool>();
                        pushes.Add(push);
                        e.Task = push.Task;
                    };
                if (!shown.Contains(page))
                    page.SendAppearing();
            }
            shown = now.ToList();
            foreach (var push in pushed)
                push.SetResult(true);
        }

        /// <summary>
        /// Creates the views of a layout resource that have ids, as Android's inflater does, from
        /// Resources/layout/NAME.xml beside the app and the ids of the app's Resource class.
        /// </summary>
        private void Inflate(int layoutId)
        {
            var designer = GetType().Assembly.GetCustomAttribute<ResourceDesignerAttribute>();
            var resource = designer == null ? null : GetType().Assembly.GetType(designer.FullName);
            var name = resource?.GetNestedType("Layout")?.GetFields().FirstOrDefault(f => (int)f.GetValue(null) == layoutId)?.Name;
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
            if (name == null || !File.Exists(path))
                return;

            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (var element in XDocument.Load(path).Descendants())
            {
                var id = (string)element.Attribute(android + "id");
                var field = id == null ? null : resource.GetNestedType("Id")?.GetField(id.Substring(id.IndexOf('/') + 1));
                if (field == null)
                    continue;
                var view = element.Name.LocalName.EndsWith("Toolbar") ? new AndroidX.AppCompat.Widget.Toolbar() : new global::Android.Views.View();
                view.Id = (int)field.GetValue(null);
                SetView(view.Id, view);
            }
        }
    }
}
