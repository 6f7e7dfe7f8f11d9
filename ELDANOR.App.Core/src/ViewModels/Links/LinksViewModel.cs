/*
 * Loads the user's links from the links API into Links and then fetches each row's image. Init
 * returns early unless the web service may be called, logs a view event, and passes GetLinks and
 * SetItems to Loader.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.LocalizationResources;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.ViewModels.Links
{
    using System.Collections.Generic;
    using System.Linq;
    using ELDANOR.Common;
    using ELDANOR.Data.Models;
    using ELDANOR.Data.Models.App;

    /// <summary>
    /// Lists the current user's links, fetched from the links API.
    /// </summary>
    public class LinksViewModel : BaseViewModel
    {
        private readonly ILinksApi linksApi;
        public ObservableRangeCollection<LinkItemViewModel> Links { get; } = new ObservableRangeCollection<LinkItemViewModel>();

        public LinksViewModel(
            IDeviceInfoService deviceInfo, 
            IDialogManager dialogs, 
            IFileManager fileManager, 
            IAuthService authService, 
            IEventAggregator eventAggregator, 
            ILinksApi linksApi
            )
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator) {

            this.linksApi = linksApi;
            Loader = new ViewModelLoader<LinkItem[]>();
        }


        public ViewModelLoader<LinkItem[]> Loader { get; }
        /// <summary>
        /// The base loading display is not used for Init; the call runs through Loader.
        /// </summary>
        protected override bool ShowLoadingOnInit() {
            return false;
        }

        protected override async Task Init() {
            if (!ReadyToRunWebservice())
                return;
            // The analytics event carries no properties.
            EldanorApp.LogAnalytic("Links viewed", new Dictionary<string, string>());

            await Loader.Load(linksApi.GetLinks, SetItems);
        }

        private async void SetItems(LinkItem[] items) {
            // A null result keeps the existing rows.
            if (items is null)
                return;
            Links.Clear();
            // Each view model gets AuthService along with its item.
            LinkItemViewModel[] vms = items.Select(item => new LinkItemViewModel(AuthService, item)).ToArray();
            // All rows are in Links before any image load starts.
            Links.AddRange(vms, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            // Images load in parallel; a failure in one leaves that row without its image.
            await Task.WhenAll(vms.Select(async vm => {
                // Exceptions are swallowed per row, so one failure cannot fault WhenAll and end
                // SetItems with an error.
                try {
                    await vm.LoadImage();
                } catch (Exception) {
                }
            }));
        }
    }
}
