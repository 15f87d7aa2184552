/*
 * Shows the signed-in employee's overtime requests and lets them withdraw one or open another
 * page. LoadAsync fetches requests and the department and duty-profile lookups, either live from
 * the server or from the service's cache, and hands them to SetDependentProperties. That method
 * rebuilds Items as item view models sorted by descending id, each sharing the one
 * WithdrawRequestCommand. IsCreatingView is the shared busy flag: it is set during a withdrawal
 * and makes both commands report that they cannot run.
 */
using System;
using System.Collections.ObjectModel;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using Prism.Navigation;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;

namespace Pelrimex.AppComm
{
	public class OvertimeRequestsViewModel : ContentPageBaseViewModel, INavigationAware
	{
		private readonly ILocalize localizer;
		/// <summary>
		/// Not readonly because LoadAsync builds a fresh instance from the current settings on
		/// every load.
		/// </summary>
		private EmployeeRequestService employeeRequestService;
		private readonly ConfigurationService configurationService;
		private readonly ApplicationSettings settings;
		private DateTime dateFrom;
		private DateTime dateTo;

		private bool isCreatingView;
		private ObservableCollection<OvertimeEmployeeRequestItemViewModel> items;
		private Command withdrawRequestCommand;

		private Command navigateToPageCommand;

		private static readonly DateTime MessagesFrom = new DateTime(2000, 1, 1);

		/// <summary>
		/// Both services take the base URL, employee number and password from the
		/// ApplicationSettings singleton as they stand at construction.
		/// </summary>
		public OvertimeRequestsViewModel(INavigationService navigationService) : base(navigationService)
		{
			localizer = DependencyService.Get<ILocalize>();
			settings = ApplicationSettings.Instance;
			employeeRequestService = new EmployeeRequestService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
			configurationService = new ConfigurationService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
			Items = new ObservableCollection<OvertimeEmployeeRequestItemViewModel>();
		}

		bool IsCreatingView
		{
			get { return this.isCreatingView; }
			set { SetProperty(ref this.isCreatingView, value); }
		}

		public ObservableCollection<OvertimeEmployeeRequestItemViewModel> Items
		{
			get { return this.items; }
			private set { SetProperty(ref this.items, value); }
		}

		/// <summary>
		/// Created once on first access; the int parameter is the request id handed to
		/// WithdrawRequestAsync.
		/// </summary>
		public Command WithdrawRequestCommand => this.withdrawRequestCommand ?? (withdrawRequestCommand = new Command<int>(async x => await WithdrawRequestAsync(x), this.CanWithdrawRequest));

		async Task WithdrawRequestAsync(int requestId)
		{
			// A second withdrawal started while one is running is ignored rather than queued.
			if (!IsCreatingView)
			{
				IsCreatingView = true;
				try
				{
					var result = await employeeRequestService.CancelRequestAsync(requestId);
					// Only a withdrawal the server reports as done leaves the list; a refused one
					// stays and its reason is shown.
					if (result.Result == EmployeeRequestOperationResult.OK)
						RemoveRequest(requestId);
					else
						await OnNotifyAsync(new NotificationEventArgs(MessageType.Error, new RequestOvertimeRequestMessage().GetMessage(result)));
				}
				catch (Exception ex)
				{
					await HandleException(ex, false);
				}
				// Sits after the try/catch so the busy flag is cleared whether the call succeeded,
				// was refused or threw.
				IsCreatingView = false;
			}
		}

		/// <summary>
		/// Removes every item with a matching id, so duplicates would all go.
		/// </summary>
		void RemoveRequest(int requestId)
		{
			foreach (var r in Items.ToArray()) // ToArray, otherwise "Collection was modified" exception is raised
			{
				if (r.RequestId == requestId)
				{
					Items.Remove(r);
				}
			}
		}

		bool CanWithdrawRequest(int requestId)
		{
			// The request id is not consulted; only the busy flag decides.
			return !IsCreatingView;
		}

		public Command NavigateToPageCommand
			=> navigateToPageCommand ?? (navigateToPageCommand = new Command<string>(async x => await NavigateToPageAsync(x), CanNavigateToPage));

		public async Task NavigateToPageAsync(string pageName)
		{
			try
			{
				await this.NavigationService.NavigateAsync(pageName);
			}
			catch (Exception ex)
			{
				// Passes true here, whereas a failed withdrawal passes false to the same handler.
				await HandleException(ex, true);
			}
		}

		bool CanNavigateToPage(string pageName)
		{
			return !IsCreatingView;
		}

    protected override async Task LoadAsync(bool live)
    {
      // The live query covers seven days before today through ten years ahead, so requests older
      // than a week are not fetched.
      dateFrom = DateTime.Today.Subtract(TimeSpan.FromDays(7));
      dateTo = DateTime.Today.AddYears(10);
      employeeRequestService = new EmployeeRequestService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
      
      ObservableCollection<OvertimeEmployeeRequest> requests;
      ObservableCollection<OperatingDepartmentInfo> departments;
      ObservableCollection<DutyProfileInfo> profiles;

      // Live mode makes three server calls one after another; the cached branch takes no date
      // range.
      if (live)
      {
        requests = await employeeRequestService.GetOvertimeEmployeeRequestsAsync(dateFrom, dateTo);
        departments = await this.employeeRequestService.GetOperatingDepartmentInfosForOvertimeRequestsAsync();
        profiles = await this.employeeRequestService.GetDutyProfilInfosForOvertimeRequestsAsync();
      }
      else
      {
        requests = await employeeRequestService.GetOvertimeEmployeeRequestsCachedAsync();
        departments = await this.employeeRequestService.GetOperatingDepartmentInfosForOvertimeRequestsCachedAsync();
        profiles = await this.employeeRequestService.GetDutyProfileInfosForOvertimeRequestsCachedAsync();
      }

      SetDependentProperties(requests, departments, profiles);
    }

    private void SetDependentProperties(ICollection<OvertimeEmployeeRequest> requests, 
      ICollection<OperatingDepartmentInfo> departments, 
        ICollection<DutyProfileInfo> profiles)
    {
        if (requests != null && requests.Any())
        {
          // Records the earliest ServerDateTime among the loaded requests, not the latest.
          LastServerDateTime = requests.Min(x => x.ServerDateTime);

          ObservableCollection<OvertimeEmployeeRequestItemViewModel> revItems = new ObservableCollection<OvertimeEmployeeRequestItemViewModel>();
          var tempList = requests.ToList();

          // Sorts by id, highest first; ids 3, 7, 5 become 7, 5, 3.
          tempList.Sort((emp1, emp2) => emp2.Id.CompareTo(emp1.Id));
          foreach (var request in tempList)
          {
            OvertimeEmployeeRequestItemViewModel overtimeRequest =
                                            new OvertimeEmployeeRequestItemViewModel(request, departments, profiles, WithdrawRequestCommand);
            revItems.Add(overtimeRequest);
          }
          // Replaces the whole collection through the property setter, so bindings see one change
          // instead of one per added item.
          Items = revItems;
        }
        else
        {
          // A null or empty result clears the existing list and resets LastServerDateTime to null.
          Items.Clear();
          this.LastServerDateTime = null;
        }
      }

    /// <summary>
    /// These navigation callbacks do nothing.
    /// </summary>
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
