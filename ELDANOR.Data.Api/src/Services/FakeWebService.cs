/*
 * Implements IWebService without any network traffic. Every call returns a task that finishes
 * about half a second later with a fixed reply marked HttpStatusCode.OK. The private Wait helper
 * supplies the pause and then runs a factory lambda, so each response object, and any Json.NET
 * serialization inside that lambda, is built after the delay rather than when the method is
 * called. Bodies are empty strings, hand-written JSON literals, or model objects serialized with
 * JsonConvert. All but CreateAbsenceReason wrap the body with WebService.WebserviceResult, passing
 * a trailing 1. No argument is ever read and no state is kept between calls, so repeated calls
 * give identical replies except for the timetable, whose times follow the current date.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using static ELDANOR.Common.App;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Transactions;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;

namespace ELDANOR.Data.Api.Services
{

	public partial class FakeWebService : IWebService
	{
		/// <summary>
		/// Awaits Task.Delay(msDelay) before invoking op, so nothing op builds exists until the
		/// delay has elapsed. A negative delay other than -1 makes Task.Delay throw; because this
		/// method is async, that surfaces as a faulted task, not as a synchronous exception at the
		/// call site. Every caller in this class passes 500.
		/// </summary>
		static async Task<EldanorJsonResponse> Wait(int msDelay, Func<Task<EldanorJsonResponse>> op)
		{
			await Task.Delay(msDelay);
			// op is invoked here rather than being handed in as an already created task, which is
			// what defers building the reply; an exception thrown by op likewise faults the
			// returned task instead of escaping directly.
			return await op();
		}

		/// <summary>
		/// Gives an empty body with OK after the usual 500 ms. It has the same shape as the
		/// acknowledgement replies further down, so nothing version-specific is built in this
		/// method.
		/// </summary>
		public Task<EldanorJsonResponse> GetEldanorVersion()
		{
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// The language argument is not read, so every language gets the same reply. The JSON
		/// object holds four hex colours, several Show flags all set to true, four label strings,
		/// DaysBack 14, StudentReasonDaysBack 7, TooLate 10, and a nested ReportInterval with Type
		/// 1 and a from/to pair.
		/// </summary>
		public Task<EldanorJsonResponse> GetAbsenceSettings(string language)
		{
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(
				"{\"AbsenceColorPresent\":\"#90da01\",\"AbsenceColorLate\":\"#ffd700\",\"AbsenceColorLegal\":\"#232323\",\"AbsenceColorIllegal\":\"#cc1200\",\"AbsenceShowLegal\":true,\"AbsenceShowIllegal\":true,\"AbsenceShowLate\":true,\"DaysBack\":14,\"TooLate\":10,\"PresentLabel\":\"Til stede\",\"LateLabel\":\"For sent\",\"LegalLabel\":\"Godkendt\",\"IllegalLabel\":\"Ikke godkendt\",\"ShowAbsenceReason\":true,\"ShowPercentOnStudentStat\":true,\"StudentReasonDaysBack\":7,\"ReportInterval\":{\"Type\":1,\"FromDate\":\"2018-08-21T00:00:00+02:00\",\"ToDate\":\"2018-09-20T00:00:00+02:00\"},\"ShowActivity\":true,\"ShowCourse\":true,\"ShowGrades\":true}",
				HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// Unlike the literal replies, this one depends on the clock. The payload is built at call
		/// time, so its times belong to the local date on which the method was entered.
		/// </summary>
		public Task<EldanorJsonResponse> GetAbsenceTimetable(string language)
		{
			// A single TimetableItem. Its start is DateTime.Today plus 12 hours and its end is
			// Today plus 13 h 15 min, giving a 75-minute lesson from 12:00 to 13:15. A call made a
			// fraction of a second before midnight still carries that day's 12:00–13:15, even
			// though the reply arrives after midnight.
			TimetableItem[] payload = new[] {
				new TimetableItem
				{
					// AbsenceReason starts empty and AbsenceStatus at 0; every other text field is
					// a fixed literal.
					AbsenceReason="",
					AbsenceStatus=0,
					Activity="Activity",
					ActivityDescription="Activity description",
					ActivityShortDescription="Short description",
					Body="Timetable body",
					Censor=false,
					Color="#ABC123",
					Comment="Some comment",
					TimeTableRealStartDateTime=DateTime.Today.AddHours(12),
					TimeTableRealEndDateTime=DateTime.Today.AddHours(13).AddMinutes(15),
					Homework="Homework",
					Location="Eksempelvej 1",
					Room="Konference lokalet",
					Subject="Some subject",
					Teacher="Teacher Johnson"
				}
			};
			// The array is serialized inside the lambda, so Json.NET runs after the delay and
			// writes both DateTime values in its default ISO 8601 form.
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(JsonConvert.SerializeObject(payload), HttpStatusCode.OK,
				1)));
		}

		/// <summary>
		/// Both identifiers are ignored. Whichever lesson is asked for, the reply is the same
		/// one-element array.
		/// </summary>
		public Task<EldanorJsonResponse> GetAbsenceUsersForTimetableId(string timetableId,
			string timetableAdminServerId)
		{
			// One AbsenceItem built from the three constructor arguments shown, serialized inside
			// the lambda after the delay.
			AbsenceItem[] payload = new[] {
				new AbsenceItem("sli_id", "Too late", 0) };
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(JsonConvert.SerializeObject(payload), HttpStatusCode.OK,
				1)));
		}

		/// <summary>
		/// Because of params, callers may pass zero, one or many blocks, or an array. None are
		/// inspected, so an empty or even a null array yields the same empty OK reply.
		/// </summary>
		public Task<EldanorJsonResponse> UpdateUsersAbsence(params TimetableBlock[] timetableBlocks)
		{
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// Neither language nor version is read. The reply always passes 1 as its last argument,
		/// whatever version was requested. The JSON holds eleven StudentRegisteredAbsence records
		/// for one student login, five per-activity summaries, an empty StudentAbsencePrCourse list
		/// and one overall StudentAbsence object.
		/// </summary>
		public Task<EldanorJsonResponse> GetUserAbsence(string language, int version = 1)
		{
			// The figures agree with one another. Each activity's late + legal + illegal + present
			// equals its total of 450 minutes; for example, da8a gives 0 + 45 + 135 + 270 = 450.
			// Five activities give TotalMinutes 2250, and the column sums Late 20, Legal 180,
			// Illegal 135 and Present 1915 add back to 2250. Grouping the records by Status
			// matches the same totals: four Status 1 records of 5 minutes make 20, four Status 2
			// records of 45 make 180, and three Status 3 records of 45 make 135.
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(
				"{\"StudentRegisteredAbsence\":[{\"EventId\":\"D0B7FC3D-320A-4F4D-9CE8-74D187ED29EB\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-19T00:00:00\",\"StartTime\":\"2018-09-19T08:10:00\",\"EndTime\":\"2018-09-19T08:55:00\",\"Status\":3,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"834902FA-580D-4533-A6B4-25B89A3CB3E2\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-17T00:00:00\",\"StartTime\":\"2018-09-17T08:10:00\",\"EndTime\":\"2018-09-17T08:55:00\",\"Status\":3,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"165D9E8B-B8F3-45E8-912A-84F10A3DA35C\",\"ServerId\":3,\"LessonNumber\":\"5\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"ty8a\",\"ActivityShortDescription\":\"ty8a\",\"ActivityDescription\":\"Tysk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-14T00:00:00\",\"StartTime\":\"2018-09-14T13:40:00\",\"EndTime\":\"2018-09-14T14:25:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"4A4DB269-DCE5-4122-923C-253063B58690\",\"ServerId\":3,\"LessonNumber\":\"3\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"id8a\",\"ActivityShortDescription\":\"id8a\",\"ActivityDescription\":\"Idræt8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-14T00:00:00\",\"StartTime\":\"2018-09-14T10:00:00\",\"EndTime\":\"2018-09-14T10:45:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"D486DF12-1031-4154-B26D-EE7C3F293B22\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-14T00:00:00\",\"StartTime\":\"2018-09-14T08:10:00\",\"EndTime\":\"2018-09-14T08:55:00\",\"Status\":3,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"BF03E707-2FD1-4C53-92D5-2C9FCED0E843\",\"ServerId\":3,\"LessonNumber\":\"4\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"mat8a\",\"ActivityShortDescription\":\"mat8a\",\"ActivityDescription\":\"Matematik8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-12T00:00:00\",\"StartTime\":\"2018-09-12T12:00:00\",\"EndTime\":\"2018-09-12T12:45:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"466AEDBC-4082-4EE7-8845-30C13083855E\",\"ServerId\":3,\"LessonNumber\":\"3\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"id8a\",\"ActivityShortDescription\":\"id8a\",\"ActivityDescription\":\"Idræt8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-12T00:00:00\",\"StartTime\":\"2018-09-12T10:00:00\",\"EndTime\":\"2018-09-12T10:45:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"3FB02D15-D839-4EF4-94D5-D5AA2CC188FF\",\"ServerId\":3,\"LessonNumber\":\"1\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"da8a\",\"ActivityShortDescription\":\"da8a\",\"ActivityDescription\":\"Dansk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-11T00:00:00\",\"StartTime\":\"2018-09-11T08:10:00\",\"EndTime\":\"2018-09-11T08:55:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"DFE9C268-AFDE-4EA7-A1B1-F11D6125A7DB\",\"ServerId\":3,\"LessonNumber\":\"2\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"en8a\",\"ActivityShortDescription\":\"en8a\",\"ActivityDescription\":\"Engelsk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-10T00:00:00\",\"StartTime\":\"2018-09-10T09:05:00\",\"EndTime\":\"2018-09-10T09:50:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"E32B8E76-3FAF-4321-A2E8-523DD34093BC\",\"ServerId\":3,\"LessonNumber\":\"3\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"id8a\",\"ActivityShortDescription\":\"id8a\",\"ActivityDescription\":\"Idræt8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-07T00:00:00\",\"StartTime\":\"2018-09-07T10:00:00\",\"EndTime\":\"2018-09-07T10:45:00\",\"Status\":1,\"MinutesAbsence\":5,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"},{\"EventId\":\"C267F312-FBC2-415F-824F-315B2E8CDA6F\",\"ServerId\":3,\"LessonNumber\":\"5\",\"StudentLogin\":\"stu\",\"SliId\":142,\"StudentName\":\"Mette Larsen\",\"Activity\":\"ty8a\",\"ActivityShortDescription\":\"ty8a\",\"ActivityDescription\":\"Tysk8a\",\"ActivityType\":\"\",\"Course\":\"\",\"CourseDescription\":\"\",\"CourseShortDescription\":\"\",\"StudentReason\":\"\",\"StartDate\":\"2018-09-06T00:00:00\",\"StartTime\":\"2018-09-06T13:40:00\",\"EndTime\":\"2018-09-06T14:25:00\",\"Status\":2,\"MinutesAbsence\":45,\"MinutesTotal\":45,\"Note\":\"\",\"NoteOwner\":\"\",\"NoteType\":null,\"AdminNote\":\"\"}],\"StudentAbsencePrActivity\":[{\"activity\":\"da8a\",\"activityType\":\"\",\"name\":\"da8a\",\"total\":450,\"late\":0,\"legal\":45,\"illegal\":135,\"present\":270},{\"activity\":\"en8a\",\"activityType\":\"\",\"name\":\"en8a\",\"total\":450,\"late\":0,\"legal\":45,\"illegal\":0,\"present\":405},{\"activity\":\"id8a\",\"activityType\":\"\",\"name\":\"id8a\",\"total\":450,\"late\":10,\"legal\":45,\"illegal\":0,\"present\":395},{\"activity\":\"mat8a\",\"activityType\":\"\",\"name\":\"mat8a\",\"total\":450,\"late\":5,\"legal\":0,\"illegal\":0,\"present\":445},{\"activity\":\"ty8a\",\"activityType\":\"\",\"name\":\"ty8a\",\"total\":450,\"late\":5,\"legal\":45,\"illegal\":0,\"present\":400}],\"StudentAbsencePrCourse\":[],\"StudentAbsence\":{\"SLI_ID\":142,\"name\":\"Mette Larsen\",\"login\":\"stu\",\"TotalMinutes\":2250,\"Late\":20,\"Legal\":180,\"Illegal\":135,\"Present\":1915,\"Trend\":10,\"IsActive\":true,\"reason\":\"\"}}",
				HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// The items are ignored, so a null or empty sequence gets the same reply as a full one.
		/// </summary>
		public Task<EldanorJsonResponse> CreateAbsenceReason(IEnumerable<TimetableItem> timetableItems)
		{
			// This reply is built with the EldanorJsonResponse constructor directly, using
			// ELDANORExceptionCode.Success, rather than through WebService.WebserviceResult like the
			// others.
			return Wait(500, () => Task.FromResult(new EldanorJsonResponse(ELDANORExceptionCode.Success, HttpStatusCode.OK,
				string.Empty, 1)));
		}

		/// <summary>
		/// The item is not read, so a null argument still gets the empty OK reply after the delay.
		/// </summary>
		public Task<EldanorJsonResponse> SetVerified(TimetableItem timetableItem)
		{
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// Same empty acknowledgement as SetVerified. The command's contents never reach the reply.
		/// </summary>
		public Task<EldanorJsonResponse> CreateNote(CreateNoteCommand noteCommand)
		{
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// The settings object is built at call time and serialized after the delay.
		/// </summary>
		public Task<EldanorJsonResponse> GetGradesSettings()
		{
			// Tab view, one term and three column names. The names match keys present in every
			// GetGrades record (CourseDescription, GradeTypeDescription, EvaluationForm), so a
			// consumer selecting columns by these names finds them in that data.
			GradeSettings payload = new GradeSettings()
			{
				GradesViewType = GradesViewType.TabView,
				Terms = new System.Collections.Generic.List<GradeItemTerm>()
				{
					new GradeItemTerm()
					{
						// Both term bounds are fixed constants, independent of the current date,
						// unlike the timetable reply, which follows DateTime.Today.
						TermStart = new System.DateTime(2018, 1, 1),
						TermEnd = new System.DateTime(2018, 7, 1)
					}
				},
				UseColumns = new List<string>
				{
					"CourseDescription" ,
					"GradeTypeDescription" ,
					"EvaluationForm"
				}
			};
			// As in the timetable method, JsonConvert runs inside the lambda, after the 500 ms
			// pause.
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(JsonConvert.SerializeObject(payload),
				HttpStatusCode.OK, 1)));
		}

		/// <summary>
		/// Takes no arguments and returns the same literal every time.
		/// </summary>
		public Task<EldanorJsonResponse> GetGrades()
		{
			// The JSON array holds six grade records sharing one EducationNumber and one DueDate.
			// They mix three grade scales (BE/IB, 7TRIN and GODK), so GradeValue holds both
			// numeric strings such as "12" and "10" and letter codes such as "IB", "BE" and "G".
			// Any consumer must treat GradeValue as text, not as a number.
			return Wait(500, () => Task.FromResult(WebService.WebserviceResult(
				"[{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"239093\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71271\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Specialisering: Mennesker med sociale problemer\",\"CourseShortDescription\":\"Spec soc probl\",\"GradeValue\":\"IB\",\"GradeValueDescription\":\"Ikke bestået\",\"GradeScale\":\"BE/IB\",\"GradeScaleDescription\":\"Bestået / ikke bestået\",\"GradeScaleShortDescription\":\"Bes./ikke bes.\",\"GradeType\":\"IP\",\"GradeTypeDescription\":\"Intern prøve\",\"GradeTypeShortDescription\":\"Intern prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"RAP\",\"EvaluationFormDescription\":\"Skriftlig rapport\",\"EvaluationFormShortDescription\":\"Skr. rapport\"},{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"239212\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71255\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Salg og Marketing\",\"CourseShortDescription\":\"SOM\",\"GradeValue\":\"12\",\"GradeValueDescription\":\"12\",\"GradeScale\":\"7TRIN\",\"GradeScaleDescription\":\"7-trinsskalaen\",\"GradeScaleShortDescription\":\"7-trinsskalaen\",\"GradeType\":\"EP\",\"GradeTypeDescription\":\"Ekstern Prøve\",\"GradeTypeShortDescription\":\"Ekstern Prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"MDT\",\"EvaluationFormDescription\":\"Mundtlig prøve\",\"EvaluationFormShortDescription\":\"Mundtlig\"},{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"240259\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71271\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Dansk\",\"CourseShortDescription\":\"DA\",\"GradeValue\":\"BE\",\"GradeValueDescription\":\"Bestået\",\"GradeScale\":\"BE/IB\",\"GradeScaleDescription\":\"Bestået / ikke bestået\",\"GradeScaleShortDescription\":\"Bes./ikke bes.\",\"GradeType\":\"IP\",\"GradeTypeDescription\":\"Intern prøve\",\"GradeTypeShortDescription\":\"Intern prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"RAP\",\"EvaluationFormDescription\":\"Skriftlig rapport\",\"EvaluationFormShortDescription\":\"Skr. rapport\"},{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"241258\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71250\",\"CourseLevel\":\"A\",\"CourseDescription\":\"SalgsTeknik\",\"CourseShortDescription\":\"SaT\",\"GradeValue\":\"12\",\"GradeValueDescription\":\"12\",\"GradeScale\":\"7TRIN\",\"GradeScaleDescription\":\"7-trinsskalaen\",\"GradeScaleShortDescription\":\"7-trinsskalaen\",\"GradeType\":\"EP\",\"GradeTypeDescription\":\"Ekstern Prøve\",\"GradeTypeShortDescription\":\"Ekstern Prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"MDT\",\"EvaluationFormDescription\":\"Mundtlig prøve\",\"EvaluationFormShortDescription\":\"Mundtlig\"},{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"243046\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71281\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Førstehjælp\",\"CourseShortDescription\":\"Førstehjælp\",\"GradeValue\":\"G\",\"GradeValueDescription\":\"Godkendt\",\"GradeScale\":\"GODK\",\"GradeScaleDescription\":\"Godkendt/ikke godkendt\",\"GradeScaleShortDescription\":\"Godkendt\",\"GradeType\":\"OVF\",\"GradeTypeDescription\":\"Øvrige vurderinger - forløb\",\"GradeTypeShortDescription\":\"Øvr.vurd.forløb\",\"Evaluation\":\"\",\"EvaluationForm\":\"GEN\",\"EvaluationFormDescription\":\"Gennmførelse\",\"EvaluationFormShortDescription\":\"Gennemførelse\"},{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"245558\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71278\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Bachelorprojekt\",\"CourseShortDescription\":\"Bachelorprojekt\",\"GradeValue\":\"10\",\"GradeValueDescription\":\"10\",\"GradeScale\":\"7TRIN\",\"GradeScaleDescription\":\"7-trinsskalaen\",\"GradeScaleShortDescription\":\"7-trinsskalaen\",\"GradeType\":\"BA\",\"GradeTypeDescription\":\"Bachelorprojekt\",\"GradeTypeShortDescription\":\"Bachelorprojekt\",\"Evaluation\":\"\",\"EvaluationForm\":\"PRO\",\"EvaluationFormDescription\":\"Produkt, fremlægning + forsvar\",\"EvaluationFormShortDescription\":\"Projektbedøm.\"}]",
				HttpStatusCode.OK, 1)));
		}
	}
}
