// Stand-in for the school's server: the routes of the absence jobs (my absence, register absence,
// call in sick, check in and out), with the absence registrations, check-in codes and check-ins
// they keep. Registrations belong to lessons of the data file; a lesson's date and length come
// from the lesson.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.Absence.CallInAbsence;
using ELDANOR.Data.Models.Absence.Students;
using ELDANOR.Data.Models.App.CheckInOut;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.Http;

namespace Server
{
    public static class AbsenceRoutes
    {
        // The async routes declare their reply type; without it a one-line route would be taken
        // as a RequestDelegate, and its reply dropped.
        public static void MapAbsence(this RouteGroupBuilder secured, Store store)
        {
            secured.MapGet("/Absence/GetAbsenceSettings", (HttpContext http) => Json(store.AbsenceSettings(SchoolOf(http))));
            secured.MapGet("/Absence/GetUserAbsence", (HttpContext http) => Json(store.UserAbsence(SchoolOf(http), UserOf(http))));
            secured.MapPost("/Absence/CreateAbsenceReason", async Task<IResult> (HttpContext http) =>
                Reply(store.SetReasons(SchoolOf(http), UserOf(http), await ReadEncoded<TimetableItem[]>(http.Request))));

            secured.MapGet("/Absence/GetAbsenceTimetable", (HttpContext http) => Json(store.AbsenceTimetable(SchoolOf(http), UserOf(http))));
            secured.MapGet("/Absence/GetAbsenceUsersForTimetableId", (string timetableid, HttpContext http) =>
            {
                var students = store.LessonStudents(SchoolOf(http), UserOf(http), Base64UrlEncoder.Decode(timetableid));
                return students == null ? Error(ELDANORExceptionCode.NotFound) : Json(students);
            });
            secured.MapPost("/Absence/UpdateUsersAbsence", async Task<IResult> (HttpContext http) =>
                Reply(store.Register(SchoolOf(http), UserOf(http), await ReadEncoded<TimetableBlock[]>(http.Request))));
            secured.MapPost("/Absence/SetVerified", async Task<IResult> (HttpContext http) =>
                Reply(store.Verify(SchoolOf(http), UserOf(http), await ReadEncoded<TimetableItem>(http.Request))));
            secured.MapPost("/Absence/CreateNote", async Task<IResult> (HttpContext http) =>
                Reply(store.AddNote(SchoolOf(http), UserOf(http), await ReadEncoded<CreateNoteCommand>(http.Request))));

            // Version 1 knows only sickness; the outcome is an ErrorCode, 0 when taken.
            secured.MapPost("/Absence/StudentCallInSick", async Task<IResult> (HttpContext http) =>
            {
                var payload = await ReadEncoded<CallInAbsencePayload>(http.Request) ?? new CallInAbsencePayload();
                if (http.Request.Headers["X-ELDANOR-Version"] == "1")
                    payload.AbsenceType = CallInAbsenceType.Sick;
                var code = store.CallIn(SchoolOf(http), UserOf(http), payload);
                return Json(new ErrorCode { Code = (int)code, Message = code == ELDANORExceptionCode.Success ? "" : CallInRefusal(code) });
            });

            // The check-in codes come as the base64url text of the code itself.
            secured.MapPost("/Absence/CheckInQr", async Task<IResult> (HttpContext http) =>
                Reply(store.CheckIn(SchoolOf(http), UserOf(http), await ReadText(http.Request), true)));
            secured.MapPost("/Absence/CheckInManual", async Task<IResult> (HttpContext http) =>
                Reply(store.CheckIn(SchoolOf(http), UserOf(http), await ReadText(http.Request), false)));
            secured.MapPost("/Absence/CheckOut", async Task<IResult> (HttpContext http) =>
                Reply(store.CheckOut(SchoolOf(http), UserOf(http), (await ReadEncoded<CheckOutRequest>(http.Request))?.AbsenceMessage)));
        }

        private static async Task<string> ReadText(HttpRequest request) =>
            Base64UrlEncoder.Decode((await new StreamReader(request.Body).ReadToEndAsync()).Trim());

        private static string CallInRefusal(ELDANORExceptionCode code) => code switch
        {
            ELDANORExceptionCode.NoInput => "Skriv en grund til fraværet.",
            ELDANORExceptionCode.NoTimetable => "Du har ingen lektioner i dag.",
            _ => "Skolen tager ikke imod denne slags fraværsmelding."
        };
    }

    public partial class SchoolData
    {
        public AbsenceSettings AbsenceSettings { get; set; }

        /// <summary>
        /// The days back from today that the statistics cover (the settings' report interval).
        /// </summary>
        public int AbsenceReportDays { get; set; } = 30;
        public List<RegistrationData> Absences { get; set; } = new List<RegistrationData>();
        public List<CheckInCodeData> CheckInCodes { get; set; } = new List<CheckInCodeData>();

        /// <summary>
        /// A check-out sooner than this after the check-in needs a reason.
        /// </summary>
        public int CheckOutReasonMinutes { get; set; } = 45;

        // Kept while the server runs: the lessons whose registration a teacher has verified.
        public HashSet<string> Verified { get; } = new HashSet<string>();
    }

    public partial class UserData
    {
        // Kept while the server runs: the check-ins, open until checked out.
        public List<CheckInData> CheckIns { get; } = new List<CheckInData>();
    }

    /// <summary>
    /// One student's registration on one lesson: Status 0 present, 1 late (TooLate minutes), 2
    /// absent with leave, 3 absent without; the student's reason and the teachers' notes.
    /// </summary>
    public class RegistrationData
    {
        public string LessonId { get; set; }
        public string Username { get; set; }
        public int Status { get; set; } = -1;
        public int TooLate { get; set; }
        public string StudentReason { get; set; } = "";
        public List<AbsenceNote> Notes { get; set; } = new List<AbsenceNote>();
    }

    /// <summary>
    /// A check-in code, good on its day only; Qr codes are scanned, the others typed.
    /// </summary>
    public class CheckInCodeData
    {
        public string Code { get; set; }
        public int DayOffset { get; set; }
        public bool Qr { get; set; }
    }

    public class CheckInData
    {
        public string Code { get; set; }
        public DateTime In { get; set; }
        public DateTime? Out { get; set; }
        public string Reason { get; set; }
    }

    public partial class Store
    {
        /// <summary>
        /// The school's absence settings, with the report interval ending today.
        /// </summary>
        public AbsenceSettings AbsenceSettings(SchoolData school)
        {
            var settings = Copy(school.AbsenceSettings);
            if (settings?.ReportInterval != null)
            {
                settings.ReportInterval.FromDate = DateTime.Today.AddDays(-school.AbsenceReportDays);
                settings.ReportInterval.ToDate = DateTime.Today;
            }
            return settings;
        }

        /// <summary>
        /// The student's lessons in the report interval, counted in minutes by their registration
        /// (none counts as present), in total, per activity and per course, and the registered
        /// absences themselves.
        /// </summary>
        public AppStudentStatistics UserAbsence(SchoolData school, UserData user)
        {
            lock (gate)
            {
                var lessons = Lessons(school, user).Where(l => l.DayOffset >= -school.AbsenceReportDays && l.DayOffset <= 0)
                                                   .Select(l => (Lesson: l, Registration: Registration(school, l.Id, user.Username)))
                                                   .ToList();
                (int Total, int Late, int Legal, int Illegal) Count(IEnumerable<(LessonData Lesson, RegistrationData Registration)> rows)
                {
                    var c = (Total: 0, Late: 0, Legal: 0, Illegal: 0);
                    foreach (var (lesson, registration) in rows)
                    {
                        var minutes = Minutes(lesson);
                        c.Total += minutes;
                        switch (registration?.Status)
                        {
                            case 1: c.Late += Math.Min(registration.TooLate, minutes); break;
                            case 2: c.Legal += minutes; break;
                            case 3: c.Illegal += minutes; break;
                        }
                    }
                    return c;
                }

                var all = Count(lessons);
                var name = $"{user.Info.FirstName} {user.Info.LastName}";
                return new AppStudentStatistics
                {
                    StudentAbsence = new AbsenceData { name = name, login = user.Username, TotalMinutes = all.Total, Late = all.Late, Legal = all.Legal, Illegal = all.Illegal, Present = all.Total - all.Late - all.Legal - all.Illegal, IsActive = true },
                    StudentAbsencePrActivity = lessons.GroupBy(r => r.Lesson.Activity).Select(g =>
                    {
                        var c = Count(g);
                        return new StudentAbsencePrActivity { activity = g.Key, name = g.First().Lesson.Subject, total = c.Total, late = c.Late, legal = c.Legal, illegal = c.Illegal, present = c.Total - c.Late - c.Legal - c.Illegal };
                    }).ToArray(),
                    StudentAbsencePrCourse = user.Courses.Select(course =>
                    {
                        var c = Count(lessons.Where(r => r.Lesson.Activity == course.Activity));
                        return new StudentAbsencePrCourse { course = course.Activity, courseDescription = course.Description, courseShortDescription = course.Activity, total = c.Total, late = c.Late, legal = c.Legal, illegal = c.Illegal, present = c.Total - c.Late - c.Legal - c.Illegal };
                    }).ToArray(),
                    StudentRegisteredAbsence = lessons.Where(r => r.Registration?.Status > 0).Select(r =>
                    {
                        var (start, end) = Times(r.Lesson);
                        return new AbsenceEvent
                        {
                            EventId = r.Lesson.Id,
                            StudentLogin = user.Username,
                            StudentName = name,
                            StartDate = start.Date,
                            StartTime = start,
                            EndTime = end,
                            Activity = r.Lesson.Activity,
                            ActivityShortDescription = r.Lesson.Activity,
                            ActivityDescription = r.Lesson.Subject,
                            StudentReason = r.Registration.StudentReason,
                            Status = (AbsenceStatusEnum)r.Registration.Status,
                            MinutesAbsence = r.Registration.Status == 1 ? r.Registration.TooLate : Minutes(r.Lesson),
                            MinutesTotal = Minutes(r.Lesson),
                            Note = string.Join(Environment.NewLine, r.Registration.Notes.Select(n => n.NoteMessage)),
                            VisibleForStudent = true
                        };
                    }).ToArray()
                };
            }
        }

        /// <summary>
        /// The student's reasons for their own registered absences, no further back than the
        /// settings' StudentReasonDaysBack; none is stored when one of them is refused.
        /// </summary>
        public ELDANORExceptionCode SetReasons(SchoolData school, UserData user, TimetableItem[] items)
        {
            lock (gate)
            {
                var targets = (items ?? new TimetableItem[0]).Select(i => (Item: i, Registration: Registration(school, i.TimetableId, user.Username))).ToList();
                if (targets.Count == 0 || targets.Any(t => t.Registration == null || t.Registration.Status <= 0))
                    return ELDANORExceptionCode.NotFound;
                if (targets.Any(t => Lesson(school, t.Item.TimetableId).DayOffset < -school.AbsenceSettings.StudentReasonDaysBack))
                    return ELDANORExceptionCode.Forbidden;
                foreach (var (item, registration) in targets)
                    registration.StudentReason = item.AbsenceReason ?? "";
                return ELDANORExceptionCode.Success;
            }
        }

        /// <summary>
        /// The teacher's lessons from DaysBack days ago on, each with whether it is verified.
        /// </summary>
        public TimetableItem[] AbsenceTimetable(SchoolData school, UserData user)
        {
            var items = Timetable(school, user);
            lock (gate)
            {
                foreach (var item in items)
                {
                    item.AllowAbsence = true;
                    item.Verified = school.Verified.Contains(item.TimetableId);
                }
                return items.Where(i => i.TimeTableRealDate >= DateTime.Today.AddDays(-school.AbsenceSettings.DaysBack)).ToArray();
            }
        }

        /// <summary>
        /// The students of one of the teacher's lessons with their registrations; null when the
        /// lesson is not the teacher's.
        /// </summary>
        public AbsenceItem[] LessonStudents(SchoolData school, UserData teacher, string lessonId)
        {
            lock (gate)
            {
                var lesson = Lessons(school, teacher).FirstOrDefault(l => l.Id == lessonId);
                return lesson?.Users.Select(u => FindUser(school, u)).Where(IsStudent).Select(student =>
                {
                    var registration = Registration(school, lesson.Id, student.Username);
                    return new AbsenceItem(student.Username, (registration?.TooLate ?? 0).ToString(CultureInfo.InvariantCulture), registration?.Status ?? -1)
                    {
                        UserName = student.Username,
                        FirstName = student.Info.FirstName,
                        LastName = student.Info.LastName,
                        AbsenceReason = registration?.StudentReason ?? "",
                        Notes = registration?.Notes.ToList() ?? new List<AbsenceNote>()
                    };
                }).ToArray();
            }
        }

        /// <summary>
        /// Stores the teacher's registrations of students of their lessons, no further back than
        /// DaysBack and not ahead of today; a changed lesson is no longer verified.
        /// </summary>
        public ELDANORExceptionCode Register(SchoolData school, UserData teacher, TimetableBlock[] blocks)
        {
            lock (gate)
            {
                foreach (var block in blocks ?? new TimetableBlock[0])
                {
                    var lesson = Lessons(school, teacher).FirstOrDefault(l => l.Id == block.TimeTableID);
                    if (lesson == null || block.AbsenceRegistrations?.Any(r => !StudentOf(school, lesson, r.SLI_ID)) != false)
                        return ELDANORExceptionCode.NotFound;
                    if (lesson.DayOffset > 0 || lesson.DayOffset < -school.AbsenceSettings.DaysBack)
                        return ELDANORExceptionCode.InvalidInput;
                }
                foreach (var block in blocks ?? new TimetableBlock[0])
                {
                    foreach (var r in block.AbsenceRegistrations)
                    {
                        var registration = Registration(school, block.TimeTableID, r.SLI_ID, true);
                        registration.Status = r.Status;
                        registration.TooLate = int.TryParse(r.TooLate, out var late) ? late : 0;
                    }
                    school.Verified.Remove(block.TimeTableID);
                }
                return ELDANORExceptionCode.Success;
            }
        }

        public ELDANORExceptionCode Verify(SchoolData school, UserData teacher, TimetableItem item)
        {
            lock (gate)
            {
                if (!Lessons(school, teacher).Any(l => l.Id == item?.TimetableId))
                    return ELDANORExceptionCode.NotFound;
                school.Verified.Add(item.TimetableId);
                return ELDANORExceptionCode.Success;
            }
        }

        /// <summary>
        /// A teacher's note on a student's registration for each of the lessons named.
        /// </summary>
        public ELDANORExceptionCode AddNote(SchoolData school, UserData teacher, CreateNoteCommand command)
        {
            lock (gate)
            {
                var lessons = (command?.TimetableItems ?? new List<TimetableItem>()).Select(i => Lessons(school, teacher).FirstOrDefault(l => l.Id == i.TimetableId)).ToList();
                if (command?.Note == null || lessons.Count == 0 || lessons.Any(l => l == null || !StudentOf(school, l, command.SliId)))
                    return ELDANORExceptionCode.NotFound;
                foreach (var lesson in lessons)
                {
                    var note = Copy(command.Note);
                    note.NoteOwner = teacher.Username;
                    Registration(school, lesson.Id, command.SliId, true).Notes.Add(note);
                }
                return ELDANORExceptionCode.Success;
            }
        }

        /// <summary>
        /// Registers the student on each of today's lessons not already registered absent: sick
        /// as absence with leave, absent as absence without leave with the reason given, as the
        /// call-in settings allow it.
        /// </summary>
        public ELDANORExceptionCode CallIn(SchoolData school, UserData user, CallInAbsencePayload payload)
        {
            var settings = school.AppSettings?.AbsenceCallInSickSettings;
            var sick = payload.AbsenceType == CallInAbsenceType.Sick;
            if (settings == null || !(sick ? settings.RegisterSick : settings.RegisterAbsence))
                return ELDANORExceptionCode.Forbidden;
            if (!sick && settings.RequireReasonOnReportAbsence && string.IsNullOrWhiteSpace(payload.AbsenceReason))
                return ELDANORExceptionCode.NoInput;
            lock (gate)
            {
                var today = Lessons(school, user).Where(l => l.DayOffset == 0).ToList();
                if (today.Count == 0)
                    return ELDANORExceptionCode.NoTimetable;
                foreach (var lesson in today)
                {
                    var registration = Registration(school, lesson.Id, user.Username, true);
                    if (registration.Status >= 2)
                        continue;
                    registration.Status = sick ? 2 : 3;
                    registration.StudentReason = sick ? "" : payload.AbsenceReason.Trim();
                }
                return ELDANORExceptionCode.Success;
            }
        }

        /// <summary>
        /// Checks the user in with a code of today (a scanned one for Qr); a wrong code, or one of
        /// another day, is not found.
        /// </summary>
        public ELDANORExceptionCode CheckIn(SchoolData school, UserData user, string code, bool qr)
        {
            if (!school.CheckInCodes.Any(c => c.Qr == qr && c.DayOffset == 0 && string.Equals(c.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase)))
                return ELDANORExceptionCode.NotFound;
            lock (gate)
            {
                user.CheckIns.Add(new CheckInData { Code = code.Trim(), In = DateTime.Now });
                return ELDANORExceptionCode.Success;
            }
        }

        /// <summary>
        /// Checks out of the open check-ins; sooner than CheckOutReasonMinutes after the last, only
        /// with a reason, which is kept for review.
        /// </summary>
        public ELDANORExceptionCode CheckOut(SchoolData school, UserData user, string reason)
        {
            lock (gate)
            {
                var open = user.CheckIns.Where(c => c.Out == null).ToList();
                if (open.Count == 0)
                    return ELDANORExceptionCode.NotFound;
                if (DateTime.Now < open.Max(c => c.In).AddMinutes(school.CheckOutReasonMinutes) && string.IsNullOrWhiteSpace(reason))
                    return ELDANORExceptionCode.CheckOutButRewiewReason;
                foreach (var checkIn in open)
                {
                    checkIn.Out = DateTime.Now;
                    checkIn.Reason = reason;
                }
                return ELDANORExceptionCode.Success;
            }
        }

        private RegistrationData Registration(SchoolData school, string lessonId, string username, bool create = false)
        {
            var registration = school.Absences.FirstOrDefault(a => a.LessonId == lessonId && string.Equals(a.Username, username, StringComparison.OrdinalIgnoreCase));
            if (registration == null && create)
                school.Absences.Add(registration = new RegistrationData { LessonId = lessonId, Username = username });
            return registration;
        }

        private static LessonData Lesson(SchoolData school, string id) => school.Lessons.First(l => l.Id == id);

        private static bool IsStudent(UserData user) => user != null && user.UserTypes.Contains(1);

        private bool StudentOf(SchoolData school, LessonData lesson, string username) =>
            lesson.Users.Contains(username, StringComparer.OrdinalIgnoreCase) && IsStudent(FindUser(school, username));

        private static (DateTime Start, DateTime End) Times(LessonData lesson)
        {
            var day = DateTime.Today.AddDays(lesson.DayOffset);
            return (day.Add(TimeSpan.Parse(lesson.Start, CultureInfo.InvariantCulture)), day.Add(TimeSpan.Parse(lesson.End, CultureInfo.InvariantCulture)));
        }

        private static int Minutes(LessonData lesson)
        {
            var (start, end) = Times(lesson);
            return (int)(end - start).TotalMinutes;
        }
    }
}
