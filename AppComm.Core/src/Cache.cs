using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using PCLStorage;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// The kinds of data kept on the device; each has its own cache folder.
	/// </summary>
	public enum CacheObject
	{
		Duty,
		DutyActivity,
		DocumentInfo,
		DocumentFile,
		DutyProfileInfo,
		OperatingDepartmentInfo,
		OvertimeEmployeeRequest,
		AllPermissions,
		ConfigurationSettings,
		Message,
		MessageRecipient,
		BalancesInfo,
		BalanceDetailsInfo
	}

	/// <summary>
	/// On-disk cache of one CacheObject: one XML file per key in the app's local storage, written
	/// with the DataContractSerializer. A key that was never stored reads as null.
	/// </summary>
	public class Cache
	{
		private const string FileExtension = ".xml";
		private readonly CacheObject cacheObject;

		public Cache(CacheObject cacheObject)
		{
			this.cacheObject = cacheObject;
		}

		public Task UpdateItemsByKeyAsync<T>(string key, ObservableCollection<T> items)
		{
			return UpdateItemByKeyAsync(key, items);
		}

		public Task<ObservableCollection<T>> ReadItemsByKeyAsync<T>(string key)
		{
			return ReadItemByKeyAsync<ObservableCollection<T>>(key);
		}

		public async Task UpdateItemByKeyAsync<T>(string key, T item)
		{
			var folder = await GetFolderAsync();
			var file = await folder.CreateFileAsync(Uri.EscapeDataString(key) + FileExtension, CreationCollisionOption.ReplaceExisting);
			using (var stream = await file.OpenAsync(FileAccess.ReadWrite))
			{
				new DataContractSerializer(typeof(T)).WriteObject(stream, item);
			}
		}

		public async Task<T> ReadItemByKeyAsync<T>(string key)
		{
			var folder = await GetFolderAsync();
			return await ReadFileAsync<T>(await folder.GetFileAsync(Uri.EscapeDataString(key) + FileExtension));
		}

		public async Task RemoveItemByKeyAsync<T>(string key)
		{
			var folder = await GetFolderAsync();
			var file = await folder.GetFileAsync(Uri.EscapeDataString(key) + FileExtension);
			if (file != null)
				await file.DeleteAsync();
		}

		public async Task RemoveItemsByKeysAsync<T>(IEnumerable<string> keys)
		{
			foreach (var key in keys)
				await RemoveItemByKeyAsync<T>(key);
		}

		/// <summary>
		/// All stored items of this cache object by the keys they were stored under.
		/// </summary>
		public async Task<Dictionary<string, T>> ReadAllItemsAsync<T>()
		{
			var items = new Dictionary<string, T>();
			var folder = await GetFolderAsync();
			foreach (var file in await folder.GetFilesAsync())
			{
				if (file.Name.EndsWith(FileExtension, StringComparison.Ordinal))
					items[Uri.UnescapeDataString(file.Name.Substring(0, file.Name.Length - FileExtension.Length))] = await ReadFileAsync<T>(file);
			}
			return items;
		}

		private async Task<T> ReadFileAsync<T>(IFile file)
		{
			if (file == null)
				return default(T);

			using (var stream = await file.OpenAsync(FileAccess.Read))
			{
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
			}
		}

		private async Task<IFolder> GetFolderAsync()
		{
			var cacheFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync("Cache", CreationCollisionOption.OpenIfExists);
			return await cacheFolder.CreateFolderAsync(cacheObject.ToString(), CreationCollisionOption.OpenIfExists);
		}
	}
}
