/*
 * Shows the privacy policy screen and records an analytics event, with an empty property set, each
 * time Init runs, before the base initialisation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;

namespace ELDANOR.App.Core.ViewModels.PrivacyPolicy
{
	public class PrivacyPolicyViewModel : BaseViewModel
	{
		public IAuthService authService;

		public PrivacyPolicyViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, ELDANOR.Data.Api.Interfaces.IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.authService = authService;
		}

		protected override Task Init()
		{
			EldanorApp.LogAnalytic("PrivacyPolicy viewed", new Dictionary<string, string>());
			return base.Init();
		}
	}
}
