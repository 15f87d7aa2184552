/*
 * Code-behind for a loading page: the constructor builds the compiled XAML, then calls
 * WireViewModelEvents.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoadingPage : ContentPageBase
	{
		public LoadingPage()
		{
		    InitializeComponent();
            WireViewModelEvents();

        }
    }
}
