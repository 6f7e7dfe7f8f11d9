/*
 * Client for the school server's absence routes: settings, timetable absence, statistics, notes,
 * sick calls and check-in and check-out. Reads are GETs whose arguments go Base64URL-encoded in
 * the query. Writes go through BaseApi's PostJson or PostEncoded, so every body is Base64URL text.
 * Each call runs through ExecuteAndHandleRequest, which throws ELDANORException for a timeout, no
 * network or a reply that is not a success.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.App.CheckInOut;
using CallInAbsence = ELDANOR.Data.Models.Absence.CallInAbsence;

namespace ELDANOR.Data.Api.API
{
    public class AbsenceApi : BaseApi, IAbsenceApi
    {
        /// <summary>
        /// Used only to cache the absence settings.
        /// </summary>
        private readonly IFileManager fileManager;

        public AbsenceApi(IApiConfig config, ILogger logger, IFileManager fileManager)
             : base(config, logger)
        {
            this.fileManager = fileManager;
        }

        /// <summary>
        /// Defaults shouldCache to true, so this overload returns the saved copy whenever the file
        /// holds one.
        /// </summary>
        public async Task<AbsenceSettings> GetAbsenceSettings(string language)
        {
            return await GetAbsenceSettings(language, true);
        }

        /// <summary>
        /// With shouldCache false the file is neither read nor written. With true, a request that
        /// throws saves nothing, so the next call asks the server again.
        /// </summary>
        public async Task<AbsenceSettings> GetAbsenceSettings(string language, bool shouldCache)
        {
            // Built before the branch so both paths send the same request.
            RequestBuilder requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Absence.GetAbsenceSettings)
                .AddQuery(nameof(language), Base64UrlEncoder.Encode(language));

            // The cached copy is kept under the file name that logout deletes
            // (FilePaths.Settings.Absence), for whichever language asked first.
            if (!shouldCache)
                return await ExecuteAndHandleRequest<AbsenceSettings>(requestBuilder);

            return await FetchFromCacheOrExecute<AbsenceSettings>(fileManager, "AbsenceSettings.JSON", async () =>
            {
                return await ExecuteAndHandleRequest<AbsenceSettings>(requestBuilder);
            });
        }

        /// <summary>
        /// Not cached, so each call asks the server.
        /// </summary>
        public async Task<TimetableItem[]> GetAbsenceTimetable(string language)
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Absence.GetAbsenceTimetable)
                .AddQuery(nameof(language), Base64UrlEncoder.Encode(language));

            return await ExecuteAndHandleRequest<TimetableItem[]>(requestBuilder);
        }

        /// <summary>
        /// Both ids are Base64URL-encoded like every other query value here.
        /// </summary>
        public async Task<AbsenceItem[]> GetAbsenceUsersForTimetableId(string timetableId, string timeTableAdminServerId)
        {
            // The query keys are the ones WebService sent: "timetableid" in lower case and
            // "timeTableAdminServerId".
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Absence.GetAbsenceUsersForTimetableId)
                .AddQueries(new[]
                {
                    new KeyValuePair<string, object>("timetableid", Base64UrlEncoder.Encode(timetableId)),
                    new KeyValuePair<string, object>(nameof(timeTableAdminServerId), Base64UrlEncoder.Encode(timeTableAdminServerId)),
                });

            return await ExecuteAndHandleRequest<AbsenceItem[]>(requestBuilder);
        }

        /// <summary>
        /// With no arguments an empty JSON array is still posted.
        /// </summary>
        public async Task UpdateUsersAbsence(params TimetableBlock[] timetableItems)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.Absence.UpdateUsersAbsence, timetableItems));
        }

        /// <summary>
        /// Returns null when the server answers with an empty body, since
        /// ExecuteAndHandleRequest&lt;T&gt; gives default for that.
        /// </summary>
        public async Task<AppStudentStatistics> GetUserAbsence(string language)
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Absence.GetUserAbsence)
                .AddQuery(nameof(language), Base64UrlEncoder.Encode(language));

            return await ExecuteAndHandleRequest<AppStudentStatistics>(requestBuilder);
        }

        /// <summary>
        /// Posts the items as one JSON array, as UpdateUsersAbsence does.
        /// </summary>
        public async Task CreateAbsenceReason(params TimetableItem[] timetableItems)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.Absence.CreateAbsenceReason, timetableItems));
        }

        /// <summary>
        /// Posts a single item, not an array.
        /// </summary>
        public async Task SetVerified(TimetableItem timetableItem)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.Absence.SetVerified, timetableItem));
        }

        public async Task CreateNote(CreateNoteCommand noteCommand)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.Absence.CreateNote, noteCommand));
        }

        /// <summary>
        /// Sends version 1 in the header.
        /// </summary>
        public Task<ErrorCode> CallInSickV1(CallInAbsence.CallInAbsencePayload payload) => CallInSick(payload, 1);

        /// <summary>
        /// Sends version 2 in the header.
        /// </summary>
        public Task<ErrorCode> CallInSickV2(CallInAbsence.CallInAbsencePayload payload) => CallInSick(payload, 2);

        /// <summary>
        /// V1 and V2 post the same payload to the same route; only the X-ELDANOR-Version header
        /// tells them apart.
        /// </summary>
        private async Task<ErrorCode> CallInSick(CallInAbsence.CallInAbsencePayload payload, int version)
        {
            var requestBuilder = ApiHelper.AddEldanorVersion(PostJson(Routes.Absence.StudentCallInSick, payload), version);

            // An empty reply body gives default(ErrorCode), not an exception.
            return await ExecuteAndHandleRequest<ErrorCode>(requestBuilder);
        }

        public async Task CheckInQr(string qrCode)
        {
            // A single string is posted as the Base64URL text of the string itself, not of its
            // JSON, as WebService posts a push token.
            await ExecuteAndHandleRequest(PostEncoded(Routes.Absence.CheckInQr, qrCode));
        }

        /// <summary>
        /// Posted the same way as a QR code, but to its own route.
        /// </summary>
        public async Task CheckInManual(string manualCode)
        {
            await ExecuteAndHandleRequest(PostEncoded(Routes.Absence.CheckInManual, manualCode));
        }

        /// <summary>
        /// Unlike the two check-ins, the payload goes as JSON before encoding.
        /// </summary>
        public async Task CheckOut(CheckOutRequest payload)
        {
            await ExecuteAndHandleRequest(PostJson(Routes.Absence.CheckOut, payload));
        }
    }
}
