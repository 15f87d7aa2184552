/*
 * Loads document infos either live or from the cache and turns them into a newest-first collection
 * of DocumentViewModel items that all share this class's three commands. Opening checks storage
 * permission, then takes the cached file or downloads it when connected, and passes the bytes to a
 * platform file service. Once the file opens, the document is marked read. Delete and acknowledge
 * check connectivity before calling the service. The canOpenAgain flag is shared between OpenAsync
 * and CanExecuteOpen to block overlapping opens, and on Android the delete and acknowledge
 * commands are enabled for any parameter.
 */
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.DocumentWebClient;
using Plugin.Permissions.Abstractions;
using Prism.Commands;
using Prism.Navigation;
using SkiaSharp;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class DocumentsViewModel : ContentPageBaseViewModel, INavigationAware
    {
        public ObservableCollection<DocumentViewModel> Items
        {
            get => items;
            private set => SetProperty(ref items, value);
        }

        /// <summary>
        /// Each command is created on first access and cached in its field, so every item built in
        /// SetDependentProperties receives the same Command instance.
        /// </summary>
        public Command OpenCommand => openCommand
                                      ?? (openCommand =
                                          new Command<DocumentViewModel>(async x => await OpenAsync(x), CanExecuteOpen));

        public Command DeleteCommand => deleteCommand
                                        ?? (deleteCommand =
                                            new Command<DocumentViewModel>(async x => await MarkAsDeletedAsync(x),
                                                                           CanExecuteDelete));

        public Command AcknowledgeCommand => acknowledgeCommand
                                             ?? (acknowledgeCommand =
                                                 new Command<DocumentViewModel>(
                                                     async x => await MarkAsAcknowledged(x), CanExecuteAcknowledge));

        /// <summary>
        /// Built once in the constructor from the URL, employee number and password held in
        /// ApplicationSettings.
        /// </summary>
        private readonly DocumentService documentService;
        private Command openCommand;
        private Command deleteCommand;
        private Command acknowledgeCommand;

        /// <summary>
        /// Cleared at the start of OpenAsync and set again at its end; CanExecuteOpen reads it.
        /// </summary>
        private bool canOpenAgain = true;
        private ObservableCollection<DocumentViewModel> items = new ObservableCollection<DocumentViewModel>();

        public DocumentsViewModel(INavigationService navigationService) : base(navigationService)
        {
            var applicationSettings = ApplicationSettings.Instance;
            documentService = new DocumentService(
                applicationSettings.ServicesBaseUrl, applicationSettings.EmployeeNumber, applicationSettings.Password);
        }

        /// <summary>
        /// live true asks the server, false reads the service cache; both results go through
        /// SetDependentProperties.
        /// </summary>
        protected override async Task LoadAsync(bool live)
        {
            var documentInfos = live
                                ? await documentService.GetInfosAsync()
                                : await documentService.GetInfosCachedAsync();

            SetDependentProperties(documentInfos);
        }

        private void SetDependentProperties(DocumentInfo[] documentInfos)
        {
            if (documentInfos != null && documentInfos.Any())
            {
                // Takes the earliest ServerDateTime among the infos, so with two infos stamped T1
                // and a later T2 the value is T1.
                LastServerDateTime = documentInfos.Min(x => x.ServerDateTime);
                // Newest CreationDateTime first; the list shows items in this order.
                documentInfos = documentInfos.OrderByDescending(x => x.CreationDateTime).ToArray();

                // A new collection is filled and then assigned to Items in one step, so bound
                // views receive a whole new collection rather than one add per item.
                var viewModels = new ObservableCollection<DocumentViewModel>();
                foreach (var documentInfo in documentInfos)
                {
                    var viewModel = new DocumentViewModel(documentInfo, OpenCommand, DeleteCommand) { AcknowledgeCommand = AcknowledgeCommand };
                    viewModels.Add(viewModel);
                }
                Items = viewModels;
            }
            else
            {
                // Null or empty input resets LastServerDateTime and clears the existing collection
                // in place instead of replacing it.
                LastServerDateTime = null;
                Items.Clear();
            }
        }

        private async Task OpenAsync(DocumentViewModel viewModel)
        {
            // Blocks further opens through CanExecuteOpen until this run ends; the command is not
            // told to re-query, so the UI may not reflect it at once.
            canOpenAgain = false;

            // A null item skips all work, but canOpenAgain is still restored below.
            if (viewModel != null)
            {
                try
                {
                    var eventArgs = new PermissionEventArgs(Permission.Storage, true);
                    var permissionStatus = await OnCheckPermissionAsync(eventArgs);

                    // Any status other than Granted ends the open silently here.
                    if (permissionStatus == PermissionStatus.Granted)
                    {
                        byte[] file = null;

                        // The status shows loading while the cache is read and returns to a space
                        // afterwards.
                        viewModel.DownloadingFileStatusText = Common.Localization.TextResource.RES_Load;
                        var cachedFile = await documentService.GetFileCachedAsync(viewModel.Model.Id);
                        viewModel.DownloadingFileStatusText = " ";
                        // A non-empty cached file wins; an empty array counts as missing and falls
                        // through to the connectivity check.
                        if (cachedFile != null && cachedFile.Any())
                        {
                            file = cachedFile;
                        }
                        else if (!App.IsConnected())
                        {
                            // With no cache and no connection, file stays null, so the open step
                            // below is skipped after this message.
                            await OnNotifyAsync(new NotificationEventArgs(
                                                    MessageType.Info,
                                                    Common.Localization.TextResource.RES_ERROR_NotConnectedCheckConnection));
                        }
                        else
                        {
                            // Only reached when the cache has nothing and the device is connected.
                            viewModel.DownloadingFileStatusText = Common.Localization.TextResource.RES_Downloading;
                            file = await documentService.GetFileAsync(viewModel.Model.Id);
                            viewModel.DownloadingFileStatusText = " ";
                        }

                        // Null or zero-length bytes are never handed to the platform service.
                        if (file != null && file.Any())
                        {
                            var fileDependencyService = DependencyService.Get<IFileDependencyService>();
                            var opened = fileDependencyService.OpenFile(file, viewModel.Model.Name);
                            if (opened)
                            {
                                // The read mark is sent only after the platform reports the file
                                // opened; MarkAsReadAsync catches its own errors.
                                await MarkAsReadAsync(viewModel.Model.Id);
                            }
                            else
                            {
                                var message = string.Format(
                                    Common.Localization.TextResource.RES_ERROR_FileXCannotBeOpened, viewModel.Model.Name);
                                await OnNotifyAsync(new NotificationEventArgs(MessageType.Error, message));
                            }
                        }

                        // Drops the references to both byte arrays and forces a full collection
                        // with finalizers, so the file buffers can be reclaimed before the method
                        // returns.
                        file = null;
                        cachedFile = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                }
                catch (Exception e)
                {
                    await HandleException(e, false);
                }
                finally
                {
                    // Runs even when the download throws, so the item never keeps showing a
                    // loading text.
                    viewModel.DownloadingFileStatusText = " ";
                }
            }

            canOpenAgain = true;
        }

        private bool CanExecuteOpen(DocumentViewModel viewModel)
        {
            // Both a null item and an open in progress disable the command.
            return viewModel != null && canOpenAgain;
        }

        private async Task MarkAsReadAsync(Guid id)
        {
            try
            {
                // Offline, the read mark is dropped after the message and is not retried later.
                if (!App.IsConnected())
                {
                    await OnNotifyAsync(new NotificationEventArgs(
                                            MessageType.Info,
                                            Common.Localization.TextResource.RES_ERROR_NotConnectedCheckConnection));
                    return;
                }

                await documentService.MarkAsReadAsync(id);
            }
            catch (Exception e)
            {
                await HandleException(e, false);
            }
        }

        private async Task MarkAsDeletedAsync(DocumentViewModel viewModel)
        {
            if (viewModel != null)
            {
                try
                {
                    // The rule is checked again here because CanExecuteDelete lets Android
                    // through regardless.
                    if (CanDelete(viewModel))
                    {
                        // The connectivity check comes after the rule check, so an offline user
                        // asking for a forbidden delete sees the not-allowed error.
                        if (!App.IsConnected())
                        {
                            await OnNotifyAsync(new NotificationEventArgs(
                                                    MessageType.Info,
                                                    Common.Localization.TextResource
                                                          .RES_ERROR_NotConnectedCheckConnection));
                            return;
                        }

                        // The item leaves Items before the server call, and the removal is not
                        // undone if that call throws.
                        Items.Remove(viewModel);
                        await documentService.MarkAsDeletedAsync(viewModel.Model.Id);
                    }
                    else
                    {
                        await OnNotifyAsync(new NotificationEventArgs(
                                                MessageType.Error,
                                                Common.Localization.TextResource.RES_ERROR_DeleteDocumentNotAllowed));
                    }
                }
                catch (Exception e)
                {
                    await HandleException(e, false);
                }
            }
        }

        private async Task MarkAsAcknowledged(DocumentViewModel viewModel)
        {
            try
            {
                // Like the other service calls, this shows an info message and returns when
                // offline.
                if (!App.IsConnected())
                {
                    await OnNotifyAsync(new NotificationEventArgs(
                                            MessageType.Info,
                                            Common.Localization.TextResource.RES_ERROR_NotConnectedCheckConnection));
                    return;
                }

                await documentService.MarkAsAcknowledged(viewModel.Model.Id);
            }
            catch (Exception e)
            {
                await HandleException(e, false);
            }
        }

        private bool CanDelete(DocumentViewModel viewModel)
        {
            var canDelete = false;
            if (viewModel != null)
            {
                // && binds tighter than ||: the document must be Deletable and either need no
                // acknowledgement or already be acknowledged. For example, Deletable with
                // AcknowledgementDateTime set but AcknowledgedDateTime null gives false.
                if (viewModel.Model.Deletable && !viewModel.Model.AcknowledgementDateTime.HasValue
                    || viewModel.Model.Deletable && viewModel.Model.AcknowledgementDateTime.HasValue
                    && viewModel.Model.AcknowledgedDateTime.HasValue)
                {
                    canDelete = true;
                }
            }

            return canDelete;
        }

        private bool CanAcknowledge(DocumentViewModel viewModel)
        {
            var canAcknowledge = false;
            if (viewModel != null)
            {
                // Allowed whenever an acknowledgement date exists, whether or not
                // AcknowledgedDateTime is already set.
                if (viewModel.Model.AcknowledgementDateTime.HasValue)
                {
                    canAcknowledge = true;
                }
            }

            return canAcknowledge;
        }

        private bool CanExecuteDelete(DocumentViewModel viewModel)
        {
            var canDelete = CanDelete(viewModel);
            // On Android the command is enabled for any parameter, which is why MarkAsDeletedAsync
            // calls CanDelete again.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    canDelete = true;
                    break;
            }

            return canDelete;
        }

        private bool CanExecuteAcknowledge(DocumentViewModel viewModel)
        {
            // Same Android override as delete; MarkAsAcknowledged itself does not consult
            // CanAcknowledge.
            var canAcknowledge = CanAcknowledge(viewModel);
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    canAcknowledge = true;
                    break;
            }

            return canAcknowledge;
        }

        #region INavigationAware

        public void OnNavigatingTo(NavigationParameters parameters)
        {
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters[UuidNavigationArgs.ElementUuidKey] is Guid documentId)
            {
            }
        }

        #endregion
    }
}
