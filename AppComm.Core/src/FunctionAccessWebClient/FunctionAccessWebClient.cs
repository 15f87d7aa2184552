namespace Pelrimex.AppComm.Core.FunctionAccessWebClient {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommFunctionAccessKey", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
    public enum CommFunctionAccessKey {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Roster = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Absences = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DailyBalances = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Balances = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlannedBalances = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangeWeek = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UsageAndExit = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FlexPlan = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Execute = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DutyStart = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Logout = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SendMessage = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FlexPlanLong = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BalancesCompare = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllAllocations = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HolidayRequest = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TwentyEightDayReport = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FlexPlanDailyMatrix = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FleetLog = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DutySwap = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestAbsences = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestBenefits = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestClockingCorrections = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DutyAuction = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bidding = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExternUrl = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Documents = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DmsTrackmap = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HolidayBlocks = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Clocking = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deadlines = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestOvertime = 32,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FunctionAccessWebClient.IFunctionAccessService")]
    public interface IFunctionAccessService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IFunctionAccessService/get_PermissionTable", ReplyAction="http://tempuri.org/IFunctionAccessService/get_PermissionTableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IFunctionAccessService/get_PermissionTableEmployeeLoginFailureRe" +
            "asonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult Beginget_PermissionTable(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<int, Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> Endget_PermissionTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IFunctionAccessService/HasPermission", ReplyAction="http://tempuri.org/IFunctionAccessService/HasPermissionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IFunctionAccessService/HasPermissionEmployeeLoginFailureRe" +
            "asonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginHasPermission(Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey functionKey, System.AsyncCallback callback, object asyncState);
        
        bool EndHasPermission(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IFunctionAccessService/GetAllPermissions", ReplyAction="http://tempuri.org/IFunctionAccessService/GetAllPermissionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IFunctionAccessService/GetAllPermissionsEmployeeLoginFailu" +
            "reReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginGetAllPermissions(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> EndGetAllPermissions(System.IAsyncResult result);
    }
}
