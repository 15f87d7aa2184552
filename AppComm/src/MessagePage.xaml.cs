using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MessagePage : ContentPageBase
	{
		public MessagePage()
		{
			InitializeComponent();
			WireViewModelEvents();

			// The answers are offered in the page's action sheet.
			((MessageViewModel)this.ViewModel).ActionSheetAsync = DisplayActionSheet;
		}
	}
}
