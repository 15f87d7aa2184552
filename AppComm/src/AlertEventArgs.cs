/*
 * Event data holding an alert's title and message, both settable after construction.
 */
using System;

namespace Pelrimex.AppComm
{
    public class AlertEventArgs : EventArgs
    {
        public string Message { get; set; }

        public string Title { get; set; }

        public AlertEventArgs(string title, string message)
        {
            Message = message;
            Title = title;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so Message starts null.
        /// </summary>
        public AlertEventArgs(string title) : this (title, null)
        {
        }
    }
}
