using System.Threading.Tasks;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.App.CheckInOut;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to absence.
    /// </summary>
    public interface IAbsenceApi
    {
        /// <summary>
        /// Overload without the caching flag that the two-argument form takes.
        /// </summary>
        Task<AbsenceSettings> GetAbsenceSettings(string language);

        /// <summary>Returns absence settings used to configure the app for GetStudentAbsence. </summary>
        Task<AbsenceSettings> GetAbsenceSettings(string language, bool shouldCache);

        /// <summary>Returns the absence timetable.</summary>
        Task<TimetableItem[]> GetAbsenceTimetable(string language);

        /// <summary>Returns students for a single timetable block.</summary>
        Task<AbsenceItem[]> GetAbsenceUsersForTimetableId(string timetableId, string timeTableAdminServerId);

        /// <summary>
        /// Takes params, so callers can pass blocks one by one, as an array, or not at all.
        /// </summary>
        Task UpdateUsersAbsence(params TimetableBlock[] timetableItems);

        /// <summary>Returns appropriate statistics for the logged in student.</summary>
        Task<AppStudentStatistics> GetUserAbsence(string language);

        /// <summary>Creates an absenceReason for the specified timetable items.</summary>
        Task CreateAbsenceReason(params TimetableItem[] timetableItems);

        Task SetVerified(TimetableItem timetableItem);

        Task CreateNote(CreateNoteCommand noteCommand);

        /// <summary>
        /// V1 and V2 take the same payload type, and both report the outcome as an ErrorCode value.
        /// </summary>
        Task<ErrorCode> CallInSickV1(ELDANOR.Data.Models.Absence.CallInAbsence.CallInAbsencePayload payload);

        Task<ErrorCode> CallInSickV2(ELDANOR.Data.Models.Absence.CallInAbsence.CallInAbsencePayload payload);

        /// <summary>
        /// The two check-in paths differ only in how the code arrives: read from a QR code or typed
        /// in by hand.
        /// </summary>
        Task CheckInQr(string qrCode);

        Task CheckInManual(string manualCode);

        /// <summary>
        /// Check-out takes a request object instead of a single code string.
        /// </summary>
        Task CheckOut(CheckOutRequest payload);
    }
}
