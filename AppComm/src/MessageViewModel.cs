/*
 * Backs one message: it holds the message model, shows whether the message is answered, what it
 * was answered with and when it was sent, and lets the user reply with one of the offered answers.
 * A reply takes this path: AnswerMessageCommand runs OpenAnswerPicker, which sets SelectedAnswer,
 * and the view model's own PropertyChanged handler then calls ReplyToServerAsync. After the server
 * accepts, the model is marked answered. Its change event re-raises IsAnswered, AnsweredWith and
 * the command's enabled state. The model comes from the "Message" navigation parameter or is
 * assigned by the list view model.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public class MessageViewModel : ContentPageBaseViewModel, INavigationAware
	{
		readonly MessageService messagesService;
		bool isPickerVisible;

		/// <summary>
		/// Starts as an empty message so the getters below have a model to read before one is
		/// assigned.
		/// </summary>
		Core.MessageWebClient.Message message = new Core.MessageWebClient.Message();
		Core.MessageWebClient.MessageAnswer selectedAnswer;
		Command answerMessageCommand;

		/// <summary>
		/// Supplied by the page; OpenAnswerPicker passes title, cancel text, a null third argument
		/// and the answer texts, and treats the result as the chosen button text.
		/// </summary>
		public Func<string, string, string, string[], Task<string>> ActionSheetAsync;

		public Color MarkerColor => Color.ForestGreen;

		public bool IsPickerVisible
		{
			get { return isPickerVisible; }
			set { SetProperty(ref isPickerVisible, value); }
		}

		public Core.MessageWebClient.MessageAnswer SelectedAnswer
		{
			get { return selectedAnswer; }
			set { SetProperty(ref selectedAnswer, value); }
		}

		public Core.MessageWebClient.Message Model
		{
			get { return message; }
			set
			{
				// The answered state is shown for the new model and again whenever it changes.
				if (SetProperty(ref message, value) && value != null)
				{
					value.PropertyChanged += NotifyModelPropertyChanged;
					NotifyModelPropertyChanged(value, new System.ComponentModel.PropertyChangedEventArgs(nameof(Model.IsAnswered)));
				}
			}
		}

		public FormattedString IsAnswered
		{
			get
			{
				if (Model.IsAnswered)
				{
					return new FormattedString
					{
						Spans =
						{
							new Span {Text = TextResource.RES_Answered, FontAttributes = FontAttributes.None}
						}
					};
				}

				return new FormattedString
				{
					Spans =
					{
						new Span {Text = TextResource.RES_NotReplied, FontAttributes = FontAttributes.Bold, ForegroundColor = Color.Red}
					}
				};
			}
		}

		public string AnsweredWith
		{
			get
			{
				// Once answered, ReplyToServerAsync leaves exactly the chosen answer in Answers,
				// so SingleOrDefault returns it.
				var answered = Model.IsAnswered ? Model.Answers?.SingleOrDefault() : null;

				if (answered == null) return null;

				return answered.Text;
			}
		}

		public DateTime SentTime => Model.SentTime.ToLocalTime();

		public MessageViewModel(INavigationService navigationService) : base(navigationService)
		{
			var settings = ApplicationSettings.Instance;
			messagesService = new MessageService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
			// Because the view model listens to its own changes, any assignment to SelectedAnswer
			// sends a reply, whether it comes from a binding or from OpenAnswerPicker. SetProperty
			// raises only on a change, so assigning the same answer again sends nothing.
			PropertyChanged += ReplyIfPropertyChanged;
		}

		void NotifyModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(Model.IsAnswered):
					RaisePropertyChanged(nameof(IsAnswered));
					RaisePropertyChanged(nameof(AnsweredWith));
					// Re-queries the command so it disables itself once the message is answered.
					AnswerMessageCommand.ChangeCanExecute();
					break;
			}
		}

		/// <summary>
		/// Must be async void to fit the event signature; ReplyToServerAsync catches its own
		/// exceptions.
		/// </summary>
		async void ReplyIfPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(SelectedAnswer))
				await ReplyToServerAsync(SelectedAnswer);
		}

		/// <summary>
		/// The command's enabled state is re-queried when the message becomes answered;
		/// OpenAnswerPicker checks again.
		/// </summary>
		public Command AnswerMessageCommand => answerMessageCommand ?? (answerMessageCommand = new Command(async () => await OpenAnswerPicker(), () => !Model.IsAnswered));
		public Command DeleteCommand { get; set; }

		public async Task OpenAnswerPicker()
		{
			if (Model.IsAnswered) return;

			var answers = Model.Answers;
			// The appended character keeps the cancel button text distinct from an answer whose
			// text equals the plain cancel label.
			var cancelText = TextResource.RES_Cancel + "\u2063";

			if (answers != null)
			{
				var arrayOfAnswers = answers.Select(x => x.Text);
				var chosenAnswer = ActionSheetAsync != null ? await ActionSheetAsync(TextResource.RES_Answer, cancelText, null, arrayOfAnswers.ToArray()) : null;

				// Null means there is no action sheet or the sheet was dismissed.
				if (chosenAnswer == null) return;
				if (chosenAnswer == cancelText) return;

				// Answers are matched by text, so the first answer with the chosen text wins.
				foreach (var messageAnswer in answers)
					if (chosenAnswer == messageAnswer?.Text)
					{
						SelectedAnswer = messageAnswer;
						return;
					}
			}
		}

		protected async override Task LoadAsync(bool live = true)
		{
		}

		async Task ReplyToServerAsync(Core.MessageWebClient.MessageAnswer selectedMessageAnswer)
		{
			if (selectedMessageAnswer != null)
			{
				try
				{
					// When offline, the user is told and the model is left unchanged.
					if (!App.IsConnected())
					{
						await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
						return;
					}

					await messagesService.AnswerAsync(Model.Id, selectedMessageAnswer.Id);
					await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, string.Format(TextResource.RES_MessageRepliedWith, selectedMessageAnswer.Text)));

					// The list is trimmed before IsAnswered is set, because setting it re-raises
					// AnsweredWith, which reads Answers.
					Model.Answers.Clear();
					Model.Answers.Add(selectedMessageAnswer);
					Model.IsAnswered = true;
					IsPickerVisible = false;
				}
				catch (Exception exception)
				{
					// On failure the model stays unanswered.
					await HandleException(exception, appendInnerException: false);
				}
			}
		}

		public void OnNavigatedFrom(NavigationParameters parameters)
		{
		}

		public void OnNavigatedTo(NavigationParameters parameters)
		{
		}

		public void OnNavigatingTo(NavigationParameters parameters)
		{
			// The value is cast with as, so a value that is not a message assigns null and no
			// change handler is attached.
			Model = parameters["Message"] as Core.MessageWebClient.Message;
		}
	}
}
