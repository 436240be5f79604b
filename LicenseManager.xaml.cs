/*
 * Checks a typed key against Program.ValidKeys; a match is saved to user settings and closes the
 * window, while a miss only shows an error and leaves it open.
 */
using System.Windows;

namespace SmartConfig_WPF
{
    //902_LicenseManager Controls
    public partial class _902_LicenseManager : Window
    {
        public _902_LicenseManager()
        {
            InitializeComponent();
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            // For example, " ab12 " is looked up as "AB12".
            string key = LicenseKeyBox.Text.Trim().ToUpper();

            if (Program.ValidKeys.Contains(key))
            {
                Properties.Settings.Default.license = key;
                Properties.Settings.Default.Save();
                this.Close();
            }
            else
            {
                StatusText.Content = "Invalid License Key.";
            }
        }
    }
}
