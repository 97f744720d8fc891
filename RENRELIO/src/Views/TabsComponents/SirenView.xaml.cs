using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Siren tab: tones, sweep, horn, siren and input control options of SirenViewModel.
    /// </summary>
    public partial class SirenView : UserControl
    {
        public SirenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new type rebinds the siren functions; TypeChange needs the combo box as its parameter.
        /// </summary>
        private void TypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModelLocator.Instance.SirenViewModelInstance.TypeChangeCommond.Execute(sender);
        }

        /// <summary>
        /// A new step rebinds the options saved for that step.
        /// </summary>
        private void StepCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModelLocator.Instance.SirenViewModelInstance.StepChangeCommond.Execute(sender);
        }
    }
}
