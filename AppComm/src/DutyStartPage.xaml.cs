/*
 * Page whose constructor loads its compiled XAML layout, then runs WireViewModelEvents.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DutyStartPage : ContentPageBase
    {
        public DutyStartPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, once the elements declared in XAML exist.
            WireViewModelEvents();
        }

    }
}
