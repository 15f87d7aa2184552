// Stand-in for the phone's platform project, which cannot be had here: the services a platform
// project gives Xamarin.Forms and registers in DependencyService for AppComm.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Pelrimex.AppComm;
using Pelrimex.AppComm.Core.AppDeviceWebClient;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AppCommHost
{
    /// <summary>
    /// Device.PlatformServices of an Android phone whose one UI thread is the Phone's loop.
    /// </summary>
    internal class PlatformServices : IPlatformServices
    {
        private readonly UiThread uiThread;

        public PlatformServices(UiThread uiThread)
        {
            this.uiThread = uiThread;
        }

        public bool IsInvokeRequired => !uiThread.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The theme is always Light here, while a real phone reports the user's system setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => uiThread.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => uiThread.StartTimer(interval, callback);

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => GetHash(input);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 12;
                case NamedSize.Large:
                    return 18;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Streams for URI sources are not fetched here and the call throws, while the real
        /// platform downloads the resource, so images loaded from a URI fail in this host.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// The link is only printed here, while the platform would open it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("(opens " + uri + ")");

        public void QuitApplication()
        {
        }

        /// <summary>
        /// Every native view measures as 100 by 20 here, whereas the real renderers measure the
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        /// <summary>
        /// Nothing is animated on a text screen.
        /// </summary>
        private class HostTicker : Ticker
        {
            /// <summary>
            /// The timer is never started, so the ticker never ticks and animations get no frames
            /// here, unlike on a device.
            /// </summary>
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }
    }

    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties in a file of the device's storage, so settings survive a
    /// restart.
    /// </summary>
    public class PropertiesDeserializer : IDeserializer
    {
        private readonly string path;
        private readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public PropertiesDeserializer(string path)
        {
            this.path = path;
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(path))
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            using (var stream = File.OpenRead(path))
                return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(path))
                serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The machine's culture.
    /// </summary>
    internal class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

        public void SetLocale(CultureInfo culture)
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }

    /// <summary>
    /// The push service of the device: it hands the app a token at start and delivers the
    /// notifications the host is told of.
    /// </summary>
    public class PushRegistrationService : AbstractPushRegistrationService
    {
        public override string DeviceName => "AppCommHost on " + Environment.MachineName;

        public override AppPushNotificationServiceType NotificationServiceType => AppPushNotificationServiceType.Fcm;

        public void Notify(string target, Guid? element)
        {
            NotificationReceived?.Invoke(this, new UuidNavigationArgs(target, element));
        }
    }

    /// <summary>
    /// Opens a document by writing it into the device's documents folder.
    /// </summary>
    internal class FileDependencyService : IFileDependencyService
    {
        private readonly string folder;

        public FileDependencyService(string folder)
        {
            this.folder = folder;
        }

        public bool OpenFile(byte[] file, string fileName)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, Path.GetFileName(fileName));
            File.WriteAllBytes(path, file);
            Console.WriteLine("(document opened: " + path + ")");
            return true;
        }
    }
}
