using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Pelrimex.AppComm.Core.DutyWebClient
{
    /// <summary>
    /// One day of the roster: a duty, an absence or a presence without duty. Times are relative to
    /// the start of the operating day.
    /// </summary>
    [DataContract(Name = "Duty", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class Duty
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public TimeSpan? StartTime { get; set; }

        [DataMember]
        public TimeSpan? EndTime { get; set; }

        [DataMember]
        public DateTime? ValidFrom { get; set; }

        [DataMember]
        public string ShortText { get; set; }

        [DataMember]
        public string StartLocation { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public AbsenceInfo AbsenceInfo { get; set; }

        [DataMember]
        public DayInfo DayInfo { get; set; }

        [DataMember]
        public DutyInfo DutyInfo { get; set; }

        [DataMember]
        public DutyWorkload Workload { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }

    [DataContract(Name = "AbsenceInfoType", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum AbsenceInfoType
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        PlannedAbsence = 1,

        [EnumMember]
        UnplannedAbsence = 2,

        [EnumMember]
        Holiday = 3,
    }

    /// <summary>
    /// Number is the absence type, whose colour the configuration maps.
    /// </summary>
    [DataContract(Name = "AbsenceInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class AbsenceInfo
    {
        [DataMember]
        public AbsenceInfoType Type { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Text { get; set; }
    }

    /// <summary>
    /// Number is the day type, whose colour the configuration maps.
    /// </summary>
    [DataContract(Name = "DayInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DayInfo
    {
        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Text { get; set; }
    }

    /// <summary>
    /// Number is the duty type, whose colour the configuration maps.
    /// </summary>
    [DataContract(Name = "DutyInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DutyInfo
    {
        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Text { get; set; }
    }

    [DataContract(Name = "DutyWorkloadCategory", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum DutyWorkloadCategory
    {
        [EnumMember]
        Invalid = 0,

        [EnumMember]
        Green = 1,

        [EnumMember]
        Yellow = 2,

        [EnumMember]
        Red = 3,
    }

    [DataContract(Name = "DutyWorkload", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DutyWorkload
    {
        [DataMember]
        public int Points { get; set; }

        [DataMember]
        public DutyWorkloadCategory Category { get; set; }
    }

    /// <summary>
    /// One activity of a duty, or an absence on that day.
    /// </summary>
    [DataContract(Name = "DutyActivity", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DutyActivity
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public TimeSpan StartTime { get; set; }

        [DataMember]
        public TimeSpan EndTime { get; set; }

        [DataMember]
        public string DutyText { get; set; }

        [DataMember]
        public string StartLocation { get; set; }

        [DataMember]
        public string EndLocation { get; set; }

        [DataMember]
        public string Line { get; set; }

        [DataMember]
        public string Course { get; set; }

        [DataMember]
        public string Block { get; set; }

        [DataMember]
        public string DutySpellText { get; set; }

        [DataMember]
        public AbsenceInfo AbsenceInfo { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }

    [DataContract(Name = "DutyRegistrationResult", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum DutyRegistrationResult
    {
        [EnumMember]
        Success = 0,

        [EnumMember]
        PersonalStatusMustBeAt = 1,

        [EnumMember]
        NoDutyPresent = 2,

        [EnumMember]
        TooEarly = 3,

        [EnumMember]
        CallOffline = 4,
    }

    /// <summary>
    /// The outcome of a duty start: the duty's state and the vehicles assigned, each a text id
    /// with its parameters; MessageFormat, when set, orders the parts of the message.
    /// </summary>
    [DataContract(Name = "DutyStartRegistration", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DutyStartRegistration
    {
        [DataMember]
        public DutyRegistrationResult Result { get; set; }

        [DataMember]
        public string MessageFormat { get; set; }

        [DataMember]
        public StringResource DutyInfo { get; set; }

        [DataMember]
        public ObservableCollection<StringResource> VehicleInfos { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RosterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public RosterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ObservableCollection<Duty> Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((ObservableCollection<Duty>)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ActivitiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public ActivitiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ObservableCollection<DutyActivity> Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((ObservableCollection<DutyActivity>)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RegisterDutyStartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public RegisterDutyStartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public DutyStartRegistration Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((DutyStartRegistration)(this.results[0]));
            }
        }
    }
}
