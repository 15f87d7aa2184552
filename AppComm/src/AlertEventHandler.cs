/*
 * Declares an awaitable event handler type that receives AlertEventArgs.
 */
using System.Threading.Tasks;

using Pelrimex.AppComm;

namespace Pelrimex.AppComm
{
	public delegate Task AlertEventHandler (object sender, AlertEventArgs args);
}
