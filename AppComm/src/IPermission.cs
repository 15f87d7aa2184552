/*
 * Contract exposing an awaitable permission check event.
 */
using Plugin.Permissions.Abstractions;

using Pelrimex.AppComm;

namespace Pelrimex.AppComm
{
	public interface IPermission
	{
		event PermissionEventHandlerAsync CheckPermissionAsync;
	}
}
