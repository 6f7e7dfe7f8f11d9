using ELDANOR.App.Core.Interfaces;

namespace ELDANOR.App.Core.ViewModels.Base
{
    /// <summary>
    /// A text for the user: either a translation key or, when raw, a text shown as it stands. A
    /// plain string converts to a key, so "Ok" is translated while new TranslationString(text,
    /// true) is not.
    /// </summary>
    public class TranslationString
    {
        private readonly string text;
        private readonly bool isRaw;

        public TranslationString(string text, bool isRaw)
        {
            this.text = text;
            this.isRaw = isRaw;
        }

        /// <summary>
        /// A raw text is returned unchanged; a key is looked up in the translator.
        /// </summary>
        public string TranslateIfNeeded(ITranslator translator)
        {
            return isRaw ? text : translator.GetText(text);
        }

        /// <summary>
        /// A null string gives a null TranslationString, so an optional button stays left out.
        /// </summary>
        public static implicit operator TranslationString(string key)
        {
            return key == null ? null : new TranslationString(key, false);
        }

        /// <summary>
        /// The text or key itself, untranslated.
        /// </summary>
        public override string ToString() => text;
    }
}
