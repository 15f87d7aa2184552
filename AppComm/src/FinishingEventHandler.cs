/*
 * Declares an awaitable event handler taking plain EventArgs.
 */
using System;
using System.Threading.Tasks;

using Pelrimex.AppComm;

namespace Pelrimex.AppComm
{
	public delegate Task FinishingEventHandler (object sender, EventArgs e);
}
