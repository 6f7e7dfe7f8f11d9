using System;
using System.Globalization;
using System.Linq;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.LocalizationResources;
using ELDANOR.Data.Models.Localization;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Looks texts up by key in the current language, then in the default language (English, the
    /// language of the built-in Strings resource). Within a language the school's overrides come
    /// before the built-in texts. A key found nowhere is returned as it is.
    /// </summary>
    public class Translator : ITranslator
    {
        private static readonly CultureInfo DefaultLanguage = new CultureInfo("en-US");

        private CultureInfo language;

        public Translator()
        {
            language = CultureInfoHelper.GetCultureInfo();
            Strings.Culture = language;
            // Each new kernel builds a new Translator, and the newest one is the one in use.
            Instance = this;
        }

        /// <summary>
        /// The translator of the current kernel, for code that is not built by it.
        /// </summary>
        public static Translator Instance { get; private set; }

        public event EventHandler LanguageChanged;

        public Translation[] Overrides { get; set; } = new Translation[0];

        /// <summary>
        /// Also sets the culture of the Strings resource, so its properties follow the app's
        /// language.
        /// </summary>
        public CultureInfo Language
        {
            get => language;
            set
            {
                if (Equals(language, value))
                {
                    return;
                }

                language = value;
                Strings.Culture = value;
                LanguageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string GetText(string key)
        {
            // The built-in resource falls back to its English texts by itself, so the default
            // language's overrides are reached only for keys the resource lacks. A Translate with no
            // key (the SMS log's detail page title) has no text.
            return FindOverride(language, key)
                   ?? (key == null ? null : Strings.ResourceManager.GetString(key, language))
                   ?? FindOverride(DefaultLanguage, key)
                   ?? key;
        }

        public void ClearOverrides()
        {
            Overrides = new Translation[0];
        }

        /// <summary>
        /// An override may name a culture ("da-DK") or only its language ("da").
        /// </summary>
        private string FindOverride(CultureInfo culture, string key)
        {
            foreach (var translation in Overrides.Where(t => string.Equals(t.Culture, culture.Name, StringComparison.OrdinalIgnoreCase)
                                                             || string.Equals(t.Culture, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase)))
            {
                if (translation.Entries != null && translation.Entries.TryGetValue(key, out var text))
                {
                    return text;
                }
            }

            return null;
        }
    }
}
