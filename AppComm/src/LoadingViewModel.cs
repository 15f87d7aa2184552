/*
 * Holds the text shown on a loading screen and sets it from navigation parameters. The constructor
 * starts with the localized loading text. On arrival, a "Message" parameter replaces that text. An
 * "Exception" parameter is instead passed to HandleException, and its error message is appended to
 * the current text.
 */
using System;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Prism.Navigation;

namespace Pelrimex.AppComm
{
	public class LoadingViewModel : ContentPageBaseViewModel, INavigationAware, INavigatedAware, INavigatingAware
	{
		#region Properties

		private string resultMessage = " ";
        public string ResultMessage
		{
			get => resultMessage;
			set => SetProperty(ref resultMessage, value);
		}

		#endregion

        public LoadingViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            #region Initialize

            ResultMessage = TextResource.RES_Load;

            #endregion
        }

        protected override async Task LoadAsync(bool live)
        {
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {}

        public async void OnNavigatedTo(NavigationParameters parameters)
        {
            // A null parameter collection also takes this branch, which sets ResultMessage to
            // null.
            if (parameters?["Exception"] == null)
            {
                ResultMessage = parameters?["Message"] as string;
            }
            else
            {
               	await HandleException(parameters["Exception"] as Exception, true);
				string message = ExceptionHandler.GetErrorMessage(parameters["Exception"] as Exception, true);
				// Appending keeps the text already shown, such as the loading text, above the
				// error message.
				ResultMessage =  ResultMessage + Environment.NewLine + message;
            }
			
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {}
    }
}
