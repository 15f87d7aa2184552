/*
 * Hosts a master-detail menu whose view model is taken from the binding context once the XAML has
 * loaded. Tapping a cell navigates to its menu item's path, list selection is cleared so items can
 * be tapped again, and the view model loads each time the page appears.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        TorroBex.MasterViewModel ViewModel { get; set; }

        public MasterPage()
        {
            InitializeComponent();

            ViewModel = BindingContext as TorroBex.MasterViewModel;
        }

        void DeselectItem(object sender, SelectedItemChangedEventArgs args)
        {
            if (args.SelectedItem == null)
                return;

            // Clearing the selection raises the selection handler again with null, which the check
            // above ignores.
            MenuListView.SelectedItem = null;
        }

        void Cell_OnTapped(object sender, EventArgs ev)
        {
            var model = (sender as Cell)?.BindingContext as MenuItemModel;

            if (model == null)
                return;

            ViewModel.NavigationService.NavigateAsync(model.NavigationPath);
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            await ViewModel.Load();
        }
    }
}
