namespace Pelrimex.AppComm.Core.EmployeeRequestWebClient {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmployeeRequestOperationResult", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum EmployeeRequestOperationResult {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OK = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalError = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PhaseViolation = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OneDayOnly = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TheNextCalendarWeekOnly = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplyOnAbsence = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpperOrLowerLimitForAccountExceededOrUndercut = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SameTypeAlreadyPending = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyProcessed = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestNotFound = 9,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmployeeRequestState", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum EmployeeRequestState {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Requested = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Approved = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rejected = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmployeeRequestType", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum EmployeeRequestType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Undefined = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClockingCorrection = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Absence = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpecialAllowance = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Overtime = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EmployeeRequestWebClient.IEmployeeRequestService")]
    public interface IEmployeeRequestService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEmployeeRequestService/GetDutyProfilesForOvertimeRequests", ReplyAction="http://tempuri.org/IEmployeeRequestService/GetDutyProfilesForOvertimeRequestsRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IEmployeeRequestService/GetDutyProfilesForOvertimeRequestsInt" +
            "32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IEmployeeRequestService/GetDutyProfilesForOvertimeRequestsEmploy" +
            "eeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginGetDutyProfilesForOvertimeRequests(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.EmployeeRequestWebClient.DutyProfileInfo> EndGetDutyProfilesForOvertimeRequests(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEmployeeRequestService/GetOperatingDepartmentsForOvert" +
            "imeRequests", ReplyAction="http://tempuri.org/IEmployeeRequestService/GetOperatingDepartmentsForOvertimeRequestsRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IEmployeeRequestService/GetOperatingDepartmentsForOvertimeReq" +
            "uestsEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IEmployeeRequestService/GetOperatingDepartmentsForOvertimeReq" +
            "uestsInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        System.IAsyncResult BeginGetOperatingDepartmentsForOvertimeRequests(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.EmployeeRequestWebClient.OperatingDepartmentInfo> EndGetOperatingDepartmentsForOvertimeRequests(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEmployeeRequestService/GetOvertimeRequests", ReplyAction="http://tempuri.org/IEmployeeRequestService/GetOvertimeRequestsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IEmployeeRequestService/GetOvertimeRequestsInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IEmployeeRequestService/GetOvertimeRequestsEmployeeLoginFailureRea" +
            "sonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginGetOvertimeRequests(System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.EmployeeRequestWebClient.OvertimeEmployeeRequest> EndGetOvertimeRequests(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEmployeeRequestService/RequestOvertime", ReplyAction="http://tempuri.org/IEmployeeRequestService/RequestOvertimeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IEmployeeRequestService/RequestOvertimeInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IEmployeeRequestService/RequestOvertimeEmployeeLoginFailureRea" +
            "sonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginRequestOvertime(System.DateTime startOperatingDay, System.DateTime endOperatingDay, int dutyProfileId, System.Nullable<int> operatingDepartmentId, string comment, System.AsyncCallback callback, object asyncState);
        
        Pelrimex.AppComm.Core.EmployeeRequestWebClient.EmployeeRequestResult EndRequestOvertime(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEmployeeRequestService/CancelRequest", ReplyAction="http://tempuri.org/IEmployeeRequestService/CancelRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IEmployeeRequestService/CancelRequestInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IEmployeeRequestService/CancelRequestEmployeeLoginFailureRea" +
            "sonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginCancelRequest(int id, System.AsyncCallback callback, object asyncState);
        
        Pelrimex.AppComm.Core.EmployeeRequestWebClient.EmployeeRequestResult EndCancelRequest(System.IAsyncResult result);
    }
}
