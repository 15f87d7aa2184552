namespace Pelrimex.AppComm.Core.ConfigurationWebClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ConfigurationWebClient.IConfigurationService")]
    public interface IConfigurationService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConfigurationService/GetSettings", ReplyAction="http://tempuri.org/IConfigurationService/GetSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IConfigurationService/GetSettingsEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginGetSettings(System.AsyncCallback callback, object asyncState);
        
        ConfigurationSettings EndGetSettings(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConfigurationServiceClient : System.ServiceModel.ClientBase<IConfigurationService>, IConfigurationService
    {
        public ConfigurationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IConfigurationService.BeginGetSettings(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetSettings(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConfigurationSettings IConfigurationService.EndGetSettings(System.IAsyncResult result)
        {
            return base.Channel.EndGetSettings(result);
        }

        protected override IConfigurationService CreateChannel()
        {
            return new ConfigurationServiceClientChannel(this);
        }

        private class ConfigurationServiceClientChannel : ChannelBase<IConfigurationService>, IConfigurationService
        {
            public ConfigurationServiceClientChannel(System.ServiceModel.ClientBase<IConfigurationService> client) :
                    base(client)
            {
            }

            public System.IAsyncResult BeginGetSettings(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSettings", _args, callback, asyncState);
                return _result;
            }

            public ConfigurationSettings EndGetSettings(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ConfigurationSettings _result = ((ConfigurationSettings)(base.EndInvoke("GetSettings", _args, result)));
                return _result;
            }
        }

        public System.Threading.Tasks.Task<ConfigurationSettings> GetSettingsTask()
        {
            IConfigurationService contract = this;
            return System.Threading.Tasks.Task<ConfigurationSettings>.Factory.FromAsync((callback, state) => contract.BeginGetSettings(callback, state), contract.EndGetSettings, null);
        }
    }
}
