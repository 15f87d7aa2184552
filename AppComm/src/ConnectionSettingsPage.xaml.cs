/*
 * Code-behind for a connection settings page: the constructor builds the compiled XAML view, then
 * calls WireViewModelEvents, and the disappearing handler saves the shared ApplicationSettings
 * instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelrimex.AppComm
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ConnectionSettingsPage : ContentPageBase
  {
    public ConnectionSettingsPage()
    {
      InitializeComponent();
      WireViewModelEvents();
    }

    ~ConnectionSettingsPage()
    {
    }

    private void ConnectionSettingsPage_OnDisappearing(object sender, System.EventArgs e)
    {
      DebugInfo(sender);
      // Saving on every disappearance persists any edits made on this page once it leaves the
      // screen.
      ApplicationSettings.Instance.Save();
    }

    private void DebugInfo(object sender)
    {
      var entryCell = sender as EntryCell;
      var text = entryCell?.Label;
      string setText;

      if ((setText = entryCell?.Text) == null)
      {
        setText = (sender as Entry)?.Text;
      }

      if (setText == null)
      {
        sender.ToString();
      }
    }
  }
}
