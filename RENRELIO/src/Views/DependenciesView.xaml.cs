using System;
using System.Windows.Controls;
using RENRELIO.Business;
using Telerik.Windows.Controls.GridView;

namespace RENRELIO.Views
{
    /// <summary>
    /// Dependencies of the selected input (ButtonConfigViewModel): a changed row is shown with its
    /// CAN value list (DisplayCANSelections) and stored in the input's dependency (SetDependencySelection).
    /// </summary>
    public partial class DependenciesView : UserControl
    {
        public DependenciesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new row goes to AddNewDependencyCommand, which cancels it once the input has six dependencies.
        /// </summary>
        private void DependencyGrid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            (DataContext as ButtonConfigViewModel)?.AddNewDependencyCommand.Execute(e);
        }

        /// <summary>
        /// A new input also decides whether the row picks its value from the vehicle event's CAN values.
        /// </summary>
        private void Input_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyRow(sender as Control, true);
        }

        private void Value_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyRow(sender as Control, false);
        }

        private void Value_TextChanged(object sender, TextChangedEventArgs e)
        {
            ApplyRow(sender as Control, false);
        }

        /// <summary>
        /// Only changes made by the user (the control has the focus or its list is open) are stored,
        /// so showing or loading a row writes nothing. The value is the picked CAN value or list
        /// item, otherwise the typed text.
        /// </summary>
        private void ApplyRow(Control control, bool inputChanged)
        {
            try
            {
                var row = control.DataContext as DependencyCANConfig;
                var buttonConfig = DataContext as ButtonConfigViewModel;
                var comboBox = control as ComboBox;
                if (row == null || buttonConfig == null || !(control.IsKeyboardFocusWithin || (comboBox != null && comboBox.IsDropDownOpen)))
                {
                    return;
                }

                if (inputChanged)
                {
                    buttonConfig.DisplayCANSelections(row.RowIndex, row.SelectedInputIndex);
                }

                string value = row.DependencyTextValue;
                if (row.IsCANEventValueSelectionVisible && row.SelectedCANEventValue != null)
                {
                    value = Convert.ToString(row.SelectedCANEventValue.Value);
                }
                else if (row.IsInputValueSelectionVisible && row.SelectedInputValueItem != null)
                {
                    value = Convert.ToString(row.SelectedInputValueItem.Value);
                }

                buttonConfig.SetDependencySelection(row.RowIndex, row.SelectedInputIndex, row.SelectedOperatorIndex, value);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}
