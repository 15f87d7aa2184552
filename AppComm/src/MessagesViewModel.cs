/*
 * Shows the user's messages as a list of MessageViewModel rows. LoadAsync fetches messages and
 * access permissions, either live or cached, from the same start date. The send permission enables
 * the create command, and each message is wrapped in a row that shares this page's delete command
 * and action sheet and forwards its notices here. Rows are ordered unanswered first, then newest
 * first. Delete removes a row and asks the service to delete the message; create navigates to the
 * compose page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public class MessagesViewModel : ContentPageBaseViewModel, INavigationAware
	{
		readonly MessageService messagesService;
		DateTime dateFrom;
		ObservableCollection<MessageViewModel> items;

		public ObservableCollection<MessageViewModel> Items
		{
			get { return items; }
			private set { SetProperty(ref items, value); }
		}

		bool hasSendMessagePermission;

		/// <summary>
		/// The page's action sheet, handed to every row to pick an answer.
		/// </summary>
		public Func<string, string, string, string[], Task<string>> ActionSheetAsync;

		bool HasSendMessagePermission
		{
			get { return hasSendMessagePermission; }
			// The create command is re-queried only when the permission actually changes.
			set { if (SetProperty(ref hasSendMessagePermission, value)) CreateNewMessageCommand.ChangeCanExecute(); }
		}

		Command deleteCommand;

		public Command DeleteCommand
		{
			// The command parameter is the row to delete; each row is handed this same command.
			get { return deleteCommand ?? (deleteCommand = new Command<MessageViewModel>(Delete, CanDelete)); }
		}

		Command createNewMessageCommand;

		public Command CreateNewMessageCommand
		{
			get { return createNewMessageCommand ?? (createNewMessageCommand = new Command(CreateNewMessage, CanCreateNewMessage)); }
		}

		public MessagesViewModel(INavigationService navigationService) : base(navigationService)
		{
			var settings = ApplicationSettings.Instance;
			messagesService = new MessageService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
			Items = new ObservableCollection<MessageViewModel>();
		}

		protected async override Task LoadAsync(bool live = true)
		{
			// Fixed start date for fetching; Delete passes the same value to the service.
			dateFrom = new DateTime(2000, 1, 1);

			var settings = ApplicationSettings.Instance;

			var functionAccessService = new FunctionAccessService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);

			ObservableCollection<Core.MessageWebClient.Message> messages;
			ObservableCollection<Core.FunctionAccessWebClient.CommFunctionAccessKey> accessKeys;

			if (live)
			{
				messages = await messagesService.GetMessagesAsync(dateFrom);
				accessKeys = await functionAccessService.GetAllPermissionsAsync();
			}
			else
			{
				messages = await messagesService.GetMessagesCachedAsync(dateFrom);
				accessKeys = await functionAccessService.GetAllPermissionsCachedAsync();
			}

			// The user has send permission only when the returned keys contain SendMessage.
			HasSendMessagePermission = accessKeys.Contains(Core.FunctionAccessWebClient.CommFunctionAccessKey.SendMessage);

			SetDependentProperties(messages);
		}

		void SetDependentProperties(ObservableCollection<Core.MessageWebClient.Message> messages)
		{
			if (messages != null && messages.Any())
			{
				// Takes the earliest server time among the fetched messages, for example 09:00
				// from messages at 10:00 and 09:00.
				LastServerDateTime = messages.Min(x => x.ServerDateTime);

				var newMessages = new ObservableCollection<MessageViewModel>();

				foreach (var message in messages)
				{
					// ActionSheetAsync is copied when the row is built, so rows built before the
					// page assigns it get null, and their picker does nothing.
					var newMessageViewModel = new MessageViewModel(NavigationService)
											  {
												  Model = message,
												  DeleteCommand = DeleteCommand,
												  ActionSheetAsync = ActionSheetAsync
											  };
					// A row's notices, such as the answer sent, are shown by this page.
					newMessageViewModel.NotifingAsync += (sender, e) => OnNotifyAsync(e);

					newMessages.Add(newMessageViewModel);
				}

				// False sorts before true, so unanswered rows come first, each group newest first.
				// For example, unanswered 09:00, answered 11:00 and unanswered 10:00 become 10:00,
				// 09:00, 11:00.
				Items = new ObservableCollection<MessageViewModel>(newMessages.OrderBy(x => x.Model.IsAnswered).ThenByDescending(x => x.Model.SentTime));
			}
			else
			{
				// Null or empty input clears the existing collection in place instead of replacing
				// it.
				LastServerDateTime = null;
				Items.Clear();
			}
		}

		/// <summary>
		/// Async void because it is a command action. It rechecks deletability because Android
		/// enables the command for every row, and reports an error for rows that cannot be deleted.
		/// </summary>
		async void Delete(MessageViewModel viewModel)
		{
			if (viewModel != null)
			{
				if (MayDelete(viewModel))
				{
					try
					{
						if (!App.IsConnected())
						{
							await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
							return;
						}

						// The row is removed before the service call, so the list updates
						// immediately.
						Items.Remove(viewModel);
						await messagesService.DeleteAsync(viewModel.Model.Id, dateFrom);
						await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_MessageDeleted));
					}
					catch (Exception exception)
					{
						await HandleException(exception, appendInnerException: false);
					}
				}
				else
				{
					await OnNotifyAsync(new NotificationEventArgs(MessageType.Error, TextResource.RES_ERROR_MessageCanNotBeDeleted));
				}
			}
		}

		bool CanDelete(MessageViewModel viewModel)
		{
			bool result = false;

			if (viewModel != null)
			{
				result = MayDelete(viewModel);
			}

			// On Android the result is forced to true; iOS and UWP keep the MayDelete result.
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					break;
				case Device.Android:
					result = true;
					break;
				case Device.UWP:
					break;
			}

			return result;
		}

		bool MayDelete(MessageViewModel viewModel)
		{
			// Expects a non-null row with a model; callers check for null first.
			return viewModel.Model.IsDeletable;
		}

		void CreateNewMessage()
		{
			// Rechecked because the command can be executed without consulting its can-execute
			// state.
			if (CanCreateNewMessage())
			{
				NavigationService.NavigateAsync("ComposeMessagePage");
			}
		}

		/// <summary>
		/// Uses the same Android override as CanDelete, applied to the send permission.
		/// </summary>
		bool CanExecuteCreateNewMessage()
		{
			bool result = CanCreateNewMessage();

			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					break;
				case Device.Android:
					result = true;
					break;
				case Device.UWP:
					break;
			}

			return result;
		}

		bool CanCreateNewMessage()
		{
			// False until LoadAsync has read the permissions.
			return HasSendMessagePermission;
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
