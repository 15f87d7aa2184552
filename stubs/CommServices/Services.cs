// Stand-in for the company's CommServices: the service contracts the core's clients call, with the
// names, actions and parameter names of their interfaces, and the answers computed from the data
// file and the request for the calling employee. State changes are kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.AppDeviceWebClient;
using Pelrimex.AppComm.Core.BalanceWebClient;
using Pelrimex.AppComm.Core.ConfigurationWebClient;
using Pelrimex.AppComm.Core.DocumentWebClient;
using Pelrimex.AppComm.Core.DutyWebClient;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using Pelrimex.AppComm.Core.FunctionAccessWebClient;
using Pelrimex.AppComm.Core.MessageWebClient;

namespace CommServices
{
    [ServiceContract]
    public interface IConfigurationService
    {
        [OperationContract]
        ConfigurationSettings GetSettings();
    }

    [ServiceContract]
    public interface IFunctionAccessService
    {
        [OperationContract]
        ObservableCollection<CommFunctionAccessKey> GetAllPermissions();
    }

    [ServiceContract]
    public interface IDutyService
    {
        [OperationContract]
        ObservableCollection<Duty> Roster(DateTime dateFrom, DateTime dateTo);

        [OperationContract]
        ObservableCollection<DutyActivity> Activities(DateTime date);

        [OperationContract]
        DutyStartRegistration RegisterDutyStart();
    }

    [ServiceContract]
    public interface IMessageService
    {
        [OperationContract]
        ObservableCollection<Message> GetAll(DateTime dateFrom);

        [OperationContract]
        void Answer(int messageId, int answerId);

        [OperationContract]
        ObservableCollection<MessageRecipient> GetRecipients();

        [OperationContract]
        void Delete(int messageId);

        [OperationContract]
        [FaultContract(typeof(int))]
        void Send(string text, int recipienId);
    }

    [ServiceContract]
    public interface IEmployeeRequestService
    {
        [OperationContract]
        ObservableCollection<DutyProfileInfo> GetDutyProfilesForOvertimeRequests();

        [OperationContract]
        ObservableCollection<OperatingDepartmentInfo> GetOperatingDepartmentsForOvertimeRequests();

        [OperationContract]
        ObservableCollection<OvertimeEmployeeRequest> GetOvertimeRequests(DateTime startDate, DateTime endDate);

        [OperationContract]
        EmployeeRequestResult RequestOvertime(DateTime startOperatingDay, DateTime endOperatingDay, int dutyProfileId, int? operatingDepartmentId, string comment);

        [OperationContract]
        EmployeeRequestResult CancelRequest(int id);
    }

    [ServiceContract]
    public interface IBalanceService
    {
        [OperationContract]
        BalancesInfo GetBalances(DateTime referenceDate);

        [OperationContract]
        BalanceDetailsInfo GetBalanceDetails(DateTime referenceDate, int accountNumber);
    }

    [ServiceContract]
    public interface IAppDeviceService
    {
        [OperationContract]
        ServerInfo RegisterDevice(Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion);
    }

    /// <summary>
    /// The data file. Dates in it are written relative to the day the server starts: "today",
    /// "today+3", "today-1 09:30".
    /// </summary>
    public class CommData
    {
        public ConfigurationSettings Configuration { get; set; }

        /// <summary>
        /// How long before its start a duty may be started.
        /// </summary>
        public TimeSpan DutyStartLeadTime { get; set; }

        public List<MessageRecipient> Recipients { get; set; } = new List<MessageRecipient>();

        public List<DutyProfileInfo> DutyProfiles { get; set; } = new List<DutyProfileInfo>();

        public List<OperatingDepartmentInfo> OperatingDepartments { get; set; } = new List<OperatingDepartmentInfo>();

        public List<Employee> Employees { get; set; } = new List<Employee>();

        /// <summary>
        /// The data of the server started last in this process, for a program that runs it
        /// in-process and looks at what it holds.
        /// </summary>
        public static CommData Current { get; private set; }

        public static CommData Load(string path)
        {
            var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter(), new RelativeDateConverter() } };
            return Current = JsonSerializer.Deserialize<CommData>(File.ReadAllText(path), options);
        }

        private class RelativeDateConverter : JsonConverter<DateTime>
        {
            public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                var match = Regex.Match(reader.GetString(), @"^today([+-]\d+)?(?: (\d\d:\d\d))?$");
                if (!match.Success)
                    throw new JsonException("A date is written as today, today+N or today-N, optionally followed by HH:mm.");
                var date = DateTime.Today.AddDays(match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 0);
                return match.Groups[2].Success ? date.Add(TimeSpan.Parse(match.Groups[2].Value)) : date;
            }

            public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(value);
            }
        }
    }

    public class Employee
    {
        public int Number { get; set; }

        public string Password { get; set; }

        public List<CommFunctionAccessKey> Permissions { get; set; } = new List<CommFunctionAccessKey>();

        public List<Duty> Duties { get; set; } = new List<Duty>();

        public List<DutyActivity> Activities { get; set; } = new List<DutyActivity>();

        /// <summary>
        /// Vehicles assigned at duty start; Code is a DutyStartVehicleAssignmentCode.
        /// </summary>
        public List<Vehicle> Vehicles { get; set; } = new List<Vehicle>();

        public List<Message> Messages { get; set; } = new List<Message>();

        public List<SentMessage> SentMessages { get; set; } = new List<SentMessage>();

        public List<Account> Accounts { get; set; } = new List<Account>();

        public List<Document> Documents { get; set; } = new List<Document>();

        public List<OvertimeEmployeeRequest> OvertimeRequests { get; set; } = new List<OvertimeEmployeeRequest>();

        public List<Device> Devices { get; set; } = new List<Device>();
    }

    public class Vehicle
    {
        public int Code { get; set; }

        public string Number { get; set; }

        public string ParkingPlace { get; set; }

        public TimeSpan? StartTime { get; set; }
    }

    public class SentMessage
    {
        public int RecipientId { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// An account with its bookings; a balance is the sum of the bookings of a calendar month.
    /// </summary>
    public class Account
    {
        public BalanceAccount Info { get; set; }

        public List<BalanceDetailsItem> Items { get; set; } = new List<BalanceDetailsItem>();
    }

    public class Document
    {
        public DocumentInfo Info { get; set; }

        public string Content { get; set; }

        public bool Read { get; set; }

        public bool Deleted { get; set; }
    }

    public class Device
    {
        public Guid DeviceUuid { get; set; }

        public AppPushNotificationServiceType NotificationServiceType { get; set; }

        public string DeviceToken { get; set; }

        public string DeviceName { get; set; }

        public string AppVersion { get; set; }
    }

    /// <summary>
    /// Finds the calling employee and serializes access to the shared data.
    /// </summary>
    public abstract class CommService
    {
        private readonly IHttpContextAccessor httpContextAccessor;

        protected CommService(CommData data, IHttpContextAccessor httpContextAccessor)
        {
            Data = data;
            this.httpContextAccessor = httpContextAccessor;
        }

        protected CommData Data { get; }

        /// <summary>
        /// Runs the answer for the caller; a wrong employee number or password is the
        /// operation's login fault.
        /// </summary>
        protected T ForCaller<T>(Func<Employee, T> answer)
        {
            var employee = httpContextAccessor.HttpContext.Items[typeof(Employee)] as Employee;
            if (employee == null)
                throw new FaultException<EmployeeLoginFailureReason>(EmployeeLoginFailureReason.UnknownUserOrPassword, "Unknown employee number or password.");
            lock (Data)
            {
                return answer(employee);
            }
        }

        protected static ObservableCollection<T> Stamped<T>(IEnumerable<T> items, Action<T> stamp)
        {
            var list = new ObservableCollection<T>(items);
            foreach (var item in list)
                stamp(item);
            return list;
        }
    }

    public class ConfigurationService : CommService, IConfigurationService
    {
        public ConfigurationService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        public ConfigurationSettings GetSettings() => ForCaller(employee => Data.Configuration);
    }

    public class FunctionAccessService : CommService, IFunctionAccessService
    {
        public FunctionAccessService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        public ObservableCollection<CommFunctionAccessKey> GetAllPermissions() => ForCaller(employee => new ObservableCollection<CommFunctionAccessKey>(employee.Permissions));
    }

    public class DutyService : CommService, IDutyService
    {
        public DutyService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        public ObservableCollection<Duty> Roster(DateTime dateFrom, DateTime dateTo) => ForCaller(employee =>
            Stamped(employee.Duties.Where(x => x.Date >= dateFrom.Date && x.Date <= dateTo.Date).OrderBy(x => x.Date), x => x.ServerDateTime = DateTime.UtcNow));

        public ObservableCollection<DutyActivity> Activities(DateTime date) => ForCaller(employee =>
            Stamped(employee.Activities.Where(x => x.Date == date.Date).OrderBy(x => x.StartTime), x => x.ServerDateTime = DateTime.UtcNow));

        /// <summary>
        /// Decided by today's duty and the clock: an absence, no duty, too early (before the lead
        /// time), or registered with the duty beginning, running or finished and its vehicles.
        /// </summary>
        public DutyStartRegistration RegisterDutyStart() => ForCaller(employee =>
        {
            var duty = employee.Duties.FirstOrDefault(x => x.Date == DateTime.Today);
            var registration = new DutyStartRegistration();
            if (duty?.AbsenceInfo != null && duty.AbsenceInfo.Type != AbsenceInfoType.None)
            {
                registration.Result = DutyRegistrationResult.PersonalStatusMustBeAt;
                return registration;
            }
            if (duty?.StartTime == null || duty.DutyInfo == null)
            {
                registration.Result = DutyRegistrationResult.NoDutyPresent;
                return registration;
            }

            var now = DateTime.Now - DateTime.Today;
            var start = duty.StartTime.Value;
            var end = duty.EndTime ?? start;
            if (now < start - Data.DutyStartLeadTime)
            {
                registration.Result = DutyRegistrationResult.TooEarly;
                registration.DutyInfo = Resource(0, ("MinRegistrationTime", start - Data.DutyStartLeadTime));
                return registration;
            }

            // Ids of DutyStartDutyInfoId: 0 begins, 1 already running, 2 already finished.
            var id = now < start ? 0 : now < end ? 1 : 2;
            var relTime = now < start ? start - now : now < end ? now - start : now - end;
            registration.Result = DutyRegistrationResult.Success;
            registration.DutyInfo = Resource(id, ("Duty", duty.ShortText), ("RelTime", relTime), ("StartTime", start), ("EndTime", end), ("StartPlace", duty.StartLocation));
            registration.VehicleInfos = new ObservableCollection<StringResource>(employee.Vehicles.Select(x => x.StartTime.HasValue
                ? Resource(x.Code, ("Number", x.Number), ("ParkingPlace", x.ParkingPlace), ("StartTime", x.StartTime.Value))
                : Resource(x.Code, ("Number", x.Number), ("ParkingPlace", x.ParkingPlace))));
            return registration;
        });

        private static StringResource Resource(int id, params (string Key, object Value)[] parameters)
        {
            return new StringResource { Id = id, Parameters = parameters.ToDictionary(x => x.Key, x => new VariantParameter { Value = x.Value }) };
        }
    }

    public class MessageService : CommService, IMessageService
    {
        public MessageService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        public ObservableCollection<Message> GetAll(DateTime dateFrom) => ForCaller(employee =>
            Stamped(employee.Messages.Where(x => x.SentTime >= dateFrom), x => x.ServerDateTime = DateTime.UtcNow));

        /// <summary>
        /// Once answered, a message keeps only the chosen answer.
        /// </summary>
        public void Answer(int messageId, int answerId) => ForCaller(employee =>
        {
            var message = employee.Messages.FirstOrDefault(x => x.Id == messageId);
            var answer = message?.Answers?.FirstOrDefault(x => x.Id == answerId);
            if (answer == null || message.IsAnswered)
                throw new FaultException("The message cannot be answered with this answer.");
            message.Answers = new ObservableCollection<MessageAnswer> { answer };
            message.IsAnswered = true;
            return answer;
        });

        public ObservableCollection<MessageRecipient> GetRecipients() => ForCaller(employee =>
            Stamped(Data.Recipients, x => x.ServerDateTime = DateTime.UtcNow));

        public void Delete(int messageId) => ForCaller(employee =>
        {
            var message = employee.Messages.FirstOrDefault(x => x.Id == messageId);
            if (message == null || !message.IsDeletable)
                throw new FaultException("The message cannot be deleted.");
            employee.Messages.Remove(message);
            return message;
        });

        /// <summary>
        /// An unknown recipient is refused with the fault 400 (bad request).
        /// </summary>
        public void Send(string text, int recipienId) => ForCaller(employee =>
        {
            if (Data.Recipients.All(x => x.Id != recipienId))
                throw new FaultException<int>(400, "Unknown recipient.");
            var sentMessage = new SentMessage { RecipientId = recipienId, Text = text };
            employee.SentMessages.Add(sentMessage);
            return sentMessage;
        });
    }

    public class EmployeeRequestService : CommService, IEmployeeRequestService
    {
        public EmployeeRequestService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        public ObservableCollection<DutyProfileInfo> GetDutyProfilesForOvertimeRequests() => ForCaller(employee => new ObservableCollection<DutyProfileInfo>(Data.DutyProfiles));

        public ObservableCollection<OperatingDepartmentInfo> GetOperatingDepartmentsForOvertimeRequests() => ForCaller(employee => new ObservableCollection<OperatingDepartmentInfo>(Data.OperatingDepartments));

        public ObservableCollection<OvertimeEmployeeRequest> GetOvertimeRequests(DateTime startDate, DateTime endDate) => ForCaller(employee =>
            Stamped(employee.OvertimeRequests.Where(x => x.EndOperatingDay >= startDate.Date && x.StartOperatingDay <= endDate.Date), x => x.ServerDateTime = DateTime.UtcNow));

        /// <summary>
        /// Refused when the days are out of order, begin in the past, reach beyond the next
        /// calendar week, fall on an absence or overlap a pending overtime request; an unknown
        /// duty profile is an internal error.
        /// </summary>
        public EmployeeRequestResult RequestOvertime(DateTime startOperatingDay, DateTime endOperatingDay, int dutyProfileId, int? operatingDepartmentId, string comment) => ForCaller(employee =>
        {
            var start = startOperatingDay.Date;
            var end = endOperatingDay.Date;
            var endOfNextWeek = DateTime.Today.AddDays(14 - ((int)DateTime.Today.DayOfWeek + 6) % 7 - 1);
            var absence = employee.Duties.FirstOrDefault(x => x.Date >= start && x.Date <= end && x.AbsenceInfo != null && x.AbsenceInfo.Type != AbsenceInfoType.None);
            var result = new EmployeeRequestResult();
            if (end < start)
                result.Result = EmployeeRequestOperationResult.PhaseViolation;
            else if (start < DateTime.Today)
                result.Result = EmployeeRequestOperationResult.OneDayOnly;
            else if (end > endOfNextWeek)
                result.Result = EmployeeRequestOperationResult.TheNextCalendarWeekOnly;
            else if (Data.DutyProfiles.All(x => x.Id != dutyProfileId))
                result.Result = EmployeeRequestOperationResult.InternalError;
            else if (absence != null)
            {
                result.Result = EmployeeRequestOperationResult.NotApplyOnAbsence;
                result.ResultInfo = new StringResource { Parameters = new Dictionary<string, VariantParameter> { ["AbsenceTypeAbbreviation"] = new VariantParameter { Value = absence.ShortText } } };
            }
            else if (employee.OvertimeRequests.Any(x => x.State == EmployeeRequestState.Requested && x.StartOperatingDay <= end && x.EndOperatingDay >= start))
                result.Result = EmployeeRequestOperationResult.SameTypeAlreadyPending;
            else
            {
                var request = new OvertimeEmployeeRequest
                {
                    Id = Data.Employees.SelectMany(x => x.OvertimeRequests).Select(x => x.Id).DefaultIfEmpty().Max() + 1,
                    CreationTime = DateTime.UtcNow,
                    Type = EmployeeRequestType.Overtime,
                    State = EmployeeRequestState.Requested,
                    StartOperatingDay = start,
                    EndOperatingDay = end,
                    DutyProfileId = dutyProfileId,
                    OperatingDepartmentId = operatingDepartmentId,
                    Comment = comment,
                    ServerDateTime = DateTime.UtcNow
                };
                employee.OvertimeRequests.Add(request);
                result.Result = EmployeeRequestOperationResult.OK;
                result.Request = request;
            }
            return result;
        });

        /// <summary>
        /// Only a request still waiting for approval can be withdrawn.
        /// </summary>
        public EmployeeRequestResult CancelRequest(int id) => ForCaller(employee =>
        {
            var request = employee.OvertimeRequests.FirstOrDefault(x => x.Id == id);
            var result = new EmployeeRequestResult { Result = EmployeeRequestOperationResult.OK };
            if (request == null)
                result.Result = EmployeeRequestOperationResult.RequestNotFound;
            else if (request.State != EmployeeRequestState.Requested)
                result.Result = EmployeeRequestOperationResult.AlreadyProcessed;
            else
                employee.OvertimeRequests.Remove(request);
            return result;
        });
    }

    public class BalanceService : CommService, IBalanceService
    {
        public BalanceService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        /// <summary>
        /// Each account's balance over the calendar month that holds the reference date.
        /// </summary>
        public BalancesInfo GetBalances(DateTime referenceDate) => ForCaller(employee =>
        {
            var start = new DateTime(referenceDate.Year, referenceDate.Month, 1);
            return new BalancesInfo
            {
                Items = new ObservableCollection<Balance>(employee.Accounts.Select(x => new Balance
                {
                    Account = x.Info,
                    Start = start,
                    End = start.AddMonths(1).AddDays(-1),
                    Value = Bookings(x, start).Sum(y => y.Value)
                })),
                ServerDateTime = DateTime.UtcNow
            };
        });

        public BalanceDetailsInfo GetBalanceDetails(DateTime referenceDate, int accountNumber) => ForCaller(employee =>
        {
            var account = employee.Accounts.FirstOrDefault(x => x.Info.Number == accountNumber);
            if (account == null)
                throw new FaultException("Unknown account.");
            return new BalanceDetailsInfo
            {
                Account = account.Info,
                Items = new ObservableCollection<BalanceDetailsItem>(Bookings(account, new DateTime(referenceDate.Year, referenceDate.Month, 1))),
                ServerDateTime = DateTime.UtcNow
            };
        });

        private static IEnumerable<BalanceDetailsItem> Bookings(Account account, DateTime monthStart)
        {
            return account.Items.Where(x => x.Date >= monthStart && x.Date < monthStart.AddMonths(1)).OrderBy(x => x.Date);
        }
    }

    public class AppDeviceService : CommService, IAppDeviceService
    {
        public AppDeviceService(CommData data, IHttpContextAccessor accessor) : base(data, accessor)
        {
        }

        /// <summary>
        /// Keeps the latest registration of each device.
        /// </summary>
        public ServerInfo RegisterDevice(Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion) => ForCaller(employee =>
        {
            employee.Devices.RemoveAll(x => x.DeviceUuid == deviceUuid);
            employee.Devices.Add(new Device { DeviceUuid = deviceUuid, NotificationServiceType = notificationServiceType, DeviceToken = deviceToken, DeviceName = deviceName, AppVersion = appVersion });
            return Data.Configuration.Server;
        });
    }
}
