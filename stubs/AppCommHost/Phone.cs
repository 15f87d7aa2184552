// Stand-in for the phone, which cannot be had here: it does what the platform project and the
// renderers do for the Xamarin.Forms app (platform services, DependencyService, the app's life
// cycle, pages appearing, alerts) and takes a user's actions as text commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelrimex.AppComm;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace AppCommHost
{
    public class Phone
    {
        public const string Usage = "commands: tap N | type N TEXT | pick N TEXT | date N yyyy-MM-dd | action N TEXT | toolbar TEXT | refresh | back | menu | answer TEXT | notify TARGET [UUID] | network off|on | sleep | resume | quit";

        private readonly UiThread ui = new UiThread();
        private readonly List<object> dialogs = new List<object>();
        private List<Page> shownPages = new List<Page>();

        /// <summary>
        /// Sets up the platform of an Android phone whose storage is the local application data
        /// folder.
        /// </summary>
        public Phone()
        {
            Storage = StorageFolder;
            Device.PlatformServices = new PlatformServices(ui);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesDeserializer(Path.Combine(Storage, "properties.xml")));
            DependencyService.RegisterSingleton<ILocalize>(new Localize());
            DependencyService.RegisterSingleton<AbstractPushRegistrationService>(Push);
            DependencyService.RegisterSingleton<IFileDependencyService>(new FileDependencyService(Path.Combine(Storage, "Documents")));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => dialogs.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => dialogs.Add(args));
            CrossConnectivity.Current.IsConnected = true;
        }

        /// <summary>
        /// The device's storage folder: settings, the app's cache and opened documents.
        /// </summary>
        public string Storage { get; }

        /// <summary>
        /// The storage folder of a phone made now: "AppComm" in the local application data folder.
        /// </summary>
        public static string StorageFolder => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AppComm")).FullName;

        public PushRegistrationService Push { get; } = new PushRegistrationService();

        public App App { get; private set; }

        public Screen Screen { get; private set; }

        /// <summary>
        /// What the app threw on the UI thread and did not catch, if anything.
        /// </summary>
        public Exception UnhandledException => ui.UnhandledException;

        /// <summary>
        /// Starts the app as the platform does, then the push service hands it a device token.
        /// </summary>
        public Screen Start()
        {
            return Do(() =>
            {
                App = new App();
                App.SendStart();
                Push.DeviceToken = "fcm-" + Guid.NewGuid().ToString("N");
            });
        }

        /// <summary>
        /// The user leaves the app: it goes to sleep and writes its properties, as the platform
        /// does when the app leaves the screen.
        /// </summary>
        public Screen Leave() => Do(() => App.SendSleep());

        /// <summary>
        /// Runs one command as the user's action and returns the screen after it.
        /// </summary>
        public Screen Execute(string command)
        {
            var words = (command ?? "").Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0] : "";
            var argument = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
            var target = words.Length > 1 && int.TryParse(words[1], out var number) ? Screen?.Target(number) : null;
            var text = words.Length > 2 ? words[2] : null;

            if (dialogs.Any() && verb != "answer" && verb != "")
                return Render("answer the alert first");

            switch (verb)
            {
                case "":
                    return Do(() => { });
                case "tap" when target != null:
                    return Do(() => Tap(target));
                case "type" when target is InputView || target is EntryCell:
                    return Do(() =>
                    {
                        if (target is EntryCell entryCell)
                            entryCell.Text = text ?? "";
                        else
                            ((InputView)target).Text = text ?? "";
                    });
                case "pick" when target is Picker picker && picker.Items.Contains(text):
                    return Do(() => picker.SelectedIndex = picker.Items.IndexOf(text));
                case "date" when target is DatePicker datePicker && DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date):
                    return Do(() => datePicker.Date = date);
                case "action" when (target as Cell)?.ContextActions.FirstOrDefault(x => x.Text == text) is MenuItem menuItem:
                    return Do(() => ((IMenuItemController)menuItem).Activate());
                case "toolbar" when Screen?.Page?.ToolbarItems.FirstOrDefault(x => x.Text == argument) is ToolbarItem toolbarItem:
                    return Do(() => ((IMenuItemController)toolbarItem).Activate());
                case "refresh" when Screen.Descendants(Screen?.Page).OfType<ListView>().FirstOrDefault(x => x.IsPullToRefreshEnabled) is ListView listView:
                    return Do(() => listView.BeginRefresh());
                case "back":
                    return Do(() => App.MainPage.SendBackButtonPressed());
                case "menu" when App.MainPage is MasterDetailPage masterDetailPage:
                    return Do(() => masterDetailPage.IsPresented = true);
                case "answer" when dialogs.Any():
                    return Do(() => Answer(argument));
                case "notify" when words.Length > 1:
                    return Do(() => Push.Notify(words[1], text != null ? Guid.Parse(text) : (Guid?)null));
                case "network" when argument == "off" || argument == "on":
                    return Do(() => CrossConnectivity.Current.IsConnected = argument == "on");
                case "sleep":
                    return Leave();
                case "resume":
                    return Do(() => App.SendResume());
            }
            return Render(Usage);
        }

        /// <summary>
        /// Lets the app run until the condition holds or the time is up, as a user who waits.
        /// </summary>
        public Screen WaitUntil(Func<bool> condition, double seconds = 20)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition() && DateTime.UtcNow < end)
                Settle(TimeSpan.FromMilliseconds(200));
            return Render();
        }

        private Screen Do(Action action)
        {
            ui.Post(action);
            Settle(TimeSpan.FromSeconds(30));
            return Render();
        }

        /// <summary>
        /// Runs the app until it is idle; pages that came into view appear, those that left
        /// disappear, as the renderers make them.
        /// </summary>
        private void Settle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < end)
            {
                ui.RunUntilIdle(() => dialogs.Any(), end - DateTime.UtcNow);
                var pages = ShownPages(App?.MainPage).ToList();
                if (pages.SequenceEqual(shownPages))
                    return;
                ui.Run(() =>
                {
                    foreach (var page in shownPages.Except(pages).Reverse())
                        page.SendDisappearing();
                    foreach (var page in pages.Except(shownPages))
                    {
                        page.IsPlatformEnabled = true;
                        page.SendAppearing();
                    }
                });
                shownPages = pages;
            }
        }

        private Screen Render(string notice = null)
        {
            ui.Run(() =>
            {
                var menu = App?.MainPage is MasterDetailPage masterDetailPage && masterDetailPage.IsPresented ? masterDetailPage.Master : null;
                if (menu != null)
                    menu.IsPlatformEnabled = true;
                Screen = new Screen(shownPages.LastOrDefault(), menu, dialogs.FirstOrDefault(), notice);
            });
            return Screen;
        }

        private static IEnumerable<Page> ShownPages(Page page)
        {
            while (page != null)
            {
                yield return page;
                page = page is MasterDetailPage masterDetailPage ? masterDetailPage.Detail
                    : page is NavigationPage navigationPage ? navigationPage.CurrentPage
                    : null;
            }
        }

        private void Tap(object target)
        {
            switch (target)
            {
                case Button button:
                    button.SendClicked();
                    break;
                case Label label:
                    foreach (var recognizer in label.GestureRecognizers.OfType<TapGestureRecognizer>())
                        recognizer.SendTapped(label);
                    break;
                case Cell cell when cell.Parent is ListView listView:
                    listView.NotifyRowTapped(((ITemplatedItemsView<Cell>)listView).TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext), cell);
                    break;
                case Cell cell:
                    typeof(Cell).GetMethod("OnTapped", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(cell, null);
                    break;
            }
        }

        private void Answer(string answer)
        {
            var dialog = dialogs[0];
            dialogs.RemoveAt(0);
            if (dialog is AlertArguments alert)
                alert.SetResult(answer != null && answer == alert.Accept);
            else
                ((ActionSheetArguments)dialog).SetResult(answer);
        }
    }
}
