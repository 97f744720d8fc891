// Stand-in for Telerik UI for WPF, written for this project: each control is the WPF control that does its work.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Expander with a header and collapsible content.
    /// </summary>
    public class RadExpander : Expander
    {
    }

    /// <summary>
    /// Drop-down list.
    /// </summary>
    public class RadComboBox : ComboBox
    {
    }

    /// <summary>
    /// List of selectable items.
    /// </summary>
    public class RadListBox : ListBox
    {
    }

    /// <summary>
    /// Push button.
    /// </summary>
    public class RadButton : Button
    {
    }
}
