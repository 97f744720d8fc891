using System;
using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Lightbar tab of the PA640: flash pattern and ON/OFF options of the global lightbar type
    /// (NewLightbarViewModel).
    /// </summary>
    public partial class NewLightbarView : UserControl
    {
        public NewLightbarView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Saves the pattern the user picked; patterns set while a button is restored are not saved
        /// again.
        /// </summary>
        private void FlashPatternCombo_DropDownClosed(object sender, EventArgs e)
        {
            ViewModelLocator.Instance.NewLightbarViewModelInstance.LightBarFlashPatternCommand.Execute(sender);
        }
    }
}
