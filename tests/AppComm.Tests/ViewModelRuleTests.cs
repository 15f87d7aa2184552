/*
 * Checks the rules that pages rely on: when data is reloaded and how its age is coloured, which
 * menu entries appear, when connection settings count as valid, how duty cards are labelled and
 * coloured, and when documents may be deleted. The base AppTest drives a running app against a
 * test server; the constructor edits the server's seed data before each test. A probe view model
 * stands in for a page so that cached and live loads can be observed without a server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Pelrimex.AppComm;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.ConfigurationWebClient;
using Pelrimex.AppComm.Core.DutyWebClient;
using Pelrimex.AppComm.Core.FunctionAccessWebClient;
using Plugin.Connectivity;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xunit;

namespace AppComm.Tests
{
    /// <summary>
    /// The rules of the view models and settings the pages rest on, in the running app.
    /// </summary>
    public class ViewModelRuleTests : AppTest
    {
        /// <summary>
        /// The seed data is edited through this delegate before the app starts.
        /// </summary>
        public ViewModelRuleTests()
            : base(data =>
            {
                // The roster document needs an acknowledgement and has it.
                var info = data["Employees"][0]["Documents"][0]["Info"];
                // Both fields are set so the deletion check at the end finds an acknowledgement
                // that is required and given.
                info["AcknowledgementDateTime"] = "today";
                info["AcknowledgedDateTime"] = "today";
            })
        {
        }

        /// <summary>
        /// Records its loads; a load sets the age of the data it got.
        /// </summary>
        private class ProbeViewModel : ContentPageBaseViewModel
        {
            public ProbeViewModel()
                : base(null)
            {
                // Every permission check is answered with Granted, so loading does not wait on a
                // prompt.
                CheckPermissionAsync += (sender, e) => Task.FromResult(PermissionStatus.Granted);
            }

            /// <summary>
            /// Records the live flag of each LoadAsync call, in call order.
            /// </summary>
            public List<bool> Loads { get; } = new List<bool>();

            /// <summary>
            /// The age to report for a cached (false) or live (true) load. A missing or null entry
            /// means no data.
            /// </summary>
            public Dictionary<bool, TimeSpan?> Ages { get; } = new Dictionary<bool, TimeSpan?>();

            protected override Task LoadAsync(bool live)
            {
                Loads.Add(live);
                // A null age makes the lifted subtraction null, so LastServerDateTime is cleared
                // just as when the key is missing.
                LastServerDateTime = Ages.TryGetValue(live, out var age) ? DateTime.UtcNow - age : (DateTime?)null;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Runs one full loading cycle synchronously and returns the probe so its load order and
        /// bar colour can be checked.
        /// </summary>
        private static ProbeViewModel Load(TimeSpan? cachedAge, TimeSpan? liveAge = null)
        {
            var viewModel = new ProbeViewModel { Ages = { [false] = cachedAge, [true] = liveAge } };
            viewModel.HandleLoadingAsync().GetAwaiter().GetResult();
            return viewModel;
        }

        [Fact]
        public void CachedDataComesFirstLiveDataAtMostEveryFiveMinutesAndTheAgeBarShowsItsAge()
        {
            // The bar is recoloured every ten seconds on the pages in use, not on a page that was left.
            Configure();
            // The steps below open today's duty details and go back, leaving one page in use and
            // one page left.
            Start();
            Tap(DateTime.Today.ToString("d"));
            var left = ViewModel<DutyDetailsViewModel>();
            Do("back");
            var shown = ViewModel<DutiesViewModel>();
            // Both are set to 7 minutes old, an age shown in dark orange.
            left.LastServerDateTime = shown.LastServerDateTime = DateTime.UtcNow.AddMinutes(-7);
            // The condition never holds, so the wait runs its full limit of 11, just past one
            // ten-second recolouring.
            Phone.WaitUntil(() => false, 11);
            Assert.Equal(Color.DarkOrange, shown.AgeBarColor);
            Assert.NotEqual(Color.DarkOrange, left.AgeBarColor);

            // Cached data 6 minutes old triggers a live load, which reports age zero, so the bar
            // ends up lime green.
            var old = Load(TimeSpan.FromMinutes(6), TimeSpan.Zero);
            Assert.Equal(new[] { false, true }, old.Loads);
            Assert.Equal(Color.LimeGreen, old.AgeBarColor);

            // At 4 minutes the cached data is recent enough that no live load follows.
            var recent = Load(TimeSpan.FromMinutes(4));
            Assert.Equal(new[] { false }, recent.Loads);
            Assert.Equal(Color.LimeGreen, recent.AgeBarColor);

            // The connectivity plugin's state is set directly. The cases below run offline, so
            // only the cached load's age decides the colour.
            CrossConnectivity.Current.IsConnected = false;
            Assert.Equal(Color.DarkOrange, Load(TimeSpan.FromMinutes(7)).AgeBarColor);
            // Ten minutes of age turns the bar red.
            Assert.Equal(Color.Red, Load(TimeSpan.FromMinutes(10)).AgeBarColor);
            // Offline with no cached data there is one load and the bar stays white.
            var none = Load(null);
            Assert.Equal(new[] { false }, none.Loads);
            Assert.Equal(Color.White, none.AgeBarColor);
        }

        [Fact]
        public void TheMenuFollowsPermissionsAndConfigurationAndItsDefaultPageTheSettings()
        {
            Start();
            var menu = MenuModel.Instance;
            // Before any update the default page is the settings page.
            Assert.Equal(typeof(SettingsPage), menu.DefaultElement.PageType);

            // Without permissions the menu holds a single entry.
            menu.UpdateMenuItems(null, new ConfigurationSettings());
            Assert.Single(menu.MenuItems);
            // Pages come in a fixed order, not in the order of the keys, and the roster key
            // contributes two pages. Settings stays last and is still the default.
            menu.UpdateMenuItems(new ObservableCollection<CommFunctionAccessKey> { CommFunctionAccessKey.RequestOvertime, CommFunctionAccessKey.Documents, CommFunctionAccessKey.Roster }, new ConfigurationSettings());
            Assert.Equal(new[] { typeof(DutiesPage), typeof(DutyActivitiesPage), typeof(DocumentsPage), typeof(OvertimeRequestsPage), typeof(SettingsPage) }, menu.MenuItems.Select(x => x.PageType));
            Assert.Equal(typeof(SettingsPage), menu.DefaultElement.PageType);

            ApplicationSettings.Instance.ServicesBaseUrl = Server.Url;
            ApplicationSettings.Instance.EmployeeNumber = 4711;
            // Once a base URL and employee number are set and message answers are available, the
            // messages page is listed first and becomes the default.
            menu.UpdateMenuItems(new ObservableCollection<CommFunctionAccessKey> { CommFunctionAccessKey.Balances, CommFunctionAccessKey.SendMessage, CommFunctionAccessKey.DutyStart }, new ConfigurationSettings { IsAnyMessageAnswerAvailable = true });
            Assert.Equal(new[] { typeof(MessagesPage), typeof(BalancesPeriodPage), typeof(DutyStartPage), typeof(SettingsPage) }, menu.MenuItems.Select(x => x.PageType));
            Assert.Equal(typeof(MessagesPage), menu.DefaultElement.PageType);
        }

        [Fact]
        public void SettingsAreValidWithAnEmployeeNumberAUrlEndingInSlashAndFutureDuties()
        {
            Start();
            var settings = ApplicationSettings.Instance;
            Tap(Text("RES_ConnectionSettings"));
            var connection = ViewModel<ConnectionSettingsViewModel>();

            // Valid only with an http or https URL ending in a slash and a non-zero employee
            // number. The four properties checked below must agree in every row.
            foreach (var (url, number, valid) in new[] { ("https://host/svc/", 1, true), ("http://host/", 1, true), ("https://host/svc", 1, false), ("ftp://host/", 1, false), ("https://host/", 0, false) })
            {
                settings.ServicesBaseUrl = connection.ServicesBaseUrl = url;
                settings.EmployeeNumber = connection.EmployeeNumber = number;
                Assert.Equal(valid, settings.HasValidConnectionConfiguraion);
                Assert.Equal(valid, connection.IsConfigured);
                Assert.Equal(valid, connection.SaveSettingsCommand.CanExecute(null));
                Assert.Equal(valid, settings.IsConfigured);
            }
            // Zero allowed future duties makes the settings incomplete even with a valid
            // connection.
            settings.MaxFutureDuties = 0;
            Assert.False(settings.IsConfigured);
            // A long stored under the property key reads back as 0.
            Phone.App.Properties["EmployeeNumber"] = 4711L;
            Assert.Equal(0, settings.EmployeeNumber);
        }

        [Fact]
        public void DutyCardsNameTheDayTheDutyOrAbsenceAndTakeTheirColoursFromTheConfiguration()
        {
            Start();
            // Colour integers are read with the low byte as red and the high byte as blue. So
            // 0x000080 gives the red (0x80, 0, 0) and 0xFF0000 gives blue.
            var colors = new ConfigurationSettings
            {
                DayTypesColors = new ObservableCollection<ColorAssignmentInfo> { new ColorAssignmentInfo { Id = 1, Color = 0x000080 } },
                DutyTypesColors = new ObservableCollection<ColorAssignmentInfo> { new ColorAssignmentInfo { Id = 2, Color = 0xFF0000 } },
                AbsenceTypesColors = new ObservableCollection<ColorAssignmentInfo> { new ColorAssignmentInfo { Id = 3, Color = 0x00FF00 } }
            };
            var date = new DateTime(2026, 3, 2);
            // Builds a card for the fixed date, with day type 1 and the short text that becomes
            // the badge.
            DutyViewModel Card(AbsenceInfo absence, DutyInfo dutyInfo = null, TimeSpan? start = null, TimeSpan? end = null) =>
                new DutyViewModel(new Duty { Date = date, StartTime = start, EndTime = end, AbsenceInfo = absence, DutyInfo = dutyInfo, DayInfo = new DayInfo { Number = 1 }, ShortText = "101" }, colors, null, null);

            var duty = Card(new AbsenceInfo { Type = AbsenceInfoType.None }, new DutyInfo { Number = 2, Text = "Early" }, new TimeSpan(6, 10, 0), new TimeSpan(14, 40, 0));
            // The start time is appended to the day line only when there is a duty.
            Assert.Equal($"{date:ddd} {date:d}, 06:10", duty.DayLineText);
            // The duration in brackets is end minus start: 14:40 - 06:10 = 08:30.
            Assert.Equal("Early (08:30)", duty.DutyTypeText);
            Assert.Equal("101", duty.BadgeText);
            // The background takes the day type colour, the ruler the duty type colour.
            Assert.Equal(Color.FromRgb(0x80, 0, 0), duty.BackgroundColor);
            Assert.Equal(Color.FromRgb(0, 0, 0xFF), duty.RulerColor);
            Assert.Equal(Color.White, duty.BadgeTextColor);
            Assert.False(duty.InvalidDuty);

            // Absence number 3 has a configured colour, which the badge text takes.
            var holiday = Card(new AbsenceInfo { Type = AbsenceInfoType.Holiday, Number = 3 });
            Assert.Equal($"{date:ddd} {date:d}", holiday.DayLineText);
            Assert.Equal(Text("RES_Holiday"), holiday.DutyTypeText);
            Assert.Equal(Color.FromRgb(0, 0xFF, 0), holiday.BadgeTextColor);
            Assert.Equal(Color.DarkGray, holiday.RulerColor);

            Assert.Equal(Text("RES_PlannedAbsence"), Card(new AbsenceInfo { Type = AbsenceInfoType.PlannedAbsence, Number = 9 }).DutyTypeText);
            // Absence number 9 has no configured colour, so the badge text falls back to gray.
            Assert.Equal(Color.Gray, Card(new AbsenceInfo { Type = AbsenceInfoType.PlannedAbsence, Number = 9 }).BadgeTextColor);
            // An undefined absence type shows its number in braces and the day line has no
            // weekday.
            Assert.Equal($"{date:d} {{7}}", Card(new AbsenceInfo { Type = (AbsenceInfoType)7 }).DayLineText);
            // No absence and no duty info make a card for presence without duty, which is flagged
            // invalid.
            var free = Card(new AbsenceInfo { Type = AbsenceInfoType.None });
            Assert.Equal(Text("RES_PresentWithoutDuty"), free.DutyTypeText);
            Assert.True(free.InvalidDuty);
            // A card without absence info is not flagged.
            Assert.False(Card(null).InvalidDuty);
        }

        [Fact]
        public void DocumentsAreDeletedOnlyWhenDeletableAndAnyRequiredAcknowledgementIsGiven()
        {
            Configure();
            Start();
            // The seed data lists the roster document first and the safety rules second, as the
            // index checks below assume.
            Open(Text("RES_DocumentsMenuTitle"));

            // The safety rules document is refused, and the server data keeps it undeleted.
            Do("action " + Number("Safety-rules.txt") + " " + Text("RES_Delete"));
            Assert.Contains(Text("RES_ERROR_DeleteDocumentNotAllowed"), Screen.Text);
            Do("answer OK");
            Assert.False(Employee().Documents[1].Deleted);

            // The roster document, acknowledged in the constructor, is removed from the screen and
            // marked deleted on the server.
            Do("action " + Number("Roster-January.txt") + " " + Text("RES_Delete"));
            Assert.DoesNotContain("Roster-January.txt", Screen.Text);
            Assert.True(Employee().Documents[0].Deleted);

            // With the network off, acknowledging a document shows the not-connected message.
            Do("network off");
            Do("action " + Number("Pay-slip.txt") + " " + Text("RES_Acknowledge"));
            Assert.Contains(Text("RES_ERROR_NotConnectedCheckConnection"), Screen.Text);
        }
    }
}
