using Xamarin.Forms;

namespace ELDANOR.App.Utilities.AsyncLoader.Views
{
    /// <summary>
    /// Shows the view that matches Status: SuccessView, EmptyView or ErrorView, a spinner while
    /// loading, and nothing before the first load. A status without its view shows nothing.
    /// The views stay in place and are only shown or hidden, so they keep their binding context
    /// while a reload runs (a view that loads when its binding context is set loads once).
    /// </summary>
    public class AsyncLoaderView : ContentView
    {
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(LoaderStatus), typeof(AsyncLoaderView), LoaderStatus.None,
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).ShowCurrentView());

        public static readonly BindableProperty SuccessViewProperty = BindableProperty.Create(nameof(SuccessView), typeof(View), typeof(AsyncLoaderView),
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).successHolder.Content = (View)newValue);

        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(View), typeof(AsyncLoaderView),
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).emptyHolder.Content = (View)newValue);

        public static readonly BindableProperty ErrorViewProperty = BindableProperty.Create(nameof(ErrorView), typeof(View), typeof(AsyncLoaderView),
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).errorHolder.Content = (View)newValue);

        private readonly ContentView loadingHolder = new ContentView
        {
            Content = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            }
        };

        private readonly ContentView successHolder = new ContentView();
        private readonly ContentView emptyHolder = new ContentView();
        private readonly ContentView errorHolder = new ContentView();

        public AsyncLoaderView()
        {
            Content = new Grid { Children = { loadingHolder, successHolder, emptyHolder, errorHolder } };
            ShowCurrentView();
        }

        public LoaderStatus Status
        {
            get => (LoaderStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public View SuccessView
        {
            get => (View)GetValue(SuccessViewProperty);
            set => SetValue(SuccessViewProperty, value);
        }

        public View EmptyView
        {
            get => (View)GetValue(EmptyViewProperty);
            set => SetValue(EmptyViewProperty, value);
        }

        public View ErrorView
        {
            get => (View)GetValue(ErrorViewProperty);
            set => SetValue(ErrorViewProperty, value);
        }

        private void ShowCurrentView()
        {
            // Content may only change on the main thread, and a status can be set from a worker.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(ShowCurrentView);
                return;
            }

            loadingHolder.IsVisible = Status == LoaderStatus.Loading;
            successHolder.IsVisible = Status == LoaderStatus.Success;
            emptyHolder.IsVisible = Status == LoaderStatus.Empty;
            errorHolder.IsVisible = Status == LoaderStatus.Error;
        }
    }
}
