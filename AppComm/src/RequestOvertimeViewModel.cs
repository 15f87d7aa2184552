/*
 * Backs a page where the employee asks for overtime over a date range, with a duty profile and an
 * optional operating department. LoadAsync fetches the department and duty-profile lists from
 * EmployeeRequestService, preselects the first profile and sets IsReady. IsReady enables the
 * submit command and the department-picker flag. SubmitRequestAsync checks connectivity, sends the
 * chosen values and turns the result into text through RequestOvertimeRequestMessage. On OK it
 * navigates back; otherwise it shows an alert. OnNavigatedTo can preset the start date.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class RequestOvertimeViewModel : ContentPageBaseViewModel, INavigationAware
    {
        private readonly ApplicationSettings settings;
        private readonly EmployeeRequestService employeeRequestService;
        private readonly RequestOvertimeRequestMessage requestOvertimeRequestMessage;

        public RequestOvertimeViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
            : base(navigationService, pageDialogService)
        {
            // The service is built once from the current settings, so the URL and credentials are
            // fixed for this view model's lifetime.
            settings = ApplicationSettings.Instance;
            this.employeeRequestService = new EmployeeRequestService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
            requestOvertimeRequestMessage = new RequestOvertimeRequestMessage();
        }

        public DateTime Today { get { return DateTime.Today; } }

        /// <summary>
        /// Defaults to tomorrow. OnNavigatedTo overwrites it when a "startDate" parameter is
        /// supplied.
        /// </summary>
        DateTime from = DateTime.Today.AddDays(1);
        public DateTime From
        {
            get { return from; }
            set
            {
                SetProperty(ref from, value);
            }
        }

        /// <summary>
        /// Defaults to today, independently of From.
        /// </summary>
        DateTime upto = DateTime.Today;
        public DateTime Upto
        {
            get { return upto; }
            set
            {
                SetProperty(ref upto, value);
            }
        }

        DutyProfileInfo selectedDutyProfile;
        public DutyProfileInfo SelectedDutyProfile
        {
            get { return selectedDutyProfile; }
            set
            {
                SetProperty(ref selectedDutyProfile, value);
            }
        }

        ObservableCollection<DutyProfileInfo> dutyProfiles;
        public ObservableCollection<DutyProfileInfo> DutyProfiles
        {
            get { return dutyProfiles; }
            set
            {
                SetProperty(ref dutyProfiles, value);
            }
        }

        OperatingDepartmentInfo selectedOperationDepartment;
        public OperatingDepartmentInfo SelectedOperationDepartment
        {
            get { return selectedOperationDepartment; }
            set
            {
                SetProperty(ref selectedOperationDepartment, value);
            }
        }
        ObservableCollection<OperatingDepartmentInfo> operationDepartments;
        /// <summary>
        /// The department picker's items; HaveAnyOperationDepartments is raised again whenever
        /// this list is replaced.
        /// </summary>
        public ObservableCollection<OperatingDepartmentInfo> OperationDepartments
        {
            get { return operationDepartments; }
            set
            {
                if (SetProperty(ref operationDepartments, value))
                {
                    RaisePropertyChanged(nameof(HaveAnyOperationDepartments));
                }
            }
        }
        /// <summary>
        /// True only when the list is non-empty and loading has finished. Both the
        /// OperationDepartments and IsReady setters raise a change for it, because it depends on
        /// both.
        /// </summary>
        public bool HaveAnyOperationDepartments
        {
            get { return OperationDepartments != null && OperationDepartments.Count > 0 && IsReady; }
        }

        bool isReady;
        public bool IsReady
        {
            get { return isReady; }
            set
            {
                if (SetProperty(ref isReady, value))
                {
                    RaisePropertyChanged(nameof(HaveAnyOperationDepartments));
                    // The bound control only re-reads CanExecute when this is called, so without
                    // it the submit button would keep its old enabled state.
                    SubmitRequestCommand.ChangeCanExecute();
                }
            }
        }

        Command submitRequestCommand;
        public Command SubmitRequestCommand
        {
            // Created lazily on first access. Its CanExecute is just IsReady.
            get { return submitRequestCommand ?? (submitRequestCommand = new Command(async () => await SubmitRequestAsync(), () => IsReady)); }
        }

        async Task SubmitRequestAsync()
        {
            try
            {
                if (!App.IsConnected())
                {
                    await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
                    return;
                }

                // No selected department is sent as null. A missing duty profile is sent as 0.
                int? operationDepartmentId = null;
                if (SelectedOperationDepartment != null)
                {
                    operationDepartmentId = SelectedOperationDepartment.Id;
                }

                int dutyProfileId = 0;
                if (SelectedDutyProfile != null)
                {
                    dutyProfileId = SelectedDutyProfile.Id;
                }

                var result = await employeeRequestService.RequestOvertimeAsync(From,
                                                                                Upto,
                                                                                dutyProfileId,
                                                                                operationDepartmentId,
                                                                                null);

                // The message is built before the OK check but only shown on failure. GetMessage
                // throws for unknown codes, and the catch below handles that.
                var requestMessage = requestOvertimeRequestMessage.GetMessage(result);
                if (result.Result == EmployeeRequestOperationResult.OK)
                {
                    await NavigationService.GoBackAsync();
                    return;
                }

                await PageDialogService.DisplayAlertAsync(TextResource.RES_ERROR_OvertimeRequestFailed,
                                                          requestMessage,
                                                          TextResource.RES_OK);
            }
            catch (Exception ex)
            {
                // Network errors, service errors and GetMessage exceptions all end up here rather
                // than escaping the command.
                await HandleException(ex);
            }
        }

        protected override async Task LoadAsync(bool live)
        {
            // A non-live load leaves the lists, selection and IsReady unchanged.
            if (!live)
            {
                return;
            }

            // Disables submitting and hides the department flag while the two lists are fetched
            // one after the other.
            IsReady = false;

            var operationDepartmentInfos = await employeeRequestService.GetOperatingDepartmentInfosForOvertimeRequestsAsync();
            var dutyProfileInfos = await employeeRequestService.GetDutyProfilInfosForOvertimeRequestsAsync();

            OperationDepartments = operationDepartmentInfos;
            DutyProfiles = dutyProfileInfos;

            // IsReady turns true only when at least one duty profile arrived. With no profiles,
            // submitting stays disabled and HaveAnyOperationDepartments stays false even if
            // departments exist. If a fetch throws, IsReady also stays false.
            if (dutyProfileInfos != null && dutyProfileInfos.Count > 0)
            {
                SelectedDutyProfile = DutyProfiles.First();
                IsReady = true;
            }

        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            try
            {
                // A missing key, a non-DateTime value or null parameters throws. The exception is
                // swallowed, so From keeps its current value.
                From = (DateTime) parameters["startDate"];
            }
            catch (Exception)
            {}
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
        }
    }
}
