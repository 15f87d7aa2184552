using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// Info bar above the duties: the number of unanswered messages and the favourite account's
    /// balance, each hidden until known; a tap opens its page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfobarView : StackLayout
    {
        public InfobarView()
        {
            InitializeComponent();
        }
    }
}
