using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Interfaces.DataManagers
{
    /// <summary>
    /// The log of SMS messages sent by the signed-in user.
    /// </summary>
    public interface ISmsLogDataManager : IBaseDataManager<SmsLogItem>
    {
    }
}
