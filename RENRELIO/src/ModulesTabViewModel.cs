/*
 * Decides which configuration tabs appear for a connected device type and exposes them, along with
 * the selected index and an enabled flag, to a bound tab control. LoadTabsForDevice swaps in a new
 * list of ModuleConfigTab objects, then selects the first tab and disables the bar. Each tab pairs
 * a TabTypes value with a newly created view and a header taken from that value's description.
 * ResetTabContentUI separately tells several shared view models, reached through ViewModelLocator,
 * to reset their indicators. Every setter raises a change notification so the view follows these
 * changes.
 */
using static RENRELIO.Business.Enums;
using RENRELIO.Views;
using RENRELIO.Views.TabsComponents;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RENRELIO
{
    public class ModulesTabViewModel : ExtendedViewModelBase
    {
        #region Constructor.

        public ModulesTabViewModel() 
        {
        }

        #endregion

        #region Properties

        // Collection of Configuration Type Tabs
        private List<ModuleConfigTab> _Tabs;
        /// <summary>
        /// List&lt;T&gt; raises no collection-change events, so the view only sees a different set
        /// of tabs when a whole new list is assigned through this setter.
        /// </summary>
        public List<ModuleConfigTab> Tabs
        { get { return _Tabs; } set { _Tabs = value; RaisePropertyChanged("Tabs"); } }

        // Bool for Configuration Type Tabs enabling/disabling
        private bool _tabBarEnabled;
        /// <summary>
        /// LoadTabsForDevice always sets this to false, so something else must turn it back on
        /// before the tabs can be used.
        /// </summary>
        public bool TabBarEnabled
        { get { return _tabBarEnabled; } set { _tabBarEnabled = value; RaisePropertyChanged("TabBarEnabled"); } }

        // Index of the selected tab
        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; } 
            set 
            {
                // Assigning the current index raises nothing; for example, setting 0 while already
                // on tab 0 causes no notification.
                if (value != _selectedTabIndex)
                {
                    _selectedTabIndex = value;
                    RaisePropertyChanged("SelectedTabIndex");
                }
            } 
        }

        #endregion

        #region Methods
        
        // Load tabs according to the given device type
        public void LoadTabsForDevice(DeviceType deviceType)
        {
            // Each call builds fresh view instances, so views from an earlier load are not reused.
            // A device type with no case falls to default and keeps the previous Tabs list, though
            // the index and enabled flag below are still reset.
            switch (deviceType)
            {
                case DeviceType.TORDALOR50KV:

                    // Seven tabs; the last one, RelaySSP3000, is what sets this device type apart
                    // from the next case.
                    Tabs = new List<ModuleConfigTab>() { new ModuleConfigTab(TabTypes.LightbarDynamic, new LightbarView()),
                                                             new ModuleConfigTab(TabTypes.SignalMaster, new SignalMasterView()),
                                                             new ModuleConfigTab(TabTypes.Siren, new SirenView()),
                                                             new ModuleConfigTab(TabTypes.ExternalRelay, new ExternalRelayView()),
                                                             new ModuleConfigTab(TabTypes.ILS, new ILSSystemView()),
                                                             new ModuleConfigTab(TabTypes.CNSignalMaster, new CNSignalMasterView()),
                                                             new ModuleConfigTab(TabTypes.RelaySSP3000,new RelaySSP3000View())};
                    break;

                case DeviceType.TORDALOR150KVA:

                    // Same first six tabs as the case above, with no relay tab after
                    // CNSignalMaster.
                    Tabs = new List<ModuleConfigTab>() { new ModuleConfigTab(TabTypes.LightbarDynamic, new LightbarView()),
                                                              new ModuleConfigTab(TabTypes.SignalMaster, new SignalMasterView()),
                                                              new ModuleConfigTab(TabTypes.Siren,new SirenView()),
                                                              new ModuleConfigTab(TabTypes.ExternalRelay, new ExternalRelayView()),
                                                              new ModuleConfigTab(TabTypes.ILS, new ILSSystemView()),
                                                              new ModuleConfigTab(TabTypes.CNSignalMaster, new CNSignalMasterView()) };
                    break;

                case DeviceType.LX181:
                    
                    // Seven tabs, ending with RelaySSP2000 instead of RelaySSP3000.
                    Tabs = new List<ModuleConfigTab>() { new ModuleConfigTab(TabTypes.LightbarDynamic, new LightbarView()),
                                                             new ModuleConfigTab(TabTypes.SignalMaster, new SignalMasterView()),
                                                             new ModuleConfigTab(TabTypes.Siren, new SirenView()),
                                                             new ModuleConfigTab(TabTypes.ExternalRelay, new ExternalRelayView()),
                                                             new ModuleConfigTab(TabTypes.ILS, new ILSSystemView()),
                                                             new ModuleConfigTab(TabTypes.CNSignalMaster, new CNSignalMasterView()),
                                                             new ModuleConfigTab(TabTypes.RelaySSP2000, new RelaySSP2000View()) };
                    break;

                case DeviceType.IND80:

                    // Uses the NewLightbarView and NewSignalMasterView variants and SirenFunction
                    // in place of Siren. It adds RelayPA640 and moves SignalMaster to fifth
                    // position, so tab indexes here differ from the other device types.
                    Tabs = new List<ModuleConfigTab>() { new ModuleConfigTab(TabTypes.LightbarDynamic, new NewLightbarView()),
                                                             new ModuleConfigTab(TabTypes.SirenFunction, new SirenFunctionView()),
                                                             new ModuleConfigTab(TabTypes.RelayPA640, new RelayPA640View()) ,
                                                             new ModuleConfigTab(TabTypes.ExternalRelay, new ExternalRelayView()),
                                                             new ModuleConfigTab(TabTypes.SignalMaster, new NewSignalMasterView()),
                                                             new ModuleConfigTab(TabTypes.ILS, new ILSSystemView()),
                                                             new ModuleConfigTab(TabTypes.CNSignalMaster, new CNSignalMasterView()) };
                    break;

                default:
                    break;
            }
            // Set after Tabs so the index refers to the new list; if it was already 0, no
            // SelectedTabIndex notification is raised.
            SelectedTabIndex = 0;
            // No button of the new device is open yet; a button click enables the tabs again.
            TabBarEnabled = false;
        }

        // Reset Tab Button Indicator's ON/OFF status
        public void ResetTabContentUI()
        {
            // LB400
            ViewModelLocator.Instance.LightbarViewModelInstance.ResetUI();

            // SSP3000
            ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.ResetUI();

            // SSP2000
            ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.ResetUI();

            // External Relay
            ViewModelLocator.Instance.ExternalRelayViewModelInstance.ResetUI();

            // ILS System
            ViewModelLocator.Instance.ILSSystemViewModelInstance.ResetUI();

            // Siren
            ViewModelLocator.Instance.SirenViewModelInstance.ResetUI();

        }

        #endregion

        #region Helper Classes

        // Helper class to load Tab Control
        public class ModuleConfigTab
        {
            // MetroTabControl Header
            public string Header { get; set; }

            // MetroTabControl Tab Content View
            public ContentControl ContentView { get; set; }

            // Tab Type
            public TabTypes TabType { get; set; }

            /// <summary>
            /// The header text comes from GetDescription on the enum value, so changing a tab's
            /// label means changing what GetDescription returns for that value, not this class.
            /// </summary>
            public ModuleConfigTab(TabTypes tabType,ContentControl contentView)
            {
                TabType = tabType;
                ContentView = contentView;
                Header = tabType.GetDescription();
            }
        }
        #endregion
    }
}
