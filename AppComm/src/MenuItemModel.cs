using System;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// MenuItemModel
    /// </summary>
    public class MenuItemModel : BindableBase
    {
        /// <summary>
        /// Object initialization
        /// </summary>
        public MenuItemModel()
        {

        }

        public string Title { get; set; }

        public string DetailText { get; set; }

        /// <summary>
        /// The page and view model types are kept only as data here; navigation by path goes
        /// through NavigationPath.
        /// </summary>
        public Type PageType { get; set; }

        public Type ViewModelType { get; set; }

        public string NavigationPath { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Only the title appears inside braces; a null title gives "{}".
            return "{" + Title + "}";
        }
    }
}
