/*
 * Supplies canned replies for the news, parking, permit and password calls of the web service
 * interface, so callers get fixed data instead of a live request. Every method builds its reply
 * inside a lambda handed to Wait along with 500, and every reply carries HttpStatusCode.OK and
 * version 1. Most replies come from WebService.WebserviceResult with either a fixed JSON string or
 * an empty string. The create calls and PasswordReset instead construct an EldanorJsonResponse
 * directly with an exception code. Only GetNewsEntity reads its argument, and no state is shared
 * between calls.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.Common;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Parking;

namespace ELDANOR.Data.Api.Services
{
    public partial class FakeWebService : Interfaces.IWebService
    {
        public Task<Transactions.EldanorJsonResponse> GetNewsEntity(int newsId)
        {
            // The payload is an array, so the serialized JSON is a one-element list whose Id
            // echoes the requested id; for example, newsId 7 yields a list holding one object with
            // Id 7 and the fixed title and link.
            var payload = new[]
            {
                new NewsItem()
                {
                    Id = newsId,
                    Description = "Description",
                    Title = "Magnificent release of this new app",
                    ImageUrl = string.Empty,
                    LargePictureUrl = string.Empty,
                    Link = "https://google.com/",
                    EldanorAppNews = true
                }
            };

            // Serialization sits inside the lambda, so it runs only when Wait invokes the factory
            // rather than when GetNewsEntity is called.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(result: JsonConvert.SerializeObject(payload), httpStatusCode: HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetParkingUserSettingsParkingV2()
        {
            // Returns exactly one parking place with SystemType 1 and ParkingAdminServers_ID 0;
            // the trailing CR/LF is part of the result string and reaches any parser unchanged.
            return Wait(500, () =>
                Task.FromResult(WebService.WebserviceResult("[{\"ParkingPlaces_ID\":1,\"ParkingAdminServers_ID\":0,\"Description\":\"CV Plads 180 Ansatte\",\"SystemType\":1}]\r\n", HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetParkingPlaces()
        {
            // An empty string is passed as the result, so list-style calls such as this one report
            // OK with no body for the caller to parse.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> CreateParkingRegistration(Registration registration)
        {
            // The failure is carried by the exception code AllreadyExists while the HTTP status
            // stays OK. Callers must inspect the code rather than the status. CreateApcoaPermit
            // and CreateParkzonePermit reply the same way.
            return Wait(500, () => Task.FromResult(new Transactions.EldanorJsonResponse(ELDANORExceptionCode.AllreadyExists, HttpStatusCode.OK, string.Empty, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> UpdateParkingRegistration(Registration registration)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetParkingRegistrations(Parking systemType, int placeId, int adminId)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> DeleteParkingRegistration(Registration registration)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetApcoaSettings()
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetApcoaParking()
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> CreateApcoaPermit(ParkingRegistration parkingRegistration)
        {
            return Wait(500, () => Task.FromResult(new Transactions.EldanorJsonResponse(ELDANORExceptionCode.AllreadyExists, HttpStatusCode.OK, string.Empty, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> DeleteApcoaPermit(List<ParkingRegistration> parkReg)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> UpdateApcoaPermit(ParkingRegistration parkReg)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetParkzoneSettings()
        {
            // One settings record with MaxLicensePlates 10, an empty RegNo and UserIdFromParkZone
            // 0.
            var data = "[{\"ClientKey\":\"CLIENT_KEY_PLACEHOLDER\",\"ParkZoneSettingsId\":1,\"ParkZoneClientKeysId\":1,\"PermissionGroup\":\"180\",\"RegNo\":\"\",\"UserIdFromParkZone\":0,\"MaxLicensePlates\":10}]\r\n";
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(data, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetParkzoneParking()
        {
            // Verbatim string, so each doubled quote is a single quote in the JSON. It holds two
            // registrations, ids 120 and 115. Both have an empty WhenUpdated, a null
            // WhenUpdatedDateTime and NeedToBeUpdated false.
            var data = @"[{""Id"":120,""RegNo"":""BEIJING"",""WhenUpdated"":"""",""WhenCreated"":""7/5/2018 9:03:33 AM"",""WhenCreatedDateTime"":""2018-07-05T09:03:33.633"",""WhenUpdatedDateTime"":null,""NeedToBeUpdated"":false},{""Id"":115,""RegNo"":""CW77305"",""WhenUpdated"":"""",""WhenCreated"":""11/23/2017 10:00:44 AM"",""WhenCreatedDateTime"":""2017-11-23T10:00:44.3"",""WhenUpdatedDateTime"":null,""NeedToBeUpdated"":false}]";

            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(data, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> CreateParkzonePermit(ParkingRegistration parkReg)
        {
            return Wait(500, () => Task.FromResult(new Transactions.EldanorJsonResponse(ELDANORExceptionCode.AllreadyExists, HttpStatusCode.OK, string.Empty, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> DeleteParkzonePermit(List<ParkingRegistration> parkReg)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> UpdateParkzonePermit(ParkingRegistration parkReg)
        {
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(string.Empty, HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> GetPasswordSettings(string language)
        {
            // Unlike the settings replies above, this result is a single JSON object rather than
            // an array, holding only the policy description text.
            return Wait(500, () => Task.FromResult(WebService.WebserviceResult(@"{""ResetPasswordPolicyDescription"":""Dit nye kodeord skal være min. 6 tegn langt""}", HttpStatusCode.OK, version: 1)));
        }

        public Task<Transactions.EldanorJsonResponse> PasswordReset(string language, string oldPassword, string newPassword, string repeatNewPassword)
        {
            // Success is returned without comparing the passwords, so mismatched newPassword and
            // repeatNewPassword values still succeed.
            return Wait(500, () => Task.FromResult(new Transactions.EldanorJsonResponse(ELDANORExceptionCode.Success, HttpStatusCode.OK, string.Empty, version: 1)));
        }
    }
}
