/*
 * Code-behind for the duty activities page. The constructor builds the compiled XAML and then
 * hooks up view model events. Every tap clears the list view's selection, so no row stays
 * selected.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Localization;
using Plugin.Permissions.Abstractions;
using Prism.Navigation;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DutyActivitiesPage : ContentPageBase
    {
        public DutyActivitiesPage()
        {
            InitializeComponent();
            WireViewModelEvents();
        }

        private void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A sender that is not a ListView is ignored.
            var listView = sender as ListView;
            if (listView != null)
            {
                var tappedItem = listView.SelectedItem;
                listView.SelectedItem = null;
            }
        }
    }
}
