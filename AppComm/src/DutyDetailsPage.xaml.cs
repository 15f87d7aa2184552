/*
 * Builds the duty details page from its XAML and then calls WireViewModelEvents.
 */
namespace Pelrimex.AppComm
{
    public partial class DutyDetailsPage : ContentPageBase
    {
        public DutyDetailsPage()
        {
            InitializeComponent();

            WireViewModelEvents();
        }
    }
}
