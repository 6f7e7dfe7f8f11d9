/*
 * Shows the news feed. Init hands the feed request to the loader, whose result goes to SetData;
 * SetData cleans a copy of the items, wraps them and fills the bound collection newest first.
 * Loading indication is left to the loader, since the base loading display on init is turned off.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Common;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.News
{
    public class NewsViewModel : BaseViewModel
    {
        private readonly INewsApi newsApi;

        public ObservableRangeCollection<NewsItemWrap> NewsItemWraps { get; } =
            new ObservableRangeCollection<NewsItemWrap>();

        public NewsViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService, IEventAggregator eventAggregator,
            INewsApi newsApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.newsApi = newsApi;

            Loader = new ViewModelLoader<NewsItem[]>();
        }

        public ViewModelLoader<NewsItem[]> Loader { get; }

        protected override bool ShowLoadingOnInit()
        {
            return false;
        }

        protected override async Task Init()
        {
            await Loader.Load(newsApi.GetNewsFeed, SetData);
        }

        /// <summary>
        /// A null array leaves the current list as it is. Items without a publish date sort as
        /// DateTime.MinValue, so they end up last.
        /// </summary>
        async void SetData(NewsItem[] data)
        {
            if (data == null)
                return;
            var newsItems = OptimizeNewsItems(data);

            if (NewsItemWraps.Any())
                NewsItemWraps.Clear();


            var range = newsItems.Select(item => new NewsItemWrap(item))
                .OrderByDescending(w => w.PublishDateTime ?? DateTime.MinValue);
            NewsItemWraps.AddRange(range, NotifyCollectionChangedAction.Add);

            //fix IOS bug with webview not loaded
            if (DeviceInfo.DevicePlatform == PhoneTypeClass.Iphone)
            {
                // After a short wait, adding and at once removing a blank item raises two
                // collection change notifications without changing the visible list.
                await Task.Delay(500);
                var temp = new NewsItemWrap(new NewsItem());
                NewsItemWraps.Add(temp);
                NewsItemWraps.Remove(temp);
            }
        }

        /// <summary>
        /// The JSON round trip yields new objects, so the array passed in keeps its original text.
        /// Example: a Title of "Sale" with a Description that is empty after cleaning ends with
        /// Description "Sale" and an empty Title; a title equal to the cleaned description is
        /// dropped.
        /// </summary>
        private static IEnumerable<NewsItem> OptimizeNewsItems(IReadOnlyCollection<NewsItem> newsItems)
        {
            if (newsItems == null || newsItems.Count == 0)
                return Array.Empty<NewsItem>();

            newsItems = JsonConvert.DeserializeObject<IReadOnlyCollection<NewsItem>>(
                JsonConvert.SerializeObject(newsItems));

            foreach (var item in newsItems)
            {
                item.Description = HtmlHelper.ReplaceHtml(item.Description);

                if (item.Title == item.Description)
                    item.Title = string.Empty;

                if (!string.IsNullOrEmpty(item.Title) && string.IsNullOrEmpty(item.Description))
                {
                    item.Description = item.Title;
                    item.Title = string.Empty;
                }

                if (item.Title == "Timeline Photos")
                    item.Title = string.Empty;
            }

            return newsItems;
        }
    }
}
