using System.Windows.Controls;

namespace RENRELIO.Views.ILSSystemContentView
{
    /// <summary>
    /// Rear upper ILS tab of the ILS system: flash pattern and ON/OFF options
    /// (Norvinor_Rear_Upper_ILS_Viewmodel).
    /// </summary>
    public partial class NorvinorRearUpperView : UserControl
    {
        public NorvinorRearUpperView()
        {
            InitializeComponent();
        }
    }
}
