/*
 * Navigation arguments whose single parameter is an optional Guid identifying an element.
 */
using System;
using System.Linq;

namespace Pelrimex.AppComm
{
    public class UuidNavigationArgs : NavigationArgs
    {
        public static readonly string ElementUuidKey = "uuid";

        public Guid? Element
        {
            get
            {
                // The constructor stores exactly one entry, null when no Guid was given, so
                // Element returns either null or that Guid.
                var parameter = this.Parameters?.FirstOrDefault();
                if (parameter != null)
                {
                    return (Guid)parameter;
                }

                return null;
            }
        }

        public UuidNavigationArgs(string target, Guid? element)
            : base(target, element)
        {
        }
    }
}
