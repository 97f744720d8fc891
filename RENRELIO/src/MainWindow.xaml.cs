namespace RENRELIO
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Applies the maximized margin when the window opens maximized, because StateChanged does
        /// not fire for the starting state.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowMaximize();
            }
        }

        /// <summary>
        /// Window Mouse Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // DragMove is called only for the left button, since it throws when the left
                // button is not pressed.
                this.DragMove();
            }
        }

        /// <summary>
        /// Window State changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowMaximize();
            }
            else
            {
                // Any state other than maximized gets the margin back to zero.
                this.grdMain.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Window Maximize
        /// </summary>
        private void WindowMaximize()
        {
            // A 6-pixel right margin on the main grid, used only while maximized.
            this.grdMain.Margin = new Thickness(0, 0, 6, 0);
        }
    }
}
