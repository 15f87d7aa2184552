using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Pelrimex.AppComm.Core.MessageWebClient;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for messages and their recipients with an external service.
	/// </summary>
	public class MessageService : CoreServiceBase
	{
		private readonly MessageServiceClient serviceClient;
		private readonly Cache xmlCacheMessage;
		private readonly Cache xmlCacheMessageRecipient;
		private readonly Dictionary<string, ObservableCollection<Message>> memoryCacheMessage;
		private readonly Dictionary<string, ObservableCollection<MessageRecipient>> memoryCacheMessageRecipient;

		/// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
		public MessageService(string servicesBaseUrl, int employeeNumber, string password)
			: base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			serviceClient = new MessageServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "MessageService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;

			xmlCacheMessage = new Cache(CacheObject.Message);
			memoryCacheMessage = new Dictionary<string, ObservableCollection<Message>>();

			xmlCacheMessageRecipient = new Cache(CacheObject.MessageRecipient);
			memoryCacheMessageRecipient = new Dictionary<string, ObservableCollection<MessageRecipient>>();
		}

		/// <summary>
		/// Asynchronously gets the messages sent to the logged in employee from the given date on.
		/// </summary>
		public async System.Threading.Tasks.Task<ObservableCollection<Message>> GetMessagesAsync(DateTime dateFrom)
		{
			var messages = await serviceClient.GetAllTask(dateFrom);

			// Keyed by dateFrom, so DeleteAsync must be given the same date to update this entry.
			var cacheKey = CreateCacheKey(dateFrom);
			await xmlCacheMessage.UpdateItemsByKeyAsync<Message>(cacheKey, messages);
			memoryCacheMessage[cacheKey] = messages;

			return messages;
		}

		/// <summary>
		/// Asynchronously gets the messages from the given date on pulled from cache.
		/// </summary>
		public async System.Threading.Tasks.Task<ObservableCollection<Message>> GetMessagesCachedAsync(DateTime dateFrom)
		{
			var cacheKey = CreateCacheKey(dateFrom);

			ObservableCollection<Message> messages;
			if (!memoryCacheMessage.TryGetValue(cacheKey, out messages))
			{
				messages = await xmlCacheMessage.ReadItemsByKeyAsync<Message>(cacheKey);
				memoryCacheMessage[cacheKey] = messages;
			}
			return messages;
		}

		/// <summary>
		/// Asynchronously gets the recipients the logged in employee may write to.
		/// </summary>
		public async System.Threading.Tasks.Task<ObservableCollection<MessageRecipient>> GetMessageRecipientsAsync()
		{
			var recipients = await serviceClient.GetRecipientsTask();

			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
			await xmlCacheMessageRecipient.UpdateItemsByKeyAsync<MessageRecipient>(cacheKey, recipients);
			memoryCacheMessageRecipient[cacheKey] = recipients;

			return recipients;
		}

		/// <summary>
		/// Asynchronously gets the recipients pulled from cache.
		/// </summary>
		public async System.Threading.Tasks.Task<ObservableCollection<MessageRecipient>> GetMessageRecipientCachedAsync()
		{
			var cacheKey = CreateCacheKey(null);

			ObservableCollection<MessageRecipient> recipients;
			if (!memoryCacheMessageRecipient.TryGetValue(cacheKey, out recipients))
			{
				recipients = await xmlCacheMessageRecipient.ReadItemsByKeyAsync<MessageRecipient>(cacheKey);
				memoryCacheMessageRecipient[cacheKey] = recipients;
			}
			return recipients;
		}

		/// <summary>
		/// Asynchronously answers a message with one of its answers. Passed straight through.
		/// </summary>
		public async System.Threading.Tasks.Task AnswerAsync(int messageId, int answerId)
		{
			await serviceClient.AnswerTask(messageId, answerId);
		}

		/// <summary>
		/// Asynchronously sends a new message to a recipient. Passed straight through.
		/// </summary>
		public async System.Threading.Tasks.Task SendAsync(string text, int recipientId)
		{
			await serviceClient.SendTask(text, recipientId);
		}

		/// <summary>
		/// Asynchronously deletes a message. The message is first dropped from the list cached
		/// under dateFrom, as MarkAsDeletedAsync does for documents.
		/// </summary>
		public async System.Threading.Tasks.Task DeleteAsync(int messageId, DateTime dateFrom)
		{
			var messages = await GetMessagesCachedAsync(dateFrom);
			if (messages != null && messages.Any())
			{
				messages = new ObservableCollection<Message>(messages.Where(x => x.Id != messageId));
				var cacheKey = CreateCacheKey(dateFrom);
				await xmlCacheMessage.UpdateItemsByKeyAsync<Message>(cacheKey, messages);
				memoryCacheMessage[cacheKey] = messages;
			}

			await serviceClient.DeleteTask(messageId);
		}
	}
}
