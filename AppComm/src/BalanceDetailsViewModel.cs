/*
 * Loads and shows the balance details of one account for one reference date. Prism calls
 * OnNavigatingTo first, which takes the balance service, the reference date and the account number
 * from the navigation parameters. LoadAsync must run after that, because it fetches the data
 * through that service and until then balanceService is still null. LoadAsync fetches live or
 * cached details into Model. It then copies the server time to LastServerDateTime, puts the
 * account on every row and makes the account title the list title.
 */
using System;
using System.Threading.Tasks;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.BalanceWebClient;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public class BalanceDetailsViewModel : ContentPageBaseViewModel, INavigationAware, INavigatedAware, INavigatingAware
	{
		#region Fields

		private BalanceService balanceService;
		private DateTime referenceDate;
		private int accountNumber;
		private BalanceDetailsInfo model = new BalanceDetailsInfo();
		private string listViewTitle;

		#endregion

		#region Properties

		public BalanceDetailsInfo Model
		{
			get { return model; }
			set
			{
				// SetProperty returns true only when the value actually changed, and only then is
				// ListViewTitle also announced so bindings re-read it.
				if (SetProperty(ref model, value, nameof(Model)))
					RaisePropertyChanged (nameof(ListViewTitle));
			}
		}

		public string ListViewTitle
		{
			get { return listViewTitle; }
			set { SetProperty (ref listViewTitle, value, nameof (ListViewTitle)); }
		}

		#endregion

		public BalanceDetailsViewModel (INavigationService navigationService) : base (navigationService)
		{
			// Placeholder shown until SetDependentProperties replaces it with the account title
			// after a successful load.
			ListViewTitle = "...";
		}


		#region Methods

		protected override async Task LoadAsync(bool live)
		{
			// Both branches pass the same date and account number; live only chooses between a
			// fresh fetch and the cached variant.
			if (live)
			{
				Model = await balanceService.GetBalanceDetailsInfoAsync (referenceDate, accountNumber);
			}
			else
			{
				Model = await balanceService.GetBalanceDetailsInfoCachedAsync(referenceDate, accountNumber);
			}

			SetDependentProperties (Model);
		}


		/// <summary>
		/// Serverzeit und Konto in alle Einträge setzen.
		/// </summary>
		void SetDependentProperties(BalanceDetailsInfo balanceDetailsInfo)
		{
			if (balanceDetailsInfo != null)
			{
				LastServerDateTime = balanceDetailsInfo.ServerDateTime;

				foreach (var row in balanceDetailsInfo.Items)
				{
					// Every row receives the same Account object taken from the model.
					row.Account = Model.Account;
				}

				ListViewTitle = Model.Account.Title;
			}
			else
			{
				// A null result clears the server time, but ListViewTitle keeps whatever it showed
				// before.
				LastServerDateTime = null;
			}
		}

		#endregion


		public void OnNavigatedFrom (NavigationParameters parameters)
		{
		}

		public void OnNavigatedTo (NavigationParameters parameters)
		{
		}

		public void OnNavigatingTo (NavigationParameters parameters)
		{
            try
			{
				balanceService = parameters ["BalanceService"] as BalanceService;
				
				// A missing or wrongly typed value does not fail here: the date falls back to
				// DateTime.MinValue and the number to 0, and both are still used by the next load.
				referenceDate = (parameters ["ReferenceDate"] is DateTime) ? (DateTime)parameters ["ReferenceDate"] : DateTime.MinValue;
				accountNumber = (parameters ["Number"] is int) ? (int)parameters ["Number"] : 0;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
