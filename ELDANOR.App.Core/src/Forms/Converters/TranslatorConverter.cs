using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using ELDANOR.App.Core.Interfaces;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// The app resource "Translator": turns the translation key given as the converter parameter
    /// into the text of the current language. TranslateExtension binds to Text, so every translated
    /// text is converted again when the language changes.
    /// </summary>
    public class TranslatorConverter : IValueConverter, INotifyPropertyChanged
    {
        private ITranslator translator;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name of the current language, null until Initialize. Its change notice is what makes
        /// the bound texts convert again.
        /// </summary>
        public string Text => translator?.Language?.Name;

        /// <summary>
        /// Every new kernel (app start, logout) hands over its own translator, so the previous one
        /// is unhooked and all bound texts are converted again with the new one.
        /// </summary>
        public void Initialize(ITranslator translator)
        {
            if (this.translator != null)
            {
                this.translator.LanguageChanged -= Translator_LanguageChanged;
            }

            this.translator = translator;
            this.translator.LanguageChanged += Translator_LanguageChanged;

            OnPropertyChanged(nameof(Text));
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value only signals a change; the key is the parameter. Before Initialize
            // there is no translator and the text stays empty until the refresh Initialize raises.
            return translator?.GetText(parameter as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }

        private void Translator_LanguageChanged(object sender, EventArgs e)
        {
            // The language may be set from a background task, but bound texts must change on the
            // main thread.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => OnPropertyChanged(nameof(Text)));
            }
            else
            {
                OnPropertyChanged(nameof(Text));
            }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
