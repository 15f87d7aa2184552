using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using AppCommHost;
using Pelrimex.AppComm;
using Pelrimex.AppComm.Core;
using Xunit;

namespace AppComm.Tests
{
    /// <summary>
    /// Runs the app on the host's phone against a fresh stubs/CommServices, driven with the host's
    /// commands, in new device storage.
    /// </summary>
    public abstract class AppTest
    {
        protected AppTest(Action<System.Text.Json.Nodes.JsonNode> changeData = null)
        {
            Server = CommServer.Start(changeData);
            CommServer.UseNewStorage();
        }

        protected CommServer Server { get; }

        protected Phone Phone { get; private set; }

        protected Screen Screen => Phone.Screen;

        protected static string Text(string key) => App.LocalizationResources.GetString(key);

        /// <summary>
        /// Saves the connection settings and fetches permissions and configuration, as the
        /// connection settings page does, so the app starts on its first permitted page.
        /// </summary>
        protected void Configure(int employeeNumber = 4711, string password = "bus4711")
        {
            var properties = new Dictionary<string, object> { ["ServicesBaseUrl"] = Server.Url, ["EmployeeNumber"] = employeeNumber, ["Password"] = password };
            new PropertiesDeserializer(Path.Combine(Phone.StorageFolder, "properties.xml")).SerializePropertiesAsync(properties).Wait();
            System.Threading.Tasks.Task.Run(async () =>
            {
                await new FunctionAccessService(Server.Url, employeeNumber, password).GetAllPermissionsAsync();
                await new ConfigurationService(Server.Url, employeeNumber, password).GetConfigurationSettingsAsync();
            }).Wait();
        }

        /// <summary>
        /// Starts the app as a new process would: its singletons start empty.
        /// </summary>
        protected Screen Start()
        {
            foreach (var field in new[] { typeof(ApplicationSettings).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic), typeof(MenuModel).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic), typeof(AbstractPushRegistrationService).GetField("settings", BindingFlags.Static | BindingFlags.NonPublic) })
                field.SetValue(null, null);
            Phone = new Phone();
            return Phone.Start();
        }

        protected Screen Do(string command)
        {
            var screen = Phone.Execute(command);
            Assert.Null(Phone.UnhandledException);
            return screen;
        }

        /// <summary>
        /// The number in brackets of the first line that holds the text.
        /// </summary>
        protected int Number(string text)
        {
            var line = Screen.Text.Split('\n').First(x => x.Contains(text) && x.StartsWith("["));
            return int.Parse(Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        protected Screen Tap(string text) => Do("tap " + Number(text));

        protected Screen Open(string menuTitle)
        {
            Do("menu");
            return Tap(menuTitle);
        }

        protected T ViewModel<T>() => (T)Screen.Page.BindingContext;

        protected CommServices.Employee Employee(int number = 4711) => Server.Data.Employees.First(x => x.Number == number);
    }
}
