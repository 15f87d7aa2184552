/*
 * Declares a generic awaitable event handler for any event argument type.
 */
using System.Threading.Tasks;

using Pelrimex.AppComm;

namespace Pelrimex.AppComm
{
	public delegate Task EventHandlerAsync<TEventArgs> (object sender, TEventArgs e);
}
