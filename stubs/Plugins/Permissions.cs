// Stand-in for Plugin.Permissions, which NuGet does not serve here: the device's runtime
// permissions. This stand-in device grants storage, the only permission AppComm asks for, and
// denies the others; there is no prompt.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Calendar,
        Camera,
        Contacts,
        Location,
        Microphone,
        Phone,
        Photos,
        Reminders,
        Sensors,
        Sms,
        Storage,
        Speech
    }

    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new DevicePermissions();

        private class DevicePermissions : IPermissions
        {
            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
            {
                // The status is fixed by the permission alone, unlike the plugin, which reads the
                // platform's current state.
                return Task.FromResult(permission == Permission.Storage ? PermissionStatus.Granted : PermissionStatus.Denied);
            }

            public async Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
            {
                var statuses = new Dictionary<Permission, PermissionStatus>();
                foreach (var permission in permissions.Distinct())
                    statuses[permission] = await CheckPermissionStatusAsync(permission);
                return statuses;
            }
        }
    }
}
