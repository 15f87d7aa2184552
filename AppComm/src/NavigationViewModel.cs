/*
 * View model built on the navigation service, with a fixed title and a load step that does
 * nothing.
 */
using System.Threading.Tasks;
using Prism.Navigation;

namespace Pelrimex.AppComm
{
    public class NavigationViewModel : ContentPageBaseViewModel
    {
        public string Title => "AppComm";

        public NavigationViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        /// <summary>
        /// The empty override means loading this model ignores the live flag.
        /// </summary>
        protected override async Task LoadAsync(bool live = false)
        {
        }
    }
}
