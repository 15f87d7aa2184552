namespace Pelrimex.AppComm.Core.FunctionAccessWebClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FunctionAccessServiceClient : System.ServiceModel.ClientBase<IFunctionAccessService>, IFunctionAccessService
    {
        public FunctionAccessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IFunctionAccessService.Beginget_PermissionTable(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.Beginget_PermissionTable(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<int, Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> IFunctionAccessService.Endget_PermissionTable(System.IAsyncResult result)
        {
            return base.Channel.Endget_PermissionTable(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IFunctionAccessService.BeginHasPermission(Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey functionKey, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginHasPermission(functionKey, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IFunctionAccessService.EndHasPermission(System.IAsyncResult result)
        {
            return base.Channel.EndHasPermission(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IFunctionAccessService.BeginGetAllPermissions(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllPermissions(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> IFunctionAccessService.EndGetAllPermissions(System.IAsyncResult result)
        {
            return base.Channel.EndGetAllPermissions(result);
        }

        protected override IFunctionAccessService CreateChannel()
        {
            return new FunctionAccessServiceClientChannel(this);
        }

        private class FunctionAccessServiceClientChannel : ChannelBase<IFunctionAccessService>, IFunctionAccessService
        {
            public FunctionAccessServiceClientChannel(System.ServiceModel.ClientBase<IFunctionAccessService> client) :
                    base(client)
            {
            }

            public System.IAsyncResult Beginget_PermissionTable(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("get_PermissionTable", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.Generic.Dictionary<int, Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> Endget_PermissionTable(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<int, Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> _result = ((System.Collections.Generic.Dictionary<int, Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey>)(base.EndInvoke("get_PermissionTable", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginHasPermission(Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey functionKey, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = functionKey;
                System.IAsyncResult _result = base.BeginInvoke("HasPermission", _args, callback, asyncState);
                return _result;
            }

            public bool EndHasPermission(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("HasPermission", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetAllPermissions(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAllPermissions", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> EndGetAllPermissions(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey> _result = ((System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey>)(base.EndInvoke("GetAllPermissions", _args, result)));
                return _result;
            }
        }

        public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey>> GetAllPermissions()
        {
            IFunctionAccessService contract = this;
            return System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<Pelrimex.AppComm.Core.FunctionAccessWebClient.CommFunctionAccessKey>>.Factory.FromAsync((callback, state) => contract.BeginGetAllPermissions(callback, state), contract.EndGetAllPermissions, null);
        }
    }
}
