/*
 * Exposes the display's scale factor as a float.
 */
namespace ELDANOR.App.Core.Interfaces
{
    public interface IScreenInfo
    {
        float Scale { get; }
    }
}
