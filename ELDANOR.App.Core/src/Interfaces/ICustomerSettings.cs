/*
 * Two read-only Pelvarex flags: one for enabled and one for force transition.
 */
namespace ELDANOR.App.Core.Interfaces
{
    public interface ICustomerSettings
    {
        bool PelvarexEnabled { get; }

        bool PelvarexForceTransition { get; }
    }
}
