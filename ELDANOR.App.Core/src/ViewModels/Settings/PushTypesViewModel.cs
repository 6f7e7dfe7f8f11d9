/*
 * Builds the settings list of push-notification toggles from the features enabled in the menu.
 * Init resolves the notification API and the menu service from the running app, waits for a menu
 * list and loads the saved subscriptions. It then adds one toggle per subscription type whose menu
 * entry is present. When the server returns no subscriptions, the defaults held in savedSubs are
 * sent to it and used for the toggles.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.LocalizationResources;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.Interfaces;
using static ELDANOR.Common.App;
using ELDANOR.Data.Models.Settings;
using ELDANOR.App.Core.Events;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Settings
{
	public class PushTypesViewModel : BaseViewModel
    {

        /// <summary>
        /// Filled by Init, or lazily by ValidField; null until one of them succeeds.
        /// </summary>
        public List<MenuType> menuList;
        private MenuService menuservice;
        private PushNotificationApi api;
        private EldanorApp eldanorApp;
        /// <summary>
        /// Defaults used when nothing is stored: every type switched on, with the reminder hours
        /// set to 2.
        /// </summary>
        public UpdateSubscriptionCommand savedSubs = new UpdateSubscriptionCommand
        {
            Grades = true,
            News = true,
            TimeTableReminder = true,
            TimeTableChanged = true,
            TimeTableReminderHours = 2
        };
        public ObservableCollection<PushTypeItem> Items { get; } = new ObservableCollection<PushTypeItem>();


        public PushTypesViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IMenuService menuService,
            IEventAggregator aggregator,
            IEventAggregator eventAggregator)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {

        }

        /// <summary>
        /// Reports whether the given type appears in the menu list, blocking on the menu service if
        /// the list is not loaded yet; before Init has resolved the service, it returns false.
        /// </summary>
        public bool ValidField(MenuType type)
        {
            if (menuList == null && menuservice != null)
            {

                menuList = menuservice.getMenuList().Result;
            }
            if (menuList == null)
            {
                return false;
            }
            for (int i = 0; i < menuList.Count; i++)
            {
                if (menuList[i] == type)
                {
                    return true;
                }
            }
            return false;
        } 

        protected override async Task Init()
        {
            eldanorApp = Application.Current as EldanorApp;


            api = eldanorApp.Resolve<PushNotificationApi>();
            
            menuservice = eldanorApp.Resolve<MenuService>();


            // Repeats the request until the service yields a list, so the loop below never sees a
            // null menu.
            while(menuList == null)
            {
                menuList = await menuservice.getMenuList();
            }

            // A null result means nothing is stored yet; the defaults are then saved, so the
            // server and the displayed toggles agree.
            UpdateSubscriptionCommand saved = await api.GetSubscriptions();
            if(saved != null)
            {
                savedSubs = saved;
            }
            else
            {
                await api.UpdateSubscriptions(savedSubs);
            }
            


             // Toggles follow the menu order; the timetable entry adds two toggles, one for
             // reminders and one for changes, and a type listed twice in the menu gets its toggles
             // twice.
             for(int i = 0; i < menuList.Count; i++)
             {
                 if(menuList[i] == MenuType.News)
                 {
                     Items.Add(new PushTypeItem(this) {Text = Translate("AcceptNews"), ToggledState = savedSubs.News, PushType = PushtypesEnum.News});
                     
                 }
                 if(menuList[i] == MenuType.Grades)
                 {
                     Items.Add(new PushTypeItem(this){Text = Translate("AcceptGrades"), ToggledState = savedSubs.Grades, PushType = PushtypesEnum.Grades});

                 }
                 if(menuList[i] == MenuType.Timetable)
                 {
                     Items.Add(new PushTypeItem(this){Text = Translate("AcceptTimetable"), ToggledState = savedSubs.TimeTableReminder, PushType = PushtypesEnum.TimeTable});
                     Items.Add(new PushTypeItem(this){Text = Translate("AcceptTimetableChanges"), ToggledState = savedSubs.TimeTableChanged, PushType = PushtypesEnum.TimeTableChanges});

                 }

             }
        }
    }
}
