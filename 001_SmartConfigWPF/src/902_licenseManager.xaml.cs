using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SmartConfig_WPF;

public partial class _902_LicenseManager : Window
{
    public _902_LicenseManager()
    {
        InitializeComponent();
    }

    void Activate_Click(object sender, RoutedEventArgs e)
    {
        // Case and surrounding spaces are ignored. Only a listed key is saved to user settings and
        // closes the window.
        string key = LicenseKeyBox.Text.Trim().ToUpper();

        if (Program.ValidKeys.Contains(key))
        {
            Properties.Settings.Default.license = key;
            Properties.Settings.Default.Save();
            Close();
        }
        else
        {
            StatusText.Content = "Invalid License Key.";
        }
    }
}
