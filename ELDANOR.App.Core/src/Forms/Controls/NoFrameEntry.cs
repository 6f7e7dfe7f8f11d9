using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// An Entry that the platform draws without its own border or underline, for fields that sit
    /// inside a card or a styled box.
    /// </summary>
    public class NoFrameEntry : Entry
    {
    }
}
