/*
 * Keeps one shared menu model that decides which menu entries the app shows. On first use it
 * builds a fixed lookup of every possible entry, keyed by page type, and starts the visible list
 * with only the Settings entry. UpdateMenuItems later refills the visible list with entries chosen
 * from the granted function permissions and the configuration, always ending with Settings.
 * DefaultElement then picks the entry to open first: the head of the list once the app is
 * configured, otherwise the Settings entry. MenuItems is observable, so bound views see both
 * replacement of the collection and changes to its contents.
 */
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.ConfigurationWebClient;
using Pelrimex.AppComm.Core.FunctionAccessWebClient;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Pelrimex.AppComm.Common.Localization.TextResource;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// Manages menu items and their visibility in the Menu Page,
    /// based on available functionality and settings.
    /// </summary>
    public class MenuModel
        : BindableBase,
        IMenuModel
    {
        #region Private members
        
        /// <summary>
        /// Backing field for MenuItems; after the constructor assigns it, this class only clears
        /// and refills the same collection and never swaps in a new one.
        /// </summary>
        ObservableCollection<MenuItemModel> menuItems;
        /// <summary>
        /// Holds every entry by page type, built once in the constructor; each rebuild of the menu
        /// reuses these same MenuItemModel instances rather than creating new ones.
        /// </summary>
        readonly Dictionary<Type, MenuItemModel> definedMenuItems;        
        static IMenuModel instance;
        #endregion

        #region Public properties

        /// <summary>
        /// Created lazily on the first read; every later read returns the same object, so all
        /// callers share one menu.
        /// </summary>
        public static IMenuModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MenuModel();
                }
                return instance;
            }
        }

        public ObservableCollection<MenuItemModel> MenuItems
        {
            get
            {
                return menuItems;
            }

            set
            {
                SetProperty(ref menuItems, value);
            }
        }

        /// <summary>
        /// Returns null when the list is empty. When the app is configured it returns the first
        /// entry, so the add order in UpdateMenuItems decides the start page. Otherwise it scans
        /// for the Settings entry and returns null if none is found. Right after construction the
        /// list holds only Settings, so both branches return that entry.
        /// </summary>
        public MenuItemModel DefaultElement
        {
            get
            {
                if (MenuItems.Any())
                {
                    if (ApplicationSettings.Instance.IsConfigured)
                    {
                        return MenuItems.First();
                    }
                    foreach (var item in MenuItems)
                    {
                        if (item.PageType == typeof(SettingsPage))
                        {
                            return item;
                        }
                    }
                }
                return null;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private MenuModel()
        {
            // Assigned through the property so SetProperty raises a change notification for
            // MenuItems.
            MenuItems = new ObservableCollection<MenuItemModel>();
            // Must be filled before the next step, which reads the Settings entry from this lookup
            // and would throw KeyNotFoundException without it.
            definedMenuItems = DefineMenuItems();

            // Put Settings in as default start. It will be showned up
            // if in the local data is nothing configured yet. This is
            // needed just at first time start, after the settings are
            // configured this item will be removed and never appear anymore
            MenuItems.Add(definedMenuItems[typeof(SettingsPage)]);
        }
        #endregion

        #region Interface methods

        /// <summary>
        /// Each PageType becomes a dictionary key, so two entries sharing a page type would make
        /// Add throw an ArgumentException. Titles and descriptions come from the statically
        /// imported localized text resources, and NavigationPath holds the navigation URI for the
        /// entry's page inside a navigation page.
        /// </summary>
        Dictionary<Type, MenuItemModel> DefineMenuItems()
        {
            Dictionary<Type, MenuItemModel> menuItems = new Dictionary<Type, MenuItemModel>();

            var item = new MenuItemModel()
            {
                Title = RES_SettingsMenuTitle,
                DetailText = RES_SettingsDescription,
                ViewModelType = typeof(Pelrimex.AppComm.SettingsViewModel),
                PageType = typeof(SettingsPage),
                NavigationPath = "NavigationPage/SettingsPage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_DutiesMenuTitle,
                DetailText = RES_DutiesDescription,
                ViewModelType = typeof(Pelrimex.AppComm.DutiesViewModel),
                PageType = typeof(DutiesPage),
                NavigationPath = "NavigationPage/DutiesPage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_MessagesMenuTitle,
                DetailText = RES_MessagesDescription,
                ViewModelType = typeof(MessagesViewModel),
                PageType = typeof(MessagesPage),
                NavigationPath = "NavigationPage/MessagesPage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_BalancesMenuTitle,
                DetailText = RES_BalancesDescription,
                ViewModelType = typeof(BalancesPeriodViewModel),
                PageType = typeof(BalancesPeriodPage),
                NavigationPath = "NavigationPage/BalancesPeriodPage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_DocumentsMenuTitle,
                DetailText = RES_DocumentsDescription,
                ViewModelType = typeof(DocumentsViewModel),
                PageType = typeof(DocumentsPage),
                NavigationPath = "NavigationPage/DocumentsPage"
            };
            menuItems.Add(item.PageType, item);
            
            item = new MenuItemModel()
            {
                Title = RES_DutyStartMenuTitle,
                DetailText = RES_DutyStartDesctiption,
                ViewModelType = typeof(Pelrimex.AppComm.DutyStartViewModel),
                PageType = typeof(Pelrimex.AppComm.DutyStartPage),
                NavigationPath = "NavigationPage/DutyStartPage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_RequestOvertimeMenuTitle,
                DetailText = RES_RequestOvertimeDescription,
                ViewModelType = typeof(Pelrimex.AppComm.RequestOvertimeViewModel),
                PageType = typeof(Pelrimex.AppComm.RequestOvertimePage),
                NavigationPath = "NavigationPage/RequestOvertimePage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_OvertimeRequestsMenuTitle,
                DetailText = RES_OvertimeRequestsDescription,
                ViewModelType = typeof(Pelrimex.AppComm.OvertimeRequestsViewModel),
                PageType = typeof(Pelrimex.AppComm.OvertimeRequestsPage),
                NavigationPath = "NavigationPage/OvertimeRequestsPage"
            };
            menuItems.Add(item.PageType, item);

            item = new MenuItemModel()
            {
                Title = RES_ActivitiesAndAbsences,
                DetailText = RES_ActivitiesAndAbsences,
                ViewModelType = typeof(Pelrimex.AppComm.DutyActivitiesViewModel),
                PageType = typeof(Pelrimex.AppComm.DutyActivitiesPage),
                NavigationPath = "NavigationPage/DutyActivitiesPage"
            };
            menuItems.Add(item.PageType, item);            
            
            return menuItems;
        }
        #endregion
        
        /// <summary>
        /// Does nothing when either argument is null, leaving the previous menu in place. Otherwise
        /// the order of the checks below fixes the order of the menu. Example: permissions Roster
        /// and Documents with no message answer available give Duties, DutyActivities, Documents,
        /// Settings, and a configured app then defaults to Duties.
        /// </summary>
        public void UpdateMenuItems(
            ObservableCollection<CommFunctionAccessKey> allPermissions,
            ConfigurationSettings configurationSettings)
        {
            /*Different Roles gots different permissions even different configurations, it is 
             * impossible to config everything in the same time, thats why AppComm offering
             * this model to configure the Menü item. As first step the old Menu will erased
             * and will contruct new. 
             */
            if ((allPermissions != null) && (configurationSettings != null))
            {
                // Clearing the existing collection instead of assigning a new one keeps current
                // subscribers attached; they see a reset followed by one add per entry.
                MenuItems.Clear();

                /* Behind each menü item stands a functional group, which may not be delivered.
                 * Is one of these functions in the list of offered ones, than must be the
                 * service-bundle delivered
                 */
                if (allPermissions.Contains(CommFunctionAccessKey.Roster))
                {
                    // The Roster permission opens two entries, the duties list and the activities
                    // and absences page.
                    MenuItems.Add(definedMenuItems[typeof(DutiesPage)]);
                    MenuItems.Add(definedMenuItems[typeof(DutyActivitiesPage)]);
                }
                // Messages depends on the configuration settings rather than on a permission key.
                if (configurationSettings.IsAnyMessageAnswerAvailable)
                {
                    MenuItems.Add(definedMenuItems[typeof(MessagesPage)]);
                }
                // Each remaining key adds its entry only when present; a permission list with none
                // of these keys leaves a menu holding just Settings.
                if (allPermissions.Contains(CommFunctionAccessKey.Balances))
                {
                    MenuItems.Add(definedMenuItems[typeof(BalancesPeriodPage)]);
                }
                if (allPermissions.Contains(CommFunctionAccessKey.Documents))
                {
                    MenuItems.Add(definedMenuItems[typeof(DocumentsPage)]);
                }
                // A function own by customer to start a own duty
                if (allPermissions.Contains(CommFunctionAccessKey.DutyStart))
                {
                    MenuItems.Add(definedMenuItems[typeof(DutyStartPage)]);
                }
                // A function own by customer to request for overtime
                if (allPermissions.Contains(CommFunctionAccessKey.RequestOvertime))
                {
                    MenuItems.Add(definedMenuItems[typeof(OvertimeRequestsPage)]);
                }

                // This menu item must always appear
                MenuItems.Add(definedMenuItems[typeof(SettingsPage)]);
            }
        }
    }
}
