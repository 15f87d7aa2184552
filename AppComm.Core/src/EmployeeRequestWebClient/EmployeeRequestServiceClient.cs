namespace Pelrimex.AppComm.Core.EmployeeRequestWebClient {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EmployeeRequestServiceClient : System.ServiceModel.ClientBase<IEmployeeRequestService>, IEmployeeRequestService {
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginGetDutyProfilesForOvertimeRequestsDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndGetDutyProfilesForOvertimeRequestsDelegate;
        
        private System.Threading.SendOrPostCallback onGetDutyProfilesForOvertimeRequestsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginGetOperatingDepartmentsForOvertimeRequestsDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndGetOperatingDepartmentsForOvertimeRequestsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOperatingDepartmentsForOvertimeRequestsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginGetOvertimeRequestsDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndGetOvertimeRequestsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOvertimeRequestsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginRequestOvertimeDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndRequestOvertimeDelegate;
        
        private System.Threading.SendOrPostCallback onRequestOvertimeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginCancelRequestDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndCancelRequestDelegate;
        
        private System.Threading.SendOrPostCallback onCancelRequestCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public enum EndpointConfiguration {

            WSHttpBinding_IEmployeeRequestService,
        }
        
        public EmployeeRequestServiceClient() : 
                base(EmployeeRequestServiceClient.GetDefaultBinding(), EmployeeRequestServiceClient.GetDefaultEndpointAddress()) {

        }
        
        public EmployeeRequestServiceClient(EmployeeRequestServiceClient.EndpointConfiguration endpointConfiguration) : 
                base(EmployeeRequestServiceClient.GetBindingForEndpoint(endpointConfiguration), EmployeeRequestServiceClient.GetEndpointAddress(endpointConfiguration)) {

        }
        
        public EmployeeRequestServiceClient(EmployeeRequestServiceClient.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(EmployeeRequestServiceClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {

        }
        
        public EmployeeRequestServiceClient(EmployeeRequestServiceClient.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(EmployeeRequestServiceClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {

        }
        
        public EmployeeRequestServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {

        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Der CookieContainer kann nicht festgelegt werden. Stellen Sie sicher, dass die B" +
                            "indung ein HttpCookieContainerBindingElement enthält.");
                }
            }
        }
        
        public event System.EventHandler<GetDutyProfilesForOvertimeRequestsCompletedEventArgs> GetDutyProfilesForOvertimeRequestsCompleted;
        
        public event System.EventHandler<GetOperatingDepartmentsForOvertimeRequestsCompletedEventArgs> GetOperatingDepartmentsForOvertimeRequestsCompleted;
        
        public event System.EventHandler<GetOvertimeRequestsCompletedEventArgs> GetOvertimeRequestsCompleted;
        
        public event System.EventHandler<RequestOvertimeCompletedEventArgs> RequestOvertimeCompleted;
        
        public event System.EventHandler<CancelRequestCompletedEventArgs> CancelRequestCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEmployeeRequestService.BeginGetDutyProfilesForOvertimeRequests(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDutyProfilesForOvertimeRequests(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo> IEmployeeRequestService.EndGetDutyProfilesForOvertimeRequests(System.IAsyncResult result) {
            return base.Channel.EndGetDutyProfilesForOvertimeRequests(result);
        }
        
        private System.IAsyncResult OnBeginGetDutyProfilesForOvertimeRequests(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IEmployeeRequestService)(this)).BeginGetDutyProfilesForOvertimeRequests(callback, asyncState);
        }
        
        private object[] OnEndGetDutyProfilesForOvertimeRequests(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo> retVal = ((IEmployeeRequestService)(this)).EndGetDutyProfilesForOvertimeRequests(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDutyProfilesForOvertimeRequestsCompleted(object state) {
            if ((this.GetDutyProfilesForOvertimeRequestsCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDutyProfilesForOvertimeRequestsCompleted(this, new GetDutyProfilesForOvertimeRequestsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDutyProfilesForOvertimeRequestsAsync() {
            this.GetDutyProfilesForOvertimeRequestsAsync(null);
        }
        
        public void GetDutyProfilesForOvertimeRequestsAsync(object userState) {
            if ((this.onBeginGetDutyProfilesForOvertimeRequestsDelegate == null)) {
                this.onBeginGetDutyProfilesForOvertimeRequestsDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginGetDutyProfilesForOvertimeRequests);
            }
            if ((this.onEndGetDutyProfilesForOvertimeRequestsDelegate == null)) {
                this.onEndGetDutyProfilesForOvertimeRequestsDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndGetDutyProfilesForOvertimeRequests);
            }
            if ((this.onGetDutyProfilesForOvertimeRequestsCompletedDelegate == null)) {
                this.onGetDutyProfilesForOvertimeRequestsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDutyProfilesForOvertimeRequestsCompleted);
            }
            base.InvokeAsync(this.onBeginGetDutyProfilesForOvertimeRequestsDelegate, null, this.onEndGetDutyProfilesForOvertimeRequestsDelegate, this.onGetDutyProfilesForOvertimeRequestsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEmployeeRequestService.BeginGetOperatingDepartmentsForOvertimeRequests(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOperatingDepartmentsForOvertimeRequests(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo> IEmployeeRequestService.EndGetOperatingDepartmentsForOvertimeRequests(System.IAsyncResult result) {
            return base.Channel.EndGetOperatingDepartmentsForOvertimeRequests(result);
        }
        
        private System.IAsyncResult OnBeginGetOperatingDepartmentsForOvertimeRequests(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IEmployeeRequestService)(this)).BeginGetOperatingDepartmentsForOvertimeRequests(callback, asyncState);
        }
        
        private object[] OnEndGetOperatingDepartmentsForOvertimeRequests(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo> retVal = ((IEmployeeRequestService)(this)).EndGetOperatingDepartmentsForOvertimeRequests(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOperatingDepartmentsForOvertimeRequestsCompleted(object state) {
            if ((this.GetOperatingDepartmentsForOvertimeRequestsCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOperatingDepartmentsForOvertimeRequestsCompleted(this, new GetOperatingDepartmentsForOvertimeRequestsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOperatingDepartmentsForOvertimeRequestsAsync() {
            this.GetOperatingDepartmentsForOvertimeRequestsAsync(null);
        }
        
        public void GetOperatingDepartmentsForOvertimeRequestsAsync(object userState) {
            if ((this.onBeginGetOperatingDepartmentsForOvertimeRequestsDelegate == null)) {
                this.onBeginGetOperatingDepartmentsForOvertimeRequestsDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginGetOperatingDepartmentsForOvertimeRequests);
            }
            if ((this.onEndGetOperatingDepartmentsForOvertimeRequestsDelegate == null)) {
                this.onEndGetOperatingDepartmentsForOvertimeRequestsDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndGetOperatingDepartmentsForOvertimeRequests);
            }
            if ((this.onGetOperatingDepartmentsForOvertimeRequestsCompletedDelegate == null)) {
                this.onGetOperatingDepartmentsForOvertimeRequestsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOperatingDepartmentsForOvertimeRequestsCompleted);
            }
            base.InvokeAsync(this.onBeginGetOperatingDepartmentsForOvertimeRequestsDelegate, null, this.onEndGetOperatingDepartmentsForOvertimeRequestsDelegate, this.onGetOperatingDepartmentsForOvertimeRequestsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEmployeeRequestService.BeginGetOvertimeRequests(System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOvertimeRequests(startDate, endDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest> IEmployeeRequestService.EndGetOvertimeRequests(System.IAsyncResult result) {
            return base.Channel.EndGetOvertimeRequests(result);
        }
        
        private System.IAsyncResult OnBeginGetOvertimeRequests(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.DateTime startDate = ((System.DateTime)(inValues[0]));
            System.DateTime endDate = ((System.DateTime)(inValues[1]));
            return ((IEmployeeRequestService)(this)).BeginGetOvertimeRequests(startDate, endDate, callback, asyncState);
        }
        
        private object[] OnEndGetOvertimeRequests(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest> retVal = ((IEmployeeRequestService)(this)).EndGetOvertimeRequests(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOvertimeRequestsCompleted(object state) {
            if ((this.GetOvertimeRequestsCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOvertimeRequestsCompleted(this, new GetOvertimeRequestsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOvertimeRequestsAsync(System.DateTime startDate, System.DateTime endDate) {
            this.GetOvertimeRequestsAsync(startDate, endDate, null);
        }
        
        public void GetOvertimeRequestsAsync(System.DateTime startDate, System.DateTime endDate, object userState) {
            if ((this.onBeginGetOvertimeRequestsDelegate == null)) {
                this.onBeginGetOvertimeRequestsDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginGetOvertimeRequests);
            }
            if ((this.onEndGetOvertimeRequestsDelegate == null)) {
                this.onEndGetOvertimeRequestsDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndGetOvertimeRequests);
            }
            if ((this.onGetOvertimeRequestsCompletedDelegate == null)) {
                this.onGetOvertimeRequestsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOvertimeRequestsCompleted);
            }
            base.InvokeAsync(this.onBeginGetOvertimeRequestsDelegate, new object[] {
                        startDate,
                        endDate}, this.onEndGetOvertimeRequestsDelegate, this.onGetOvertimeRequestsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEmployeeRequestService.BeginRequestOvertime(System.DateTime startOperatingDay, System.DateTime endOperatingDay, int dutyProfileId, System.Nullable<int> operatingDepartmentId, string comment, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRequestOvertime(startOperatingDay, endOperatingDay, dutyProfileId, operatingDepartmentId, comment, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EmployeeRequestResult IEmployeeRequestService.EndRequestOvertime(System.IAsyncResult result) {
            return base.Channel.EndRequestOvertime(result);
        }
        
        private System.IAsyncResult OnBeginRequestOvertime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.DateTime startOperatingDay = ((System.DateTime)(inValues[0]));
            System.DateTime endOperatingDay = ((System.DateTime)(inValues[1]));
            int dutyProfileId = ((int)(inValues[2]));
            System.Nullable<int> operatingDepartmentId = ((System.Nullable<int>)(inValues[3]));
            string comment = ((string)(inValues[4]));
            return ((IEmployeeRequestService)(this)).BeginRequestOvertime(startOperatingDay, endOperatingDay, dutyProfileId, operatingDepartmentId, comment, callback, asyncState);
        }
        
        private object[] OnEndRequestOvertime(System.IAsyncResult result) {
            EmployeeRequestResult retVal = ((IEmployeeRequestService)(this)).EndRequestOvertime(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRequestOvertimeCompleted(object state) {
            if ((this.RequestOvertimeCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.RequestOvertimeCompleted(this, new RequestOvertimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RequestOvertimeAsync(System.DateTime startOperatingDay, System.DateTime endOperatingDay, int dutyProfileId, System.Nullable<int> operatingDepartmentId, string comment) {
            this.RequestOvertimeAsync(startOperatingDay, endOperatingDay, dutyProfileId, operatingDepartmentId, comment, null);
        }
        
        public void RequestOvertimeAsync(System.DateTime startOperatingDay, System.DateTime endOperatingDay, int dutyProfileId, System.Nullable<int> operatingDepartmentId, string comment, object userState) {
            if ((this.onBeginRequestOvertimeDelegate == null)) {
                this.onBeginRequestOvertimeDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginRequestOvertime);
            }
            if ((this.onEndRequestOvertimeDelegate == null)) {
                this.onEndRequestOvertimeDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndRequestOvertime);
            }
            if ((this.onRequestOvertimeCompletedDelegate == null)) {
                this.onRequestOvertimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRequestOvertimeCompleted);
            }
            base.InvokeAsync(this.onBeginRequestOvertimeDelegate, new object[] {
                        startOperatingDay,
                        endOperatingDay,
                        dutyProfileId,
                        operatingDepartmentId,
                        comment}, this.onEndRequestOvertimeDelegate, this.onRequestOvertimeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEmployeeRequestService.BeginCancelRequest(int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelRequest(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EmployeeRequestResult IEmployeeRequestService.EndCancelRequest(System.IAsyncResult result) {
            return base.Channel.EndCancelRequest(result);
        }
        
        private System.IAsyncResult OnBeginCancelRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int id = ((int)(inValues[0]));
            return ((IEmployeeRequestService)(this)).BeginCancelRequest(id, callback, asyncState);
        }
        
        private object[] OnEndCancelRequest(System.IAsyncResult result) {
            EmployeeRequestResult retVal = ((IEmployeeRequestService)(this)).EndCancelRequest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCancelRequestCompleted(object state) {
            if ((this.CancelRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelRequestCompleted(this, new CancelRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelRequestAsync(int id) {
            this.CancelRequestAsync(id, null);
        }
        
        public void CancelRequestAsync(int id, object userState) {
            if ((this.onBeginCancelRequestDelegate == null)) {
                this.onBeginCancelRequestDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginCancelRequest);
            }
            if ((this.onEndCancelRequestDelegate == null)) {
                this.onEndCancelRequestDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndCancelRequest);
            }
            if ((this.onCancelRequestCompletedDelegate == null)) {
                this.onCancelRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelRequestCompleted);
            }
            base.InvokeAsync(this.onBeginCancelRequestDelegate, new object[] {
                        id}, this.onEndCancelRequestDelegate, this.onCancelRequestCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IEmployeeRequestService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IEmployeeRequestService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override IEmployeeRequestService CreateChannel() {
            return new EmployeeRequestServiceClientChannel(this);
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.WSHttpBinding_IEmployeeRequestService)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
                httpsBindingElement.MaxBufferSize = int.MaxValue;
                httpsBindingElement.MaxReceivedMessageSize = int.MaxValue;
                result.Elements.Add(httpsBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.WSHttpBinding_IEmployeeRequestService)) {
                return new System.ServiceModel.EndpointAddress("https://localhost/EmployeeRequestService.svc");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return EmployeeRequestServiceClient.GetBindingForEndpoint(EndpointConfiguration.WSHttpBinding_IEmployeeRequestService);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return EmployeeRequestServiceClient.GetEndpointAddress(EndpointConfiguration.WSHttpBinding_IEmployeeRequestService);
        }
        
        private class EmployeeRequestServiceClientChannel : System.ServiceModel.ClientBase<IEmployeeRequestService>.ChannelBase<IEmployeeRequestService>, IEmployeeRequestService {
            
            public EmployeeRequestServiceClientChannel(System.ServiceModel.ClientBase<IEmployeeRequestService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetDutyProfilesForOvertimeRequests(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetDutyProfilesForOvertimeRequests", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo> EndGetDutyProfilesForOvertimeRequests(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo>)(base.EndInvoke("GetDutyProfilesForOvertimeRequests", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOperatingDepartmentsForOvertimeRequests(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetOperatingDepartmentsForOvertimeRequests", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo> EndGetOperatingDepartmentsForOvertimeRequests(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo>)(base.EndInvoke("GetOperatingDepartmentsForOvertimeRequests", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOvertimeRequests(System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = startDate;
                _args[1] = endDate;
                System.IAsyncResult _result = base.BeginInvoke("GetOvertimeRequests", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest> EndGetOvertimeRequests(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest> _result = ((System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest>)(base.EndInvoke("GetOvertimeRequests", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRequestOvertime(System.DateTime startOperatingDay, System.DateTime endOperatingDay, int dutyProfileId, System.Nullable<int> operatingDepartmentId, string comment, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = startOperatingDay;
                _args[1] = endOperatingDay;
                _args[2] = dutyProfileId;
                _args[3] = operatingDepartmentId;
                _args[4] = comment;
                System.IAsyncResult _result = base.BeginInvoke("RequestOvertime", _args, callback, asyncState);
                return _result;
            }
            
            public EmployeeRequestResult EndRequestOvertime(System.IAsyncResult result) {
                object[] _args = new object[0];
                EmployeeRequestResult _result = ((EmployeeRequestResult)(base.EndInvoke("RequestOvertime", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCancelRequest(int id, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("CancelRequest", _args, callback, asyncState);
                return _result;
            }
            
            public EmployeeRequestResult EndCancelRequest(System.IAsyncResult result) {
                object[] _args = new object[0];
                EmployeeRequestResult _result = ((EmployeeRequestResult)(base.EndInvoke("CancelRequest", _args, result)));
                return _result;
            }
        }
        
        public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo>> GetDutyProfileInfosForOvertimeRequestsTask() {
            IEmployeeRequestService contract = this;
            return System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo>>.Factory.FromAsync(
                new System.Func<System.AsyncCallback, object, System.IAsyncResult>(contract.BeginGetDutyProfilesForOvertimeRequests),
                new System.Func<System.IAsyncResult, System.Collections.ObjectModel.ObservableCollection<DutyProfileInfo>>(contract.EndGetDutyProfilesForOvertimeRequests),
                null);
        }
        
        public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo>> GetOperatingDepartmentInfosForOvertimeRequestsTask() {
            IEmployeeRequestService contract = this;
            return System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo>>.Factory.FromAsync(
                new System.Func<System.AsyncCallback, object, System.IAsyncResult>(contract.BeginGetOperatingDepartmentsForOvertimeRequests),
                new System.Func<System.IAsyncResult, System.Collections.ObjectModel.ObservableCollection<OperatingDepartmentInfo>>(contract.EndGetOperatingDepartmentsForOvertimeRequests),
                null);
        }
        
        public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest>> GetOvertimeEmployeeRequestsTask(System.DateTime startDate, System.DateTime endDate) {
            IEmployeeRequestService contract = this;
            return System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest>>.Factory.FromAsync<System.DateTime, System.DateTime>(
                new System.Func<System.DateTime, System.DateTime, System.AsyncCallback, object, System.IAsyncResult>(contract.BeginGetOvertimeRequests),
                new System.Func<System.IAsyncResult, System.Collections.ObjectModel.ObservableCollection<OvertimeEmployeeRequest>>(contract.EndGetOvertimeRequests),
                startDate, endDate, null);
        }
        
        public async System.Threading.Tasks.Task<EmployeeRequestResult> RequestOvertimeTask(System.DateTime startOperatingDay, System.DateTime endOperatingDay, int dutyProfileId, System.Nullable<int> operatingDepartmentId, string comment) {
            IEmployeeRequestService contract = this;
            return await System.Threading.Tasks.Task<EmployeeRequestResult>.Factory.FromAsync(
                new System.Func<System.AsyncCallback, object, System.IAsyncResult>((callback, state) => contract.BeginRequestOvertime(startOperatingDay, endOperatingDay, dutyProfileId, operatingDepartmentId, comment, callback, state)),
                new System.Func<System.IAsyncResult, EmployeeRequestResult>(contract.EndRequestOvertime),
                null);
        }

        public async System.Threading.Tasks.Task<EmployeeRequestResult> CancelRequestsTask(int id) {
            IEmployeeRequestService contract = this;
            return await System.Threading.Tasks.Task<EmployeeRequestResult>.Factory.FromAsync<int>(
                new System.Func<int, System.AsyncCallback, object, System.IAsyncResult>(contract.BeginCancelRequest),
                new System.Func<System.IAsyncResult, EmployeeRequestResult>(contract.EndCancelRequest),
                id, null);
        }

    }
}
