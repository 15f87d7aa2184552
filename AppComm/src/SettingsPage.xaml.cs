/*
 * Code-behind for the settings page: the constructor loads the XAML and wires view-model events,
 * the page saves application settings whenever it disappears, and tapping a subpage cell navigates
 * to the connection settings page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;

namespace Pelrimex.AppComm
{
	public partial class SettingsPage : ContentPageBase
	{
		public SettingsPage()
		{
		    this.InitializeComponent();
		    this.WireViewModelEvents();
		}

	    private void SettingsPage_OnDisappearing(object sender, EventArgs e)
	    {
            // inspect page controls for debug purposes
            this.DebugInfo(sender);

            //save application settings
            ApplicationSettings.Instance.Save();
	    }

        /// <summary>
        /// debug info
        /// </summary>
        private void DebugInfo(object sender)
	    {
	        string label = (sender as EntryCell)?.Label;

            string entryText = (sender as EntryCell)?.Text;
	        // When the sender is not an EntryCell with text, it is read as a plain Entry, and
	        // failing that only its string form is taken.
	        if (entryText == null)
	        {
	            string entityText = (sender as Entry)?.Text;
	            if (entityText == null)
	            {
	                string senderText = sender.ToString();
	            }
	        }
	    }

	    private void SettingsSubpageCell_OnTapped(object sender, EventArgs e)
	    {
            // Navigates by page name, passing an empty parameter set.
            this.ViewModel.NavigateAsync("ConnectionSettingsPage", new NavigationParameters());
        }
	}
}
