/*
 * Wraps a Balance model for data binding, with the star glyph and destructive flag both derived
 * from whether FavorizeCommand can execute; callers assign the commands and call
 * RaisePropertiesChanged after the favourite state changes.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Pelrimex.AppComm.Core.BalanceWebClient;
using Prism.Navigation;

namespace Pelrimex.AppComm
{
    public class BalanceViewModel : BindableBase
    {
        ApplicationSettings settings;
        INavigationService navigationService;
        Balance model = new Balance();

        public BalanceViewModel(INavigationService navigationService)
        {
            this.navigationService = navigationService;
            settings = ApplicationSettings.Instance;
        }

        public Balance Model
        {
            get { return this.model; }
            set { SetProperty(ref this.model, value); }
        }

        public Command FavorizeCommand { get; set; }
        public Command ShowDetailsCommand { get; set; }

        /// <summary>
        /// FavorizeCommand must be assigned before this or IsDestructive is read.
        /// </summary>
        public string Starred => FavorizeCommand.CanExecute(this) ? "★" : "☆";

        public bool IsDestructive => FavorizeCommand.CanExecute(this);


        public void RaisePropertiesChanged()
        {
            // Re-queried first so views refresh their command state alongside the two derived
            // properties.
            FavorizeCommand.ChangeCanExecute();
            RaisePropertyChanged(nameof(Starred));
            RaisePropertyChanged(nameof(IsDestructive));
        }
    }
}
