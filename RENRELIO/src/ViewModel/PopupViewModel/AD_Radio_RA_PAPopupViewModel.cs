/*
 * Edits the siren-function entry for one main siren through two channel checkboxes and a
 * three-state ON/OFF choice. The constructor reads the popup's title and id from the content popup
 * view model and the option list from the selected main siren. BindExistingItem then restores any
 * stored entry for the current step or button. SaveCommandExecute clears the stored entries for
 * this main siren, picks the channel option that matches the checkboxes, and builds a model with
 * ON and OFF sub-items plus the chosen option for FunctionConfiguration.SaveFunction. The step at
 * SelectedStepIndex in OutputStep mode, or Session.ButtonStatus otherwise, decides which entry is
 * read and written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;

namespace RENRELIO.ViewModel.PopupViewModel
{
    public class AD_Radio_RA_PAPopupViewModel : PopupBaseViewModel
    {
        #region VariableDeclarations
        /// <summary>
        /// Captured once from the locator when the instance is created, since field initializers
        /// run before the constructor body.
        /// </summary>
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        /// <summary>
        /// Main siren id taken from PopupId. It filters stored entries on load, keys the clear on
        /// save, picks the display name and becomes the ParentID of the saved option.
        /// </summary>
        private int SirenFunctionID;
        /// <summary>
        /// Popup title, removed from each stored ParentTitle in BindExistingItem so that only the
        /// channel label is left.
        /// </summary>
        private string SirenFunctionName = string.Empty;
        private bool _isChannel1Checked;
        private bool _isChannel2Checked;
        /// <summary>
        /// Three states: null means no ON/OFF choice, and a save in that state clears the entries
        /// and hides the siren's marker.
        /// </summary>
        private bool? _isChecked = null;
        private List<SirenFunctions> _sirenFunctionsList = new List<SirenFunctions>();
        #endregion

        #region Constructor

        public AD_Radio_RA_PAPopupViewModel()
        {
            // PopupTitle and PopupId must be set on the content popup view model before this
            // constructor runs, because they are read only here.
            SirenFunctionName = ViewModelLocator.Instance.ContentPopupViewModelInstance.PopupTitle;
            SirenFunctionID = ViewModelLocator.Instance.ContentPopupViewModelInstance.PopupId;
            // The list reference is shared with the selected main siren, and GetSirenFunctions
            // looks up channel options in it by id.
            this.SirenFunctionsList = ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SirenFunctions;
            // Runs last because it filters on SirenFunctionID and strips SirenFunctionName, both
            // assigned above.
            this.BindExistingItem();
        }

        #endregion

        #region Properties

        public List<SirenFunctions> SirenFunctionsList
        {
            get { return _sirenFunctionsList; }
            set
            {
                _sirenFunctionsList = value;
                RaisePropertyChanged("SirenFunctionsList");
            }
        }

        public bool IsChannel1Checked
        {
            get { return _isChannel1Checked; }
            set
            {
                _isChannel1Checked = value;
                RaisePropertyChanged("IsChannel1Checked");
            }
        }

        public bool IsChannel2Checked
        {
            get { return _isChannel2Checked; }
            set
            {
                _isChannel2Checked = value;
                RaisePropertyChanged("IsChannel2Checked");
            }
        }
        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Assigning the value already held clears it to null, so clicking a selected ON or
                // OFF again deselects it; e.g. true then true gives null, and true then false
                // gives false.
                if (_isChecked == value)
                {
                    _isChecked = null;
                    RaisePropertyChanged("IsChecked");
                }
                else
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        #endregion

        #region Methods
        private void BindExistingItem()
        {
            // Only siren-function entries for this main siren are read, and of those only the one
            // whose Id matches the current step (OutputStep) or the button status is applied.
            foreach (CommonModel model in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SirenFunctions && x.CommonMainFunctionId == SirenFunctionID))
            {
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.OutputStep)
                {
                    // In OutputStep mode the entry's Id is the id of the step at
                    // SelectedStepIndex, which is how SaveCommandExecute assigns model.Id.
                    if (model.Id == ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id)
                    {
                        // Removing the siren name and trimming leaves the channel label; e.g.
                        // ParentTitle "X Both" with SirenFunctionName "X" becomes "  Both" and
                        // then "Both".
                        this.BindChannels(model.ParentTitle.Replace(SirenFunctionName, " ").Trim());
                        // Any title other than ON is read as OFF.
                        if (model.Title == "ON")
                        {
                            IsChecked = true;
                        }
                        else
                        {
                            IsChecked = false;
                        }
                    }
                }
                else
                {
                    if (model.Id == (int)Session.ButtonStatus)
                    {
                        this.BindChannels(model.ParentTitle.Replace(SirenFunctionName, " ").Trim());
                        if (model.Title == "ON")
                        {
                            IsChecked = true;
                        }
                        else
                        {
                            IsChecked = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only sets checkboxes to true, so a label that matches no case leaves both unticked on a
        /// fresh popup.
        /// </summary>
        private void BindChannels(string title)
        {
            switch (title)
            {
                case "Channel 1":
                    this.IsChannel1Checked = true; break;
                case "Channel 2":
                    this.IsChannel2Checked = true; break;
                case "Both":
                    this.IsChannel1Checked = true;
                    this.IsChannel2Checked = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Returns the first option with the given id, or null when none matches.
        /// </summary>
        private SirenFunctions GetSirenFunctions(int id)
        {
            return this.SirenFunctionsList.Where(x => x.Id == id).FirstOrDefault();
        }
        public override void SaveCommandExecute(object objItem)
        {
            // Clearing runs only when the choice is empty or a channel is ticked, so it never runs
            // ahead of the no-channel message below.
            if (IsChecked == null || IsChannel1Checked || IsChannel2Checked)
            {
                FunctionConfiguration.Instance.ClearTreeItemsByMainSirenFunctionId(this.SirenFunctionID, (int)TabTypes.SirenFunctions);
            }
            if (IsChecked != null)
            {
                SirenFunctions selectedItem = new SirenFunctions();
                // Both boxes select the BOTH option, and a single box selects that channel's
                // option; the ids come from the Both, Channel1 and Channel2 enums.
                if (IsChannel1Checked && IsChannel2Checked)
                {
                    selectedItem = this.GetSirenFunctions((int)Both.BOTH);
                }
                else if (IsChannel1Checked)
                {
                    selectedItem = this.GetSirenFunctions((int)Channel1.Channel1);
                }
                else if (IsChannel2Checked)
                {
                    selectedItem = this.GetSirenFunctions((int)Channel2.Channel2);
                }
                else
                {
                    // An ON or OFF choice with no channel cannot be saved; the popup stays open,
                    // and the existing configuration is kept.
                    MessageBox.Show("Please select at least one channel.", "PA640", MessageBoxButton.OK);
                    return;
                }
                SirenFunctions model = new SirenFunctions();
                // The name is the main siren's display name, a space, and the chosen channel
                // option's name.
                model.Name = this.GetSirenFunctionName(this.SirenFunctionID) + " " + selectedItem.Name;
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.OutputStep)
                {
                    model.Id = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                }
                else
                {
                    model.Id = Convert.ToInt32(Session.ButtonStatus);
                }

                // The ON and OFF sub-items take their PIDs from the first and second options of
                // the chosen channel, so that option needs at least two. Exactly one of the pair
                // is checked.
                model.Options.Add(new SubItems { Name = "ON", MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION, PID = selectedItem.Options[0].PID, Data = (byte)SirenOFFON_t.SIREN_ON, IsChecked = IsChecked.Value });
                model.Options.Add(new SubItems { Name = "OFF", MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION, PID = selectedItem.Options[1].PID, Data = (byte)SirenOFFON_t.SIREN_OFF, IsChecked = !IsChecked.Value });
                SubItems options = new SubItems();
                // The saved option reuses the MID and PID of the chosen channel's first option
                // whose ParentID equals the channel id, while its name and data follow IsChecked.
                SubItems chosenItem = selectedItem.Options.Where(x => x.ParentID == selectedItem.Id).FirstOrDefault();
                options.MID = chosenItem.MID;
                options.PID = chosenItem.PID;
                if (IsChecked.Value)
                {
                    options.Name = "ON";
                    options.Data = (byte)SirenOFFON_t.SIREN_ON;
                }
                else
                {
                    options.Name = "OFF";
                    options.Data = (byte)SirenOFFON_t.SIREN_OFF;
                }
                // ParentID ties the option to this main siren rather than to the channel.
                options.ParentID = this.SirenFunctionID;
                // On failure the error is shown and the popup stays open; the entries cleared
                // above stay removed.
                bool iSaveSuccess = FunctionConfiguration.Instance.SaveFunction(model, options, (int)TabTypes.SirenFunctions, this.SirenFunctionID, true);
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
                LocalSettingManager.Instance.CloseSirenFunctionPopup();
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // With no ON/OFF choice nothing is saved, so the main siren's marker is hidden.
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = System.Windows.Visibility.Collapsed;
            }
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        /// <summary>
        /// Returns the Display name of the MainSiren member equal to SirenFunctionID for ADRadio,
        /// RA1, RA2 and PA, and an empty string for any other id.
        /// </summary>
        private string GetSirenFunctionName(int id)
        {
            string name = string.Empty;
            switch (this.SirenFunctionID)
            {
                case (int)MainSiren.ADRadio:
                    name = CommonHelpers.GetAttributeOfType<DisplayAttribute>(MainSiren.ADRadio).Name;
                    break;
                case (int)MainSiren.RA1:
                    name = CommonHelpers.GetAttributeOfType<DisplayAttribute>(MainSiren.RA1).Name;
                    break;
                case (int)MainSiren.RA2:
                    name = CommonHelpers.GetAttributeOfType<DisplayAttribute>(MainSiren.RA2).Name;
                    break;
                case (int)MainSiren.PA:
                    name = CommonHelpers.GetAttributeOfType<DisplayAttribute>(MainSiren.PA).Name;
                    break;
                default:
                    break;
            }
            return name;
        }
        public override void CancelCommandExecute()
        {
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        #endregion
    }
}
