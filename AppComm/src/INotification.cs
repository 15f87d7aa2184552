/*
 * Contract exposing an awaitable notification event.
 */
using Pelrimex.AppComm;

namespace Pelrimex.AppComm
{
	public interface INotification
	{
		event NotificationEventHandlerAsync NotifingAsync;
	}
}
