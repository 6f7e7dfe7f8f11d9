// Stand-in for the Microsoft.AppCenter package (not served here): nothing is sent anywhere; the
// app only sets the SDK's log level, which is kept here.
namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose,
    }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; }
    }
}
