/*
 * Edits the single ON/OFF siren-function entry for the horn ring through a three-state checkbox.
 * The constructor restores the stored choice for the current step or button status.
 * SaveCommandExecute always clears the horn ring's entries first, then saves a new entry with ON
 * and OFF sub-items when a choice is set. The selected main siren's marker is shown after a
 * successful save and hidden when no choice is set.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;
using System;
namespace RENRELIO.ViewModel.PopupViewModel
{
    public class HornRingPopupViewModel : PopupBaseViewModel
    {

        #region VariableDeclarations

        /// <summary>
        /// Null means no choice; a save in that state only clears the stored entries.
        /// </summary>
        private bool? _hornRingChecked = null;
        #endregion

        #region Constructor

        public HornRingPopupViewModel()
        {
            this.BindHornRingExisiting();
        }

        #endregion

        #region Properties

        public bool? HornRingChecked
        {
            get { return _hornRingChecked; }
            set
            {
                // Assigning the value already held resets it to null, so a second click on the
                // same choice deselects it.
                if (_hornRingChecked == value)
                {
                    _hornRingChecked = null;
                    RaisePropertyChanged("HornRingChecked");
                }
                else
                {
                    _hornRingChecked = value;
                    RaisePropertyChanged("HornRingChecked");
                }
            }
        }

        #endregion

        #region Methods
        private void BindHornRingExisiting()
        {
            // Entries are matched the same way they are keyed on save: by the step id at
            // SelectedStepIndex in OutputStep mode, and by Session.ButtonStatus otherwise.
            foreach (CommonModel model in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SirenFunctions && x.CommonMainFunctionId == (int)MainSiren.HornRing))
            {
                if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.OutputStep)
                {
                    if (model.Id == ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id)
                    {
                        // Any title other than ON is read as OFF.
                        if (model.Title == "ON")
                        {
                            HornRingChecked = true;
                        }
                        else
                        {
                            HornRingChecked = false;
                        }
                    }
                }
                else
                {
                    if (model.Id == (int)Session.ButtonStatus)
                    {
                        if (model.Title == "ON")
                        {
                            HornRingChecked = true;
                        }
                        else
                        {
                            HornRingChecked = false;
                        }
                    }
                }
            }
        }
        public override void SaveCommandExecute(object objItem)
        {
            // Runs before any check, so a save with no choice leaves the horn ring with no
            // entries.
            FunctionConfiguration.Instance.ClearTreeItemsByMainSirenFunctionId((int)MainSiren.HornRing, (int)TabTypes.SirenFunctions);
            if (HornRingChecked != null)
            {
                SirenFunctions model = new SirenFunctions();
                model.Name = "Horn Ring";
                if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.OutputStep)
                {
                    model.Id = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                }
                else
                {
                    model.Id = Convert.ToInt32(Session.ButtonStatus);
                }
                // Both sub-items use the HORN_RING PID and differ only in data. Exactly one of
                // them is checked, matching HornRingChecked.
                model.Options.Add(new SubItems { Name = "ON", MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION, PID = (byte)Settings_t.HORN_RING, Data = (byte)SirenOFFON_t.SIREN_ON, IsChecked = HornRingChecked.Value });
                model.Options.Add(new SubItems { Name = "OFF", MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION, PID = (byte)Settings_t.HORN_RING, Data = (byte)SirenOFFON_t.SIREN_OFF, IsChecked = !HornRingChecked.Value });
                // The option written with the model is always checked and carries the data for the
                // current choice. Its ParentID is not set here.
                SubItems options = new SubItems();
                options.MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION;
                options.PID = (byte)Settings_t.HORN_RING;
                options.IsChecked = true;
                if (HornRingChecked.Value)
                {
                    options.Name = "ON";
                    options.Data = (byte)SirenOFFON_t.SIREN_ON;
                }
                else
                {
                    options.Name = "OFF";
                    options.Data = (byte)SirenOFFON_t.SIREN_OFF;
                }

                // A failed save shows the error and returns, so the popup stays open after the
                // clear above.
                bool iSaveSuccess = FunctionConfiguration.Instance.SaveFunction(model, options, (int)TabTypes.SirenFunctions, (int)MainSiren.HornRing, true);
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = System.Windows.Visibility.Collapsed;
            }
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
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
