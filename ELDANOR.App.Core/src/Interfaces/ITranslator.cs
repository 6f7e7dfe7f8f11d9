/*
 * Looks up localized text by key for a settable culture, with replaceable translation overrides
 * and an event raised when the language changes.
 */
using System;
using System.Globalization;
using ELDANOR.Data.Models.Localization;

namespace ELDANOR.App.Core.Interfaces
{
    public interface ITranslator
    {
        event EventHandler LanguageChanged;

        Translation[] Overrides { get; set; }

        CultureInfo Language { get; set; }

        string GetText(string key);

        void ClearOverrides();
    }
}
