/*
 * Decides whether a given menu type is valid.
 */
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.Interfaces.Services
{
    public interface IMenuTypeValidatorService
    {
        bool ValidMenuType(MenuType type);
    }
}
