// Stand-in for Telerik UI for Xamarin's Telerik.XamarinForms.Common (commercial, not served here):
// whether a part of a control, such as the calendar's week numbers, is shown.
namespace Telerik.XamarinForms.Common
{
    public enum DisplayMode
    {
        Never,
        Always
    }
}
