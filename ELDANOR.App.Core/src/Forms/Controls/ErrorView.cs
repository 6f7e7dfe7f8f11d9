using System;
using MaterialDesign;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// What a page shows when loading failed: an error icon above the message of the Error that
    /// stopped it (a server's own message, or the text of its error code).
    /// </summary>
    public class ErrorView : EmptyView
    {
        public static readonly BindableProperty ErrorProperty = BindableProperty.Create(nameof(Error), typeof(Exception), typeof(ErrorView),
            propertyChanged: (bindable, oldValue, newValue) => ((ErrorView)bindable).Message = ((Exception)newValue)?.Message);

        public ErrorView()
        {
            Icon = new FontImageSource { FontFamily = "Material", Glyph = MaterialDesignIcons.ErrorOutline };
        }

        public Exception Error
        {
            get => (Exception)GetValue(ErrorProperty);
            set => SetValue(ErrorProperty, value);
        }
    }
}
