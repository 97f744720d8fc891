// Stand-in for Telerik UI for WPF, written for this project: each control is the WPF control that does its work.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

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

    /// <summary>
    /// Two-state button.
    /// </summary>
    public class RadToggleButton : ToggleButton
    {
    }

    /// <summary>
    /// Radio button of a group.
    /// </summary>
    public class RadRadioButton : RadioButton
    {
    }

    /// <summary>
    /// Tab control.
    /// </summary>
    public class RadTabControl : TabControl
    {
    }

    /// <summary>
    /// Tab of a RadTabControl.
    /// </summary>
    public class RadTabItem : TabItem
    {
    }

    /// <summary>
    /// Tree view.
    /// </summary>
    public class RadTreeView : System.Windows.Controls.TreeView
    {
    }

    /// <summary>
    /// Node of a RadTreeView.
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
    }

    /// <summary>
    /// Menu bar.
    /// </summary>
    public class RadMenu : Menu
    {
    }

    /// <summary>
    /// Entry of a RadMenu.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
    }

    /// <summary>
    /// Slider over a value range.
    /// </summary>
    public class RadSlider : Slider
    {
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    /// <summary>
    /// Panel that lays out the nodes of a tree view.
    /// </summary>
    public class TreeViewPanel : VirtualizingStackPanel
    {
    }
}
