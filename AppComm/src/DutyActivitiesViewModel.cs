/*
 * Loads the duty activities for one day, chosen by ReferenceDate, and exposes them as
 * DutyActivityViewModel items for binding. A DutyService built from the application settings
 * returns either live or cached activities. LoadAsync picks the source and passes the result to
 * SetDependentProperties, which rebuilds Items and LastServerDateTime. The two flip commands move
 * the day back or forward by one and then await HandleLoadingAsync. They can execute only while
 * neither IsLoadingLive nor IsLoadingCached is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.DutyWebClient;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class DutyActivitiesViewModel : ContentPageBaseViewModel
    {
        /// <summary>
        /// Created once in the constructor from the base URL, employee number and password read at
        /// that moment, so later settings changes do not reach this instance.
        /// </summary>
        readonly DutyService dutyActivitiesService;

        ObservableCollection<DutyActivityViewModel> items;
        public ObservableCollection<DutyActivityViewModel> Items
        {
            get { return items; }
            private set { this.SetProperty(ref items, value); }
        }

        public DateTime ReferenceDate
        {
            get { return referenceDate; }
            set { this.SetProperty(ref referenceDate, value); }
        }

        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings always get
        /// the same instance. The command parameter reaches the flip methods, which work only on
        /// ReferenceDate.
        /// </summary>
        public Command FlipBackwardCommand => flipBackwardCommand ?? (flipBackwardCommand = new Command<DutyActivityViewModel>(async x => await FlipBackward(x), CanFlipBackward));
        public Command FlipForwardCommand => flipForwardCommand ?? (flipForwardCommand = new Command<DutyActivityViewModel>(async x => await FlipForward(x), CanFlipForward));

        Command flipBackwardCommand;
        Command flipForwardCommand;

        DateTime referenceDate = DateTime.Today;

        public DutyActivitiesViewModel(INavigationService navigationService) : base(navigationService)
        {
            var applicationSettings = ApplicationSettings.Instance;

            dutyActivitiesService = new DutyService(applicationSettings.ServicesBaseUrl, applicationSettings.EmployeeNumber, applicationSettings.Password);

            Items = new ObservableCollection<DutyActivityViewModel>();
        }

        /// <summary>
        /// Only the live path tells the user when the server returned no activities. An empty cache
        /// result is shown silently as an empty list.
        /// </summary>
        protected override async Task LoadAsync(bool live)
        {
            ObservableCollection<Core.DutyWebClient.DutyActivity> dutyActivityInfos;

            if (live)
            {
                dutyActivityInfos = await dutyActivitiesService.GetDutyActivitiesAsync(referenceDate);
                if (!dutyActivityInfos.Any())
                {
                    await OnNotifyAsync(new NotificationEventArgs(MessageType.Info, TextResource.RES_NoInformationAvailable));
                }
            }
            else
            {
                dutyActivityInfos = await dutyActivitiesService.GetDutyActivitiesCachedAsync(referenceDate);
            }

            SetDependentProperties(dutyActivityInfos);
        }

        void SetDependentProperties(ObservableCollection<Core.DutyWebClient.DutyActivity> dutyActivityInfos)
        {
            if (dutyActivityInfos != null && dutyActivityInfos.Any())
            {
                // LastServerDateTime takes the earliest server timestamp of the batch: items
                // stamped 10:05 and 10:02 give 10:02.
                LastServerDateTime = dutyActivityInfos.Min(x => x.ServerDateTime);

                var dutyActivityViewModels = new ObservableCollection<DutyActivityViewModel>();
                foreach (var dutyActivityInfo in dutyActivityInfos)
                {
                    var dutyActivityViewModel = new DutyActivityViewModel(dutyActivityInfo);
                    dutyActivityViewModels.Add(dutyActivityViewModel);
                }
                // A non-empty result replaces the whole collection, so bindings see one property
                // change instead of many item inserts.
                Items = dutyActivityViewModels;
            }
            else
            {
                LastServerDateTime = null;
                // A null or empty result keeps the existing collection instance and clears it in
                // place.
                Items.Clear();
            }
        }

        public async Task FlipBackward(DutyActivityViewModel dutyActivityViewModel)
        {
            // The day is changed before HandleLoadingAsync is awaited. LoadAsync reads
            // referenceDate, so any load made from here uses the new day.
            ReferenceDate = ReferenceDate.AddDays(-1);

            await HandleLoadingAsync();
        }

        public bool CanFlipBackward(DutyActivityViewModel dutyActivityViewModel)
        {
            return !IsLoadingLive && !IsLoadingCached;
        }

        public async Task FlipForward(DutyActivityViewModel dutyActivityViewModel)
        {
            ReferenceDate = ReferenceDate.AddDays(1);

            await HandleLoadingAsync();
        }

        public bool CanFlipForward(DutyActivityViewModel dutyActivityViewModel)
        {
            return !IsLoadingLive && !IsLoadingCached;
        }
    }
}
