/*
 * Carries a navigation target string plus positional parameters that only subclasses can read
 * through the protected Parameters property.
 */
namespace Pelrimex.AppComm
{
    public class NavigationArgs
    {
        public virtual string Target { get; }

        protected virtual object[] Parameters { get; }

        public NavigationArgs(string target, params object[] parameters)
        {
            this.Target = target;
            this.Parameters = parameters;
        }
    }
}
