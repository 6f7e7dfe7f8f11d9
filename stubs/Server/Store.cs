// Stand-in for the school directory and the school's server: the in-memory store, seeded from
// data.json at start, that checks passwords, issues and checks tokens and keeps what the app posts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Settings;
using ELDANOR.Data.Models.Userinfo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static ELDANOR.Data.Api.API.AzureApi;

namespace Server
{
    public partial class SchoolData
    {
        public int CustomerId { get; set; }
        public string SchoolName { get; set; }
        public PublicSettings PublicSettings { get; set; }
        public AppSettings AppSettings { get; set; }
        public NewsSettings NewsSettings { get; set; }
        public UserInfoSettings UserInfoSettings { get; set; }

        /// <summary>
        /// Base64 PNGs under the names Logo, LoginBackground and MenuBackground; the logo is also
        /// the directory's icon.
        /// </summary>
        public Dictionary<string, string> Images { get; set; } = new Dictionary<string, string>();
        public List<UserData> Users { get; set; } = new List<UserData>();
        public List<NewsData> News { get; set; } = new List<NewsData>();
        public List<LessonData> Lessons { get; set; } = new List<LessonData>();
    }

    public partial class UserData
    {
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// ELDANOR.Common.UserTypes numbers: 0 employee, 1 student.
        /// </summary>
        public List<int> UserTypes { get; set; } = new List<int>();
        public UserInfoItem Info { get; set; } = new UserInfoItem();

        /// <summary>
        /// The approved picture as base64, or null.
        /// </summary>
        public string Picture { get; set; }
        public List<CourseData> Courses { get; set; } = new List<CourseData>();

        /// <summary>
        /// The user's own variables in the settings (the register group, the SMS alert
        /// departments...), and whether the user has vouchers.
        /// </summary>
        public UserVariablesApp Variables { get; set; }
        public bool HasVouchers { get; set; }

        // Kept while the server runs: what the app posts.
        public byte[] PendingPicture { get; set; }
        public Dictionary<string, string> Comments { get; } = new Dictionary<string, string>();
        public string PushToken { get; set; }
        public UpdateSubscriptionCommand Subscriptions { get; set; }
        public Dictionary<string, DevicePushInfoCommand> Devices { get; } = new Dictionary<string, DevicePushInfoCommand>();
    }

    public class NewsData
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string ImageUrl { get; set; }

        /// <summary>
        /// Days from today (negative: in the past) and the time of day it was published.
        /// </summary>
        public int DayOffset { get; set; }
        public string Time { get; set; } = "08:00";
        public int? EndDayOffset { get; set; }
    }

    public class LessonData
    {
        public string Id { get; set; }
        public int DayOffset { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
        public string Activity { get; set; }
        public string Room { get; set; }
        public string Teacher { get; set; }

        /// <summary>
        /// Homework from the school's own system, and homework set through the app.
        /// </summary>
        public string Homework { get; set; } = "";
        public string EldanorHomework { get; set; } = "";

        /// <summary>
        /// The usernames of the lesson's teachers and students.
        /// </summary>
        public List<string> Users { get; set; } = new List<string>();
    }

    public class CourseData
    {
        public string Activity { get; set; }
        public string Description { get; set; }
        public int StartDayOffset { get; set; }
        public int EndDayOffset { get; set; }
    }

    /// <summary>
    /// One note of the changelog service; CategoryId names the product.
    /// </summary>
    public class ChangelogData
    {
        public int CategoryId { get; set; }
        public int Id { get; set; }
        public string BuildVersion { get; set; }
        public DateTime ReleaseDate { get; set; }
        public string LogText { get; set; }
    }

    public class DataFile
    {
        public List<SchoolData> Schools { get; set; } = new List<SchoolData>();
        public List<ChangelogData> Changelog { get; set; } = new List<ChangelogData>();
    }

    public partial class Store
    {
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromDays(7);

        private readonly object gate = new object();
        private readonly byte[] key = RandomNumberGenerator.GetBytes(32);
        private readonly HashSet<string> revoked = new HashSet<string>();
        private readonly List<SchoolData> schools;
        private readonly List<ChangelogData> changelog;

        public Store(string dataFile)
        {
            var data = JsonConvert.DeserializeObject<DataFile>(File.ReadAllText(dataFile));
            schools = data.Schools;
            changelog = data.Changelog;
        }

        /// <summary>
        /// The changelog service's notes of one product, in Id order, with the fields the app reads.
        /// </summary>
        public object[] Changelog(int categoryId)
        {
            return changelog.Where(c => c.CategoryId == categoryId)
                            .OrderBy(c => c.Id)
                            .Select(c => new { c.Id, c.BuildVersion, c.ReleaseDate, c.LogText })
                            .ToArray();
        }

        public SchoolData School(int customerId)
        {
            return schools.FirstOrDefault(s => s.CustomerId == customerId);
        }

        /// <summary>
        /// The directory's list; each school's address is this server under /school/{id}/.
        /// </summary>
        public Customer[] Customers(string serverUrl)
        {
            return schools.Select(s => Customer(s, serverUrl)).ToArray();
        }

        public Customer Customer(SchoolData school, string serverUrl)
        {
            school.Images.TryGetValue("Logo", out var icon);
            return new Customer { CustomerId = school.CustomerId, SchoolName = school.SchoolName, Url = $"{serverUrl}/school/{school.CustomerId}/", Icon = icon };
        }

        public UserData FindUser(SchoolData school, string username)
        {
            return school.Users.FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A signed token (header.payload.signature, base64url, HMAC-SHA256) naming the user, or
        /// null when the username or password is wrong.
        /// </summary>
        public string Login(SchoolData school, string username, string password)
        {
            var user = FindUser(school, username);
            if (user == null || user.Password != password)
                return null;

            return Token(key, new
            {
                name = user.Username,
                aud = user.UserTypes.Select(t => t.ToString(CultureInfo.InvariantCulture)).ToArray(),
                exp = DateTimeOffset.UtcNow.Add(TokenLifetime).ToUnixTimeSeconds(),
                cid = school.CustomerId,
                jti = Guid.NewGuid().ToString("N")
            });
        }

        /// <summary>
        /// The user a token names, when its signature is this server's, it is for this school, it
        /// has not expired and it was not deleted; else null.
        /// </summary>
        public UserData UserFor(SchoolData school, string token)
        {
            var payload = Payload(key, token);
            if (payload == null || (int)payload["cid"] != school.CustomerId || (long)payload["exp"] < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return null;
            lock (gate)
            {
                if (revoked.Contains((string)payload["jti"]))
                    return null;
            }
            return FindUser(school, (string)payload["name"]);
        }

        public void Revoke(string token)
        {
            var payload = JObject.Parse(Base64UrlEncoder.Decode(token.Split('.')[1]));
            lock (gate)
            {
                revoked.Add((string)payload["jti"]);
            }
        }

        /// <summary>
        /// A token signed with the key: header.payload.signature, base64url, HMAC-SHA256.
        /// </summary>
        private static string Token(byte[] key, object payload)
        {
            var text = Base64UrlEncoder.Encode("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." + Base64UrlEncoder.Encode(JsonConvert.SerializeObject(payload));
            return text + "." + Signature(key, text);
        }

        /// <summary>
        /// The payload of a token signed with the key; null for any other text.
        /// </summary>
        private static JObject Payload(byte[] key, string token)
        {
            var parts = token?.Split('.');
            if (parts?.Length != 3 || !CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Signature(key, parts[0] + "." + parts[1])), Encoding.ASCII.GetBytes(parts[2])))
                return null;
            return JObject.Parse(Base64UrlEncoder.Decode(parts[1]));
        }

        private static string Signature(byte[] key, string text) => Base64UrlEncoder.Encode(HMACSHA256.HashData(key, Encoding.ASCII.GetBytes(text)));

        /// <summary>
        /// The school's settings for this user. The licence list is always empty: no stand-in may
        /// grant a licence.
        /// </summary>
        public AppSettings AppSettingsFor(SchoolData school, UserData user)
        {
            var settings = Copy(school.AppSettings) ?? new AppSettings();
            settings.Licenses = new List<int>();
            settings.UserVariables = Copy(user.Variables) ?? new UserVariablesApp();
            settings.UserVariables.Username = user.Username;
            settings.UserVariables.Domain = user.Info.Domain;
            settings.HasVouchers = user.HasVouchers;
            return settings;
        }

        public NewsItem[] NewsFeed(SchoolData school)
        {
            var today = DateTime.Today;
            return school.News.Where(n => n.DayOffset <= 0 && (n.EndDayOffset == null || n.EndDayOffset >= 0))
                              .Select(n => NewsItem(n, today))
                              .OrderByDescending(n => n.PublishStartDateTime)
                              .ToArray();
        }

        public NewsItem NewsEntity(SchoolData school, int id)
        {
            var news = school.News.FirstOrDefault(n => n.Id == id);
            return news == null ? null : NewsItem(news, DateTime.Today);
        }

        private static NewsItem NewsItem(NewsData news, DateTime today)
        {
            var published = today.AddDays(news.DayOffset).Add(TimeSpan.Parse(news.Time, CultureInfo.InvariantCulture));
            return new NewsItem
            {
                Id = news.Id,
                Title = news.Title,
                Description = news.Description,
                Link = news.Link,
                ImageUrl = news.ImageUrl,
                LargePictureUrl = news.ImageUrl,
                PublishStartDateTime = published,
                PublishStartDate = published.ToString(CultureInfo.InvariantCulture),
                PublishEndDateTime = news.EndDayOffset == null ? (DateTime?)null : today.AddDays(news.EndDayOffset.Value + 1)
            };
        }

        /// <summary>
        /// The user's lessons, with their homework and the user's own comments.
        /// </summary>
        public TimetableItem[] Timetable(SchoolData school, UserData user)
        {
            lock (gate)
            {
                return Lessons(school, user).OrderBy(l => l.DayOffset).ThenBy(l => l.Start).Select(l => TimetableItem(l, user)).ToArray();
            }
        }

        public TimetableItem[] Homework(SchoolData school, UserData user)
        {
            return Timetable(school, user).Where(i => i.Homework.Length > 0 || i.EldanorHomework.Length > 0).ToArray();
        }

        /// <summary>
        /// Stores the user's comment on one of their lessons; false when the lesson is not theirs.
        /// </summary>
        public bool SetComment(SchoolData school, UserData user, TimetableItem item)
        {
            lock (gate)
            {
                var lesson = Lessons(school, user).FirstOrDefault(l => l.Id == item.TimetableId);
                if (lesson == null)
                    return false;
                user.Comments[lesson.Id] = item.EldanorComment ?? "";
                return true;
            }
        }

        /// <summary>
        /// Stores homework on one of the user's lessons, seen by everyone in the lesson.
        /// </summary>
        public bool SetHomework(SchoolData school, UserData user, TimetableItem item)
        {
            lock (gate)
            {
                var lesson = Lessons(school, user).FirstOrDefault(l => l.Id == item.TimetableId);
                if (lesson == null)
                    return false;
                lesson.EldanorHomework = item.EldanorHomework ?? "";
                return true;
            }
        }

        private static IEnumerable<LessonData> Lessons(SchoolData school, UserData user)
        {
            return school.Lessons.Where(l => l.Users.Contains(user.Username, StringComparer.OrdinalIgnoreCase));
        }

        private static TimetableItem TimetableItem(LessonData lesson, UserData user)
        {
            var (start, end) = Times(lesson);
            user.Comments.TryGetValue(lesson.Id, out var comment);
            return new TimetableItem
            {
                TimetableId = lesson.Id,
                Subject = lesson.Subject,
                Activity = lesson.Activity,
                ActivityDescription = lesson.Subject,
                ActivityShortDescription = lesson.Activity,
                Room = lesson.Room,
                Location = lesson.Room,
                Teacher = lesson.Teacher,
                Homework = lesson.Homework ?? "",
                EldanorHomework = lesson.EldanorHomework ?? "",
                EldanorComment = comment ?? "",
                Body = $"<p><b>{System.Net.WebUtility.HtmlEncode(lesson.Subject)}</b></p><p>{System.Net.WebUtility.HtmlEncode(lesson.Teacher)}, {System.Net.WebUtility.HtmlEncode(lesson.Room)}</p>",
                TimeTableDate = start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                TimeTableEndDate = end.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                TimeTableRealDate = start.Date,
                TimeTableRealEndDate = end.Date,
                TimeTableRealStartDateTime = start,
                TimeTableRealEndDateTime = end,
                StartTime = start.ToString("HH:mm", CultureInfo.InvariantCulture),
                EndTime = end.ToString("HH:mm", CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// The user's info, with the addresses of their approved and pending pictures under
        /// pictureUrl ({school}/pictures/).
        /// </summary>
        public UserInfoItem UserInfo(UserData user, string pictureUrl)
        {
            lock (gate)
            {
                var info = Copy(user.Info);
                info.Username = user.Username;
                var name = Uri.EscapeDataString(user.Username);
                var approved = user.Picture == null ? "" : pictureUrl + "approved/" + name;
                info.PictureUrl = info.ApprovedPictureUrl = info.PictureUrlSmall = info.PictureUrlMedium = info.PictureUrlLarge = approved;
                info.PendingPictureUrl = user.PendingPicture == null ? "" : pictureUrl + "pending/" + name;
                return info;
            }
        }

        public UserinfoCourse[] Courses(UserData user)
        {
            return user.Courses.Select(c => new UserinfoCourse
            {
                Activity = c.Activity,
                Description = c.Description,
                StartDate = DateTime.Today.AddDays(c.StartDayOffset),
                EndDate = DateTime.Today.AddDays(c.EndDayOffset)
            }).ToArray();
        }

        /// <summary>
        /// Applies the fields the command carries (null means unchanged).
        /// </summary>
        public void UpdateUserInfo(UserData user, UpdateUserInfoCommand command)
        {
            lock (gate)
            {
                var info = user.Info;
                info.PrivateMail = command.PrivateMail ?? info.PrivateMail;
                info.WorkMail = command.WorkMail ?? info.WorkMail;
                info.WorkPhoneNumber = command.WorkPhoneNumber ?? info.WorkPhoneNumber;
                info.PhoneNumber = command.PhoneNumber ?? info.PhoneNumber;
                info.PrivateMobilePhone = command.PrivateMobilePhone ?? info.PrivateMobilePhone;
                info.WorkMobilePhone = command.WorkMobilePhone ?? info.WorkMobilePhone;
                info.OtherInfo = command.OtherInfo ?? info.OtherInfo;
                info.NeverReceiveSms = command.NeverReceiveSms ?? info.NeverReceiveSms;
                info.PicturePrivacySetting = command.PicturePrivacySetting ?? info.PicturePrivacySetting;
            }
        }

        public void SetPendingPicture(UserData user, byte[] picture)
        {
            lock (gate)
            {
                user.PendingPicture = picture;
            }
        }

        public byte[] Picture(UserData user, bool pending)
        {
            lock (gate)
            {
                return pending ? user.PendingPicture : user.Picture == null ? null : Convert.FromBase64String(user.Picture);
            }
        }

        public void SetPushToken(UserData user, string pushToken)
        {
            lock (gate)
            {
                user.PushToken = pushToken;
            }
        }

        public void SetSubscriptions(UserData user, UpdateSubscriptionCommand command)
        {
            lock (gate)
            {
                user.Subscriptions = command;
            }
        }

        public UpdateSubscriptionCommand Subscriptions(UserData user)
        {
            lock (gate)
            {
                return user.Subscriptions;
            }
        }

        public void RegisterDevice(UserData user, DevicePushInfoCommand command, bool register)
        {
            lock (gate)
            {
                if (register)
                    user.Devices[command.DeviceID ?? ""] = command;
                else
                    user.Devices.Remove(command.DeviceID ?? "");
            }
        }

        private static T Copy<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }
    }
}
