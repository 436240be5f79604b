/*
 * Button handlers that act on the window containing this control, found each time with
 * Window.GetWindow.
 */
using System.Windows;
using System.Windows.Controls;

namespace SmartConfig_WPF.UserControls;

/// <summary>
/// Interaction logic for CommandBar.xaml
/// </summary>
public partial class CommandBar : System.Windows.Controls.UserControl
{
    public CommandBar()
    {
        InitializeComponent();
    }

    private void btnClose_Click(object sender, RoutedEventArgs e)
    {
        Window.GetWindow(this).Close();
    }

    /// <summary>
    /// Toggles the window state: a maximized window returns to Normal, and any other state,
    /// minimized included, becomes Maximized.
    /// </summary>
    private void btnMaximize_Click(object sender, RoutedEventArgs e)
    {
        Window window = Window.GetWindow(this);

        if (window.WindowState == WindowState.Maximized)
        {
            window.WindowState = WindowState.Normal;
        }
        else
        {
            window.WindowState = WindowState.Maximized;
        }
    }

    private void btnMinimize_Click(object sender, RoutedEventArgs e)
    {
        Window.GetWindow(this).WindowState = WindowState.Minimized;
    }
}
