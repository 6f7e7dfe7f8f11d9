/*
 * Implements the absence API entirely in memory. Reads return fixed data, either built in code or
 * deserialized from embedded JSON with Newtonsoft.Json. Writes return an already completed task
 * without reading their arguments. No fields are kept, so calls share no state, need no particular
 * order and give the same result every time; the only exception is the timetable, whose times
 * follow the current date. Each read builds a new object graph, so a caller can change what it
 * gets without affecting later calls, and because every task is already completed, awaiting any
 * method resumes at once.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using ELDANOR.Common.Absence;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.App.CheckInOut;
using CallInAbsence = ELDANOR.Data.Models.Absence.CallInAbsence;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Holds no fields and takes no constructor arguments, so one instance can be shared by any
    /// number of callers and the methods can be called in any order.
    /// </summary>
    public class FakeAbsenceApi : IAbsenceApi
    {
        /// <summary>
        /// Every display flag in the JSON is true: the three AbsenceShow flags and the five other
        /// Show flags. Code paths that hide a category or a section are therefore never reached
        /// with this data. The four colour fields are hex strings in #rrggbb form, and they pair
        /// with the four labels for present, late, legal and illegal.
        /// </summary>
        public Task<AbsenceSettings> GetAbsenceSettings(string language)
        {
            // The language argument is ignored, so the labels always come back in the sample's own
            // language. Each call deserializes the JSON afresh, so callers get a new instance they
            // may modify without affecting later calls.
            return Task.FromResult(JsonConvert.DeserializeObject<AbsenceSettings>("{\"AbsenceColorPresent\":\"#90da01\",\"AbsenceColorLate\":\"#ffd700\",\"AbsenceColorLegal\":\"#232323\",\"AbsenceColorIllegal\":\"#cc1200\",\"AbsenceShowLegal\":true,\"AbsenceShowIllegal\":true,\"AbsenceShowLate\":true,\"DaysBack\":14,\"TooLate\":10,\"PresentLabel\":\"Til stede\",\"LateLabel\":\"For sent\",\"LegalLabel\":\"Godkendt\",\"IllegalLabel\":\"Ikke godkendt\",\"ShowAbsenceReason\":true,\"ShowPercentOnStudentStat\":true,\"StudentReasonDaysBack\":7,\"ReportInterval\":{\"Type\":1,\"FromDate\":\"2018-08-21T00:00:00+02:00\",\"ToDate\":\"2018-09-20T00:00:00+02:00\"},\"ShowActivity\":true,\"ShowCourse\":true,\"ShowGrades\":true}"));
        }

        /// <summary>
        /// Times are built from DateTime.Today, so the single lesson always falls on the current
        /// day, from 12:00 to 13:15 local time. Screens that filter to today therefore show it.
        /// </summary>
        public Task<TimetableItem[]> GetAbsenceTimetable(string language)
        {
            // A new one-element array is built on every call, so the list is never empty and
            // callers may sort or change it freely. AbsenceReason is an empty string rather than
            // null, so string checks on this item need no null guard.
            return Task.FromResult(
                new TimetableItem[] {
                    new TimetableItem
                    {
                        // An empty reason and status 0 make the sample lesson look unregistered,
                        // so absence entry flows can be exercised against it.
                        AbsenceReason = string.Empty,
                        AbsenceStatus = 0,
                        Activity = "Activity",
                        ActivityDescription = "Activity description",
                        ActivityShortDescription = "Short description",
                        Body = "Timetable body",
                        Censor = false,
                        Color = "#ABC123",
                        Comment = "Some comment",
                        TimeTableRealStartDateTime = DateTime.Today.AddHours(12),
                        TimeTableRealEndDateTime = DateTime.Today.AddHours(13).AddMinutes(15),
                        Homework = "Homework",
                        Location = "Eksempelvej 1",
                        Room = "Konference lokalet",
                        Subject = "Some subject",
                        Teacher = "Teacher Johnson"
                    }
                });
        }

        /// <summary>
        /// Both ids are ignored. Any lesson yields the same one-student list.
        /// </summary>
        public Task<AbsenceItem[]> GetAbsenceUsersForTimetableId(string timetableId, string timeTableAdminServerId)
        {
            // The single entry is built afresh on each call from a fixed id text, a label and the
            // integer value of AbsenceCodes.Attended. Whichever lesson is opened, the same one
            // student appears with the same code.
            return Task.FromResult(new AbsenceItem[] { new AbsenceItem("sli_id", "Too late", (int)AbsenceCodes.Attended) });
        }

        /// <summary>
        /// No-op: the blocks are neither validated nor kept, and an empty or null array completes
        /// the same way.
        /// </summary>
        public Task UpdateUsersAbsence(params TimetableBlock[] timetableItems)
        {
            // Because nothing is stored, a later read of the timetable or of the student list
            // still returns the unchanged fixed data, whatever was sent here.
            return Task.CompletedTask;
        }

        /// <summary>
        /// The totals in the sample agree with each other. Five activities at 450 minutes each give
        /// TotalMinutes 2250. Summing per activity gives late 20, legal 180 and illegal 135, and
        /// 2250 - 20 - 180 - 135 = 1915 present. Edit the per-activity rows and the overall block
        /// together, or consumers that cross-check them will disagree.
        /// </summary>
        public Task<AppStudentStatistics> GetUserAbsence(string language)
        {
            // The language argument is ignored. In the registered rows, Status 1 rows carry 5
            // absent minutes and add up under late, Status 2 rows add up under legal and Status 3
            // rows under illegal. For example, da8a has three Status 3 rows of 45 minutes, giving
            // illegal 135, and one Status 2 row of 45, giving legal 45, so present is 450 - 45 -
            // 135 = 270. Every row has MinutesTotal 45 and an empty StudentReason and Note, and
            // StudentAbsencePrCourse is an empty array, so a per-course view receives no rows.
            return Task.FromResult(JsonConvert.DeserializeObject<AppStudentStatistics>("{\"StudentRegisteredAbsence\":[{\"EventId\":\"D0B7FC3D-320A-4F4D-9CE8-74D187ED29EB\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-19T00:00:00\",\"StartTime\":\"2018-09-19T08:10:00\",\"EndTime\":\"2018-09-19T08:55:00\",\"Status\":3,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"834902FA-580D-4533-A6B4-25B89A3CB3E2\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-17T00:00:00\",\"StartTime\":\"2018-09-17T08:10:00\",\"EndTime\":\"2018-09-17T08:55:00\",\"Status\":3,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"165D9E8B-B8F3-45E8-912A-84F10A3DA35C\",\"ServerId\":3,\"LessonNumber\":\"5\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"ty8a\",\"ActivityShortDescription\":\"ty8a\",\"ActivityDescription\":\"Tysk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-14T00:00:00\",\"StartTime\":\"2018-09-14T13:40:00\",\"EndTime\":\"2018-09-14T14:25:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"4A4DB269-DCE5-4122-923C-253063B58690\",\"ServerId\":3,\"LessonNumber\":\"3\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"id8a\",\"ActivityShortDescription\":\"id8a\",\"ActivityDescription\":\"Idræt8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-14T00:00:00\",\"StartTime\":\"2018-09-14T10:00:00\",\"EndTime\":\"2018-09-14T10:45:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"D486DF12-1031-4154-B26D-EE7C3F293B22\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-14T00:00:00\",\"StartTime\":\"2018-09-14T08:10:00\",\"EndTime\":\"2018-09-14T08:55:00\",\"Status\":3,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"BF03E707-2FD1-4C53-92D5-2C9FCED0E843\",\"ServerId\":3,\"LessonNumber\":\"4\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"mat8a\",\"ActivityShortDescription\":\"mat8a\",\"ActivityDescription\":\"Matematik8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-12T00:00:00\",\"StartTime\":\"2018-09-12T12:00:00\",\"EndTime\":\"2018-09-12T12:45:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"466AEDBC-4082-4EE7-8845-30C13083855E\",\"ServerId\":3,\"LessonNumber\":\"3\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"id8a\",\"ActivityShortDescription\":\"id8a\",\"ActivityDescription\":\"Idræt8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-12T00:00:00\",\"StartTime\":\"2018-09-12T10:00:00\",\"EndTime\":\"2018-09-12T10:45:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"3FB02D15-D839-4EF4-94D5-D5AA2CC188FF\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-11T00:00:00\",\"StartTime\":\"2018-09-11T08:10:00\",\"EndTime\":\"2018-09-11T08:55:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"DFE9C268-AFDE-4EA7-A1B1-F11D6125A7DB\",\"ServerId\":3,\"LessonNumber\":\"2\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"en8a\",\"ActivityShortDescription\":\"en8a\",\"ActivityDescription\":\"Engelsk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-10T00:00:00\",\"StartTime\":\"2018-09-10T09:05:00\",\"EndTime\":\"2018-09-10T09:50:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"E32B8E76-3FAF-4321-A2E8-523DD34093BC\",\"ServerId\":3,\"LessonNumber\":\"3\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"id8a\",\"ActivityShortDescription\":\"id8a\",\"ActivityDescription\":\"Idræt8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-07T00:00:00\",\"StartTime\":\"2018-09-07T10:00:00\",\"EndTime\":\"2018-09-07T10:45:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"C267F312-FBC2-415F-824F-315B2E8CDA6F\",\"ServerId\":3,\"LessonNumber\":\"5\",\"StudentLogin\":\"kho\",\"SliId\":142,\"StudentName\":\"Karen Holm\",\"Activity\":\"ty8a\",\"ActivityShortDescription\":\"ty8a\",\"ActivityDescription\":\"Tysk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-06T00:00:00\",\"StartTime\":\"2018-09-06T13:40:00\",\"EndTime\":\"2018-09-06T14:25:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"}],\"StudentAbsencePrActivity\":[{\"activity\":\"da8a\",\"activityType\":\"\",\"name\":\"da8a\",\"total\":450,\"late\":0,\"legal\":45,\"illegal\":135,\"present\":270},{\"activity\":\"en8a\",\"activityType\":\"\",\"name\":\"en8a\",\"total\":450,\"late\":0,\"legal\":45,\"illegal\":0,\"present\":405},{\"activity\":\"id8a\",\"activityType\":\"\",\"name\":\"id8a\",\"total\":450,\"late\":10,\"legal\":45,\"illegal\":0,\"present\":395},{\"activity\":\"mat8a\",\"activityType\":\"\",\"name\":\"mat8a\",\"total\":450,\"late\":5,\"legal\":0,\"illegal\":0,\"present\":445},{\"activity\":\"ty8a\",\"activityType\":\"\",\"name\":\"ty8a\",\"total\":450,\"late\":5,\"legal\":45,\"illegal\":0,\"present\":400}],\"StudentAbsencePrCourse\":[],\"StudentAbsence\":{\"SLI_ID\":142,\"name\":\"Karen Holm\",\"login\":\"kho\",\"TotalMinutes\":2250,\"Late\":20,\"Legal\":180,\"Illegal\":135,\"Present\":1915,\"Trend\":10,\"IsActive\":true,\"reason\":\"\"}}"));
        }

        /// <summary>
        /// No-op: nothing is stored, so a reason sent here never shows up in a later
        /// GetAbsenceTimetable result, whose AbsenceReason stays empty. An empty or null array
        /// completes the same way.
        /// </summary>
        public Task CreateAbsenceReason(params TimetableItem[] timetableItems)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The item is never read, so a null item completes like any other and no verification
        /// state changes.
        /// </summary>
        public Task SetVerified(TimetableItem timetableItem)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The command is ignored, so notes created here never appear in GetUserAbsence, whose Note
        /// fields stay empty.
        /// </summary>
        public Task CreateNote(CreateNoteCommand noteCommand)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The payload is not read, so call-in always reports success, even for a null or
        /// incomplete payload.
        /// </summary>
        public Task<ErrorCode> CallInSickV1(CallInAbsence.CallInAbsencePayload payload)
        {
            // A new ErrorCode is built on each call with Code 0 beside the Success message, so
            // callers that branch on Code take their success path and may modify the object
            // without affecting later calls.
            return Task.FromResult(new ErrorCode { Code = 0, Message = "Success" });
        }

        /// <summary>
        /// Same result as CallInSickV1, so both call-in paths behave identically offline.
        /// </summary>
        public Task<ErrorCode> CallInSickV2(CallInAbsence.CallInAbsencePayload payload)
        {
            // This is a separate literal rather than a call to CallInSickV1, so changing one
            // method's result leaves the other as it is.
            return Task.FromResult(new ErrorCode { Code = 0, Message = "Success" });
        }

        /// <summary>
        /// Any code, including an empty or null one, is accepted and check-in always succeeds.
        /// </summary>
        public Task CheckInQr(string qrCode)
        {
            // No attendance is recorded, so the timetable lesson keeps AbsenceStatus 0 after a
            // check-in.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Behaves like CheckInQr: the manual code is not checked, so a wrong, empty or null code
        /// still completes without error.
        /// </summary>
        public Task CheckInManual(string manualCode)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The request is not read, so check-out succeeds even with no earlier check-in and with a
        /// null payload.
        /// </summary>
        public Task CheckOut(CheckOutRequest payload)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The cache flag has no meaning here because nothing is fetched, so this forwards to the
        /// single-argument overload and returns a fresh copy either way.
        /// </summary>
        public Task<AbsenceSettings> GetAbsenceSettings(string language, bool shouldCache)
        {
            // Because this forwards, any change to the JSON in the one-argument overload applies
            // to both overloads.
            return GetAbsenceSettings(language);
        }
    }
}
