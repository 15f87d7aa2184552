using System.Runtime.Serialization;

namespace Pelrimex.AppComm.Core.AppDeviceWebClient
{
    /// <summary>
    /// The push service that delivers notifications to the device.
    /// </summary>
    [DataContract(Name = "AppPushNotificationServiceType", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public enum AppPushNotificationServiceType
    {
        [EnumMember]
        Apns = 0,

        [EnumMember]
        Fcm = 1,

        [EnumMember]
        Wns = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AppDeviceWebClient.IAppDeviceService")]
    public interface IAppDeviceService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAppDeviceService/RegisterDevice", ReplyAction="http://tempuri.org/IAppDeviceService/RegisterDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IAppDeviceService/RegisterDeviceEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginRegisterDevice(System.Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion, System.AsyncCallback callback, object asyncState);
        
        ServerInfo EndRegisterDevice(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AppDeviceServiceClient : System.ServiceModel.ClientBase<IAppDeviceService>, IAppDeviceService
    {
        public AppDeviceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IAppDeviceService.BeginRegisterDevice(System.Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRegisterDevice(deviceUuid, notificationServiceType, deviceToken, deviceName, appVersion, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServerInfo IAppDeviceService.EndRegisterDevice(System.IAsyncResult result)
        {
            return base.Channel.EndRegisterDevice(result);
        }

        protected override IAppDeviceService CreateChannel()
        {
            return new AppDeviceServiceClientChannel(this);
        }

        private class AppDeviceServiceClientChannel : ChannelBase<IAppDeviceService>, IAppDeviceService
        {
            public AppDeviceServiceClientChannel(System.ServiceModel.ClientBase<IAppDeviceService> client) :
                    base(client)
            {
            }

            public System.IAsyncResult BeginRegisterDevice(System.Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = deviceUuid;
                _args[1] = notificationServiceType;
                _args[2] = deviceToken;
                _args[3] = deviceName;
                _args[4] = appVersion;
                System.IAsyncResult _result = base.BeginInvoke("RegisterDevice", _args, callback, asyncState);
                return _result;
            }

            public ServerInfo EndRegisterDevice(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ServerInfo _result = ((ServerInfo)(base.EndInvoke("RegisterDevice", _args, result)));
                return _result;
            }
        }

        public System.Threading.Tasks.Task<ServerInfo> RegisterDeviceTask(System.Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion)
        {
            IAppDeviceService contract = this;
            return System.Threading.Tasks.Task<ServerInfo>.Factory.FromAsync((callback, state) => contract.BeginRegisterDevice(deviceUuid, notificationServiceType, deviceToken, deviceName, appVersion, callback, state), contract.EndRegisterDevice, null);
        }
    }
}
