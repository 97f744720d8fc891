using System.Windows.Controls;

namespace RENRELIO.Views.ILSSystemContentView
{
    /// <summary>
    /// Rear lower ILS tab of the ILS system: flash pattern and ON/OFF options
    /// (Norvinor_Rear_Lower_ILS_Viewmodel).
    /// </summary>
    public partial class NorvinorRearLowerView : UserControl
    {
        public NorvinorRearLowerView()
        {
            InitializeComponent();
        }
    }
}
