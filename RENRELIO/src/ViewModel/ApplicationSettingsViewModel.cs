/*
 * Backs a settings popup where the user picks default font sizes for labels, text boxes,
 * drop-downs and buttons from one shared list of size entries. The constructor loads that list and
 * preselects the entries whose size equals the business constants. Confirming writes each chosen
 * size into application-wide resources, along with heights scaled from base pixel values by
 * size/14. It then restores the main window's opacity and enabled state and closes the page passed
 * as the command parameter. Cancel does the same restore and close without touching any resource.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Documents;


using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Telerik.Windows.Controls;

using RENRELIO.Business.Entities;
using System.ComponentModel.DataAnnotations;

namespace RENRELIO.ViewModel
{
    public class ApplicationSettingsViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// The four backing fields are also written directly by SetDefaultValues, so those writes
        /// raise no PropertyChanged.
        /// </summary>
        private FontFamilyModel _defaultLabelFontSize;
        private FontFamilyModel _defaultTextBoxFontSize;
        private FontFamilyModel _defaultDropDownFontSize;
        private FontFamilyModel _defaultButtonFontSize;

        public ApplicationSettingsViewModel()
        {
            // The list must be loaded before SetDefaultValues runs, because that method selects
            // nothing when the list is null or empty.
            FontSizeList = Business.StaticDataProvider.FontSizeList();
            SetDefaultValues();
        }

        public FontFamilyModel DefaultLabelFontSize
        {
            get
            {
                return _defaultLabelFontSize;
            }
            set
            {
                _defaultLabelFontSize = value;
                RaisePropertyChanged("DefaultLabelFontSize");
            }
        }

        public FontFamilyModel DefaultTextBoxFontSize
        {
            get
            {
                return _defaultTextBoxFontSize;
            }
            set
            {
                _defaultTextBoxFontSize = value;
                RaisePropertyChanged("DefaultTextBoxFontSize");
            }
        }

        public FontFamilyModel DefaultDropDownFontSize
        {
            get
            {
                return _defaultDropDownFontSize;
            }
            set
            {
                _defaultDropDownFontSize = value;
                RaisePropertyChanged("DefaultDropDownFontSize");
            }
        }

        public FontFamilyModel DefaultButtonFontSize
        {
            get
            {
                return _defaultButtonFontSize;
            }
            set
            {
                _defaultButtonFontSize = value;
                RaisePropertyChanged("DefaultButtonFontSize");
            }
        }

        public List<FontFamilyModel> FontSizeList { get; set; }

        /// <summary>
        /// To set default values on the popup page.
        /// </summary>
        public void SetDefaultValues()
        {
            double defaultLabelFontSize = Business.Constants.DefaultLabelFontSize;
            double defaultDropDownFontSize = Business.Constants.DefaultDropDownFontSize;
            double defaultTextBoxFontSize = Business.Constants.DefaultTextBoxFontSize;
            double defaultButtonFontSize = Business.Constants.DefaultButtonFontSize;
            // On a null or empty list the fields keep their prior values, which are null on the
            // first call.
            if (FontSizeList != null && FontSizeList.Count > 0)
            {
                // Matching is exact double equality, so FirstOrDefault yields null when no entry's
                // size equals the constant.
                _defaultLabelFontSize = FontSizeList.Where(x => x.FontSize == defaultLabelFontSize).FirstOrDefault();
                _defaultDropDownFontSize = FontSizeList.Where(x => x.FontSize == defaultDropDownFontSize).FirstOrDefault();
                _defaultTextBoxFontSize = FontSizeList.Where(x => x.FontSize == defaultTextBoxFontSize).FirstOrDefault();
                _defaultButtonFontSize = FontSizeList.Where(x => x.FontSize == defaultButtonFontSize).FirstOrDefault();
            }
        }

        public RelayCommand CancelCommand { get; set; }

        private RelayCommand<object> _okPopupCommand;
        public RelayCommand<object> OkPopupCommand
        {
            get
            {
                // The command is created on first access and cached. The false argument tells
                // MvvmLight not to keep the closure's target alive.
                return _okPopupCommand ?? (_okPopupCommand = new RelayCommand<object>((obj) =>
                {
                    ApplicationSettingsSave(obj);
                }, false));
            }
        }

        private RelayCommand<object> _cancelPopupCommand;
        public RelayCommand<object> CancelPopupCommand
        {
            get
            {
                return _cancelPopupCommand ?? (_cancelPopupCommand = new RelayCommand<object>((obj) =>
                {
                    // The parameter is expected to be the ApplicationSettingsPage; any other
                    // object makes the "as" cast null.
                    Application.Current.MainWindow.Opacity = 1;
                    Application.Current.MainWindow.IsEnabled = true;
                    (obj as Pages.ApplicationSettingsPage).Close();
                }, false));
            }
        }

        private void ApplicationSettingsSave(object obj)
        {
            //default labels font size
            Application.Current.Resources.Remove("LableFontSize");
            // Each resource is removed before it is added, because adding an existing key throws.
            // Removing a missing key does nothing.
            Application.Current.Resources.Add("LableFontSize", DefaultLabelFontSize.FontSize);

            //default box height width
            double defaultBoxSize = 20;
            double defaultBoxWidth = 20;
            try
            {
                // Decimal Math.Round rounds halves to even. For example, size 16 gives 20*16/14 =
                // 22.857, which rounds to 23 and is used for both width and height. If this
                // throws, both keep 20.
                defaultBoxWidth = defaultBoxSize = Convert.ToDouble(Math.Round(Convert.ToDecimal(20 * DefaultLabelFontSize.FontSize / 14), 0));
            }
            catch (Exception ex)
            {
            }

            Application.Current.Resources.Remove("BoxWidth");
            Application.Current.Resources.Add("BoxWidth", defaultBoxWidth);
            Application.Current.Resources.Remove("BoxHeight");
            Application.Current.Resources.Add("BoxHeight", defaultBoxSize);

            //default text box font and height
            double defaultTextBoxHeight = 36;
            try
            {
                // Scales the base height 36 by size/14, so size 18 gives 46.29, which rounds to
                // 46. If this throws, the height stays 36.
                defaultTextBoxHeight = Convert.ToDouble(Math.Round(Convert.ToDecimal(36 * DefaultTextBoxFontSize.FontSize / 14), 0));
            }
            catch (Exception ex)
            {
            }

            Application.Current.Resources.Remove("TextBoxHeight");
            Application.Current.Resources.Add("TextBoxHeight", defaultTextBoxHeight);
            Application.Current.Resources.Remove("TextBoxFontSize");
            Application.Current.Resources.Add("TextBoxFontSize", DefaultTextBoxFontSize.FontSize);

            //default drop down and font size, height and item height
            Application.Current.Resources.Remove("ComboBoxFontSize");
            Application.Current.Resources.Add("ComboBoxFontSize", DefaultDropDownFontSize.FontSize);

            double comboBoxHeight = 36;
            double comboBoxItemHeight = 30;
            try
            {
                // Both heights share one try block, so a throw on the item height leaves the
                // already computed combo box height in place. For example, size 12 gives 36*12/14
                // = 30.86 → 31 and 30*12/14 = 25.71 → 26.
                comboBoxHeight = Convert.ToDouble(Math.Round(Convert.ToDecimal(36 * DefaultDropDownFontSize.FontSize / 14), 0));
                comboBoxItemHeight = Convert.ToDouble(Math.Round(Convert.ToDecimal(30 * DefaultDropDownFontSize.FontSize / 14), 0));
            }
            catch (Exception ex)
            {
            }

            Application.Current.Resources.Remove("ComboBoxHeight");
            Application.Current.Resources.Add("ComboBoxHeight", comboBoxHeight);

            Application.Current.Resources.Remove("ComboBoxItemHeight");
            Application.Current.Resources.Add("ComboBoxItemHeight", comboBoxItemHeight);

            //default button font size
            Application.Current.Resources.Remove("ButtonFontSize");
            Application.Current.Resources.Add("ButtonFontSize", DefaultButtonFontSize.FontSize);

            // The window is restored and the page closed only after every resource has been
            // written.
            Application.Current.MainWindow.Opacity = 1;
            Application.Current.MainWindow.IsEnabled = true;
            (obj as Pages.ApplicationSettingsPage).Close();
        }

    }
}
