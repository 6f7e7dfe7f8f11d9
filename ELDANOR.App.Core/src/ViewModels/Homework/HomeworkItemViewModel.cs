/*
 * Shows a single homework timetable entry and keeps it current. Init or Refresh sets
 * SelectedTimetableItem. Every display property is computed from that one item on each read: date
 * and time, subject, both homework texts, their merge and the links found in them. The setter
 * therefore raises change notifications for all of them. While focused, the view model listens to
 * the homework data manager and, on each collection change, swaps in a fresh model for the same
 * timetable entry; Unfocused detaches that handler.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.Interfaces;
using Xamarin.Forms;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Services.DataManagers;
using System;
using ELDANOR.Data.Models;
using LinkItem = ELDANOR.App.Core.Helpers.LinkFinder.LinkItem;
using LinkItemComparer = ELDANOR.App.Core.Helpers.LinkFinder.LinkItemComparer;

namespace ELDANOR.App.Core.ViewModels.Homework
{
    public class HomeworkItemViewModel : BaseViewModel
    {
        private readonly IHomeworkTimetableDataManager homeworkDataManager;
        /// <summary>
        /// Holds the item that every display property reads. It stays null until Init or Refresh
        /// assigns one; the text properties then give null, and HomeworkAll gives an empty string.
        /// </summary>
        private IHomeworkTimetable selectedTimetableItem;

        public HomeworkItemViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IHomeworkTimetableDataManager homeworkDataManager, IEventAggregator eventAggregator) 
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator) {
            this.homeworkDataManager = homeworkDataManager;
        }

        public void Init(IHomeworkTimetable selected)
        {
            SelectedTimetableItem = selected;
        }

        public IHomeworkTimetable SelectedTimetableItem {
            get => selectedTimetableItem;
            set {
                // Equals skips all notifications when the same item, or one Equals treats as the
                // same, is set again; null replacing null also returns here.
                if (Equals(selectedTimetableItem, value))
                    return;
                selectedTimetableItem = value;
                // The derived properties have no fields of their own, so each must be announced
                // here for bound views to read them again.
                OnPropertyChanged(nameof(TimeAndDate));
                OnPropertyChanged(nameof(EldanorHomework));
                OnPropertyChanged(nameof(HomeworkLinks));
                OnPropertyChanged(nameof(HasLinks));
                OnPropertyChanged(nameof(HomeworkAll));
                OnPropertyChanged(nameof(HasHomework));
                OnPropertyChanged(nameof(Homework));
                OnPropertyChanged(nameof(Subject));
                OnPropertyChanged(nameof(SelectedTimetableItem));
            }
        }

        public string TimeAndDate {
            get {
                var timetable = SelectedTimetableItem;
                if (timetable == null)
                    return null;
                // The first line holds the day, abbreviated month name and year; the second holds
                // the start and end times from DateTimeHelper.
                var date = timetable.StartTime.ToString("dd MMM, yyyy") + Environment.NewLine;
                var times = DateTimeHelper.GetStartEndTime(timetable);
                return date + times;
            }
        }

        public List<HomeworkLink> HomeworkLinks {
            get {
                var links = new List<LinkItem>();
                // EldanorHomework links are gathered before Homework links. When both texts hold
                // links the comparer calls equal, Distinct keeps the one from EldanorHomework and
                // the first-seen order.
                links.AddRange(LinkFinder.Find(EldanorHomework));
                links.AddRange(LinkFinder.Find(Homework));

                links = links.Distinct(new LinkItemComparer()).ToList();

                // convert links to HomeworkLink s
                return links.Any()
                    ? links.Select(i => new HomeworkLink(this, i)).ToList()
                    : new List<HomeworkLink>();
            }
        }
        /// <summary>
        /// Rebuilds the whole link list on each read, running both link searches again.
        /// </summary>
        public bool HasLinks => HomeworkLinks.Any();
        public string EldanorHomework => SelectedTimetableItem?.EldanorHomework;
        public string Homework => SelectedTimetableItem?.Homework;
        // <summary>
        // Indicates whether Homework has any homework
        // </summary>
        public bool HasHomework => !string.IsNullOrEmpty(HomeworkAll);
        /// <summary>
        /// Homework comes first, then a line break if it is not empty, then EldanorHomework unless
        /// it already appears inside the text. An empty EldanorHomework is always contained, so
        /// only the break is added; e.g. "Read p.4" alone gives "Read p.4" followed by a newline.
        /// </summary>
        public string HomeworkAll {
            get {
                var h = Homework ?? string.Empty;
                var uh = EldanorHomework ?? string.Empty;

                var str = h; 
                if (str.Length > 0)
                    str += Environment.NewLine;
                if(!str.Contains(uh))
                    str += uh;
                return str;
            }
        }
        public string Subject => SelectedTimetableItem?.Subject;

        /// <summary>
        /// Editing needs both an employee account and the homework timetable license.
        /// </summary>
        public bool CanChangeHomework => AuthService.IsEmployee && AuthService.HasLicense(Resources.License.TimeTableHomework);

        public override void Focused() {
            base.Focused();
            // Subscribing here and unsubscribing in Unfocused keeps the handler attached only
            // while the page is shown. The Refresh right after picks up changes made while it was
            // not.
            homeworkDataManager.CollectionChanged += RefreshCollection;
            Refresh();
        }

        public override void Unfocused() {
            base.Unfocused();
            homeworkDataManager.CollectionChanged -= RefreshCollection;
        }

        private async void RefreshCollection(object sender, CollectionChangedArgs<TimetableItem> e) {
            // Events that arrive while the view is not focused do nothing.
            if (!IsFocused)
                return;
            // Locally sourced changes refresh at once; others refresh inside ShowLoadingFor.
            if (e.LocalData) {
                Refresh();
            }
            else {
                await ShowLoadingFor(() => {
                    Refresh();
                });
            }
        }

        private void Refresh() {
            var arr = homeworkDataManager.Collection;
            // Entries are matched on both TimetableId and AdminServerId of the underlying item. If
            // there is no underlying item or no match, the current selection stays as it is.
            var selected = SelectedTimetableItem.GetTimetableItem();
            if (selected == null) 
                return;

            var correspondingItem = arr.FirstOrDefault(w => w.TimetableId == selected.TimetableId 
                && w.AdminServerId == selected.AdminServerId);

            if (correspondingItem == null) 
                return;
            // The new TimetableItemModel goes through the setter, so views are notified unless
            // Equals treats it as the current item.
            SelectedTimetableItem = new TimetableItemModel(correspondingItem, AuthService);
        }

        /// <summary>
        /// One link shown under the homework. Href and Text are set once, in the constructor, and
        /// their private setters compare ordinally before notifying.
        /// </summary>
        public class HomeworkLink : ViewModel
        {
            private readonly HomeworkItemViewModel _parent;
            private string href;
            private string text;
            #region Properties
            public string Href {
                get => href;
                private set {
                    if (string.Equals(href, value, System.StringComparison.Ordinal))
                        return;
                    href = value;
                    OnPropertyChanged(nameof(Href));
                }
            }

            public string Text {
                get => text;
                private set {
                    if (string.Equals(text, value, System.StringComparison.Ordinal))
                        return;
                    text = value;
                    OnPropertyChanged(nameof(Text));
                }
            }
            #endregion // Properties

            #region Constructors
            /// <summary>
            /// Null fields become empty strings, so neither property is null after construction.
            /// </summary>
            public HomeworkLink(HomeworkItemViewModel parent, LinkItem link) {
                _parent = parent;
                Href = link.Href ?? string.Empty;
                Text = link.Text ?? string.Empty;
                // If there was no name, use the link as name
                if (string.IsNullOrEmpty(link.Text))
                    Text = Href;
            }
            #endregion // Constructors
        }
    }
}
