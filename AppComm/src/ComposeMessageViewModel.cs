/*
 * Holds the state behind composing a message. It loads recipients from the message service, either
 * live or cached, tracks the text and the chosen recipient, and exposes Delete and Send commands.
 * Sending is allowed only with non-empty text, a chosen recipient and no send already running.
 * Each change to those inputs re-evaluates SendCommand. A successful send clears the text and
 * raises MessageSent before the user is notified.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.MessageWebClient;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Prism.Navigation;
using System.Linq;

namespace Pelrimex.AppComm
{
    public class ComposeMessageViewModel : ContentPageBaseViewModel, INavigationAware
	{
		private readonly MessageService messageService;

        /// <summary>
        /// Raised with null arguments, and only after SendAsync completes without throwing.
        /// </summary>
        public event EventHandlerAsync<CompletedArgs> MessageSent;

        protected void OnMessageSent(CompletedArgs args)
        {
            MessageSent?.Invoke(this, args);
        }

		#region -- Public properties

		public ObservableCollection<MessageRecipient> MessageRecipients
		{
            get { return messageRecipients; }
            set
            {
                SetProperty(ref messageRecipients, value);
            }
		}

        public string MessageText
        {
            get { return messageText; }
            set
            {
                // SendCommand's enabled state is re-evaluated only when SetProperty reports that
                // the value actually changed.
                if (SetProperty(ref messageText, value))
                {
                    SendCommand.ChangeCanExecute();
                }
            }
        }

        public MessageRecipient SelectedRecipient
        {
            get { return selectedRecipient; }
            set
            {
                if (SetProperty(ref selectedRecipient, value))
                {
                    SendCommand.ChangeCanExecute();
                }
            }
        }
        /// <summary>
        /// Example: text "Hi" with a recipient selected and no send running gives true. Text "" or
        /// a send in progress gives false.
        /// </summary>
        public bool HasProperSendableMessage
        {
            get
            {
                return !string.IsNullOrEmpty(MessageText) && SelectedRecipient != null
                    && canSendAgain;
            }
        }

        #endregion
        #region -- Commands

        public Xamarin.Forms.Command DeleteCommand
        {
            get
            {
                // Created on first access and cached, so bindings and ChangeCanExecute calls all
                // reach the same command instance.
                return _DeleteCommand ?? (_DeleteCommand = new Xamarin.Forms.Command(Delete, CanDelete));
            }
        }

        public Xamarin.Forms.Command SendCommand
        {
            get
            {
                return _SendCommand ?? (_SendCommand = new Xamarin.Forms.Command(async () => await Send(), CanSend));
            }
        }

        #endregion

        private string messageText;
        private MessageRecipient selectedRecipient;
        private ObservableCollection<MessageRecipient> messageRecipients;
        private bool canSendAgain = true;
        private Xamarin.Forms.Command _DeleteCommand;

        /// <summary>
        /// messageService is built once, from the base URL, employee number and password read from
        /// ApplicationSettings at construction.
        /// </summary>
        public ComposeMessageViewModel(INavigationService navigationService)
			: base(navigationService)
		{
            var settings = ApplicationSettings.Instance;
			messageService = new MessageService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
		}

        /// <summary>
        /// When live is true, recipients are fetched from the service; when false, the cached copy
        /// is read. Either result then feeds SetDependentProperties.
        /// </summary>
        protected async override Task LoadAsync(bool live)
        {
            if (live)
            {
                MessageRecipients = await messageService.GetMessageRecipientsAsync();
            }
            else
            {
                MessageRecipients = await messageService.GetMessageRecipientCachedAsync();
            }
            SetDependentProperties();
        }

        void SetDependentProperties()
        {
            // LastServerDateTime becomes the earliest ServerDateTime among the recipients. For
            // example, recipients stamped 10:00 and 09:30 give 09:30. A null or empty list gives
            // null.
            if (MessageRecipients != null && MessageRecipients.Any())
            {
                LastServerDateTime = MessageRecipients.Min(x => x.ServerDateTime);
            }
            else
            {
                LastServerDateTime = null;
            }
        }

        Command _SendCommand;

        void Delete()
        {
            // CanDelete returns true, so this always clears the text.
            if (CanDelete())
            {
                MessageText = "";
            }
        }

        bool CanDelete()
        {
            return true;
        }

        async Task Send()
        {
            // The guard is checked again because Send can be reached while an earlier send is
            // still awaiting.
            if (CanSend())
            {
                // Blocking sends and refreshing the command disables the send control for the
                // length of the network call, so repeated taps cannot send duplicates.
                canSendAgain = false;
                SendCommand.ChangeCanExecute();
                try
                {
                    if (App.IsConnected())
                    {
                        await messageService.SendAsync(messageText, SelectedRecipient.Id);
                        // Clearing the text also re-evaluates SendCommand through the MessageText
                        // setter.
                        MessageText = "";
                        // MessageSent fires before the confirmation notification is awaited.
                        OnMessageSent(null);
                        await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_MessageSent));
                    }
                    else
                    {
                        await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
                    }
                }
                catch (Exception e)
                {
                    // Failures from the send or the notification calls end up here and are passed
                    // to HandleException with false.
                    await HandleException(e, false);
                }
                finally
                {
                    // This runs on the success, offline and failure paths alike, so sending is
                    // never left blocked after an attempt.
                    canSendAgain = true;
                    SendCommand.ChangeCanExecute();
                }
            }
        }

        bool CanSend()
        {
            return HasProperSendableMessage;
        }

        #region INavigatedAware implementation

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
        }
        #endregion

    }
}
