/*
 * Page code for the message list: a tapped cell sends its row's model to the message page through
 * the view model, which uses the page's action sheet.
 */
using Pelrimex.AppComm.Localization;
using Prism.Navigation;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MessagesPage : ContentPageBase
	{
		public MessagesPage()
		{
			InitializeComponent();
			WireViewModelEvents();

			// The answers of a row are offered in the page's action sheet.
			((MessagesViewModel)this.ViewModel).ActionSheetAsync = DisplayActionSheet;
		}

		private void List_OnTapped(object sender, EventArgs ev)
		{

		}

		private void Cell_OnTapped(object sender, EventArgs ev)
		{
			var viewCell = (sender as ViewCell);
			var vm = viewCell?.BindingContext as MessageViewModel;

			// Taps are ignored when the cell's binding context is not a message view model or has
			// no model.
			if (vm?.Model == null)
				return;

			var navParams = new NavigationParameters();
			navParams.Add("Message", vm.Model);
			this.ViewModel.NavigateAsync("MessagePage", navParams);
		}
	}
}
