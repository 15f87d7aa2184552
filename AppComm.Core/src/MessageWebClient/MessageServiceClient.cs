namespace Pelrimex.AppComm.Core.MessageWebClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MessageServiceClient : System.ServiceModel.ClientBase<IMessageService>, IMessageService
    {
        public MessageServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IMessageService.BeginGetAll(System.DateTime dateFrom, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAll(dateFrom, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Message> IMessageService.EndGetAll(System.IAsyncResult result)
        {
            return base.Channel.EndGetAll(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IMessageService.BeginAnswer(int messageId, int answerId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAnswer(messageId, answerId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IMessageService.EndAnswer(System.IAsyncResult result)
        {
            base.Channel.EndAnswer(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IMessageService.BeginGetRecipients(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetRecipients(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<MessageRecipient> IMessageService.EndGetRecipients(System.IAsyncResult result)
        {
            return base.Channel.EndGetRecipients(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IMessageService.BeginDelete(int messageId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDelete(messageId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IMessageService.EndDelete(System.IAsyncResult result)
        {
            base.Channel.EndDelete(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IMessageService.BeginSend(string text, int recipienId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSend(text, recipienId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IMessageService.EndSend(System.IAsyncResult result)
        {
            base.Channel.EndSend(result);
        }

        protected override IMessageService CreateChannel()
        {
            return new MessageServiceClientChannel(this);
        }

        private class MessageServiceClientChannel : ChannelBase<IMessageService>, IMessageService
        {
            public MessageServiceClientChannel(System.ServiceModel.ClientBase<IMessageService> client) :
                    base(client)
            {
            }

            public System.IAsyncResult BeginGetAll(System.DateTime dateFrom, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = dateFrom;
                System.IAsyncResult _result = base.BeginInvoke("GetAll", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.ObjectModel.ObservableCollection<Message> EndGetAll(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Message> _result = ((System.Collections.ObjectModel.ObservableCollection<Message>)(base.EndInvoke("GetAll", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginAnswer(int messageId, int answerId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = messageId;
                _args[1] = answerId;
                System.IAsyncResult _result = base.BeginInvoke("Answer", _args, callback, asyncState);
                return _result;
            }

            public void EndAnswer(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("Answer", _args, result);
            }

            public System.IAsyncResult BeginGetRecipients(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetRecipients", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.ObjectModel.ObservableCollection<MessageRecipient> EndGetRecipients(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<MessageRecipient> _result = ((System.Collections.ObjectModel.ObservableCollection<MessageRecipient>)(base.EndInvoke("GetRecipients", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginDelete(int messageId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = messageId;
                System.IAsyncResult _result = base.BeginInvoke("Delete", _args, callback, asyncState);
                return _result;
            }

            public void EndDelete(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("Delete", _args, result);
            }

            public System.IAsyncResult BeginSend(string text, int recipienId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = text;
                _args[1] = recipienId;
                System.IAsyncResult _result = base.BeginInvoke("Send", _args, callback, asyncState);
                return _result;
            }

            public void EndSend(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("Send", _args, result);
            }
        }

        public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<Message>> GetAllTask(System.DateTime dateFrom)
        {
            IMessageService contract = this;
            return System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<Message>>.Factory.FromAsync((callback, state) => contract.BeginGetAll(dateFrom, callback, state), contract.EndGetAll, null);
        }

        public System.Threading.Tasks.Task AnswerTask(int messageId, int answerId)
        {
            IMessageService contract = this;
            return System.Threading.Tasks.Task.Factory.FromAsync((callback, state) => contract.BeginAnswer(messageId, answerId, callback, state), contract.EndAnswer, null);
        }

        public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<MessageRecipient>> GetRecipientsTask()
        {
            IMessageService contract = this;
            return System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<MessageRecipient>>.Factory.FromAsync((callback, state) => contract.BeginGetRecipients(callback, state), contract.EndGetRecipients, null);
        }

        public System.Threading.Tasks.Task DeleteTask(int messageId)
        {
            IMessageService contract = this;
            return System.Threading.Tasks.Task.Factory.FromAsync((callback, state) => contract.BeginDelete(messageId, callback, state), contract.EndDelete, null);
        }

        public System.Threading.Tasks.Task SendTask(string text, int recipienId)
        {
            IMessageService contract = this;
            return System.Threading.Tasks.Task.Factory.FromAsync((callback, state) => contract.BeginSend(text, recipienId, callback, state), contract.EndSend, null);
        }
    }
}
