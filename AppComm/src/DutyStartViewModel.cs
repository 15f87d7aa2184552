/*
 * Backs the duty-start page: a bindable command asks the duty service to register the start of
 * duty and exposes the formatted outcome through ResultMessage. CanRegisterDutyStartAgain gates
 * the command; it is cleared while a request runs and restored afterwards, so registrations cannot
 * overlap. Loading and navigation hooks do nothing.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Prism.Navigation;

using Pelrimex.AppComm.Common;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;

namespace Pelrimex.AppComm
{
	public class DutyStartViewModel : ContentPageBaseViewModel, INavigationAware
    {
        #region Fields
        private readonly DutyService dutyService;
        private readonly DutyStartResultMessage dutyStartResultMessage;

        private bool canRegisterDutyStartAgain;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Klasse DutyStartViewModel wird instanziiert und zurückgegeben
        /// </summary>
        /// <returns>Klasse DutyStartViewModel</returns>
		public DutyStartViewModel(INavigationService navigationService) : base(navigationService)
		{
			var applicationSettings = ApplicationSettings.Instance;
			// The service is created once from the settings present at construction, so this
			// instance does not see later changes to URL or credentials.
			this.dutyService = new DutyService(applicationSettings.ServicesBaseUrl, applicationSettings.EmployeeNumber, applicationSettings.Password);
			this.dutyStartResultMessage = new DutyStartResultMessage();

			// Changing the field from its default false raises ChangeCanExecute, whose getter
			// creates the command lazily.
			this.CanRegisterDutyStartAgain = true;
		}
        #endregion Constructors

        #region Properties
        private bool CanRegisterDutyStartAgain
        {
            get
            {
                return this.canRegisterDutyStartAgain;
            }
            set
            {
                if (base.SetProperty(ref this.canRegisterDutyStartAgain, value))
                {
                    this.RegisterDutyStartCommand.ChangeCanExecute();
                }
            }
        }

        public string ResultMessage
        {
            get
            {
                return this.resultMessage;
            }
            set
            {
                base.SetProperty(ref this.resultMessage, value);
            }
        }
		private string resultMessage = " ";

		public Command RegisterDutyStartCommand
		{
			get
			{
				return this.registerDutyStartCommand ?? (this.registerDutyStartCommand = new Command(
					async () => await this.RegisterDutyStartAsync(),
					() => this.CanRegisterDutyStartAgain)
				);
			}
		}
		private Command registerDutyStartCommand;
        #endregion Properties


        #region Private Members
        private async Task RegisterDutyStartAsync()
		{
			// Disabled before the first await, so a second tap cannot start a parallel
			// registration.
			this.CanRegisterDutyStartAgain = false;

			try
			{
                if(!App.IsConnected())
                {                    
                    await this.OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
					// This early return still runs the finally block, which re-enables the
					// command.
					return;
				}

                var dutyStartRegistration = await this.dutyService.RegisterDutyStartAsync();

                this.ResultMessage = this.dutyStartResultMessage.GetMessage(dutyStartRegistration);
            }
			catch (Exception exception)
			{
				// Any failure, including exceptions GetMessage throws for unknown results, goes to
				// HandleException, and ResultMessage keeps its previous text.
				await this.HandleException(exception, false);
			}
			finally
			{
				this.CanRegisterDutyStartAgain = true;
			}
		}
		#endregion

		#region [Overrides]
		protected override async Task LoadAsync(Boolean live)
		{
			await Task.FromResult(true);
		}
		#endregion

		#region INavigationAware interface
		public void OnNavigatedFrom (NavigationParameters parameters)
		{
		}

		public void OnNavigatedTo (NavigationParameters parameters)
		{
		}

		public void OnNavigatingTo (NavigationParameters parameters)
		{
		}
		#endregion
	}
}
