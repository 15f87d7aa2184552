/*
 * Handles taps on balance list cells by clearing the list's selection and running the tapped row's
 * details command, sending any exception to the page view model's handler.
 */
using System;
using System.Threading.Tasks;
using Pelrimex.AppComm.Localization;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BalancesPeriodPage : ContentPageBase
    {
        public BalancesPeriodPage()
        {
            InitializeComponent();
            WireViewModelEvents();
        }

        private async void Cell_OnTapped(object sender, EventArgs e)
        {
            var cell = sender as Cell;
            if (cell?.Parent is ListView listView)
            {
                // Clearing the selection keeps the tapped row from staying highlighted.
                listView.SelectedItem = null;
            }
            // Otherwise the tap only clears the selection.
            if (cell?.BindingContext is BalanceViewModel vm && vm?.Model != null && vm?.ShowDetailsCommand != null && vm.ShowDetailsCommand.CanExecute(vm))
                try
                {
                    vm.ShowDetailsCommand.Execute(vm);
                }
                catch (Exception ex)
                {
                    // As an async void handler, errors left uncaught here would not reach any
                    // caller.
                    await ViewModel.HandleException(ex, true);
                }
        }
    }
}
