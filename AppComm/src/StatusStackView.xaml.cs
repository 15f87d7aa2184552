using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// Status strip at the bottom of the loading pages: shows while the page's view model loads
    /// cached or live data.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatusStackView : StackLayout
    {
        public StatusStackView()
        {
            InitializeComponent();
        }
    }
}
