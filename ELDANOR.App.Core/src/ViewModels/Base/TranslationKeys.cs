namespace ELDANOR.App.Core.ViewModels.Base
{
    /// <summary>
    /// Translation keys of the SMS alert flow. Each value is its own name.
    /// </summary>
    public static class TranslationKeys
    {
        public const string SmsAlert_SendLoading = nameof(SmsAlert_SendLoading);
        public const string SmsAlert_SendConfirmDescription = nameof(SmsAlert_SendConfirmDescription);
        public const string SmsAlert_SendConfirmTitle = nameof(SmsAlert_SendConfirmTitle);
        public const string SmsAlert_SendConfirmOk = nameof(SmsAlert_SendConfirmOk);
        public const string Cancel = nameof(Cancel);
    }
}
