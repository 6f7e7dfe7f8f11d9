/*
 * Decides, per menu type, whether the signed-in user may see that menu entry. The decision
 * combines license checks on IAuthService, the user's role (student or employee), values from the
 * user's AppSettings and, for two types, a frontend version check through IWebVersion.
 * ValidMenuType maps each known type to a rule and returns false for anything unmapped.
 * MenuService uses it as a LINQ predicate on both the server and local menu orders.
 */
using System;
using System.Collections.Generic;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources;
using static ELDANOR.Common.App;

namespace ELDANOR.App.Core.Services
{
    public class MenuTypeValidatorService : IMenuTypeValidatorService
    {
        private readonly IAuthService    authService;
        private readonly IWebVersion     webVersion;

        public MenuTypeValidatorService(IAuthService    authService,
                                        IWebVersion     webVersion)
        {
            this.authService    = authService;
            this.webVersion     = webVersion;
        }

        public bool ValidMenuType(MenuType type)
        {
            // The table is rebuilt on every call, but its rules are lambdas, so only the rule for
            // the requested type is evaluated. A type with no entry here is hidden everywhere in
            // the menu.
            var dict = new Dictionary<MenuType, Func<bool>>
                           {
                               {
                                   MenuType.News,
                                   () => { return true; }
                               },
                               {
                                   MenuType.Grades,
                                   () => { return ShowGrades(); }
                               },
                               {
                                   MenuType.Timetable,
                                   () => { return true; }
                               },
                               {
                                   MenuType.Homework,
                                   () => { return true; }
                               },
                               {
                                   MenuType.AbsenceRegistration,
                                   () => { return ShowAbsenceRegistration(); }
                               },
                               {
                                   MenuType.StudentCard,
                                   () => { return ShowStudentCard(); }
                               },
                               {
                                   MenuType.EmployeeCard,
                                   () => { return ShowEmployeeCard(); }
                               },
                               {
                                   MenuType.Parking,
                                   () => { return ShowParking(); }
                               },
                               {
                                   MenuType.UserInformation,
                                   () => { return true; }
                               },
                               {
                                   MenuType.AbsenceUserStatistic,
                                   () => { return ShowUserAbsenceStats(); }
                               },
                               {
                                   MenuType.LinkCollection,
                                   () => { return ShowLinks(); }
                               },
                               {
                                   MenuType.SmsSend,
                                   () => { return ShowSendSms(); }
                               },
                               {
                                   MenuType.SmsAlert,
                                   () => { return ShowSmsAlert(); }
                               },
                               {
                                   MenuType.Vouchers,
                                   () => { return ShowVouchers(); }
                               },
                               {
                                   MenuType.ChangePassword,
                                   () => { return ShowChangePassword(); }
                               },
                               {
                                   MenuType.ReportAbsence,
                                   () => { return ShowReportAbsence(); }
                               },
                               {
                                   MenuType.SchoolInformation,
                                   () => { return ShowSchoolInfo(); }
                               },
                               {
                                   MenuType.Lending,
                                   () => { return ShowLending(); }
                               },
                               {
                                   MenuType.QrAttendance,
                                   () => { return ShowQrAttendance(); }
                               }
                           };

            // Unmapped values, such as a number cast to MenuType with no matching member, are
            // rejected instead of throwing.
            if (!dict.ContainsKey(type))
            {
                return false;
            }

            return dict[type].Invoke();
        }

        private bool ShowQrAttendance()
        {
            // Needs both the license and a passing frontend version check on the date and 1 given
            // here.
            return authService.HasLicense(License.QrAttendance) && webVersion.GreaterEldanorFrontendVersion(new DateTime(2018, 9, 5), 1);
        }

        private bool ShowLending()
        {
            return authService.HasLicense(License.Boss);
        }

        private bool ShowSchoolInfo()
        {
            return authService.HasLicense(License.SchoolInformation);
        }

        private bool ShowReportAbsence()
        {
            // Students only, with either the Absence or the Elevplan license enough.
            return authService.IsStudent && (authService.HasLicense(License.Absence) || authService.HasLicense(License.Elevplan));
        }

        private bool ShowChangePassword()
        {
            return authService.HasLicense(License.ResetPassword);
        }

        private bool ShowVouchers()
        {
            // Reads AppSettings directly. MenuService.LoadFinalList has already checked it is not
            // null before it filters through this class.
            return authService.HasLicense(License.UserInfo) && authService.CurrentUser.AppSettings.HasVouchers;
        }

        private bool ShowSmsAlert()
        {
            // All five conditions must hold. A null UserVariables makes the lifted Count
            // comparison false, so the entry is hidden rather than throwing.
            return webVersion.GreaterEldanorFrontendVersion(new DateTime(2018,9,14),1) && authService.IsEmployee && authService.HasLicense(License.SmsWeb) && authService.HasLicense(License.SmsAlert) && authService.CurrentUser.AppSettings.UserVariables?.SmsAlertLocations.Count > 0;
        }

        private bool ShowSendSms()
        {
            return authService.IsEmployee && authService.HasLicense(License.SmsWeb);
        }

        private bool ShowLinks()
        {
            return authService.HasLicense(License.Links);
        }

        private bool ShowUserAbsenceStats()
        {
            return authService.HasLicense(License.Absence) && authService.IsStudent;
        }

        private bool ShowParking()
        {
            // Any one of the three parking licenses shows the single Parking entry.
            return authService.HasLicense(License.ParkZone) || authService.HasLicense(License.Apcoa) || authService.HasLicense(License.CityParking);
        }

        private bool ShowEmployeeCard()
        {
            // EmployeeCard and StudentCard share the StudentCard license and differ only by role.
            return authService.HasLicense(License.StudentCard) && authService.IsEmployee;
        }

        private bool ShowStudentCard()
        {
            return authService.HasLicense(License.StudentCard) && authService.IsStudent;
        }

        private bool ShowAbsenceRegistration()
        {
            if (authService.HasLicense(License.AppAbsence) && authService.IsEmployee)
            {
                // Employees with the AppAbsence license see it only when AbsenceRegisterGroup is
                // true. A missing UserVariables counts as false.
                return authService.CurrentUser.AppSettings.UserVariables?.AbsenceRegisterGroup ?? false;
            }

            return false;
        }

        private bool ShowGrades()
        {
            // Grades depends on the student role alone, with no license check.
            return authService.IsStudent;
        }
    }
}
