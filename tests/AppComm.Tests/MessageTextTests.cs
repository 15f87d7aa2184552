/*
 * Checks the user-facing texts the app builds from server results, parameter templates and
 * exceptions, comparing each with the localized resource it should come from. Expected values are
 * built with the app's own resource lookup and template substitution, so the checks hold in any
 * culture. Most cases call the message builders directly on hand-made result objects. The last
 * case starts a local server and reads the error text from the web exception that a refused call
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using Pelrimex.AppComm;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.DutyWebClient;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using Xunit;

namespace AppComm.Tests
{
    /// <summary>
    /// The texts the app makes of server results, templates and errors.
    /// </summary>
    public class MessageTextTests
    {
        /// <summary>
        /// Reads through the app's own resource set, so the expected texts match whatever culture
        /// the app resolves.
        /// </summary>
        private static string Text(string key) => App.LocalizationResources.GetString(key);

        /// <summary>
        /// Wraps each key/value pair in a VariantParameter under a new dictionary; a repeated key
        /// keeps its last value.
        /// </summary>
        private static StringResource Resource(int id, params (string Key, object Value)[] parameters)
        {
            var resource = new StringResource { Id = id, Parameters = new Dictionary<string, VariantParameter>() };
            foreach (var (key, value) in parameters)
                resource.Parameters[key] = new VariantParameter { Value = value };
            return resource;
        }

        [Fact]
        public void SubstituteParametersFillsPlaceholdersWithTheirFormats()
        {
            // Three parameters of different kinds: a string, a TimeSpan of 90 minutes and a
            // double.
            var parameters = Resource(0, ("a", "x"), ("t", TimeSpan.FromMinutes(90)), ("n", 2.5)).Parameters;

            // Traced: $(t:MM) gives the 90 total minutes and $(t:HH) the 1 whole hour. $(n:N2)
            // formats the number with N2. The unknown key b comes back as $(b) with its format
            // dropped, and the unclosed $( at the end stays as written.
            Assert.Equal("x, 90 min, 1 h, " + 2.5.ToString("N2") + " $(b) $(", "$(a), $(t:MM) min, $(t:HH) h, $(n:N2) $(b:N2) $(".SubstituteParameters(parameters));
            // The ST format defers to DateTimeHelper's short-time formatting, so the check holds
            // whatever that format is.
            Assert.Equal(DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, TimeSpan.FromMinutes(90)), "$(t:ST)".SubstituteParameters(parameters));
        }

        [Fact]
        public void DutyStartResultsOtherThanSuccessHaveFixedTextsAndUnknownOnesThrow()
        {
            // One instance serves every case below; the message builder keeps no state between
            // calls.
            var message = new DutyStartResultMessage();

            Assert.Equal(Text("RES_ERROR_ArrivesNotificationNotPossibleBecauseOfActualAbsence"), message.GetMessage(new DutyStartRegistration { Result = DutyRegistrationResult.PersonalStatusMustBeAt }));
            Assert.Equal(Text("RES_ERROR_ArrivesNotificationNotPossibleBecauseThereIsNoActualDuty"), message.GetMessage(new DutyStartRegistration { Result = DutyRegistrationResult.NoDutyPresent }));
            Assert.Equal(Text("RES_ERROR_AProblemHasOccurredArrivesNotificationHasNOTBeenEntered"), message.GetMessage(new DutyStartRegistration { Result = DutyRegistrationResult.CallOffline }));
            // TooEarly is the only failure whose text takes parameters, and it reads
            // MinRegistrationTime from DutyInfo.
            Assert.Equal(Text("RES_ERROR_ArrivesNotificationNotYetPossiblePleaseTryAgainLaterXOclock").SubstituteParameters(Resource(0, ("MinRegistrationTime", new TimeSpan(4, 50, 0))).Parameters),
                message.GetMessage(new DutyStartRegistration { Result = DutyRegistrationResult.TooEarly, DutyInfo = Resource(0, ("MinRegistrationTime", new TimeSpan(4, 50, 0))) }));
            // An undefined result value throws InvalidOperationException rather than falling back
            // to a generic text.
            Assert.Throws<InvalidOperationException>(() => message.GetMessage(new DutyStartRegistration { Result = (DutyRegistrationResult)9 }));
            Assert.Throws<ArgumentNullException>(() => message.GetMessage(null));
        }

        [Fact]
        public void DutyStartSuccessInFixedFormListsTheDutyStateAndEveryVehicle()
        {
            var duty = Resource(1, ("Duty", "101"), ("RelTime", TimeSpan.FromMinutes(25)), ("FirstDutySpellRelStartTime", TimeSpan.FromMinutes(40)));
            // Vehicle Ids pick the line: 0 without StartTime gives vehicle and parking space, 0
            // with StartTime gives the timed variant, and 1, 2 and 3 give the three fixed
            // warnings. Id 7 adds no line at all.
            var vehicles = new ObservableCollection<StringResource>
            {
                Resource(0, ("Number", "2041"), ("ParkingPlace", "Hall 2")),
                Resource(0, ("Number", "2044"), ("ParkingPlace", "Hall 3"), ("StartTime", new TimeSpan(10, 10, 0))),
                Resource(1), Resource(2), Resource(3), Resource(7)
            };

            // With no MessageFormat set, the fixed layout is used.
            var text = new DutyStartResultMessage().GetMessage(new DutyStartRegistration { Result = DutyRegistrationResult.Success, DutyInfo = duty, VehicleInfos = vehicles });

            // Lines are joined by \n and the empty last element leaves a trailing \n. The vehicle
            // lines follow the order of the collection.
            Assert.Equal(string.Join("\n",
                Text("RES_ArrivesNotificationEntered"),
                Text("RES_YourDutyXHasBeenInProgressForXMinutes").SubstituteParameters(duty.Parameters),
                Text("RES_NextDutyPartStartIn_X_Min").SubstituteParameters(duty.Parameters),
                Text("RES_VehicleXParkingSpaceX").SubstituteParameters(vehicles[0].Parameters),
                Text("RES_StartTimeXVehicleXParkingPlaceX").SubstituteParameters(vehicles[1].Parameters),
                Text("RES_YouAreLoggingOnAtTheWrongLocation"),
                Text("RES_YouAreLoggingOnOutsideOfThePermittedTimeSlot"),
                Text("RES_VehicleparkingSpaceDataCannotBeAccessedAtPresent"),
                ""), text);
            // Without VehicleInfos, only the confirmation line and its line break remain.
            Assert.Equal(Text("RES_ArrivesNotificationEntered") + "\n", new DutyStartResultMessage().GetMessage(new DutyStartRegistration { Result = DutyRegistrationResult.Success, DutyInfo = Resource(5, ("Duty", "101")) }));
        }

        [Fact]
        public void DutyStartSuccessInTheServersFormatFollowsItsKeysAndLineBreak()
        {
            // Entries in MessageFormat are separated by commas, with or without a following space.
            // Each entry becomes label, " : ", value. The expected text puts ", \n" between
            // entries and ends with a bare \n after the parking place.
            var registration = new DutyStartRegistration
            {
                Result = DutyRegistrationResult.Success,
                MessageFormat = "#FZG, #DIENST,#DVONZ, #FZGPLATZ, #LB",
                DutyInfo = Resource(0, ("Duty", "101"), ("StartTime", new TimeSpan(5, 50, 0))),
                VehicleInfos = new ObservableCollection<StringResource> { Resource(0, ("Number", "2041"), ("ParkingPlace", "Hall 2")) }
            };

            var text = new DutyStartResultMessage().GetMessage(registration);

            Assert.Equal(Text("RES_ArrivesNotificationEntered") + "\n" + Text("RES_Vehicle") + " : 2041, \n" + Text("RES_Duty") + " : 101, \n" + Text("RES_From") + " : "
                + DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, new TimeSpan(5, 50, 0)) + ", \n" + Text("RES_ParkingPlace") + " : Hall 2\n", text);
        }

        [Fact]
        public void OvertimeRequestResultsHaveTheirTextsUnderTheRefusalHeading()
        {
            var message = new RequestOvertimeRequestMessage();
            // Refusals share this heading line. OK and InternalError, checked first, get their
            // texts without it.
            var heading = Text("RES_ERROR_YourRequestCannotBeAcceptedForTheFollowingReasons") + "\n";
            // Builds a result from a code and optional info and returns the message for it.
            string Of(EmployeeRequestOperationResult result, StringResource info = null) => message.GetMessage(new EmployeeRequestResult { Result = result, ResultInfo = info });

            Assert.Equal(Text("RES_YourRequestIsAccepted"), Of(EmployeeRequestOperationResult.OK));
            Assert.Equal(Text("RES_ERROR_InternalErrorInformHotline"), Of(EmployeeRequestOperationResult.InternalError));
            Assert.Equal(heading + Text("RES_ERROR_YourRequestCannotBeAcceptedDueToAPhaseViolation"), Of(EmployeeRequestOperationResult.PhaseViolation));
            Assert.Equal(heading + Text("RES_ERROR_RequestsOfThisTypeMayOnlyApplyByTheDay"), Of(EmployeeRequestOperationResult.OneDayOnly));
            Assert.Equal(heading + Text("RES_ERROR_RequestsOfThisTypeMayOnlyApplyForTheNextCalendarWeek"), Of(EmployeeRequestOperationResult.TheNextCalendarWeekOnly));
            Assert.Equal(heading + Text("RES_ERROR_RequestOfThisTypeIsAlreadyPending"), Of(EmployeeRequestOperationResult.SameTypeAlreadyPending));
            Assert.Equal(heading + Text("RES_ERROR_TheRequestHasAlreadyBeenProcessed"), Of(EmployeeRequestOperationResult.AlreadyProcessed));
            Assert.Equal(heading + Text("RES_ERROR_OvertimeRequestNotFound"), Of(EmployeeRequestOperationResult.RequestNotFound));
            // The absence text takes AbsenceTypeAbbreviation from ResultInfo.
            Assert.Equal(heading + Text("RES_ERROR_RequestsOfThisTypeMayNotApplyOnAbsenceX").Replace("$(AbsenceTypeAbbreviation)", "HOL"),
                Of(EmployeeRequestOperationResult.NotApplyOnAbsence, Resource(0, ("AbsenceTypeAbbreviation", "HOL"))));
            // An int parameter is inserted as its plain text, here 3.
            Assert.Equal(heading + Text("RES_ERROR_UpperOrLowerLimitForAccountExceededOrUndercut").Replace("$(BalanceAccountNumber)", "3"),
                Of(EmployeeRequestOperationResult.UpperOrLowerLimitForAccountExceededOrUndercut, Resource(0, ("BalanceAccountNumber", 3))));
            // When ResultInfo lacks the parameter its text needs, the message is null instead of a
            // text with an unfilled placeholder.
            Assert.Null(Of(EmployeeRequestOperationResult.NotApplyOnAbsence, Resource(0)));
            // An undefined code throws, as in the duty start case.
            Assert.Throws<InvalidOperationException>(() => Of((EmployeeRequestOperationResult)10));
            Assert.Throws<ArgumentNullException>(() => message.GetMessage(null));
        }

        [Fact]
        public void ErrorMessagesNameTheLoginFailureTheStatusOrTheCommunicationProblem()
        {
            // Each login failure reason carried by a typed fault has its own resource text.
            Assert.Equal(Text("RES_ERROR_UnknownUserOrPassword"), ExceptionHandler.GetErrorMessage(new FaultException<EmployeeLoginFailureReason>(EmployeeLoginFailureReason.UnknownUserOrPassword)));
            Assert.Equal(Text("RES_ERROR_ExpiredPassword"), ExceptionHandler.GetErrorMessage(new FaultException<EmployeeLoginFailureReason>(EmployeeLoginFailureReason.ExpiredPassword)));
            Assert.Equal(Text("RES_ERROR_TooManyFailedLogins"), ExceptionHandler.GetErrorMessage(new FaultException<EmployeeLoginFailureReason>(EmployeeLoginFailureReason.TooManyFailedLogins)));
            Assert.Equal(Text("RES_ERROR_AmbiguousUser"), ExceptionHandler.GetErrorMessage(new FaultException<EmployeeLoginFailureReason>(EmployeeLoginFailureReason.AmbiguousUser)));
            Assert.Equal(Text("RES_ERROR_DeletedAccount"), ExceptionHandler.GetErrorMessage(new FaultException<EmployeeLoginFailureReason>(EmployeeLoginFailureReason.DeletedAccount)));
            // Faults carrying the status codes 400 and 403 both read as access forbidden.
            Assert.Equal(Text("RES_ERROR_AccessForbidden"), ExceptionHandler.GetErrorMessage(new FaultException<int>(400)));
            Assert.Equal(Text("RES_ERROR_AccessForbidden"), ExceptionHandler.GetErrorMessage(new FaultException<int>(403)));
            // For 404 the fault's own reason text is returned unchanged.
            Assert.Equal("Unknown recipient.", ExceptionHandler.GetErrorMessage(new FaultException<int>(404, "Unknown recipient.")));
            // An unreachable endpoint reads as a technical communication problem, not as the
            // exception's message.
            Assert.Equal(Text("RES_ERROR_TechnicalCommunicationProblemWithServer"), ExceptionHandler.GetErrorMessage(new EndpointNotFoundException("no host")));
            // With the second argument true, the outer message is followed by an InnerExceptions
            // line and then each inner message down the chain, one per line, the last also ending
            // in \n.
            Assert.Equal("outer\nInnerExceptions:\nmiddle\ninner\n", ExceptionHandler.GetErrorMessage(new Exception("outer", new Exception("middle", new Exception("inner"))), true));
        }

        [Fact]
        public void ErrorMessagesOfTheRestServiceReadTheRefusedLoginFromTheResponse()
        {
            // Fresh storage gives the server its seed data, whatever earlier tests changed.
            var server = CommServer.Start();
            CommServer.UseNewStorage();
            // GetResult rethrows the WebException itself rather than wrapping it in an
            // AggregateException, so ThrowsAny sees the original type.
            Exception Refusal(Func<Task> call) => Assert.ThrowsAny<WebException>(() => Task.Run(call).GetAwaiter().GetResult());

            // With a wrong password the text comes from the refusal in the response and names the
            // unknown user or password.
            Assert.Equal(Text("RES_ERROR_UnknownUserOrPassword"), ExceptionHandler.GetErrorMessage(Refusal(() => new DocumentService(server.Url, 4711, "wrong").GetInfosAsync())));
            // With valid credentials an unknown file id yields the response's status text.
            Assert.Equal("Not Found", ExceptionHandler.GetErrorMessage(Refusal(() => new DocumentService(server.Url, 4711, "bus4711").GetFileAsync(Guid.Empty))));
        }
    }
}
