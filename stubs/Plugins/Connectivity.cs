// Stand-in for Xam.Plugin.Connectivity, which NuGet does not serve here: the device's network
// state. It is connected until the host that plays the device switches the network off.
namespace Plugin.Connectivity
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }

    public static class CrossConnectivity
    {
        public static DeviceConnectivity Current { get; } = new DeviceConnectivity();
    }

    public class DeviceConnectivity : IConnectivity
    {
        /// <summary>
        /// Set by the host when the device's network goes off or on.
        /// </summary>
        public bool IsConnected { get; set; } = true;
    }
}
