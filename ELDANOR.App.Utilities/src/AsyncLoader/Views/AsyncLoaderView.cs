using Xamarin.Forms;

namespace ELDANOR.App.Utilities.AsyncLoader.Views
{
    /// <summary>
    /// Shows the view that matches Status: SuccessView, EmptyView or ErrorView, a spinner while
    /// loading, and nothing before the first load. A status without its view shows nothing.
    /// </summary>
    public class AsyncLoaderView : ContentView
    {
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(LoaderStatus), typeof(AsyncLoaderView), LoaderStatus.None,
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).ShowCurrentView());

        public static readonly BindableProperty SuccessViewProperty = BindableProperty.Create(nameof(SuccessView), typeof(View), typeof(AsyncLoaderView),
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).ShowCurrentView());

        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(View), typeof(AsyncLoaderView),
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).ShowCurrentView());

        public static readonly BindableProperty ErrorViewProperty = BindableProperty.Create(nameof(ErrorView), typeof(View), typeof(AsyncLoaderView),
            propertyChanged: (bindable, oldValue, newValue) => ((AsyncLoaderView)bindable).ShowCurrentView());

        private readonly ActivityIndicator loadingView = new ActivityIndicator
        {
            IsRunning = true,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };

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

            View current;
            switch (Status)
            {
                case LoaderStatus.Loading:
                    current = loadingView;
                    break;
                case LoaderStatus.Success:
                    current = SuccessView;
                    break;
                case LoaderStatus.Empty:
                    current = EmptyView;
                    break;
                case LoaderStatus.Error:
                    current = ErrorView;
                    break;
                default:
                    current = null;
                    break;
            }

            if (!ReferenceEquals(Content, current))
                Content = current;
        }
    }
}
