using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.ObjectModel;

namespace Pelrimex.AppComm.Core.DutyWebClient
{


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DutyServiceClient : System.ServiceModel.ClientBase<IDutyService>, IDutyService
    {

        private BeginOperationDelegate onBeginRosterDelegate;

        private EndOperationDelegate onEndRosterDelegate;

        private System.Threading.SendOrPostCallback onRosterCompletedDelegate;

        private BeginOperationDelegate onBeginActivitiesDelegate;

        private EndOperationDelegate onEndActivitiesDelegate;

        private System.Threading.SendOrPostCallback onActivitiesCompletedDelegate;

        private BeginOperationDelegate onBeginRegisterDutyStartDelegate;

        private EndOperationDelegate onEndRegisterDutyStartDelegate;

        private System.Threading.SendOrPostCallback onRegisterDutyStartCompletedDelegate;

        private BeginOperationDelegate onBeginOpenDelegate;

        private EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private BeginOperationDelegate onBeginCloseDelegate;

        private EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public DutyServiceClient() :
                base(DutyServiceClient.GetDefaultBinding(), DutyServiceClient.GetDefaultEndpointAddress())
        {
        }

        public DutyServiceClient(EndpointConfiguration endpointConfiguration) :
                base(DutyServiceClient.GetBindingForEndpoint(endpointConfiguration), DutyServiceClient.GetEndpointAddress(endpointConfiguration))
        {
        }

        public DutyServiceClient(EndpointConfiguration endpointConfiguration, string remoteAddress) :
                base(DutyServiceClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress))
        {
        }

        public DutyServiceClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) :
                base(DutyServiceClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
        {
        }

        public DutyServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <remarks/>
        public event System.EventHandler<RosterCompletedEventArgs> RosterCompleted;

        /// <remarks/>
        public event System.EventHandler<ActivitiesCompletedEventArgs> ActivitiesCompleted;

        /// <remarks/>
        public event System.EventHandler<RegisterDutyStartCompletedEventArgs> RegisterDutyStartCompleted;

        /// <remarks/>
        public event System.EventHandler<AsyncCompletedEventArgs> OpenCompleted;

        /// <remarks/>
        public event System.EventHandler<AsyncCompletedEventArgs> CloseCompleted;
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IDutyService.BeginRoster(System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRoster(dateFrom, dateTo, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Duty> IDutyService.EndRoster(System.IAsyncResult result)
        {
            return base.Channel.EndRoster(result);
        }
        
        private System.IAsyncResult OnBeginRoster(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.DateTime dateFrom = ((System.DateTime)(inValues[0]));
            System.DateTime dateTo = ((System.DateTime)(inValues[1]));
            return ((IDutyService)(this)).BeginRoster(dateFrom, dateTo, callback, asyncState);
        }

        private object[] OnEndRoster(System.IAsyncResult result)
        {
            System.Collections.ObjectModel.ObservableCollection<Duty> retVal = ((IDutyService)(this)).EndRoster(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRosterCompleted(object state)
        {
            if ((this.RosterCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RosterCompleted(this, new RosterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RosterAsync(System.DateTime dateFrom, System.DateTime dateTo)
        {
            this.RosterAsync(dateFrom, dateTo, null);
        }
        
        /// <remarks/>
        public void RosterAsync(System.DateTime dateFrom, System.DateTime dateTo, object userState)
        {
            if ((this.onBeginRosterDelegate == null))
            {
                this.onBeginRosterDelegate = new BeginOperationDelegate(this.OnBeginRoster);
            }
            if ((this.onEndRosterDelegate == null))
            {
                this.onEndRosterDelegate = new EndOperationDelegate(this.OnEndRoster);
            }
            if ((this.onRosterCompletedDelegate == null))
            {
                this.onRosterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRosterCompleted);
            }
            base.InvokeAsync(this.onBeginRosterDelegate, new object[] {
                        dateFrom,
                        dateTo}, this.onEndRosterDelegate, this.onRosterCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IDutyService.BeginActivities(System.DateTime date, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginActivities(date, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DutyActivity> IDutyService.EndActivities(System.IAsyncResult result)
        {
            return base.Channel.EndActivities(result);
        }
        
        private System.IAsyncResult OnBeginActivities(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.DateTime date = ((System.DateTime)(inValues[0]));
            return ((IDutyService)(this)).BeginActivities(date, callback, asyncState);
        }

        private object[] OnEndActivities(System.IAsyncResult result)
        {
            System.Collections.ObjectModel.ObservableCollection<DutyActivity> retVal = ((IDutyService)(this)).EndActivities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnActivitiesCompleted(object state)
        {
            if ((this.ActivitiesCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ActivitiesCompleted(this, new ActivitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ActivitiesAsync(System.DateTime date)
        {
            this.ActivitiesAsync(date, null);
        }
        
        /// <remarks/>
        public void ActivitiesAsync(System.DateTime date, object userState)
        {
            if ((this.onBeginActivitiesDelegate == null))
            {
                this.onBeginActivitiesDelegate = new BeginOperationDelegate(this.OnBeginActivities);
            }
            if ((this.onEndActivitiesDelegate == null))
            {
                this.onEndActivitiesDelegate = new EndOperationDelegate(this.OnEndActivities);
            }
            if ((this.onActivitiesCompletedDelegate == null))
            {
                this.onActivitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActivitiesCompleted);
            }
            base.InvokeAsync(this.onBeginActivitiesDelegate, new object[] {
                        date}, this.onEndActivitiesDelegate, this.onActivitiesCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IDutyService.BeginRegisterDutyStart(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRegisterDutyStart(callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DutyStartRegistration IDutyService.EndRegisterDutyStart(System.IAsyncResult result)
        {
            return base.Channel.EndRegisterDutyStart(result);
        }
        
        private System.IAsyncResult OnBeginRegisterDutyStart(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return ((IDutyService)(this)).BeginRegisterDutyStart(callback, asyncState);
        }

        private object[] OnEndRegisterDutyStart(System.IAsyncResult result)
        {
            DutyStartRegistration retVal = ((IDutyService)(this)).EndRegisterDutyStart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterDutyStartCompleted(object state)
        {
            if ((this.RegisterDutyStartCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterDutyStartCompleted(this, new RegisterDutyStartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RegisterDutyStartAsync()
        {
            this.RegisterDutyStartAsync(null);
        }
        
        /// <remarks/>
        public void RegisterDutyStartAsync(object userState)
        {
            if ((this.onBeginRegisterDutyStartDelegate == null))
            {
                this.onBeginRegisterDutyStartDelegate = new BeginOperationDelegate(this.OnBeginRegisterDutyStart);
            }
            if ((this.onEndRegisterDutyStartDelegate == null))
            {
                this.onEndRegisterDutyStartDelegate = new EndOperationDelegate(this.OnEndRegisterDutyStart);
            }
            if ((this.onRegisterDutyStartCompletedDelegate == null))
            {
                this.onRegisterDutyStartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterDutyStartCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterDutyStartDelegate, null, this.onEndRegisterDutyStartDelegate, this.onRegisterDutyStartCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result)
        {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state)
        {
            if ((this.OpenCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void OpenAsync()
        {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState)
        {
            if ((this.onBeginOpenDelegate == null))
            {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null))
            {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null))
            {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result)
        {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state)
        {
            if ((this.CloseCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseAsync()
        {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState)
        {
            if ((this.onBeginCloseDelegate == null))
            {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null))
            {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null))
            {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        protected override IDutyService CreateChannel()
        {
            return new DutyServiceClientChannel(this);
        }

        private class DutyServiceClientChannel : ChannelBase<IDutyService>, IDutyService
        {
            public DutyServiceClientChannel(System.ServiceModel.ClientBase<IDutyService> client) :
                    base(client)
            {
            }

            public System.IAsyncResult BeginRoster(System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = dateFrom;
                _args[1] = dateTo;
                System.IAsyncResult _result = base.BeginInvoke("Roster", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.ObjectModel.ObservableCollection<Duty> EndRoster(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Duty> _result = ((System.Collections.ObjectModel.ObservableCollection<Duty>)(base.EndInvoke("Roster", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginActivities(System.DateTime date, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = date;
                System.IAsyncResult _result = base.BeginInvoke("Activities", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.ObjectModel.ObservableCollection<DutyActivity> EndActivities(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DutyActivity> _result = ((System.Collections.ObjectModel.ObservableCollection<DutyActivity>)(base.EndInvoke("Activities", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginRegisterDutyStart(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("RegisterDutyStart", _args, callback, asyncState);
                return _result;
            }

            public DutyStartRegistration EndRegisterDutyStart(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                DutyStartRegistration _result = ((DutyStartRegistration)(base.EndInvoke("RegisterDutyStart", _args, result)));
                return _result;
            }
        }

        public enum EndpointConfiguration
        {

            WSHttpBinding_IDutyService,
        }

        /// <summary>
        /// <para>Diese API unterstützt die Produktinfrastruktur und ist nicht für die direkte Verwendung vom Code aus bestimmt.
        ///</para>
        /// </summary>
        public System.Net.CookieContainer CookieContainer
        {
            get
            {
                IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null))
                {
                    return httpCookieContainerManager.CookieContainer;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null))
                {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else
                {
                    throw new System.InvalidOperationException("Der CookieContainer kann nicht festgelegt werden. Stellen Sie sicher, dass die Bindung ein HttpCookieContainerBindingElement enthält.");
                }
            }
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if ((endpointConfiguration == EndpointConfiguration.WSHttpBinding_IDutyService))
            {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
                httpsBindingElement.MaxBufferSize = int.MaxValue;
                httpsBindingElement.MaxReceivedMessageSize = 2147483647;
                result.Elements.Add(httpsBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
        {
            if ((endpointConfiguration == EndpointConfiguration.WSHttpBinding_IDutyService))
            {
                return new System.ServiceModel.EndpointAddress("https://localhost/DutyService.svc");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding()
        {
            return DutyServiceClient.GetBindingForEndpoint(EndpointConfiguration.WSHttpBinding_IDutyService);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress()
        {
            return DutyServiceClient.GetEndpointAddress(EndpointConfiguration.WSHttpBinding_IDutyService);
        }

        public Task<ObservableCollection<Duty>> GetRosterTask(DateTime dateFrom, DateTime dateTo)
        {
            var serviceTask = this as IDutyService;

            var task = Task<ObservableCollection<Duty>>.Factory.FromAsync(serviceTask.BeginRoster, serviceTask.EndRoster, dateFrom, dateTo, null);

            return task;
        }

        public Task<ObservableCollection<DutyActivity>> GetActivitiesTask(DateTime dateFrom)
        {
            var serviceTask = this as IDutyService;
            var task = Task<ObservableCollection<DutyActivity>>.Factory.FromAsync (serviceTask.BeginActivities, serviceTask.EndActivities, dateFrom, null);

            return task;
        }

        public async Task<DutyStartRegistration> RegisterDutyStart()
        {
            var serviceTask = this as IDutyService;

            return await
                Task<DutyStartRegistration>.Factory.FromAsync(serviceTask.BeginRegisterDutyStart,
                    serviceTask.EndRegisterDutyStart, null);
        }
    }
}
