/*
 * Awaitable notification handler whose nullable bool result may be null.
 */
using System.Threading.Tasks;

using Pelrimex.AppComm;

namespace Pelrimex.AppComm
{
	public delegate Task <bool?> NotificationEventHandlerAsync (object sender, NotificationEventArgs e);
}
