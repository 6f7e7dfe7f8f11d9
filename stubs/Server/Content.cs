// Stand-in for the school's server: the routes of grades, parking (the parking API the app uses,
// api/Parking's places and plates), links and lending, with the store code and data they read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Lending;
using ELDANOR.Data.Models.Parking;
using ELDANOR.Data.Models.Parking.Commands;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.Http;

namespace Server
{
    public static class ContentRoutes
    {
        public static void MapContent(this RouteGroupBuilder secured, Store store)
        {
            secured.MapGet("/Grades/GetGradesSettings", (HttpContext http) => Json(store.GradeSettings(SchoolOf(http))));
            secured.MapGet("/Grades/GetGrades", (HttpContext http) => Json(store.Grades(UserOf(http))));

            secured.MapGet("/Parking/GetParkingPlaces", (HttpContext http) => Json(store.ParkingPlaces(SchoolOf(http), UserOf(http))));
            secured.MapGet("/Parking/GetParkingPlates", (int placeId, int system, HttpContext http) =>
            {
                var plates = store.ParkingPlates(SchoolOf(http), UserOf(http), placeId, system);
                return plates == null ? Error(ELDANORExceptionCode.NotFound) : Json(plates);
            });
            secured.MapPost("/Parking/CreateRegistration", async Task<IResult> (HttpContext http) =>
                Reply(store.AddPlate(SchoolOf(http), UserOf(http), await ReadEncoded<CreateLicensePlateCommand>(http.Request))));
            secured.MapPost("/Parking/DeleteRegistration", async (HttpContext http) =>
            {
                var command = await ReadEncoded<DeleteLicensePlateCommand>(http.Request);
                return store.DeletePlate(UserOf(http), command) ? Results.Ok() : Error(ELDANORExceptionCode.NotFound);
            });

            secured.MapGet("/Links/GetLinkCollection", (HttpContext http) => Json(SchoolOf(http).Links.OrderBy(l => l.SortOrder).ToArray()));
            secured.MapGet("/Lending/GetLending", (HttpContext http) => Json(UserOf(http).Lending));
        }
    }

    public partial class SchoolData
    {
        public GradeSettingsData GradeSettings { get; set; }
        public List<ParkingPlaceData> ParkingPlaces { get; set; } = new List<ParkingPlaceData>();
        public List<LinkItem> Links { get; set; } = new List<LinkItem>();
    }

    public partial class UserData
    {
        public List<GradeData> Grades { get; set; } = new List<GradeData>();

        /// <summary>
        /// The user's plates in all their parking places; those the app adds are kept here.
        /// </summary>
        public List<PlateData> ParkingPlates { get; set; } = new List<PlateData>();
        public List<LendingItem> Lending { get; set; } = new List<LendingItem>();
    }

    /// <summary>
    /// The school's grade settings, with each term as day offsets from today.
    /// </summary>
    public class GradeSettingsData
    {
        public List<string> UseColumns { get; set; }
        public ELDANOR.Common.App.GradesViewType GradesViewType { get; set; }
        public List<TermData> Terms { get; set; } = new List<TermData>();
    }

    public class TermData
    {
        public int StartDayOffset { get; set; }
        public int EndDayOffset { get; set; }
    }

    /// <summary>
    /// A grade; its due date is DayOffset days from today.
    /// </summary>
    public class GradeData : GradeItem
    {
        public int DayOffset { get; set; }
    }

    /// <summary>
    /// A parking place and the users who may park there.
    /// </summary>
    public class ParkingPlaceData : ParkingPlace
    {
        public List<string> Users { get; set; } = new List<string>();
    }

    /// <summary>
    /// A plate; one from the data file was created DayOffset days from today.
    /// </summary>
    public class PlateData : ParkingPlate
    {
        public int DayOffset { get; set; }
    }

    public partial class Store
    {
        public GradeSettings GradeSettings(SchoolData school)
        {
            var settings = school.GradeSettings;
            if (settings == null)
                return null;
            return new GradeSettings
            {
                UseColumns = settings.UseColumns,
                GradesViewType = settings.GradesViewType,
                Terms = settings.Terms.Select(t => new GradeItemTerm { TermStart = DateTime.Today.AddDays(t.StartDayOffset), TermEnd = DateTime.Today.AddDays(t.EndDayOffset) }).ToList()
            };
        }

        public GradeItem[] Grades(UserData user)
        {
            return user.Grades.Select(g =>
            {
                var grade = Copy<GradeItem>(g);
                grade.DueDate = DateTime.Today.AddDays(g.DayOffset);
                return grade;
            }).ToArray();
        }

        public ParkingPlace[] ParkingPlaces(SchoolData school, UserData user)
        {
            return PlacesOf(school, user).Select(p => Copy<ParkingPlace>(p)).ToArray();
        }

        /// <summary>
        /// The user's plates in one of their places, or null when the place is not theirs.
        /// </summary>
        public ParkingPlate[] ParkingPlates(SchoolData school, UserData user, int placeId, int system)
        {
            if (!PlacesOf(school, user).Any(p => p.ID == placeId && (int)p.System == system))
                return null;
            lock (gate)
            {
                return user.ParkingPlates.Where(p => p.PlaceID == placeId).Select(p =>
                {
                    var plate = Copy<ParkingPlate>(p);
                    plate.WhenCreated ??= DateTime.Today.AddDays(p.DayOffset);
                    return plate;
                }).ToArray();
            }
        }

        /// <summary>
        /// Adds a plate (without spaces, in capitals, 3 to 30 characters) to one of the user's
        /// places.
        /// </summary>
        public ELDANORExceptionCode AddPlate(SchoolData school, UserData user, CreateLicensePlateCommand command)
        {
            var place = PlacesOf(school, user).FirstOrDefault(p => p.ID == command?.PlaceId && p.System == command.System);
            if (place == null)
                return ELDANORExceptionCode.NotFound;
            var text = (command.LicensePlate ?? "").Replace(" ", "").ToUpperInvariant();
            if (text.Length <= 2 || text.Length > 30)
                return ELDANORExceptionCode.InvalidInput;
            lock (gate)
            {
                var plates = user.ParkingPlates.Where(p => p.PlaceID == place.ID).ToList();
                if (plates.Any(p => p.LicensePlate == text))
                    return ELDANORExceptionCode.AllreadyExists;
                if (plates.Count >= place.MaxLicensePlates)
                    return ELDANORExceptionCode.ThresholdExceeded;
                var id = school.Users.SelectMany(u => u.ParkingPlates).Select(p => p.ID).DefaultIfEmpty(0).Max() + 1;
                user.ParkingPlates.Add(new PlateData { ID = id, PlaceID = place.ID, LicensePlate = text, WhenCreated = DateTime.Now });
                return ELDANORExceptionCode.Success;
            }
        }

        public bool DeletePlate(UserData user, DeleteLicensePlateCommand command)
        {
            lock (gate)
            {
                return user.ParkingPlates.RemoveAll(p => p.ID == command?.LicensePlateId && p.PlaceID == command.PlaceId) > 0;
            }
        }

        private static IEnumerable<ParkingPlaceData> PlacesOf(SchoolData school, UserData user)
        {
            return school.ParkingPlaces.Where(p => p.Users.Contains(user.Username, StringComparer.OrdinalIgnoreCase));
        }
    }
}
