using System.Windows;

namespace SmartConfig_WPF;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
