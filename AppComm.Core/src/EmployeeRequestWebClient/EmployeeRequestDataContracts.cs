using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Pelrimex.AppComm.Core.EmployeeRequestWebClient
{
    [DataContract(Name = "DutyProfileInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DutyProfileInfo
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    [DataContract(Name = "OperatingDepartmentInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class OperatingDepartmentInfo
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// What every kind of employee request has; an overtime request adds its profile, department and comment.
    /// </summary>
    [DataContract(Name = "EmployeeRequest", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    [KnownType(typeof(OvertimeEmployeeRequest))]
    public class EmployeeRequest
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public DateTime CreationTime { get; set; }

        [DataMember]
        public EmployeeRequestType Type { get; set; }

        [DataMember]
        public EmployeeRequestState State { get; set; }

        [DataMember]
        public DateTime StartOperatingDay { get; set; }

        [DataMember]
        public DateTime EndOperatingDay { get; set; }

        [DataMember]
        public DateTime? ApprovalTime { get; set; }

        [DataMember]
        public string ApprovedByName { get; set; }

        [DataMember]
        public string ApprovalComment { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }

    [DataContract(Name = "OvertimeEmployeeRequest", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class OvertimeEmployeeRequest : EmployeeRequest
    {
        [DataMember]
        public int DutyProfileId { get; set; }

        [DataMember]
        public int? OperatingDepartmentId { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }

    /// <summary>
    /// The outcome of a request or a cancellation; ResultInfo carries the parameters of the reason.
    /// </summary>
    [DataContract(Name = "EmployeeRequestResult", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class EmployeeRequestResult
    {
        [DataMember]
        public EmployeeRequestOperationResult Result { get; set; }

        [DataMember]
        public EmployeeRequest Request { get; set; }

        [DataMember]
        public StringResource ResultInfo { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDutyProfilesForOvertimeRequestsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetDutyProfilesForOvertimeRequestsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ObservableCollection<DutyProfileInfo> Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((ObservableCollection<DutyProfileInfo>)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetOperatingDepartmentsForOvertimeRequestsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetOperatingDepartmentsForOvertimeRequestsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ObservableCollection<OperatingDepartmentInfo> Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((ObservableCollection<OperatingDepartmentInfo>)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetOvertimeRequestsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetOvertimeRequestsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ObservableCollection<OvertimeEmployeeRequest> Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((ObservableCollection<OvertimeEmployeeRequest>)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RequestOvertimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public RequestOvertimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public EmployeeRequestResult Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((EmployeeRequestResult)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CancelRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public CancelRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public EmployeeRequestResult Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((EmployeeRequestResult)(this.results[0]));
            }
        }
    }
}
