/*
 * Combinable feedback flags: Cancel is 1, Ok is 2, both together 3.
 */
using System;

namespace Pelrimex.AppComm
{
	[Flags]
	public enum NotificationFeedback
	{
		None = 0,
		Cancel = 1 << 0,
		Ok = 1 << 1
	}
}
