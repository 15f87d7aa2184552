/*
 * Base for page view models that show cached data first, then live data, and colour an age bar by
 * how old the server data is. HandleLoadingAsync calls LoadCachedAsync and then, if the device is
 * connected, LoadLiveAsync. Each of these guards against re-entry with its own flag, calls the
 * subclass's LoadAsync, and routes errors through HandleException to NotifingAsync. Live loads
 * need storage permission from CheckPermissionAsync and are skipped within five minutes of
 * LastServerDateTime. A timer started in the constructor recolours the bar every ten seconds until
 * Destroy is called.
 */
using Pelrimex.AppComm.Common.Localization;
using Plugin.Connectivity;
using Plugin.Permissions.Abstractions;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public abstract class ContentPageBaseViewModel : BindableBase, INotification, IPermission, IDestructible
    {
        public event NotificationEventHandlerAsync NotifingAsync;

        public event PermissionEventHandlerAsync CheckPermissionAsync;

        /// <summary>
        /// Returns null when nobody is subscribed. With several subscribers, only the last
        /// handler's task is awaited, as delegate invocation returns the last result.
        /// </summary>
        protected virtual async Task<bool?> OnNotifyAsync(NotificationEventArgs e)
        {
            bool? result = null;
            Task<bool?> task = NotifingAsync?.Invoke(this, e);
            if (task != null)
            {
                result = await task;
            }
            return result;
        }

        /// <summary>
        /// With no subscriber the task is null and awaiting it throws NullReferenceException.
        /// Inside LoadLiveAsync that exception is caught and reported through HandleException.
        /// </summary>
        protected virtual async Task<PermissionStatus> OnCheckPermissionAsync(PermissionEventArgs e)
        {
            Task<PermissionStatus> task = CheckPermissionAsync?.Invoke(this, e);
            return await task;
        }

        /// <summary>
        /// live is true for a service fetch and false for cached data; anything it throws is
        /// reported through HandleException.
        /// </summary>
        protected abstract Task LoadAsync(bool live);

        #region Statics
        /// <summary>
        /// The minimum gap between live loads, measured from LastServerDateTime.
        /// </summary>
        private readonly TimeSpan waitingTimeSpanToLoadLiveAgain = new TimeSpan(0, 5, 0);
        /// <summary>
        /// Age thresholds: under 5 minutes is green, 5 to under 10 minutes is orange, and 10
        /// minutes or more is red.
        /// </summary>
        private readonly TimeSpan ageMedium = new TimeSpan(0, 5, 0);
        private readonly TimeSpan ageOld = new TimeSpan(0, 10, 0);
        private readonly TimeSpan updateAgeBarTimeSpan = new TimeSpan(0, 0, 10);
        #endregion

        #region Attributes
        private bool isRefreshing;
        private bool isLoadingLive;
        private bool isLoadingCached;
        private bool isDestroyed;

        private Color ageBarColor;
        private Command refreshCommand;
        #endregion

        #region Properties
        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { SetProperty(ref isRefreshing, value); }
        }

        public bool IsLoadingLive
        {
            get { return isLoadingLive; }
            private set { SetProperty(ref isLoadingLive, value); }
        }

        public bool IsLoadingCached
        {
            get { return isLoadingCached; }
            private set { SetProperty(ref isLoadingCached, value); }
        }

        public Color AgeBarColor
        {
            get { return ageBarColor; }
            private set { SetProperty(ref ageBarColor, value); }
        }

        public double AgeBarHeight
        {
            get { return 5; }
        }

        public DateTime? LastServerDateTime { get; set; }

        public INavigationService NavigationService { get; set; }

        public IPageDialogService PageDialogService { get; private set; }

        public Command RefreshCommand
        {
            // The command is built once on first access, and its can-execute check reads
            // IsRefreshing.
            get { return refreshCommand ?? (refreshCommand = new Command(async () => await LoadLiveAsync(), () => (!IsRefreshing))); }
        }
        #endregion

        #region Constructors
        public ContentPageBaseViewModel(INavigationService navigationService)
        {
            NavigationService = navigationService;
            // UpdateAgeBar returns true until the page is destroyed, so this timer fires every 10
            // seconds while the page is in use.
            Device.StartTimer(updateAgeBarTimeSpan, UpdateAgeBar);
        }

        public ContentPageBaseViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        : this(navigationService)
        {
            PageDialogService = pageDialogService;
        }
        #endregion

        #region Methods

        #region Public Methods
        /// <summary>
        /// Cached data loads first so the page shows something while the live request runs.
        /// </summary>
        public async Task HandleLoadingAsync()
        {
            // if caching is enabled use cached data first
            if (ApplicationSettings.Instance.UseCaching)
            {
                await LoadCachedAsync();
            }

            // check if device is connected 
            if (App.IsConnected())
            {
                // now load from target service
                await LoadLiveAsync();
            }
            else
            {
                await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
            }
        }

        /// <summary>
        /// If permission is not granted, nothing loads and no message is shown.
        /// </summary>
        private async Task LoadLiveAsync()
        {
            // check synchronization conditions
            if (!IsLoadingLive && LoadLiveAllowed())
            {
                // The flag stays set through the whole attempt, so a second refresh during a load
                // is skipped.
                IsLoadingLive = true;
                {
                    try
                    {
                        //check permission
                        PermissionStatus status = await OnCheckPermissionAsync(new PermissionEventArgs(Permission.Storage, true));
                        if (status == PermissionStatus.Granted)
                        {
                            //check connectivity
                            if (!App.IsConnected())
                            {
                                await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_ERROR_NotConnectedCheckConnection));
                            }
                            else
                            {
                                await LoadAsync(true);
                                UpdateAgeBar();
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        await HandleException(exception);
                    }
                }
                IsLoadingLive = false;
            }
            // Reset on every path, including skipped loads, so a pull-to-refresh indicator always
            // stops.
            IsRefreshing = false;
        }

        /// <summary>
        /// Unlike live loading, this needs no permission, connectivity or time check.
        /// </summary>
        private async Task LoadCachedAsync()
        {
            if (!IsLoadingCached)
            {
                IsLoadingCached = true;
                {
                    try
                    {
                        await LoadAsync(false);
                        UpdateAgeBar();
                    }
                    catch (Exception exception)
                    {
                        await HandleException(exception);
                    }
                }
                IsLoadingCached = false;
            }
        }

        /// <summary>
        /// Compared with DateTime.UtcNow, so LastServerDateTime must be UTC. Example: last fetch at
        /// 12:00 and now 12:03 gives a waiting time of 12:05, so the result is false; from 12:05 on
        /// it is true.
        /// </summary>
        private bool LoadLiveAllowed()
        {
            if (!ApplicationSettings.Instance.UseCaching)
                return true;

            // in case of null we don't have any sync timestamp and hence never synchronized
            bool loadLiveAllowed = true;

            if (LastServerDateTime != null)
            {
                DateTime waitingDateTime = ((DateTime)LastServerDateTime).Add(waitingTimeSpanToLoadLiveAgain);
                if (!(DateTime.UtcNow >= waitingDateTime))
                {
                    loadLiveAllowed = false;
                }
            }
            return loadLiveAllowed;
        }

        public virtual async Task NavigateAsync(String name, NavigationParameters parameters)
        {
            try
            {
                // The null argument leaves the modal choice to Prism, and true animates the
                // transition.
                await NavigationService.NavigateAsync(name, parameters, null, true);
            }
            catch (Exception)
            {
                throw;
            }
            return;
        }
        #endregion

        /// <summary>
        /// Called by the timer and after each load; returning false stops the timer. Example: data
        /// 7 minutes old is at or above ageMedium but below ageOld, so the bar turns DarkOrange;
        /// White means nothing was ever fetched.
        /// </summary>
        private bool UpdateAgeBar()
        {
            // A destroyed page's timer stops here.
            if (isDestroyed)
            {
                return false;
            }

            if (LastServerDateTime != null)
            {
                // get difference between last time data was fetched from server and now
                TimeSpan ageTimeSpan;
                ageTimeSpan = DateTime.UtcNow.Subtract((DateTime)LastServerDateTime);

                if (ageTimeSpan < ageMedium)
                {
                    AgeBarColor = Color.LimeGreen;
                }
                else if (ageTimeSpan >= ageMedium && ageTimeSpan < ageOld)
                {
                    AgeBarColor = Color.DarkOrange;
                }
                else
                {
                    AgeBarColor = Color.Red;
                }
            }
            else
            {
                AgeBarColor = Color.White;
            }

            return true;
        }

        public void Destroy()
        {
            // The next timer tick sees this flag and ends the timer.
            isDestroyed = true;
        }

        public async Task HandleException(Exception exception, bool appendInnerException = false)
        {
            String msg = ExceptionHandler.GetErrorMessage(exception, appendInnerException);
            await OnNotifyAsync(new NotificationEventArgs(MessageType.Error, msg));
        }
        #endregion
    }


    /// <summary>
    /// LoadLiveAsync asks for storage permission with RequestPermission set to true.
    /// </summary>
    public class PermissionEventArgs : EventArgs
    {
        public Permission Permission { get; set; }
        public bool RequestPermission { get; set; }

        public PermissionEventArgs(Permission permission, bool requestPermission)
        {
            Permission = permission;
            RequestPermission = requestPermission;
        }
    }


    public class NotificationEventArgs : EventArgs
    {
        public NotificationFeedback NotificationFeedback;
        public String Message { get; set; }
        public String Title { get; set; }
        public MessageType MessageType { get; set; }

        /// <summary>
        /// The shorter constructors chain here, defaulting Title to null and NotificationFeedback
        /// to Ok.
        /// </summary>
        public NotificationEventArgs(MessageType messageType, String message, String title, NotificationFeedback notificationFeedback)
        {
            Message = message;
            Title = title;
            MessageType = messageType;
            NotificationFeedback = notificationFeedback;
        }

        public NotificationEventArgs(MessageType messageType, String message, String title)
        : this(messageType, message, title, NotificationFeedback.Ok)
        {
        }

        public NotificationEventArgs(MessageType messageType, String message, NotificationFeedback notificationFeedback)
        : this(messageType, message, null, notificationFeedback)
        {
        }

        public NotificationEventArgs(MessageType messageType, String message)
        : this(messageType, message, null, NotificationFeedback.Ok)
        {
        }
    }
}
