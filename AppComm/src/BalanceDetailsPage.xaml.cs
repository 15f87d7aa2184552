/*
 * Builds the page from its XAML, then wires view-model events, and clears list selections so
 * tapped rows do not stay selected.
 */
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public partial class BalanceDetailsPage : ContentPageBase
    {
        public BalanceDetailsPage()
        {
            InitializeComponent();
            WireViewModelEvents();
        }

        void BalanceDetailsListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
			var listView = sender as ListView;
			if (listView != null)
			{
				// Clearing raises ItemSelected again with a null item, which only reassigns null.
				listView.SelectedItem = null;
			}
        }
    }
}
