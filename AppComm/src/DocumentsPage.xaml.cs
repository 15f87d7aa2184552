/*
 * Xamarin.Forms page that builds its compiled XAML, wires its view-model events, and runs a tapped
 * list row's open command when that command allows it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DocumentsPage : ContentPageBase
	{
		public DocumentsPage()
		{
			InitializeComponent();
			WireViewModelEvents();
		}

		private void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			var listView = sender as ListView;
			if (listView != null)
			{
				var viewModel = listView.SelectedItem as DocumentViewModel;
				if (viewModel != null)
				{
					if (viewModel.OpenCommand != null && viewModel.OpenCommand.CanExecute(viewModel))
					{
						viewModel.OpenCommand.Execute(viewModel);
					}
				}
					
				// Cleared whether or not a command ran, so no row stays selected after a tap.
				listView.SelectedItem = null;
			}
		}
	}
}
