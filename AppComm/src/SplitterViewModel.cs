using Prism.Mvvm;
using System;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// SplitterViewModel
    /// </summary>
    public class SplitterViewModel : BindableBase
    {
        private string detailText = "DetailText";

        /// <summary>
        /// Object initialization
        /// </summary>
        public SplitterViewModel()
        {

        }

        /// <summary>
        /// Detail content label text
        /// </summary>
        public string DetailText
        {
            get { return detailText; }
            set { SetProperty(ref detailText, value); }
        }

        /// <summary>
        /// The behavior of the MasterDetailPage Master.
        /// </summary>
        public MasterBehavior MasterBehavior
        {
            get
            {
                // Default leaves the master behaviour to the platform; only the phone idiom
                // overrides it, and the value is recomputed on every read.
                var result = MasterBehavior.Default;

                //On PHONE we want Split
                if(Device.Idiom == TargetIdiom.Phone)
                {
                    // Split keeps the master pane shown beside the detail instead of sliding over
                    // it.
                    result = MasterBehavior.Split;
                }

                return result;
            }
        }
    }
}
