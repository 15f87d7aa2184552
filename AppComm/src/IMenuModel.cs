/*
 * Contract for a menu model holding an observable list of items and a default element.
 */
using System.Collections.ObjectModel;

using Pelrimex.AppComm.Core.FunctionAccessWebClient;

using Pelrimex.AppComm.Core.ConfigurationWebClient;

namespace Pelrimex.AppComm
{
	public interface IMenuModel
	{
		ObservableCollection<MenuItemModel> MenuItems { get; set; }

		MenuItemModel DefaultElement { get; }

		/// <summary>
		/// Rebuilds the menu items from the given permission keys and configuration settings.
		/// </summary>
		void UpdateMenuItems (ObservableCollection<CommFunctionAccessKey> allPermissions, ConfigurationSettings configurationSettings);
	}
}
