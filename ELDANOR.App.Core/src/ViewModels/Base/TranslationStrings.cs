namespace ELDANOR.App.Core.ViewModels.Base
{
    /// <summary>
    /// Translation keys of the password page. Each value is its own name, so nameof() and the
    /// value give the same key.
    /// </summary>
    public static class TranslationStrings
    {
        public const string CurrentUsername = nameof(CurrentUsername);
        public const string Loading = nameof(Loading);
        public const string ChangePasswordLogoutMessage = nameof(ChangePasswordLogoutMessage);
        public const string Success = nameof(Success);
        public const string Ok = nameof(Ok);
        public const string OldPasswordTooShortError = nameof(OldPasswordTooShortError);
        public const string NewPasswordTooShortError = nameof(NewPasswordTooShortError);
        public const string RepeatPasswordTooShortError = nameof(RepeatPasswordTooShortError);
        public const string NotMatchingMessage = nameof(NotMatchingMessage);
    }
}
