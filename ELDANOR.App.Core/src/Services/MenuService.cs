/*
 * Builds the app's side menu from the menu types the server sends for the signed-in user and the
 * order saved on the device. LoadFinalList filters both lists through the validator and merges
 * them. It caches the result in menutypes and stores a per-CID push-settings flag in Preferences.
 * CreateMenuItems turns that list into MenuWrapper entries with a translation key, icon and page
 * type, then appends Settings and Log out. SaveItems only writes to local storage, so a new order
 * shows up the next time the list is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Pages.Absence;
using ELDANOR.App.Core.Forms.Pages.CallInSick;
using ELDANOR.App.Core.Forms.Pages.CheckInOut;
using ELDANOR.App.Core.Forms.Pages.ChangePassword;
using ELDANOR.App.Core.Forms.Pages.EmployeeCard;
using ELDANOR.App.Core.Forms.Pages.Grades;
using ELDANOR.App.Core.Forms.Pages.Homework;
using ELDANOR.App.Core.Forms.Pages.Lending;
using ELDANOR.App.Core.Forms.Pages.Links;
using ELDANOR.App.Core.Forms.Pages.MyAbsence;
using ELDANOR.App.Core.Forms.Pages.News;
using ELDANOR.App.Core.Forms.Pages.Parking;
using ELDANOR.App.Core.Forms.Pages.SchoolInfo;
using ELDANOR.App.Core.Forms.Pages.Settings;
using ELDANOR.App.Core.Forms.Pages.Sms;
using ELDANOR.App.Core.Forms.Pages.SmsAlert;
using ELDANOR.App.Core.Forms.Pages.StudentCard;
using ELDANOR.App.Core.Forms.Pages.TimeTable;
using ELDANOR.App.Core.Forms.Pages.UserInfo;
using ELDANOR.App.Core.Forms.Pages.Vouchers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Menu;
using static ELDANOR.Common.App;
using ELDANOR.Data.Models;
using MaterialDesign;
using Xamarin.Essentials;

namespace ELDANOR.App.Core.Services
{
    public class MenuService : IMenuService
    {
        private readonly IAuthService                authService;
        private readonly ILocalMenuService           localMenuService;
        private readonly ITranslator                 translator;
        private readonly IDeviceInfoService          deviceInfo;
        private readonly IMenuTypeValidatorService   validator;
        private readonly IWebVersion                 webVersion;

        public MenuService(IAuthService                authService, 
                           ILocalMenuService           localMenuService,
                           ITranslator                 translator,
                           IDeviceInfoService          deviceInfo,
                           IMenuTypeValidatorService   validator,
                           IWebVersion                 webVersion)
        {
            this.authService      = authService;
            this.localMenuService = localMenuService;
            this.translator       = translator;
            this.deviceInfo       = deviceInfo;
            this.validator        = validator;
            this.webVersion       = webVersion;
            this.webVersion       = webVersion;
        }

        /// <summary>
        /// Cached result of the last LoadFinalList call. It stays null until the first load and is
        /// replaced on every later load.
        /// </summary>
        private List<MenuType> menutypes { get; set; }

        /// <summary>
        /// Each call reloads and re-merges the list through LoadFinalList instead of using the
        /// cache. So it throws InvalidOperationException when no user with AppSettings is signed
        /// in.
        /// </summary>
        public async Task<MenuWrapper[]> CreateMenuItems()
        {
            var listItems = (await LoadFinalList()).Select(CreateWrapper).ToList();

            // Settings and Log out are appended after the user-ordered items. They are not part of
            // the saved or server order, so they always sit at the bottom.
            listItems.Add(new MenuWrapper(translator,
                                          "MenuSettings",
                                          MaterialDesignIcons.Settings,
                                          typeof(SettingsPage),
                                          null));

            // Log out has no page type and no MenuType. Whatever handles the wrapper has to
            // recognise it by its key rather than by a page to open.
            listItems.Add(new MenuWrapper(translator,
                                          "MenuLogOut",
                                          MaterialDesignIcons.Logout,
                                          null,
                                          null));

            return listItems.ToArray();
        }

        /// <summary>
        /// Returns the cached list and only reloads when the cache is null or empty. An empty
        /// merged result therefore triggers a reload on every call.
        /// </summary>
        public async Task<List<MenuType>> getMenuList()
        {
            if (menutypes == null || menutypes.Count == 0)
            {
                await LoadFinalList();
            }

            return menutypes;
        }

        /// <summary>
        /// Filters the server and local orders through the validator, picks or merges them, stores
        /// the result in menutypes and updates the push-settings preference. Callers must have a
        /// signed-in user with AppSettings.
        /// </summary>
        private async Task<List<MenuType>> LoadFinalList()
        {
            if (authService.CurrentUser?.AppSettings == null)
            {
                throw new InvalidOperationException("Missing authenticated user");
            }

            // Drops types the validator rejects for this user. Distinct keeps the first occurrence
            // of a duplicate, so [News, Grades, News] becomes [News, Grades].
            var listServer = authService.CurrentUser.AppSettings.AppMenuListOrder?.Where(validator.ValidMenuType)
                                                                                  .Distinct()
                                                                                  .ToList();

            // A null result from local storage becomes an empty list, which leads to the server
            // order being used as is.
            var listFinal  = (await localMenuService.LoadItems())?.Where(validator.ValidMenuType)
                                                                  .Distinct()
                                                                  .ToList() ?? new List<MenuType>();

            if (listServer == null || !listServer.Any())
            {
                // With no usable server order, every MenuType member is offered in ascending
                // numeric order, still limited to those the validator allows.
                listServer = Enum.GetValues(typeof(MenuType))
                                 .OfType<MenuType>()
                                 .OrderBy(t => (int) t)
                                 .Where(validator.ValidMenuType)
                                 .ToList();
            }

            // A saved local order is kept as it stands when it holds exactly the server's set.
            // Otherwise it is merged: for example, local [Grades, News] with server [News,
            // Timetable] gives [News, Timetable].
            if (listFinal.Any())
            {
                // A count mismatch or any server type missing locally triggers the merge. Local
                // items that are not on the server are removed by FixLocal.
                if (listServer.Count != listFinal.Count || listServer.Any(t => !listFinal.Contains(t)))
                {
                    listFinal = FixLocal(listFinal, listServer).ToList();
                }
            }
            else
            {
                listFinal = listServer.ToList();
            }

            // The cache is set before the Preferences write, so getMenuList sees the new list even
            // if the preference step fails.
            menutypes = listFinal;

            var showPush = false;
            for (var i = 0; i < listServer.Count; ++i)
            {
                // Push settings are offered when News, Timetable or Grades appears anywhere in the
                // final list.
                if (listFinal[i] == MenuType.News || listFinal[i] == MenuType.Timetable || listFinal[i] == MenuType.Grades)
                {
                    showPush = true;
                    break;
                }
            }

            // The flag is stored under a shared name built from the CurrentCID preference (default
            // 0). Each CID gets its own ShowPushSettings value.
            var cid = Preferences.Get("CurrentCID", 0);
            if (showPush)
                Preferences.Set("ShowPushSettings", true, $"{cid}");
            else
                Preferences.Set("ShowPushSettings", false, $"{cid}");

            return listFinal;
        }

        /// <summary>
        /// The translation key is "Menu" plus the enum member name, for example MenuType.Grades
        /// becomes "MenuGrades". Any new member needs a matching resource key.
        /// </summary>
        private MenuWrapper CreateWrapper(MenuType type)
        {
            return new MenuWrapper(translator, 
                                   string.Format("Menu{0:G}", type),
                                   GetIconUri(type),
                                   GetPageType(type), 
                                   type);
        }

        /// <summary>
        /// Only the 19 types handled below have an icon. Any other value throws, so a new MenuType
        /// needs a case here as well as in GetPageType and the validator.
        /// </summary>
        private string GetIconUri(MenuType type)
        {
            switch (type)
            {
                case MenuType.News:
                    return MaterialDesignIcons.RssFeed;
                case MenuType.Grades:
                    return MaterialDesignIcons.Stars;
                case MenuType.Timetable:
                    return MaterialDesignIcons.Today;
                case MenuType.Homework:
                    return MaterialDesignIcons.FormatListNumbered;
                case MenuType.AbsenceRegistration:
                    return MaterialDesignIcons.List;
                case MenuType.StudentCard:
                    return MaterialDesignIcons.Badge;
                case MenuType.EmployeeCard:
                    return MaterialDesignIcons.Badge;
                case MenuType.Parking:
                    return MaterialDesignIcons.LocalParking;
                case MenuType.UserInformation:
                    return MaterialDesignIcons.AccountCircle;
                case MenuType.AbsenceUserStatistic:
                    return MaterialDesignIcons.FactCheck;
                case MenuType.LinkCollection:
                    return MaterialDesignIcons.Link;
                case MenuType.SmsSend:
                    return MaterialDesignIcons.Textsms;
                case MenuType.ChangePassword:
                    return MaterialDesignIcons.LockOpen;
                case MenuType.ReportAbsence:
                    return MaterialDesignIcons.Sick;
                case MenuType.SchoolInformation:
                    return MaterialDesignIcons.Info;
                case MenuType.SmsAlert:
                    return MaterialDesignIcons.Warning;
                case MenuType.Vouchers:
                    return MaterialDesignIcons.ConfirmationNumber;
                case MenuType.Lending:
                    return MaterialDesignIcons.Book;
                case MenuType.QrAttendance:
                    return MaterialDesignIcons.MeetingRoom;
            }

            throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }

        /// <summary>
        /// Unlike GetIconUri, an unmatched type yields null rather than an exception.
        /// </summary>
        private Type GetPageType(MenuType viewType)
        {
            switch (viewType)
            {
                case MenuType.News:
                    return typeof(NewsPage);
                case MenuType.Grades:
                    return typeof(GradesTabbedPage);
                case MenuType.Timetable:
                    return typeof(TimeTablePage);
                case MenuType.Homework:
                    return typeof(HomeworkPage);
                case MenuType.AbsenceRegistration:
                    return typeof(AbsenceDatesPage);
                case MenuType.StudentCard:
                    return typeof(StudentCardPage);
                case MenuType.EmployeeCard:
                    return typeof(EmployeeCardPage);
                case MenuType.Parking:
                    return typeof(NewParkingPage);
                case MenuType.UserInformation:
                    return typeof(UserInfoPage);
                case MenuType.AbsenceUserStatistic:
                    return typeof(MyAbsenceTabbedPage);
                case MenuType.LinkCollection:
                    return typeof(LinksPage);
                case MenuType.SmsAlert:
                    return typeof(SmsAlertDepartmentPage);
                case MenuType.SmsSend:
                    return typeof(SmsTabbedPage);
                case MenuType.ChangePassword:
                    return typeof(ChangePasswordPage);
                case MenuType.ReportAbsence:
                    return typeof(CallInSickChoicePage);
                case MenuType.SchoolInformation:
                    return typeof(SchoolInfoTabbedPage);
                case MenuType.Vouchers:
                    return typeof(VouchersPage);
                case MenuType.Lending:
                    return typeof(LendingPage);
                case MenuType.QrAttendance:
                    return typeof(CheckInOutLandingPage);
            }
            return null;
        }

        /// <summary>
        /// Keeps the local order for types the server still allows, then appends server types the
        /// user has not yet placed, in server order. For example, local [Grades, News, Homework]
        /// with server [Homework, News, Timetable] gives [News, Homework, Timetable]. The result is
        /// always exactly the server's set.
        /// </summary>
        private static IEnumerable<MenuType> FixLocal(List<MenuType> local, List<MenuType> server)
        {
            foreach (var type in local)
            {
                if (server.Contains(type))
                {
                    yield return type;
                }
            }

            // Types already emitted by the first loop are skipped here, so nothing is yielded
            // twice.
            foreach (var type in server)
            {
                if (local.Contains(type))
                {
                    continue;
                }

                yield return type;
            }
        }

        /// <summary>
        /// Same merged list as getMenuList, but always recomputed rather than read from the cache.
        /// </summary>
        public async Task<IEnumerable<MenuType>> LoadItems()
        {
            return await LoadFinalList();
        }

        /// <summary>
        /// The items are stored as given, without validation. Filtering and merging happen on the
        /// next LoadFinalList.
        /// </summary>
        public async Task SaveItems(IEnumerable<MenuType> items)
        {
            await localMenuService.SaveItems(items.ToArray());
        }
    }
}
