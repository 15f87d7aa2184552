/*
 * Data contracts for the message service: messages with the answers they offer, and the recipients
 * the employee may write to. Each type's contract Name and Namespace must match the service's
 * model, so the serializer can map the wire data onto these classes. Renaming a C# class or
 * property doesn't change its contract name. Of all these properties, only IsAnswered notifies on
 * change; the rest are plain auto-properties.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Pelrimex.AppComm.Core.MessageWebClient
{
    /// <summary>
    /// A message to the employee with the answers it offers; once answered, Answers holds the
    /// chosen one. IsAnswered raises PropertyChanged, since the app sets it after answering.
    /// </summary>
    [DataContract(Name = "Message", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class Message : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for IsAnswered. The DataMember sits on the property, so deserializing also
        /// goes through the setter.
        /// </summary>
        private bool IsAnsweredField;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Sender { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public DateTime SentTime { get; set; }

        [DataMember]
        public bool IsAnswered
        {
            get
            {
                return this.IsAnsweredField;
            }
            set
            {
                // Assigning the value it already has raises no event, so bindings aren't refreshed
                // for nothing.
                if ((this.IsAnsweredField.Equals(value) != true))
                {
                    this.IsAnsweredField = value;
                    this.RaisePropertyChanged("IsAnswered");
                }
            }
        }

        [DataMember]
        public bool IsDeletable { get; set; }

        [DataMember]
        public ObservableCollection<MessageAnswer> Answers { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so it can't become null between the check
            // and the call if the last subscriber detaches on another thread.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name = "MessageAnswer", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class MessageAnswer
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Text { get; set; }
    }

    [DataContract(Name = "MessageRecipient", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class MessageRecipient
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }
}
