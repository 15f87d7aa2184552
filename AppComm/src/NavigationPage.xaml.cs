/*
 * Xamarin.Forms navigation page that implements Prism's page options and destruction interfaces,
 * asking Prism to clear its navigation stack on navigation.
 */
using Xamarin.Forms;
using Prism.Navigation;

namespace Pelrimex.AppComm
{
    public partial class NavigationPage : Xamarin.Forms.NavigationPage, INavigationPageOptions, IDestructible
    {
        public NavigationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fixed at true, so every Prism navigation through this page resets the stack.
        /// </summary>
        public bool ClearNavigationStackOnNavigation => true;
        public void Destroy()
        {

        }

    }
}
