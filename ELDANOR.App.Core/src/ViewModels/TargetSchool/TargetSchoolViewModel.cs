/*
 * Loads the list of school targets from the Azure API once and serves it filtered by search text
 * and sorted by school name. Selecting a target sets Config.Uri to the school's URL, initializes
 * the customer service, stores the customer and requests its public settings, applying them on
 * success. A target counts as usable only if the settings carry a Theme; otherwise the stored
 * customer is cleared. Each focus clears any stored customer and resets the forced language.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using static ELDANOR.App.Core.Models.GlobalConfig;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Common.SSO;
using static ELDANOR.Data.Api.API.AzureApi;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.ViewModels.TargetSchool
{
	public class TargetSchoolViewModel : BaseViewModel
	{
		private readonly ICustomerService customerService;
		private readonly IAzureApi azureApi;

		public TargetSchoolViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, ICustomerService customerService, IAzureApi azureApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.customerService = customerService;
			this.azureApi = azureApi;
		}

		public override async void Focused()
		{
			base.Focused();

			await customerService.ClearCustomer();

			// if came here directly from login screen
			Config.ForcedLanguage = 0;
			TextSource.Language = CultureInfoHelper.GetCultureInfo();
		}

		protected override async Task Init()
		{
			// The list is fetched only while it is empty, so an empty result or a failed call lets
			// the next Init try again.
			if (AllCustomers.Any())
			{
				return;
			}

			if (!ReadyToRunWebservice())
			{
				return;
			}

			List<Customer> all;
			try
			{
				all = (await azureApi.GetSchoolTargets()).ToList();
			}
			catch (ELDANORException e)
			{
				// On an API error, LoadFirstStage receives the error code and AllCustomers keeps
				// its previous (empty) value.
				LoadFirstStage(e.ExceptionCode);
				return;
			}

			AllCustomers = all.ToArray();
		}

		private Customer[] allCustomers = new Customer[0];
		public Customer[] AllCustomers
		{
			get => allCustomers;
			private set
			{
				if (Equals(allCustomers, value))
				{
					return;
				}

				allCustomers = value;
				// FilteredCustomers is computed on each read, so both AllCustomers and SearchText
				// raise its change notice for bindings to re-read it.
				OnPropertyChanged(nameof(FilteredCustomers));
				OnPropertyChanged();
			}
		}

		public Customer[] FilteredCustomers
		{
			get
			{
				// Matching is a case-insensitive substring test on SchoolName, so the search
				// "park" matches "North Park School". A null or empty search returns every
				// customer.
				return AllCustomers?.Where(c => string.IsNullOrEmpty(SearchText) || c.SchoolName.ToLowerInvariant().Contains(SearchText.ToLower())).OrderBy(c => c.SchoolName).ToArray() ?? new Customer[0];
			}
		}

		private string searchText;
		public string SearchText
		{
			get => searchText;
			set
			{
				if (string.Equals(searchText, value, System.StringComparison.Ordinal))
				{
					return;
				}

				searchText = value;
				OnPropertyChanged(nameof(FilteredCustomers));
				OnPropertyChanged();
			}
		}

		public LoginFrom? SignInType => customerService?.Info?.PublicSettings?.UseLoginFrom;

		/// <summary>
		/// Returns true only when public settings with a Theme are present afterwards; an
		/// ELDANORException from the settings request reaches the caller.
		/// </summary>
		public async Task<bool> SetTarget(Customer customer)
		{
			Config.Uri = new System.Uri(customer.Url);

			await customerService.Initialize();

			await customerService.UpdateCustomer(customer.SchoolName, customer.Url, customer.CustomerId);

			bool success = false;
			try
			{
				success = await customerService.UpdatePublicSettings(null);
			}
			catch (ELDANORException e)
			{
				throw e;
			}
			if (success)
			{
				Forms.EldanorApp.ApplyPublicSettings(TextSource, customerService.Info.PublicSettings);
			}

			// A missing Theme makes the target unusable even if UpdatePublicSettings reported
			// success. The stored customer is cleared and false is returned.
			if (customerService.Info?.PublicSettings?.Theme == null)
			{
				await customerService.ClearCustomer();

				return false;
			}

			return true;
		}
	}
}
