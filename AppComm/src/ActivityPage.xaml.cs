/*
 * Xamarin.Forms content page; the parameterless constructor loads its XAML-defined layout through
 * InitializeComponent.
 */
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public partial class ActivityPage : ContentPage
    {
        public ActivityPage()
        {
            InitializeComponent();
        }

        public ActivityPage(string content)
        {

        }
    }
}
