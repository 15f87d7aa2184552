/*
 * Code-behind for a master-detail page whose XAML is compiled at build time and loaded on
 * construction.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplitterMasterPage
        : MasterDetailPage
    {
        public SplitterMasterPage()
        {
            InitializeComponent();
        }
    }
}
