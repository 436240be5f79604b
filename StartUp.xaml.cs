using System.Windows;

namespace SmartConfig_WPF
{
    //903_StartUp Controls
    public partial class _903_StartUp : Window
    {
        public _903_StartUp()
        {
            InitializeComponent();
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked.
            // Unticking the box turns the help back on.
            if (chkDontShowAgain.IsChecked == true)
            {
                Properties.Settings.Default.ShowStartupHelp = false;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.ShowStartupHelp = true;
                Properties.Settings.Default.Save();
            }
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // This allows you to drag the window around
            this.DragMove();
        }
    }
}
