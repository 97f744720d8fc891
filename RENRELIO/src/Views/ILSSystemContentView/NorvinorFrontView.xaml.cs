using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENRELIO.Views.ILSSystemContentView
{
    /// <summary>
    /// Interaction logic for NorvinorFrontView.xaml
    /// </summary>
    public partial class NorvinorFrontView : UserControl
    {
        public NorvinorFrontView()
        {
            try
            {
                // Loads the XAML and assigns the named fields flashPattern and
                // NorvinorFrontOptions.
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
        private void Cmb_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets the keyboard open a drop-down list. Any sender that is not a RadComboBox
            // reaches OpenComboBox as null, because the cast uses 'as'.
            Common.LocalSettingManager.Instance.OpenComboBox(sender as Telerik.Windows.Controls.RadComboBox);
        }
    }
}
