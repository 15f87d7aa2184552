/*
 * Shows the signed-in user's upcoming duties together with a favourite-account balance label and
 * an unanswered-message count. LoadAsync fetches configuration, duties, balances and messages,
 * either live or from cache. It then hands each result to a setter that fills the bindable
 * properties. Each duty becomes a DutyViewModel that shares this page's ShowDetails and
 * RequestOvertime commands, so taps on an item run back through this class for navigation. While a
 * details page is being opened, the IsCreatingView flag blocks further opens.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Converters;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public class DutiesViewModel : ContentPageBaseViewModel, INavigationAware
	{
		/// <summary>
		/// Fixed early lower bound for the message query, so effectively the whole message history
		/// is counted.
		/// </summary>
		private static readonly DateTime MessagesFrom = new DateTime(2000, 1, 1);

		private readonly BalanceAmountConverter balanceAmountConverter;
		private readonly ILocalize localizer;
		private readonly DutyService dutyService;
		private readonly ConfigurationService configurationService;
		private readonly MessageService messageService;
		private readonly BalanceService balanceService;
		private readonly ApplicationSettings settings;

		public ObservableCollection<DutyViewModel> Items
		{
			get { return items; }
			private set { SetProperty(ref items, value); }
		}

		private ObservableCollection<DutyViewModel> items;

		/// <summary>
		/// Guards ShowDetailsAsync against repeated taps. The setter calls ChangeCanExecute so that
		/// every control bound to ShowDetailsCommand re-queries CanShowDetails and is disabled
		/// while a navigation is in progress.
		/// </summary>
		private bool IsCreatingView
		{
			get { return isCreatingView; }
			set
			{
				SetProperty(ref isCreatingView, value);
				ShowDetailsCommand.ChangeCanExecute();
			}
		}

		private bool isCreatingView;

		public bool MessagesLabelVisible
		{
			get { return this.messagesLabelVisible; }
			set { SetProperty(ref this.messagesLabelVisible, value); }
		}
		private bool messagesLabelVisible;


		public string MessagesLabelText
		{
			get { return this.messagesLabelText; }
			set { SetProperty(ref this.messagesLabelText, value); }
		}
		private string messagesLabelText = "...";


		public bool BalancesLabelVisible
		{
			get { return this.balancesLabelVisible; }
			set { SetProperty(ref this.balancesLabelVisible, value); }
		}
		private bool balancesLabelVisible;


		public string BalancesLabelText
		{
			get { return this.balancesLabelText; }
			set { SetProperty(ref this.balancesLabelText, value); }
		}
		private string balancesLabelText = "...";


		/// <summary>
		/// All four services are built from the same base URL and credentials, read from the
		/// ApplicationSettings singleton at construction time.
		/// </summary>
		public DutiesViewModel(INavigationService navigationService)
			: base(navigationService)
		{
			this.balanceAmountConverter = new BalanceAmountConverter();
			this.localizer = DependencyService.Get<ILocalize>();
			this.settings = ApplicationSettings.Instance;
			this.dutyService = new DutyService(this.settings.ServicesBaseUrl, this.settings.EmployeeNumber, this.settings.Password);
			this.configurationService = new ConfigurationService(this.settings.ServicesBaseUrl, this.settings.EmployeeNumber, this.settings.Password);
			this.messageService = new MessageService(this.settings.ServicesBaseUrl, this.settings.EmployeeNumber, this.settings.Password);
			this.balanceService = new BalanceService(this.settings.ServicesBaseUrl, this.settings.EmployeeNumber, this.settings.Password);

			this.Items = new ObservableCollection<DutyViewModel>();
		}


		/// <summary>
		/// Created lazily once and then reused. The same instance is handed to every DutyViewModel,
		/// so a single ChangeCanExecute call updates all items.
		/// </summary>
		public Command ShowDetailsCommand { get { return showDetailsCommand ?? (showDetailsCommand = new Command<DutyViewModel>(async x => await ShowDetailsAsync(x), CanShowDetails)); } }
		private Command showDetailsCommand;


		private DelegateCommand<DutyViewModel> ShowPrismDetailsCommand { get { return showPrismDetailsCommand ?? (showPrismDetailsCommand = new DelegateCommand<DutyViewModel>(async x => await ShowDetailsAsync(x), CanShowDetails)); } }
		private DelegateCommand<DutyViewModel> showPrismDetailsCommand;



		public Command NavigateToPageCommand { get { return navigateToPageCommand ?? (navigateToPageCommand = new Command<string>(async x => await NavigateToPageAsync(x), x => true)); } }
		private Command navigateToPageCommand;

		public async Task NavigateToPageAsync(string pageName)
		{
			try
			{
				await this.NavigationService.NavigateAsync(pageName);
			}
			catch (Exception e)
			{
				await HandleException(e, true);
			}
		}

		public Command RequestOvertimeCommand { get { return requestOvertimeCommand ?? (requestOvertimeCommand = new Command<DutyViewModel>(async x => await RequestOvertime(x), x => true)); } }
		private Command requestOvertimeCommand;

		/// <summary>
		/// A null item is ignored. Otherwise the duty's date is passed to the overtime page under
		/// the key "startDate".
		/// </summary>
		private async Task RequestOvertime(DutyViewModel dutyViewModel)
		{
			if (dutyViewModel != null)
			{
				try
				{
					var parameters = new NavigationParameters();
					parameters.Add("startDate", dutyViewModel.Model.Date);

					await this.NavigationService.NavigateAsync("RequestOvertimePage", parameters, null, false);
				}
				catch (Exception e)
				{
					await HandleException(e, false);
				}
			}
		}

		/// <summary>
		/// With live false, the cached variants of the same four calls are used. The duty window
		/// includes both ends: with MaxFutureDuties 14 it runs from today to today plus 13 days,
		/// which is 14 days.
		/// </summary>
		protected override async Task LoadAsync(bool live)
		{
			var dateFrom = DateTime.Today;
			var dateTo = DateTime.Today.AddDays(ApplicationSettings.Instance.MaxFutureDuties - 1);

			Core.BalanceWebClient.BalancesInfo balancesInfo;
			Core.ConfigurationWebClient.ConfigurationSettings configurationSettings;
			ObservableCollection<Core.DutyWebClient.Duty> duties;
			ObservableCollection<Core.MessageWebClient.Message> messages;

			if (live)
			{
				configurationSettings = await this.configurationService.GetConfigurationSettingsAsync();
				duties = await this.dutyService.GetDutiesAsync(dateFrom, dateTo);
				balancesInfo = await this.balanceService.GetBalancesInfoAsync(DateTime.Today);
				messages = await this.messageService.GetMessagesAsync(MessagesFrom);
			}
			else
			{
				configurationSettings = await this.configurationService.GetConfigurationSettingsCachedAsync();
				duties = await this.dutyService.GetDutiesCachedAsync(dateFrom, dateTo);
				balancesInfo = await this.balanceService.GetBalancesInfoCachedAsync(DateTime.Today);
				messages = await this.messageService.GetMessagesCachedAsync(MessagesFrom);
			}

			// The configuration is applied before the duty items are built, and the same settings
			// object is passed on as the items' colour mappings.
			SetBalancesInfo(balancesInfo);
			SetMessagesInfo(messages);
			SetConfiguration(configurationSettings);
			SetDependentProperties(duties, configurationSettings);
		}

		/// <summary>
		/// A null result leaves both labels as they were. Every item is checked, so if several
		/// match the favourite account, the last one wins. If an exception occurs, whatever was
		/// found before it is kept; if none was found, the label is hidden and shows "...".
		/// </summary>
		private void SetBalancesInfo(Core.BalanceWebClient.BalancesInfo value)
		{
			if (value == null) return;

			var balance = "...";
			var isVisible = false;

			try
			{
				foreach (var b in value.Items)
				{
					if (settings.FavorizedAccountNumber == b.Account.Number)
					{
						balance = this.balanceAmountConverter.Convert(b, typeof(string), null, this.localizer.GetCurrentCultureInfo()).ToString();
						isVisible = true;
					}
				}
			}
			catch (Exception) { }

			this.BalancesLabelVisible = isVisible;
			this.BalancesLabelText = balance;
		}

		/// <summary>
		/// The label shows the number of unanswered messages: 5 messages with 2 answered give "3".
		/// Null input leaves the labels unchanged; an exception hides the label and sets the text
		/// to null.
		/// </summary>
		private void SetMessagesInfo(ObservableCollection<Core.MessageWebClient.Message> values)
		{
			if (values == null) return;

			string count = null;
			var isVisible = false;

			try
			{
				var answered = values.Where(item => item.IsAnswered).Count();
				var all = values.Count();
				count = $"{(all - answered)}";
				isVisible = true;
			}
			catch (Exception) { }

			this.MessagesLabelVisible = isVisible;
			this.MessagesLabelText = count;
		}

		/// <summary>
		/// The parameter shadows the field, so this.settings refers to the application settings.
		/// The start hour is rounded down and the end hour up: 6.5 h gives 6 and 22.25 h gives 23.
		/// A null argument throws inside the try and falls back to the full day, 0 to 24.
		/// </summary>
		private void SetConfiguration(Core.ConfigurationWebClient.ConfigurationSettings settings)
		{
			try
			{
				this.settings.Betriebsanfang = (int)Math.Floor(settings.OperationTimeStart.TotalHours);
				this.settings.Betriebsende = (int)Math.Ceiling(settings.OperationTimeEnd.TotalHours);
			}
			catch (Exception)
			{
				this.settings.Betriebsanfang = 0;
				this.settings.Betriebsende = 24;
			}
		}

		/// <summary>
		/// LastServerDateTime takes the earliest ServerDateTime among the duties. A new collection
		/// is built and assigned in one step, which raises a single Items change instead of one per
		/// added item. Null or empty input clears the existing list instead.
		/// </summary>
		private void SetDependentProperties(ObservableCollection<Core.DutyWebClient.Duty> duties, Core.ConfigurationWebClient.ConfigurationSettings colorMappings)
		{
			if (duties != null && duties.Any())
			{
				this.LastServerDateTime = duties.Min(x => x.ServerDateTime);

				var viewModels = new ObservableCollection<DutyViewModel>();

				foreach (var duty in duties)
				{
					var viewModel = new DutyViewModel(duty, colorMappings, ShowDetailsCommand, RequestOvertimeCommand);
					viewModels.Add(viewModel);
				}

				Items = viewModels;
			}
			else
			{
				this.LastServerDateTime = null;
				this.Items.Clear();
			}
		}

		/// <summary>
		/// IsCreatingView is reset after the navigation attempt whether it succeeded, was caught as
		/// an error, or was skipped because the item was null. A call made while the flag is set
		/// does nothing.
		/// </summary>
		private async Task ShowDetailsAsync(DutyViewModel dutyViewModel)
		{
			if (!this.IsCreatingView)
			{
				this.IsCreatingView = true;

				if (dutyViewModel != null)
				{
					try
					{
						var parameters = new NavigationParameters();
						parameters.Add("duty", dutyViewModel.Model);

						await this.NavigationService.NavigateAsync("DutyDetailsPage", parameters, null, false);
					}
					catch (Exception e)
					{
						await HandleException(e, false);
					}
				}

				this.IsCreatingView = false;
			}
		}

		private bool CanShowDetails(DutyViewModel dutyViewModel)
		{
			return !this.IsCreatingView;
		}

		public void OnNavigatedFrom(NavigationParameters parameters)
		{
		}

		public void OnNavigatedTo(NavigationParameters parameters)
		{
		}

		public void OnNavigatingTo(NavigationParameters parameters)
		{
		}
	}
}
