using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A Button whose Padding the platform applies around its text as set, instead of its own
    /// default button insets.
    /// </summary>
    public class PaddingButton : Button
    {
    }
}
