/*
 * Code-behind for the compose page: after wiring view-model events, it closes the page on a sent
 * message and binds the recipient picker to the view model's recipient list and selection.
 */
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public partial class ComposeMessagePage : ContentPageBase
	{
		public ComposeMessagePage()
		{
			InitializeComponent ();

            WireViewModelEvents();

            // The page closes once its message is sent.
            ((ComposeMessageViewModel)ViewModel).MessageSent += PopBack;

            // These paths name the MessageRecipients and SelectedRecipient properties of
            // ComposeMessageViewModel, so a rename there must be repeated here.
            RecipientPicker.SetBinding(Picker.ItemsSourceProperty, "MessageRecipients");
            RecipientPicker.SetBinding(Picker.SelectedItemProperty, "SelectedRecipient");
            RecipientPicker.ItemDisplayBinding = new Binding("Name");
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}
	}
}
