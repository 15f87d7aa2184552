/*
 * Shows account balances for a period around a reference date, with backward and forward paging, a
 * favorite account and navigation to a detail page. When LoadAsync runs, it fetches a live or
 * cached BalancesInfo for ReferenceDate and assigns it to Model. The Model setter recomputes
 * ReferenceRange and refreshes the flip commands, then each item is wrapped in a BalanceViewModel
 * and published through Items. Flipping moves ReferenceDate just outside the loaded items and
 * reloads through HandleLoadingAsync. The flip commands stay disabled while either loading flag is
 * set, and ShowDetails is disabled while a detail navigation is in progress.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.BalanceWebClient;
using Prism.Navigation;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// BalancesPeriodViewModel
    /// </summary>
    public class BalancesPeriodViewModel : ContentPageBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Holds the singleton settings, which supply the service credentials and the favorite
        /// account number that Favorize and CanFavorize use.
        /// </summary>
        private ApplicationSettings settings = null;

        /// <summary>
        /// Object initialization
        /// </summary>
        public BalancesPeriodViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            // The singleton is read once here, so the service keeps the URL, employee number and
            // password that were current at construction.
            settings = ApplicationSettings.Instance;

            BalanceService = new BalanceService(settings.ServicesBaseUrl,
                                                settings.EmployeeNumber,
                                                settings.Password);

            // Loading flags change in the base class, so this handler is what re-enables or
            // disables the flip buttons as loads start and finish.
            PropertyChanged += ViewModelOnPropertyChanged;

            // Model already holds an empty BalancesInfo from its field initializer; if its Items
            // is null, the initial range covers ReferenceDate alone.
            SetTitleDateTimeRange();
        }

        private bool isCreatingView = false;

        private bool IsCreatingView
        {
            get { return isCreatingView; }
            set
            {
                // The ShowDetails command reads this flag, so it must be told to re-query after
                // every change or its buttons would keep their old enabled state.
                SetProperty(ref isCreatingView, value);
                ShowDetailsCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// BalanceService
        /// </summary>
        public BalanceService BalanceService { get; private set; }

        /// <summary>
        /// Paging starts from today and shifts by whole days from there.
        /// </summary>
        private DateTime referenceDate = DateTime.Today;

        /// <summary>
        /// ReferenceDateTime
        /// </summary>
        public DateTime ReferenceDate
        {
            get { return referenceDate; }
            set { SetProperty(ref referenceDate, value); }
        }

        private DateTimeRange referenceRange;

        /// <summary>
        /// ReferenceRange
        /// </summary>
        public DateTimeRange ReferenceRange
        {
            get { return referenceRange; }
            private set { SetProperty(ref referenceRange, value); }
        }

        private BalancesInfo model = new BalancesInfo();

        /// <summary>
        /// Model
        /// </summary>
        public BalancesInfo Model
        {
            get { return model; }
            set
            {
                // SetProperty returns true only when the value actually changes, so assigning the
                // same instance again skips the command refresh and the range update.
                if(SetProperty(ref model, value))
                {
                    //Notify the commands enablility
                    FlipForwardCommand.ChangeCanExecute();
                    FlipBackwardCommand.ChangeCanExecute();

                    SetTitleDateTimeRange();
                }
            }
        }

        /// <summary>
        /// Loads replace this collection with a new instance; an empty or missing result clears it
        /// in place instead.
        /// </summary>
        private ObservableCollection<BalanceViewModel> items = new ObservableCollection<BalanceViewModel>();

        /// <summary>
        /// Items
        /// </summary>
        public ObservableCollection<BalanceViewModel> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }

        /// <summary>
        /// Widens a range that starts and ends at ReferenceDate to cover every item. For example,
        /// with reference day 10 and items spanning days 1–15 and 16–31, the range becomes days 1
        /// to 31. With no items, it stays at day 10 to day 10.
        /// </summary>
        private void SetTitleDateTimeRange()
        {
            //Initialization
            var start = ReferenceDate;
            var stop = ReferenceDate;

            if(Model?.Items != null)
            {
                //Iterate all of them
                foreach (var item in Model.Items)
                {
                    //Keep the latest one
                    if (item.End > stop)
                    {
                        stop = item.End;
                    }

                    //Keep the earliest one
                    if (item.Start < start)
                    {
                        start = item.Start;
                    }
                }
            }

            ReferenceRange = new DateTimeRange(start, stop);
        }

        /// <summary>
        /// Only the two loading flags matter here, because the flip commands' enabled state depends
        /// only on them.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //Notify the commands enablility
            if (e?.PropertyName == nameof(IsLoadingLive) ||
                e?.PropertyName == nameof(IsLoadingCached))
            {
                FlipForwardCommand.ChangeCanExecute();
                FlipBackwardCommand.ChangeCanExecute();
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            // Recomputes the range on each arrival so the page shows the span of whatever Model
            // holds now.
            SetTitleDateTimeRange();
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
        }

        private Command flipBackwardCommand = null;

        /// <summary>
        /// FlipBackwardCommand
        /// </summary>
        public Command FlipBackwardCommand
        {
            get
            {
                // Both flip commands are created on first read, so enablement refreshes that read
                // them can also create them early; their state comes from the loading flags only.
                return flipBackwardCommand ?? (flipBackwardCommand = new Command<BalancesInfo>(async (x) => await FlipBackward(x), CanFlipBackward));
            }
        }

        private Command flipForwardCommand = null;

        /// <summary>
        /// FlipForwardCommand
        /// </summary>
        public Command FlipForwardCommand
        {
            get
            {
                return flipForwardCommand ?? (flipForwardCommand = new Command<BalancesInfo>(async (x) => await FlipForward(x), CanFlipForward));
            }
        }

        private Command favorizeCommand = null;

        /// <summary>
        /// FavorizeCommand
        /// </summary>
        public Command FavorizeCommand
        {
            get
            {
                return favorizeCommand ?? (favorizeCommand = new Command<BalanceViewModel>(Favorize, CanFavorize));
            }
        }

        private Command showDetailsCommand = null;

        /// <summary>
        /// ShowDetailsCommand
        /// </summary>
        public Command ShowDetailsCommand
        {
            get
            {
                // Each item view model receives this same instance, so every row shares one
                // enabled state through IsCreatingView.
                return showDetailsCommand ?? (showDetailsCommand = new Command<BalanceViewModel>(async(x) => await ShowDetailsAsync(x), CanShowDetails));
            }
        }

        /// <summary>
        /// Load data
        /// </summary>
        protected override async Task LoadAsync(bool live)
        {
            // Live reads from the server, while the other branch reads the cached copy for the
            // same date; both assign Model, which triggers its setter logic.
            if (live)
            {
                Model = await BalanceService.GetBalancesInfoAsync(ReferenceDate);
            }
            else
            {
                Model = await BalanceService.GetBalancesInfoCachedAsync(ReferenceDate);
            }

            // Runs after the Model setter has already updated the range and commands, and rebuilds
            // the item list from the new data.
            SetDependentProperties(Model);
        }

        /// <summary>
        /// Item view models are built only when the result has at least one item; a null result,
        /// null Items or empty Items all fall into the reset branch.
        /// </summary>
        private void SetDependentProperties(BalancesInfo balancesInfo)
        {
            if ((balancesInfo != null) && (balancesInfo.Items != null) && (balancesInfo.Items.Any()))
            {
                // Records the server timestamp only when there is data, and sets it to null
                // otherwise.
                LastServerDateTime = balancesInfo.ServerDateTime;

                var items = new ObservableCollection<BalanceViewModel>();
                foreach (var item in balancesInfo.Items)
                {
                    // Every row gets this view model's commands, so the command parameter is the
                    // row itself and the handlers here see which account was chosen.
                    var itemVM = new BalanceViewModel(NavigationService)
                    {
                        Model = item,
                        FavorizeCommand = FavorizeCommand,
                        ShowDetailsCommand = ShowDetailsCommand
                    };

                    items.Add(itemVM);
                }

                Items = new ObservableCollection<BalanceViewModel>(items);
            }
            else
            {
                LastServerDateTime = null;

                //Reset collection
                Items.Clear();
            }
        }

        /// <summary>
        /// Returns the largest Start minus one day over all items. For example, items starting on
        /// days 5 and 12 give day 11. A null Items leaves the date unchanged, and an empty list
        /// falls back to seven days earlier.
        /// </summary>
        private DateTime PreviousReferenceDate()
        {
            DateTime result = DateTime.MinValue;

            //Three cases are possible
            //Referenced date is between Start and End
            //Referenced date is inferior to all ends
            //Referenced date is superior to all end

            //Is there an item?
            if (Model?.Items == null) return ReferenceDate;

            //Iterate throgh items
            foreach (var item in Model.Items)
            {
                //Otherwise replace it
                if (item.Start.AddDays(-1) > result)
                {
                    result = item.Start.AddDays(-1);
                }
            }
            if (result.Equals(DateTime.MinValue))
            {
                result = ReferenceDate.AddDays(-7);
            }

            return result;
        }

        /// <summary>
        /// Returns the smallest End plus one day over all items. For example, items ending on days
        /// 20 and 28 give day 21. A null Items keeps the date, and an empty list moves it seven
        /// days later.
        /// </summary>
        private DateTime NextReferenceDate()
        {
            DateTime result = DateTime.MaxValue;

            //Three cases are possible
            //Referenced date is between Start and End
            //Referenced date is inferior to all ends
            //Referenced date is superior to all end

            //Is there an item?
            if (Model?.Items == null) return ReferenceDate;

            //Iterate throgh items
            foreach (var item in Model.Items)
            {
                //Otherwise replace it
                if (item.End.AddDays(1) < result)
                {
                    result = item.End.AddDays(1);
                }
            }
            if (result.Equals(DateTime.MaxValue))
            {
                result = ReferenceDate.AddDays(7);
            }

            return result;
        }

        /// <summary>
        /// FlipBackward
        /// </summary>
        public async Task FlipBackward(BalancesInfo balanceInfo)
        {
            //Update the reference date
            ReferenceDate = PreviousReferenceDate();

            //Force server fetching
            await HandleLoadingAsync();
        }

        /// <summary>
        /// CanFlipBackward
        /// </summary>
        public bool CanFlipBackward(BalancesInfo balanceInfo)
        {
            // The parameter is ignored; flipping is blocked while any load is running, so a second
            // load cannot start on top of the first.
            return (IsLoadingLive == false) && (IsLoadingCached == false);
        }

        /// <summary>
        /// FlipForward
        /// </summary>
        public async Task FlipForward(BalancesInfo balanceInfo)
        {
            //Update the reference date
            ReferenceDate = NextReferenceDate();

            //Force server fetching
            await HandleLoadingAsync();
        }

        /// <summary>
        /// CanFlipForward
        /// </summary>
        public bool CanFlipForward(BalancesInfo balanceInfo)
        {
            return (IsLoadingLive == false) && (IsLoadingCached == false);
        }

        /// <summary>
        /// Favorize
        /// </summary>
        private void Favorize(BalanceViewModel viewModel)
        {
            // The command parameter can be null when a binding fires without a row.
            if (viewModel == null) return;

            try
            {
                //Favorized
                settings.FavorizedAccountNumber = viewModel.Model.Account.Number;

                //Refresh all items to remove all previous favorize and add the good one
                foreach (var x in Items)
                {
                    // Every row is notified, not just the chosen one, because the previously
                    // favorite row must also update its display.
                    x.RaisePropertiesChanged();
                }
            }
            catch (Exception)
            {
            }
        }

        private bool CanFavorize(BalanceViewModel viewModel)
        {
            // Reads Model.Account on the row directly; it returns false for the row that is
            // already the favorite.
            return (viewModel != null) &&
                   (viewModel.Model.Account.Number != settings.FavorizedAccountNumber);
        }

        private async Task ShowDetailsAsync(BalanceViewModel balanceViewModel)
        {
            // Ignores taps while a navigation is under way, so repeated taps do not push several
            // detail pages.
            if (IsCreatingView == false)
            {
                IsCreatingView = true;

                if (balanceViewModel != null)
                {
                    try
                    {
                        var parameters = new NavigationParameters();
                        parameters.Add("BalanceService", BalanceService);
                        parameters.Add("ReferenceDate", ReferenceDate);
                        // The number is null when the row's Model or Account is null, and it is
                        // passed that way.
                        parameters.Add("Number", balanceViewModel.Model?.Account?.Number);

                        await NavigateAsync(nameof(BalanceDetailsPage), parameters);
                    }
                    catch(Exception ex)
                    {
                        await HandleException(ex, false);
                    }
                }

                // Reset runs whether the parameter was null or navigation failed and was handled,
                // so the command becomes usable again.
                IsCreatingView = false;
            }
        }

        private bool CanShowDetails(BalanceViewModel balanceViewModel)
        {
            // The row is ignored; availability depends only on whether a navigation is already
            // running.
            return IsCreatingView == false;
        }
    }
}
