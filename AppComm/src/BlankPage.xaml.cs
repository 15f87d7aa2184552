/*
 * Empty Xamarin.Forms page whose constructor only loads the markup compiled from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlankPage : ContentPage
    {
        public BlankPage()
        {
            this.InitializeComponent();
        }
    }
}
