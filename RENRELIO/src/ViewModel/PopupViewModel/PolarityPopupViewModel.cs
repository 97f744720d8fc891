/*
 * Edits the polarity options of the selected main siren by saving each checkbox change as it
 * happens, not on Save. OptionCheckedChangeCommand passes the CheckBox to SubOptionsChanged, which
 * finds the function by its Tag and the option by its Content, then saves that option under the
 * Polarity main siren. Save and Cancel both only close the popup.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;
using System;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENRELIO.ViewModel.PopupViewModel
{
    public class PolarityPopupViewModel : PopupBaseViewModel
    {

        #region VariableDeclarations

        #endregion

        #region Constructor

        public PolarityPopupViewModel()
        {
            // Shares the selected main siren's function list, which SubOptionsChanged searches by
            // id.
            this.PolarityList = ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SirenFunctions;
        }

        #endregion

        #region Properties
        private List<SirenFunctions> _polarityList = new List<SirenFunctions>();
        public List<SirenFunctions> PolarityList
        {
            get { return _polarityList; }
            set
            {
                _polarityList = value;
                RaisePropertyChanged("PolarityList");
            }
        }
        private ICommand _optionCheckedChangeCommand;
        public ICommand OptionCheckedChangeCommand
        {
            // Created on first access and reused after that.
            get { return _optionCheckedChangeCommand ?? (_optionCheckedChangeCommand = new RelayCommand<object>(this.SubOptionsChanged)); }
        }
        //Handle sub option-checked change event
        public void SubOptionsChanged(object objItem)
        {
            CheckBox checkbox = objItem as CheckBox;
            if(checkbox!=null)
            {
                // Tag must convert to a function's id, and Content must equal one of that
                // function's option names.
                SirenFunctions model = PolarityList.Where(x => x.Id == Convert.ToInt32(checkbox.Tag)).FirstOrDefault();
                SubItems item = model.Options.Where(x => x.Name == checkbox.Content.ToString()).FirstOrDefault();
                // The final flag is false here, unlike in the other siren popups. On failure the
                // box is unchecked again.
                bool iSaveSuccess = FunctionConfiguration.Instance.SaveFunction(model, item, (int)TabTypes.SirenFunctions, (int)MainSiren.Polarity, false);
                if (!iSaveSuccess)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    checkbox.IsChecked = false;
                    return;
                }
            }
        }
        #endregion

        #region Methods
        public override void SaveCommandExecute(object objItem)
        {
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        public override void CancelCommandExecute()
        {
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        public void ClearList()
        {
            // Replaces a non-null list with a new empty one, which raises the PolarityList change.
            if(this.PolarityList!=null)
            {
                this.PolarityList = new List<SirenFunctions>();
            }
        }
        #endregion
    }
}
