/*
 * Checks a device permission through the cross-platform Permissions plugin, requests it if asked,
 * and builds the localized message shown when access is missing. GetStatus first asks
 * IsSupportedDevicePermission whether the permission applies on the current
 * Device.RuntimePlatform. A permission that does not apply there is reported as Granted without
 * calling the plugin, so callers proceed as if access were given. ContentPageBase calls GetStatus,
 * then calls GetAccessIsRequiredText when the result is not Granted.
 */
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class PermissionCheck
    {
        public async Task<PermissionStatus> GetStatus(Permission permission, bool requestPermission)
        {
            PermissionStatus permissionStatus;

            if (this.IsSupportedDevicePermission(permission))
            {
                permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);

                // A request is made only when the current status is not Granted and the caller
                // asked for one; otherwise the checked status is returned unchanged.
                if (permissionStatus != PermissionStatus.Granted && requestPermission)
                {
                    var permissionStatusResult = await CrossPermissions.Current.RequestPermissionsAsync(permission);
                    // If the request result has no entry for this permission, TryGetValue sets
                    // permissionStatus to the enum's default value.
                    permissionStatusResult.TryGetValue(permission, out permissionStatus);
                }
            }
            else
            {
                permissionStatus = PermissionStatus.Granted;
            }

            return permissionStatus;
        }

        public string GetAccessIsRequiredText(Permission permission)
        {
            // The permission's localized name fills the placeholder in the access-required
            // message; permissions without a mapping use the Unknown text.
            return string.Format(TextResource.RES_ERROR_AccessToXIsRequired, this.ConvertPermissionToTextResource(permission));
        }

        /// <summary>
        /// Starts at true, so a permission counts as supported unless its case names the running
        /// platform. Contacts, Location and Sensors are supported everywhere. A permission with no
        /// case is unsupported on every platform, which makes GetStatus report it as Granted.
        /// </summary>
        private bool IsSupportedDevicePermission(Permission permission)
        {
            bool isSupportedDevicePermission = true;

            switch (permission)
            {
                case Permission.Calendar:
                    if (Device.RuntimePlatform == "UWP")
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Camera:
                    if (Device.RuntimePlatform == "UWP")
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Contacts:
                    break;
                case Permission.Location:
                    break;
                case Permission.Microphone:
                    if (Device.RuntimePlatform == "UWP")
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Phone:
                    // Phone, like Sms and Storage below, counts as supported on every platform
                    // except iOS and UWP.
                    if ((Device.RuntimePlatform == "iOS") || (Device.RuntimePlatform == "UWP"))
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Photos:
                    // Photos and Reminders are skipped on Android and UWP, so on those platforms
                    // they count as Granted.
                    if ((Device.RuntimePlatform == "Android") || (Device.RuntimePlatform == "UWP"))
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Reminders:
                    if ((Device.RuntimePlatform == "Android") || (Device.RuntimePlatform == "UWP"))
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Sensors:
                    break;
                case Permission.Sms:
                    if ((Device.RuntimePlatform == "iOS") || (Device.RuntimePlatform == "UWP"))
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Storage:
                    if ((Device.RuntimePlatform == "iOS") || (Device.RuntimePlatform == "UWP"))
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                case Permission.Speech:
                    if (Device.RuntimePlatform == "UWP")
                    {
                        isSupportedDevicePermission = false;
                    }

                    break;
                default:
                    isSupportedDevicePermission = false;
                    break;
            }

            return isSupportedDevicePermission;
        }

        /// <summary>
        /// Gives the localized display name of each permission, used inside the access-required
        /// message.
        /// </summary>
        private string ConvertPermissionToTextResource(Permission permission)
        {
            switch (permission)
            {
                case Permission.Calendar:
                    return TextResource.RES_Calendar;
                case Permission.Camera:
                    return TextResource.RES_Camera;
                case Permission.Contacts:
                    return TextResource.RES_Contacts;
                case Permission.Location:
                    return TextResource.RES_Location;
                case Permission.Microphone:
                    return TextResource.RES_Microphone;
                case Permission.Phone:
                    return TextResource.RES_Phone;
                case Permission.Photos:
                    return TextResource.RES_Photos;
                case Permission.Reminders:
                    return TextResource.RES_Reminders;
                case Permission.Sensors:
                    return TextResource.RES_Sensors;
                case Permission.Sms:
                    return TextResource.RES_Sms;
                case Permission.Storage:
                    return TextResource.RES_Storage;
                case Permission.Speech:
                    return TextResource.RES_Speech;
                default:
                    return TextResource.RES_Unknown;
            }
        }
    }
}
