/*
 * Xamarin.Forms page whose compiled XAML is loaded in the constructor before view-model events are
 * wired.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestOvertimePage : ContentPageBase
    {
        public RequestOvertimePage ()
        {
            InitializeComponent ();
            // Runs after InitializeComponent, once the XAML-built elements exist.
            WireViewModelEvents();
        }
    }
}
