/*
 * Turns a key into a binding on the application's "Translator" resource, so its Text property
 * feeds a converter that gets the key as parameter, with an optional extra converter listed after
 * it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ELDANOR.App.Core.Forms.Converters;

namespace ELDANOR.App.Core.Forms.Extensions
{
    [ContentProperty(nameof(Key))]
    public class TranslateExtension : IMarkupExtension<BindingBase>
    {
        public string Key { get; set; }
        public IValueConverter Converter { get; set; }

        BindingBase IMarkupExtension<BindingBase>.ProvideValue(IServiceProvider serviceProvider)
        {
            // Throws if Application resources lack a "Translator" entry or it is not a
            // TranslatorConverter.
            var translatorService = (TranslatorConverter)Application.Current.Resources["Translator"];
            var converter = Converter == null ? (IValueConverter)translatorService : new MultiConverter
            {
                Converters = { translatorService, Converter }
            };
            return new Binding
            {
                Source = translatorService,
                Path = "Text",
                Converter = converter,
                ConverterParameter = Key
            };
        }

        /// <summary>
        /// Delegates to the generic version so both interface paths return the same binding.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return ((IMarkupExtension<BindingBase>)this).ProvideValue(serviceProvider);
        }
    }
}
