/*
 * Declares one static ScottPlot colour for MainWindow: opaque orange, from red 255, green 128,
 * blue 0 and alpha 255.
 */
using ScottPlot;
using SmartConfig_WPF;
using SmartConfig_WPF.Properties;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SmartConfig_WPF;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    private static ScottPlot.Color CollorSeries3 = new(255, 128, 0, 255);
}
