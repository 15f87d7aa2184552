/*
 * Drives the whole app through the host's text commands, one test per job. Each test gets its own
 * server and storage from the base constructor. Configure saves the settings and fetches
 * permissions and configuration. Start then boots a new app, and Do, Tap and Open act on the
 * rendered screen. Assertions read Screen.Text, where "== title ==" heads a page, "[n]" numbers a
 * tappable line and "!! kind: text" is an alert that "answer" closes. Employee() returns the
 * server's live record, so changing it changes what later requests get and lets a test check what
 * the app sent.
 */
using System;
using System.IO;
using System.Linq;
using Pelrimex.AppComm;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using Xamarin.Forms;
using Xunit;

namespace AppComm.Tests
{
    /// <summary>
    /// One test a job, through the app as the host runs it against the server stand-in.
    /// </summary>
    public class JobTests : AppTest
    {
        [Fact]
        public void StartShowsSettingsUntilConfiguredThenTheMenuAndTheFirstPermittedPage()
        {
            // Nothing has been saved in the new storage yet, so the app opens on the settings
            // page.
            Assert.StartsWith("== " + Text("RES_Settings") + " ==", Start().Text);

            Configure();
            // A second Start rereads the saved settings and the cached permissions and opens on
            // the duties page, the first permitted one.
            Assert.StartsWith("== " + Text("RES_DutiesPageTitle") + " ==", Start().Text);
            Assert.Contains("[1] " + Text("RES_DutiesMenuTitle"), Do("menu").Text);
        }

        [Fact]
        public void StartAndResumeLeadToTheLoadingPageWhenTheServerProtocolIsUnsupported()
        {
            Configure();
            Start();
            // Changed on the live server after the start, so only a later configuration fetch sees
            // it.
            Server.Data.Configuration.Server.ProtocolVersion = 2;

            Do("resume");
            // Waits because the switch to the loading page happens after resume returns.
            Phone.WaitUntil(() => Phone.App.MainPage is LoadingPage);

            Assert.Contains(Text("RES_ERROR_VersionOutdatedPleaseLoadNew"), Screen.Text);
        }

        [Fact]
        public void ConnectionSettingsAreSavedOnlyValidKeptAcrossRestartsAndAWrongPasswordIsReported()
        {
            Start();
            Tap(Text("RES_ConnectionSettings"));
            // The URL here lacks its trailing slash and no password is typed yet, and the test
            // expects the save button shown in parentheses.
            Do("type 1 " + Server.Url.TrimEnd('/'));
            Do("type 2 4711");
            Assert.Contains("(<" + Text("RES_Save") + ">)", Screen.Text);

            Do("type 1 " + Server.Url);
            Do("type 3 wrong");
            // Tap 4 saves, and the wrong password is reported as an error alert.
            Assert.Contains("!! " + Text("RES_Error") + ": " + Text("RES_ERROR_UnknownUserOrPassword"), Do("tap 4").Text);
            // Closes however many alerts are showing before the next step.
            while (Screen.Text.Contains("!! "))
                Do("answer OK");

            Do("type 3 bus4711");
            Assert.StartsWith("== " + Text("RES_Settings") + " ==", Do("tap 4").Text);
            // The documents entry only appears after a successful save has fetched this employee's
            // permissions.
            Assert.Contains(Text("RES_DocumentsMenuTitle"), Do("menu").Text);
            // A successful save also registers the device on the server with the phone's push
            // token.
            Assert.Contains(Employee().Devices, x => x.DeviceToken == Phone.Push.DeviceToken);

            // The saved settings survive a restart.
            Assert.StartsWith("== " + Text("RES_DutiesPageTitle") + " ==", Start().Text);
        }

        [Fact]
        public void MenuHoldsTheItemsOfTheEmployeesPermissionsAndEachOpensItsPage()
        {
            Configure();
            Start();
            // Pairs of menu title key and expected page title key, in menu order.
            var pages = new[]
            {
                ("RES_DutiesMenuTitle", "RES_DutiesPageTitle"), ("RES_ActivitiesAndAbsences", "RES_ActivitiesAndAbsences"),
                ("RES_MessagesMenuTitle", "RES_MessagesPageTitle"), ("RES_BalancesMenuTitle", "RES_Balances"),
                ("RES_DocumentsMenuTitle", "RES_DocumentsPageTitle"), ("RES_DutyStartMenuTitle", "RES_DutyStartPageTitle"),
                ("RES_OvertimeRequestsMenuTitle", "RES_OvertimeRequestsPageTitle"), ("RES_SettingsMenuTitle", "RES_Settings")
            };
            foreach (var (menuTitle, pageTitle) in pages)
                Assert.StartsWith("== " + Text(pageTitle) + " ==", Open(Text(menuTitle) + " - ").Text);

            // Overwrites the saved settings with another employee, and the next Start clears the
            // singletons that held the first one's menu.
            Configure(4712, "tram4712");
            Start();
            // Each row has the form "[n] title - rest", so the number and everything after " - "
            // are stripped.
            var menu = Do("menu").Text.Split('\n').Where(x => x.StartsWith("[")).Select(x => x.Substring(x.IndexOf(' ') + 1).Split(" - ")[0]);
            // Employee 4712 is permitted only these four entries, in this order.
            Assert.Equal(new[] { "RES_DutiesMenuTitle", "RES_ActivitiesAndAbsences", "RES_MessagesMenuTitle", "RES_SettingsMenuTitle" }.Select(Text), menu);
        }

        [Fact]
        public void DutiesShowTheRosterWithInfoBarAgeBarAndHatchingAndOpenDetailsAndOvertime()
        {
            Configure();
            var screen = Start().Text;

            Assert.Contains("━━ LimeGreen", screen);
            Assert.Contains("[1] ✉ 2", screen);
            // No ★ yet, because fresh storage holds no favoured account; the balances test sets
            // one.
            Assert.DoesNotContain("★", screen);
            // Thirteen duty rows carry the overtime action.
            Assert.Equal(13, screen.Split('\n').Count(x => x.Contains("{" + Text("RES_Overtime") + "}")));
            // Exactly one row holds each date, so Single also checks that no date repeats.
            Assert.Contains("/// hatched", screen.Split('\n').Single(x => x.Contains(DateTime.Today.AddDays(3).ToString("d"))));
            Assert.DoesNotContain("/// hatched", screen.Split('\n').Single(x => x.Contains(DateTime.Today.ToString("d"))));

            // A reused cell draws one ruler for its new duty, measured from the day start (04:00)
            // over the operating day of 22 hours: 23 ticks and one bar.
            var cell = (ViewCell)Screen.Target(Number(DateTime.Today.ToString("d")));
            // Giving the cell the next day's binding context acts like list cell reuse.
            cell.BindingContext = ((ViewCell)Screen.Target(Number(DateTime.Today.AddDays(1).ToString("d")))).BindingContext;
            // The ruler sits inside the StackLayout that is the first child of the cell's
            // AbsoluteLayout.
            var ruler = ((StackLayout)((AbsoluteLayout)cell.View).Children[0]).Children.OfType<SegmentsRulerView>().Single();
            var bar = AbsoluteLayout.GetLayoutBounds(ruler.Children.Last());
            Assert.Equal(23 + 1, ruler.Children.Count);
            // The bounds are read as proportional, where a child starts at X·(1−Width) of the
            // parent. The product is therefore the bar's start as a share of the day: 06:10 lies
            // 2.1667 h after 04:00, and 2.1667/22 ≈ 0.0985, checked to six places.
            Assert.Equal((6 + 10 / 60.0 - 4) / 22, bar.X * (1 - bar.Width), 6);

            Assert.StartsWith("== " + Text("RES_DutyDetails"), Tap(DateTime.Today.ToString("d")).Text);
            Do("back");
            // The overtime action on the row two days ahead opens the request page with that date
            // in its first field.
            Do("action " + Number(DateTime.Today.AddDays(2).ToString("d")) + " " + Text("RES_Overtime"));
            Assert.Contains("[1] " + DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"), Screen.Text);

            // Pull to refresh loads live again once five minutes have passed.
            Do("back");
            Employee().Duties.RemoveAt(1);
            // Backdating the last server time past five minutes lets the refresh go live.
            // Otherwise the list stays as it was and still shows 13 rows.
            ViewModel<DutiesViewModel>().LastServerDateTime = DateTime.UtcNow.AddMinutes(-6);
            Do("refresh");
            Assert.Equal(12, Screen.Text.Split('\n').Count(x => x.Contains("{" + Text("RES_Overtime") + "}")));
        }

        [Fact]
        public void DutyDetailsShowTheDutyAsLabelledText()
        {
            Configure();
            Start();

            // Opens tomorrow's duty, whose server data supplies the values below.
            var details = Tap(DateTime.Today.AddDays(1).ToString("d")).Text;

            Assert.Contains(Text("RES_Duty") + ": 103", details);
            Assert.Contains(Text("RES_StartLocation") + ": Central Station", details);
            Assert.Contains(Text("RES_DutyDuration") + ": 08:30", details);
            Assert.Contains(Text("RES_Stress") + ": 11 / " + Text("RES_Green"), details);
        }

        [Fact]
        public void ActivitiesAreShownDayByDayAndAnEmptyDaySaysSo()
        {
            Configure();
            Start();
            Open(Text("RES_ActivitiesAndAbsences") + " - ");
            // Today's activities give three numbered rows.
            Assert.Equal(3, Screen.Text.Split('\n').Count(x => x.StartsWith("[")));

            // Each >> moves one day forward.
            Do("toolbar >>");
            Assert.Contains("[1] " + Text("RES_Date") + ": " + DateTime.Today.AddDays(1).ToString("d"), Screen.Text);
            Do("toolbar >>");
            // The day after tomorrow has no activities: an info alert, then an empty list.
            Assert.Contains("!! " + Text("RES_Info") + ": " + Text("RES_NoInformationAvailable"), Screen.Text);
            Do("answer OK");
            Assert.Contains("(empty list)", Screen.Text);

            // << returns to tomorrow, which holds duty 103.
            Do("toolbar <<");
            Assert.Contains(Text("RES_Duty") + ": 103", Screen.Text);
        }

        [Fact]
        public void MessagesListUnansweredFirstOpenAnswerAndRefuseDeletingAnUndeletableOne()
        {
            Configure();
            Start();
            // Unanswered messages are listed first.
            var rows = Open(Text("RES_MessagesMenuTitle")).Text.Split('\n').Where(x => x.StartsWith("[")).ToList();
            Assert.Contains("Swap on Friday", rows[0]);
            Assert.Contains("New safety rules", rows[1]);
            Assert.Contains("Holiday approved", rows[2]);
            // The second line of the render holds the New entry, and nowhere is it in parentheses.
            Assert.Contains(Text("RES_New"), Screen.Text.Split('\n')[1]);
            Assert.DoesNotContain("(" + Text("RES_New") + ")", Screen.Text);

            Assert.Contains(Text("RES_Answered") + "\nThanks", Tap("Holiday approved").Text);
            Do("back");
            Tap("Swap on Friday");
            Assert.Contains(Text("RES_NotReplied"), Screen.Text);
            // The Answer toolbar item offers the message's answer choices.
            Assert.Contains("[Yes] [No]", Do("toolbar " + Text("RES_Answer")).Text);
            Assert.Contains(string.Format(Text("RES_MessageRepliedWith"), "No"), Do("answer No").Text);
            Do("answer OK");
            Assert.Contains(Text("RES_Answered"), Screen.Text);
            // Once answered, the Answer item shows in parentheses.
            Assert.Contains("toolbar: (" + Text("RES_Answer") + ")", Screen.Text);
            Assert.True(Employee().Messages.First(x => x.Id == 1).IsAnswered);
            // The server recorded the message as answered with the chosen answer.
            Assert.Equal(2, Employee().Messages.First(x => x.Id == 1).Answers.Single().Id);

            Do("back");
            // The server refuses to delete this message, and the refusal appears as an error
            // alert.
            Do("action " + Number("New safety rules") + " " + Text("RES_Delete"));
            Assert.Contains(Text("RES_ERROR_MessageCanNotBeDeleted"), Screen.Text);
            Do("answer OK");
            Do("action " + Number("Holiday approved") + " " + Text("RES_Delete"));
            Assert.Contains(Text("RES_MessageDeleted"), Screen.Text);
            // The answered message is deleted on the server.
            Assert.DoesNotContain(Employee().Messages, x => x.Id == 2);
        }

        [Fact]
        public void ComposeOffersTheServersRecipientsClearsAndSendsThenCloses()
        {
            Configure();
            Start();
            Open(Text("RES_MessagesMenuTitle"));
            Do("toolbar " + Text("RES_New"));
            // The recipients offered are the server's, shown as picker options in braces.
            Assert.Contains("{Dispatch | Personnel office}", Screen.Text);
            Do("pick 1 Personnel office");
            Do("type 2 Wrong text");
            // The Delete toolbar item clears the text field, which then renders as empty
            // guillemets.
            Do("toolbar " + Text("RES_Delete"));
            Assert.Contains("[2] «»", Screen.Text);

            Do("type 2 Please swap my Friday duty.");
            Do("toolbar " + Text("RES_SendMessage"));

            Assert.StartsWith("== " + Text("RES_MessagesPageTitle") + " ==", Screen.Text);
            Assert.Contains(Text("RES_MessageSent"), Screen.Text);
            // The server stored the text under the picked recipient's id.
            Assert.Contains(Employee().SentMessages, x => x.RecipientId == 2 && x.Text == "Please swap my Friday duty.");
        }

        [Fact]
        public void BalancesShowThePeriodsAccountsFlipAndMarkTheFavourite()
        {
            Configure();
            Start();
            var balances = Open(Text("RES_BalancesMenuTitle")).Text;
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // The period is the current calendar month, from its first day to its last; in a
            // 31-day month, day 1 through day 31.
            Assert.Contains(string.Format(Text("RES_BalancesWithinRange"), string.Format("{0:d} - {1:d}", month, month.AddMonths(1).AddDays(-1))), balances);
            // Amounts are built with the same ToString as the app, so the check holds in any
            // current culture.
            Assert.Contains("Overtime | " + string.Format("{0:d} - {1:d}", month, month.AddMonths(1).AddDays(-1)) + "  " + 1.75m.ToString("0.00") + " h", balances);

            // << moves one month back, where the overtime balance is 2.00 h.
            Assert.Contains("Overtime | " + string.Format("{0:d}", month.AddMonths(-1)), Do("toolbar <<").Text);
            Assert.Contains(2m.ToString("0.00") + " h", Screen.Text);
            Assert.Contains("Overtime | " + string.Format("{0:d}", month), Do("toolbar >>").Text);

            // The ★ action favours the Holiday account. Its row then shows the marker, the
            // settings hold account number 2 and the duties page shows its balance.
            Do("action " + Number("Holiday") + " ★");
            Assert.Contains("{(☆)}", Screen.Text.Split('\n').Single(x => x.Contains("Holiday")));
            Assert.Equal(2, ApplicationSettings.Instance.FavorizedAccountNumber);
            Assert.Contains("★ " + 2.5m.ToString("0.00") + " d", Open(Text("RES_DutiesMenuTitle")).Text);
        }

        [Fact]
        public void BalanceDetailsShowTheBookingsOfTheAccount()
        {
            Configure();
            Start();
            Open(Text("RES_BalancesMenuTitle"));

            // Tapping an account opens its bookings.
            var details = Tap("Overtime").Text;

            Assert.StartsWith("== " + Text("RES_BalanceDetailsPageTitle"), details);
            Assert.Contains("Duty 204 extended  " + 1.25m.ToString("0.00") + " h", details);
            Assert.Contains("Duty 101 extended  " + 0.5m.ToString("0.00") + " h", details);
            // This booking must not appear in the overtime account's details.
            Assert.DoesNotContain("Extra trip", details);
        }

        [Fact]
        public void DocumentsOpenAcknowledgeAndDeleteByTheirRules()
        {
            Configure();
            Start();
            Open(Text("RES_DocumentsMenuTitle"));

            Tap("Roster-January.txt");
            // Opening a document writes its file into the Documents folder of the phone's storage
            // and marks it read on the server.
            Assert.Contains("early duties", File.ReadAllText(Path.Combine(Phone.Storage, "Documents", "Roster-January.txt")));
            Assert.True(Employee().Documents[0].Read);

            Do("action " + Number("Safety-rules.txt") + " " + Text("RES_Acknowledge"));
            // Acknowledging sets the acknowledgement time on the server.
            Assert.NotNull(Employee().Documents[1].Info.AcknowledgedDateTime);

            Do("action " + Number("Pay-slip.txt") + " " + Text("RES_Delete"));
            // The server refuses to delete this document, and the refusal appears as an error
            // alert.
            Assert.Contains(Text("RES_ERROR_DeleteDocumentNotAllowed"), Screen.Text);
            Do("answer OK");
            Do("action " + Number("Roster-January.txt") + " " + Text("RES_Delete"));
            Assert.DoesNotContain("Roster-January.txt", Screen.Text);
            // A permitted delete drops the row and marks the document deleted on the server.
            Assert.True(Employee().Documents[0].Deleted);
        }

        [Fact]
        public void DutyStartShowsTheServersRegistrationResult()
        {
            Configure();
            Start();
            // Widening this duty to the whole day means registering at any time of day falls
            // inside it.
            Employee().Duties[1].StartTime = TimeSpan.Zero;
            Employee().Duties[1].EndTime = new TimeSpan(23, 59, 59);
            Open(Text("RES_DutyStartMenuTitle"));

            var result = Tap("<" + Text("RES_DutyStart") + ">").Text;

            Assert.Contains(Text("RES_ArrivesNotificationEntered"), result);
            // The format text is cut at its first '$', and the duty number 101 follows that part.
            Assert.Contains(Text("RES_YourDutyXHasBeenInProgressForXMinutes").Split('$')[0] + "101", result);
            Assert.Contains("2041", result);
        }

        [Fact]
        public void OvertimeRequestsAreListedWithdrawnAndNewOnesRequested()
        {
            Configure();
            Start();
            Open(Text("RES_OvertimeRequestsMenuTitle"));
            // Request 2 heads the list.
            Assert.Contains(Text("RES_Request") + " 2", Screen.Text.Split('\n').First(x => x.StartsWith("[")));

            Do("action " + Number(Text("RES_Request") + " 2") + " " + Text("RES_WithdrawRequest"));
            Assert.DoesNotContain(Text("RES_Request") + " 2", Screen.Text);
            // Withdrawing removes the request on the server as well.
            Assert.DoesNotContain(Employee().OvertimeRequests, x => x.Id == 2);

            // An approved request cannot be withdrawn: it stays listed, on screen and in the cache.
            Do("action " + Number(Text("RES_Request") + " 1") + " " + Text("RES_WithdrawRequest"));
            Assert.Contains(Text("RES_ERROR_TheRequestHasAlreadyBeenProcessed"), Screen.Text);
            Do("answer OK");
            Assert.Contains(Text("RES_Request") + " 1", Screen.Text);
            // A new façade's cached read still holds request 1, so the refused withdrawal left the
            // cache unchanged.
            Assert.Contains(new EmployeeRequestService(Server.Url, 4711, "bus4711").GetOvertimeEmployeeRequestsCachedAsync().Result, x => x.Id == 1);

            Assert.StartsWith("== " + Text("RES_RequestOvertimePageTitle"), Do("toolbar " + Text("RES_New")).Text);
        }

        [Fact]
        public void RequestOvertimeOffersProfilesAndDepartmentsAndSubmitsOrReportsTheRefusal()
        {
            Configure();
            Start();
            Open(Text("RES_OvertimeRequestsMenuTitle"));
            Do("toolbar " + Text("RES_New"));
            // Duty profiles and departments come from the server.
            Assert.Contains("{Early | Late | Night}", Screen.Text);
            Assert.Contains("{Bus North | Tram}", Screen.Text);

            // Submitting the defaults is refused because a request of this type is already
            // pending.
            Do("tap 5");
            Assert.Contains(Text("RES_ERROR_RequestOfThisTypeIsAlreadyPending"), Screen.Text);
            Do("answer OK");

            Do("date 1 " + DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"));
            Do("pick 3 Night");
            Do("pick 4 Tram");
            // Submits after setting date, profile and department.
            Do("tap 5");

            Assert.StartsWith("== " + Text("RES_OvertimeRequestsPageTitle"), Screen.Text);
            var request = Employee().OvertimeRequests.Last();
            // The stored request holds the date and the ids the server's data gives the picked
            // profile and department, in the Requested state.
            Assert.Equal((DateTime.Today.AddDays(2), 3, (int?)11, EmployeeRequestState.Requested), (request.StartOperatingDay, request.DutyProfileId, request.OperatingDepartmentId, request.State));
        }

        [Fact]
        public void PushRegistersTheDeviceAndATappedNotificationOpensItsPage()
        {
            Configure();
            Start();
            // The device is registered with both the push token and the app's installation UUID.
            Assert.Contains(Employee().Devices, x => x.DeviceToken == Phone.Push.DeviceToken && x.DeviceUuid == ApplicationSettings.Instance.InstanceUuid);

            // A tapped notification names a page and a document id, and the app opens that page.
            Do("notify DocumentsPage 0b5a6f0e-7d3c-4c55-9a52-1c2f3e4d5a01");

            Assert.StartsWith("== " + Text("RES_DocumentsPageTitle"), Screen.Text);
            Assert.Contains("Safety-rules.txt", Screen.Text);
        }

        [Fact]
        public void OfflineShowsCachedDataAndSaysItIsNotConnected()
        {
            Configure();
            Start();
            // Start has already cached the data the messages page needs.
            Do("network off");

            Open(Text("RES_MessagesMenuTitle"));

            Assert.Contains("Swap on Friday", Screen.Text);
            // The page shows the cached messages and also says there is no connection.
            Assert.Contains(Text("RES_ERROR_NotConnectedCheckConnection"), Screen.Text);
        }
    }
}
