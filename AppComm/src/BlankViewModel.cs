/*
 * Exposes one bindable Name string with a fixed starting value; SetProperty notifies bound views
 * only when an assigned value differs from the current one.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    class BlankViewModel : BindableBase
    {
        private readonly INavigationService navigationService;

        private string name = "Yello";
        public string Name {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public BlankViewModel(INavigationService navigationService)
        {
            this.navigationService = navigationService;
        }
    }
}
