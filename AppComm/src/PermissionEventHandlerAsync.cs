/*
 * Awaitable permission handler that yields a PermissionStatus.
 */
using System.Threading.Tasks;

using Plugin.Permissions.Abstractions;

namespace Pelrimex.AppComm
{
	public delegate Task <PermissionStatus> PermissionEventHandlerAsync (object sender, PermissionEventArgs e);
}
