using Xunit;

// Xamarin.Forms keeps process-wide state (Application.Current, Device.PlatformServices).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
