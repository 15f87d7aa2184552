using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.ObjectModel;


namespace Pelrimex.AppComm.Core.ConfigurationWebClient
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ConfigurationSettings", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class ConfigurationSettings : object, System.ComponentModel.INotifyPropertyChanged
    {

        private System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> AbsenceTypesColorsField;

        private System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> ActivityTypeColorsField;

        private System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> AssignmentTypesColorsField;

        private System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> DayTypesColorsField;

        private bool DocumentsEnabledField;

        private System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> DutyTypesColorsField;

        private bool IsAnyMessageAnswerAvailableField;

        private System.TimeSpan OperationTimeEndField;

        private System.TimeSpan OperationTimeStartField;

        private ServerInfo ServerField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> AbsenceTypesColors
        {
            get
            {
                return this.AbsenceTypesColorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AbsenceTypesColorsField, value) != true))
                {
                    this.AbsenceTypesColorsField = value;
                    this.RaisePropertyChanged("AbsenceTypesColors");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> ActivityTypeColors
        {
            get
            {
                return this.ActivityTypeColorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ActivityTypeColorsField, value) != true))
                {
                    this.ActivityTypeColorsField = value;
                    this.RaisePropertyChanged("ActivityTypeColors");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> AssignmentTypesColors
        {
            get
            {
                return this.AssignmentTypesColorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AssignmentTypesColorsField, value) != true))
                {
                    this.AssignmentTypesColorsField = value;
                    this.RaisePropertyChanged("AssignmentTypesColors");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> DayTypesColors
        {
            get
            {
                return this.DayTypesColorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DayTypesColorsField, value) != true))
                {
                    this.DayTypesColorsField = value;
                    this.RaisePropertyChanged("DayTypesColors");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DocumentsEnabled
        {
            get
            {
                return this.DocumentsEnabledField;
            }
            set
            {
                if ((this.DocumentsEnabledField.Equals(value) != true))
                {
                    this.DocumentsEnabledField = value;
                    this.RaisePropertyChanged("DocumentsEnabled");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ColorAssignmentInfo> DutyTypesColors
        {
            get
            {
                return this.DutyTypesColorsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DutyTypesColorsField, value) != true))
                {
                    this.DutyTypesColorsField = value;
                    this.RaisePropertyChanged("DutyTypesColors");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAnyMessageAnswerAvailable
        {
            get
            {
                return this.IsAnyMessageAnswerAvailableField;
            }
            set
            {
                if ((this.IsAnyMessageAnswerAvailableField.Equals(value) != true))
                {
                    this.IsAnyMessageAnswerAvailableField = value;
                    this.RaisePropertyChanged("IsAnyMessageAnswerAvailable");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan OperationTimeEnd
        {
            get
            {
                return this.OperationTimeEndField;
            }
            set
            {
                if ((this.OperationTimeEndField.Equals(value) != true))
                {
                    this.OperationTimeEndField = value;
                    this.RaisePropertyChanged("OperationTimeEnd");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan OperationTimeStart
        {
            get
            {
                return this.OperationTimeStartField;
            }
            set
            {
                if ((this.OperationTimeStartField.Equals(value) != true))
                {
                    this.OperationTimeStartField = value;
                    this.RaisePropertyChanged("OperationTimeStart");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ServerInfo Server
        {
            get
            {
                return this.ServerField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ServerField, value) != true))
                {
                    this.ServerField = value;
                    this.RaisePropertyChanged("Server");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ColorAssignmentInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class ColorAssignmentInfo : object, System.ComponentModel.INotifyPropertyChanged
    {

        private int ColorField;

        private int IdField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Color
        {
            get
            {
                return this.ColorField;
            }
            set
            {
                if ((this.ColorField.Equals(value) != true))
                {
                    this.ColorField = value;
                    this.RaisePropertyChanged("Color");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                if ((this.IdField.Equals(value) != true))
                {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        public GetSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public ConfigurationSettings Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((ConfigurationSettings)(this.results[0]));
            }
        }
    }
}
