using System;
using Pelrimex.AppComm.Localization;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public partial class OvertimeRequestsPage : ContentPageBase
	{
		public OvertimeRequestsPage()
		{
			InitializeComponent();
			WireViewModelEvents();
		}

		// this method which covers the selection primarily covers the tap behavior of a cell
		private void DutyCell_OnTapped(object sender, EventArgs e)
		{
			var cell = sender as Cell;

			// Deselect the ListViewItem (otherwise they would stay gray after being tapped)
			var listView = cell?.Parent as ListView;

			if (listView != null)
			{
				// Clearing the selection fires the ListView's ItemSelected again with null, so any
				// handler on that event must accept a null item.
				listView.SelectedItem = null;
			}

			// Each cell is bound to a DutyViewModel; any other binding context leaves the tap
			// without effect.
			var viewModel = cell?.BindingContext as DutyViewModel;

			// Execute the ViewModel's ShowDetailsCommand
			if (viewModel?.ShowDetailsCommand != null && viewModel.ShowDetailsCommand.CanExecute(viewModel))
			{
				viewModel.ShowDetailsCommand.Execute(viewModel);
			}
		}
	}
}
