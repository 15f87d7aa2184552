namespace Pelrimex.AppComm.Core.DutyWebClient {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DutyWebClient.IDutyService")]
    public interface IDutyService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDutyService/Roster", ReplyAction="http://tempuri.org/IDutyService/RosterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IDutyService/RosterInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IDutyService/RosterEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginRoster(System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.DutyWebClient.Duty> EndRoster(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDutyService/Activities", ReplyAction="http://tempuri.org/IDutyService/ActivitiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IDutyService/ActivitiesEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IDutyService/ActivitiesInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        System.IAsyncResult BeginActivities(System.DateTime date, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.DutyWebClient.DutyActivity> EndActivities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDutyService/RegisterDutyStart", ReplyAction="http://tempuri.org/IDutyService/RegisterDutyStartResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(int), Action="http://tempuri.org/IDutyService/RegisterDutyStartInt32Fault", Name="int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IDutyService/RegisterDutyStartEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginRegisterDutyStart(System.AsyncCallback callback, object asyncState);
        
        Pelrimex.AppComm.Core.DutyWebClient.DutyStartRegistration EndRegisterDutyStart(System.IAsyncResult result);
    }


}
