/*
 * Edits the miscellaneous (MISC) siren settings: battery threshold, factory reset, siren shutdown,
 * siren reset, mute tone and beep on initialize. BindExistingItem restores each setting from
 * stored entries whose ParentId names the setting. SaveCommandExecute clears all MISC entries,
 * then writes one entry per setting that is set, built by GetSirenFunctions and saved with
 * FunctionConfiguration.SaveFunction. The unset state is -1 for the two numeric values, false for
 * the three flags and null for mute tone. Each entry is keyed by the current step id in OutputStep
 * mode, or by Session.ButtonStatus otherwise.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;

namespace RENRELIO.ViewModel.PopupViewModel
{
    public class MiscellaneousPopupViewModel : PopupBaseViewModel
    {

        #region VariableDeclarations

        private bool _factoryResetONChecked;
        private bool _shutDownONChecked;
        private bool _resetONChecked;
        /// <summary>
        /// Null means mute tone is not stored, while false stores OFF.
        /// </summary>
        private bool? _muteToneChecked = null;
        /// <summary>
        /// Captured once from the locator when the instance is created.
        /// </summary>
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        /// <summary>
        /// -1 marks no threshold, and any value above -1, including 0, is saved.
        /// </summary>
        private double _batteryThresholdValue = -1;
        /// <summary>
        /// Held at ten times the stored value, with -1 marking no setting; e.g. a stored "3" loads
        /// as 30.
        /// </summary>
        private double _sirenBeepInitialize = -1;
        #endregion

        #region Constructor

        public MiscellaneousPopupViewModel()
        {
            BindExistingItem();
        }

        #endregion

        #region Properties
        public bool FactoryResetONChecked
        {
            get { return _factoryResetONChecked; }
            set
            {
                _factoryResetONChecked = value;
                RaisePropertyChanged("FactoryResetONChecked");
            }
        }
        public bool ShutDownONChecked
        {
            get { return _shutDownONChecked; }
            set
            {
                _shutDownONChecked = value;
                RaisePropertyChanged("ShutDownONChecked");
            }
        }
        public bool ResetONChecked
        {
            get { return _resetONChecked; }
            set
            {
                _resetONChecked = value;
                RaisePropertyChanged("ResetONChecked");
            }
        }
        public double BatteryThresholdValue
        {
            get { return _batteryThresholdValue; }
            set
            {
                _batteryThresholdValue = value;
                RaisePropertyChanged("BatteryThresholdValue");
            }
        }
        public double SirenBeepInitialize
        {
            get { return _sirenBeepInitialize; }
            set
            {
                _sirenBeepInitialize = value;
                RaisePropertyChanged("SirenBeepInitialize");
            }
        }
        public bool? MuteToneChecked
        {
            get { return _muteToneChecked; }
            set
            {
                // Assigning the current value again resets it to null, so a second click clears
                // the choice.
                if (_muteToneChecked == value)
                {
                    _muteToneChecked = null;
                    RaisePropertyChanged("MuteToneChecked");
                }
                else
                {
                    _muteToneChecked = value;
                    RaisePropertyChanged("MuteToneChecked");
                }

            }
        }


        #endregion

        #region Methods
        public override void SaveCommandExecute(object objItem)
        {
            // Every MISC entry is removed first, so only the settings still set below are written
            // back.
            FunctionConfiguration.Instance.ClearTreeItemsByMainSirenFunctionId((int)MainSiren.MISC, (int)TabTypes.SirenFunctions);
            // Stays false when no setting is saved, and that skips the visible-marker branch
            // below.
            bool iSaveSuccess = false;
            // Settings are saved in a fixed order. The first failure shows the error and returns
            // with the popup open, and entries saved before it are kept.
            if (BatteryThresholdValue > -1)
            {
                iSaveSuccess = this.SaveBatteryThreshold();
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            if (FactoryResetONChecked)
            {
                iSaveSuccess = this.SaveFactoryReset();
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            if (ShutDownONChecked)
            {
                iSaveSuccess = this.SaveSirenShutdown();
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            if (ResetONChecked)
            {
                iSaveSuccess = this.SaveSirenReset();

                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            if (MuteToneChecked != null)
            {
                iSaveSuccess = this.SaveSirenMuteTone();
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            if (SirenBeepInitialize > -1)
            {
                iSaveSuccess = this.SaveSirenBeepOnIntialize();
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            // True here only if at least one save ran, because every failure returned above.
            if (iSaveSuccess)
            {
                LocalSettingManager.Instance.CloseSirenFunctionPopup();
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = Visibility.Visible;
            }
            // If no MISC entries exist after the save, the marker is collapsed; this
            // check runs after the visible branch, so it decides the final state.
            if (!mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.SirenFunctions && x.CommonMainFunctionId == (int)MainSiren.MISC))
            {
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = Visibility.Collapsed;
            }
            // Also reached when nothing was saved, so the popup closes after the clear.
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        private void BindExistingItem()
        {
            PA640ViewModel vmPA640 = ViewModelLocator.Instance.PA640ViewModelInstance;
            // For each MISC entry that matches the current step or button status, ParentId holds
            // the setting; GetSirenFunctions writes it through options.ParentID.
            foreach (CommonModel model in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SirenFunctions && x.CommonMainFunctionId == (int)MainSiren.MISC))
            {
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.OutputStep)
                {
                    if (model.Id == vmPA640.StepList[vmPA640.SelectedStepIndex].Id)
                    {
                        // ParentId values that match no case below fall to the default branch and
                        // are ignored.
                        MiscellaneousFunctions title = (MiscellaneousFunctions)model.ParentId;
                        this.BindMiscellaneousFunctions(title, model);
                    }
                }
                else
                {
                    if (model.Id == (int)Session.ButtonStatus)
                    {
                        MiscellaneousFunctions title = (MiscellaneousFunctions)model.ParentId;
                        this.BindMiscellaneousFunctions(title, model);
                    }
                }
            }
        }
        private void BindMiscellaneousFunctions(MiscellaneousFunctions title, CommonModel model)
        {
            switch (title)
            {
                case RENRELIO.Business.Enums.MiscellaneousFunctions.BatteryThreshold:
                    // Title is parsed in the current culture, which matches the N2 text written on
                    // save; a title that is not a number throws.
                    this.BatteryThresholdValue = Convert.ToDouble(model.Title);
                    break;
                case RENRELIO.Business.Enums.MiscellaneousFunctions.FactoryResetON:
                    this.FactoryResetONChecked = true;
                    break;
                case RENRELIO.Business.Enums.MiscellaneousFunctions.SirenShutdown:
                    this.ShutDownONChecked = true;
                    break;
                case RENRELIO.Business.Enums.MiscellaneousFunctions.SirenReset:
                    this.ResetONChecked = true;
                    break;
                case RENRELIO.Business.Enums.MiscellaneousFunctions.SirenBeepOnInitialize:
                    // The stored value is a tenth of the popup value, so "3" becomes 30.
                    this.SirenBeepInitialize = Convert.ToDouble(model.Title) * 10;
                    break;
                case RENRELIO.Business.Enums.MiscellaneousFunctions.SirenMuteTone:
                    // Any title other than ON restores OFF.
                    if (model.Title == "ON")
                    {
                        this.MuteToneChecked = true;
                    }
                    else
                    {
                        this.MuteToneChecked = false;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The six Save methods differ only in the setting passed to GetSirenFunctions, and each
        /// one writes a single entry under MISC with the final flag true.
        /// </summary>
        public bool SaveSirenReset()
        {
            Tuple<SirenFunctions, SubItems> item = GetSirenFunctions(MiscellaneousFunctions.SirenReset);
            return FunctionConfiguration.Instance.SaveFunction(item.Item1, item.Item2, (int)TabTypes.SirenFunctions, (int)MainSiren.MISC, true);
        }
        public bool SaveSirenMuteTone()
        {
            Tuple<SirenFunctions, SubItems> item = GetSirenFunctions(MiscellaneousFunctions.SirenMuteTone);
            return FunctionConfiguration.Instance.SaveFunction(item.Item1, item.Item2, (int)TabTypes.SirenFunctions, (int)MainSiren.MISC, true);
        }
        public bool SaveSirenShutdown()
        {
            Tuple<SirenFunctions, SubItems> item = GetSirenFunctions(MiscellaneousFunctions.SirenShutdown);
            return FunctionConfiguration.Instance.SaveFunction(item.Item1, item.Item2, (int)TabTypes.SirenFunctions, (int)MainSiren.MISC, true);
        }
        public bool SaveFactoryReset()
        {
            Tuple<SirenFunctions, SubItems> item = GetSirenFunctions(MiscellaneousFunctions.FactoryResetON);
            return FunctionConfiguration.Instance.SaveFunction(item.Item1, item.Item2, (int)TabTypes.SirenFunctions, (int)MainSiren.MISC, true);
        }
        public bool SaveBatteryThreshold()
        {
            Tuple<SirenFunctions, SubItems> item = GetSirenFunctions(MiscellaneousFunctions.BatteryThreshold);
            return FunctionConfiguration.Instance.SaveFunction(item.Item1, item.Item2, (int)TabTypes.SirenFunctions, (int)MainSiren.MISC, true);
        }
        public bool SaveSirenBeepOnIntialize()
        {
            Tuple<SirenFunctions, SubItems> item = GetSirenFunctions(MiscellaneousFunctions.SirenBeepOnInitialize);
            return FunctionConfiguration.Instance.SaveFunction(item.Item1, item.Item2, (int)TabTypes.SirenFunctions, (int)MainSiren.MISC, true);
        }
        /// <summary>
        /// Builds the entry and its single checked option for one setting. The model name is the
        /// setting's Display name and its Id is the step or button key. The option's ParentID is
        /// the setting's enum value, which BindExistingItem reads back.
        /// </summary>
        public Tuple<SirenFunctions, SubItems> GetSirenFunctions(MiscellaneousFunctions title)
        {
            SirenFunctions model = new SirenFunctions();
            model.Name = CommonHelpers.GetAttributeOfType<DisplayAttribute>(title).Name;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.OutputStep)
            {
                model.Id = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
            }
            else
            {
                model.Id = Convert.ToInt32(Session.ButtonStatus);
            }
            SubItems options = new SubItems();
            options.MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION;
            options.ParentID = Convert.ToInt32(title);
            options.IsChecked = true;
            switch (title)
            {
                case MiscellaneousFunctions.BatteryThreshold:
                    {
                        options.PID = (byte)Settings_t.SIREN_BATTERY_THRESHOLD;
                        // Formatted with two decimals in the current culture so it round-trips
                        // through Title; GetBatteryThresholdData formats the value itself.
                        options.Name = BatteryThresholdValue.ToString("N2");
                        // E.g. 10.5 gives the BATTERY_10v5 code, while 10.3 matches no case and
                        // gives BATTERY_10V.
                        options.Data = this.GetBatteryThresholdData();
                        break;
                    }
                case MiscellaneousFunctions.FactoryResetON:
                    {
                        options.PID = (byte)Settings_t.SIREN_FACTORY_RESET;
                        options.Name = "ON";
                        options.Data = (byte)SirenOFFON_t.SIREN_ON;
                        break;
                    }
                case MiscellaneousFunctions.SirenShutdown:
                    {
                        options.PID = (byte)Settings_t.SIREN_SOUND_SHUTDOWN;
                        options.Name = "ON";
                        options.Data = (byte)SirenOFFON_t.SIREN_ON;
                        break;
                    }
                case MiscellaneousFunctions.SirenReset:
                    {
                        options.PID = (byte)Settings_t.SIREN_SOUND_RESET;
                        options.Name = "ON";
                        options.Data = (byte)SirenOFFON_t.SIREN_ON;
                        break;
                    }
                case MiscellaneousFunctions.SirenBeepOnInitialize:
                    {
                        options.PID = (byte)Settings_t.START_SIREN_WITH_BEEP;
                        // The popup value is divided by 10 and rounded for both name and data, so
                        // 30 gives "3" and 3. Convert rounds halves to even, so 25 gives 2 and 35
                        // gives 4, and Convert.ToByte throws from 2555 upward.
                        options.Name = Convert.ToInt32(SirenBeepInitialize / 10).ToString();
                        options.Data = Convert.ToByte(SirenBeepInitialize / 10);
                        break;
                    }
                case MiscellaneousFunctions.SirenMuteTone:
                    {
                        options.PID = (byte)Settings_t.MUTE_TONE;
                        // Only true stores ON, and false stores OFF. The null case never reaches
                        // here, because SaveCommandExecute skips it.
                        if (MuteToneChecked == true)
                        {
                            options.Name = "ON";
                            options.Data = (byte)SirenOFFON_t.SIREN_ON;
                        }
                        else
                        {
                            options.Name = "OFF";
                            options.Data = (byte)SirenOFFON_t.SIREN_OFF;
                        }
                        break;
                    }
            }
            return new Tuple<SirenFunctions, SubItems>(model, options);
        }
        /// <summary>
        /// Maps the threshold to a BatteryThreshold code in steps of 0.25 from 10.00 to 12.00; any
        /// other value gives the BATTERY_10V code.
        /// </summary>
        private byte GetBatteryThresholdData()
        {
            byte result = (byte)BatteryThreshold.BATTERY_10V;
            // Formatted with the invariant culture, so these cases match whatever the current
            // decimal separator is.
            switch (this.BatteryThresholdValue.ToString("N2", CultureInfo.InvariantCulture))
            {
                case "10.00":
                    result = (byte)BatteryThreshold.BATTERY_10V; break;
                case "10.25":
                    result = (byte)BatteryThreshold.BATTERY_10v25; break;
                case "10.50":
                    result = (byte)BatteryThreshold.BATTERY_10v5; break;
                case "10.75":
                    result = (byte)BatteryThreshold.BATTERY_10v75; break;
                case "11.00":
                    result = (byte)BatteryThreshold.BATTERY_11V; break;
                case "11.25":
                    result = (byte)BatteryThreshold.BATTERY_11v25; break;
                case "11.50":
                    result = (byte)BatteryThreshold.BATTERY_11v5; break;
                case "11.75":
                    result = (byte)BatteryThreshold.BATTERY_11v75; break;
                case "12.00":
                    result = (byte)BatteryThreshold.BATTERY_12V; break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Closes without changing stored entries.
        /// </summary>
        public override void CancelCommandExecute()
        {
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        #endregion
    }
}
