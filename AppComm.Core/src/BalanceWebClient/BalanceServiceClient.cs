namespace Pelrimex.AppComm.Core.BalanceWebClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BalanceWebClient.IBalanceService")]
    public interface IBalanceService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBalanceService/GetBalances", ReplyAction="http://tempuri.org/IBalanceService/GetBalancesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IBalanceService/GetBalancesEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginGetBalances(System.DateTime referenceDate, System.AsyncCallback callback, object asyncState);
        
        BalancesInfo EndGetBalances(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IBalanceService/GetBalanceDetails", ReplyAction="http://tempuri.org/IBalanceService/GetBalanceDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EmployeeLoginFailureReason), Action="http://tempuri.org/IBalanceService/GetBalanceDetailsEmployeeLoginFailureReasonFault", Name="EmployeeLoginFailureReason", Namespace="http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
        System.IAsyncResult BeginGetBalanceDetails(System.DateTime referenceDate, int accountNumber, System.AsyncCallback callback, object asyncState);
        
        BalanceDetailsInfo EndGetBalanceDetails(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BalanceServiceClient : System.ServiceModel.ClientBase<IBalanceService>, IBalanceService
    {
        public BalanceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBalanceService.BeginGetBalances(System.DateTime referenceDate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBalances(referenceDate, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BalancesInfo IBalanceService.EndGetBalances(System.IAsyncResult result)
        {
            return base.Channel.EndGetBalances(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IBalanceService.BeginGetBalanceDetails(System.DateTime referenceDate, int accountNumber, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetBalanceDetails(referenceDate, accountNumber, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BalanceDetailsInfo IBalanceService.EndGetBalanceDetails(System.IAsyncResult result)
        {
            return base.Channel.EndGetBalanceDetails(result);
        }

        protected override IBalanceService CreateChannel()
        {
            return new BalanceServiceClientChannel(this);
        }

        private class BalanceServiceClientChannel : ChannelBase<IBalanceService>, IBalanceService
        {
            public BalanceServiceClientChannel(System.ServiceModel.ClientBase<IBalanceService> client) :
                    base(client)
            {
            }

            public System.IAsyncResult BeginGetBalances(System.DateTime referenceDate, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = referenceDate;
                System.IAsyncResult _result = base.BeginInvoke("GetBalances", _args, callback, asyncState);
                return _result;
            }

            public BalancesInfo EndGetBalances(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                BalancesInfo _result = ((BalancesInfo)(base.EndInvoke("GetBalances", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetBalanceDetails(System.DateTime referenceDate, int accountNumber, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = referenceDate;
                _args[1] = accountNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetBalanceDetails", _args, callback, asyncState);
                return _result;
            }

            public BalanceDetailsInfo EndGetBalanceDetails(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                BalanceDetailsInfo _result = ((BalanceDetailsInfo)(base.EndInvoke("GetBalanceDetails", _args, result)));
                return _result;
            }
        }

        public System.Threading.Tasks.Task<BalancesInfo> GetBalancesTask(System.DateTime referenceDate)
        {
            IBalanceService contract = this;
            return System.Threading.Tasks.Task<BalancesInfo>.Factory.FromAsync((callback, state) => contract.BeginGetBalances(referenceDate, callback, state), contract.EndGetBalances, null);
        }

        public System.Threading.Tasks.Task<BalanceDetailsInfo> GetBalanceDetailsTask(System.DateTime referenceDate, int accountNumber)
        {
            IBalanceService contract = this;
            return System.Threading.Tasks.Task<BalanceDetailsInfo>.Factory.FromAsync((callback, state) => contract.BeginGetBalanceDetails(referenceDate, accountNumber, callback, state), contract.EndGetBalanceDetails, null);
        }
    }
}
