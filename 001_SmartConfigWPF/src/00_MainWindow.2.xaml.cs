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
    /// <summary>
    /// Series 1 is opaque blue and series 3 opaque orange.
    /// </summary>
    private static ScottPlot.Color CollorSeries1 = new(0, 0, 255, 255);
    private static ScottPlot.Color CollorSeries3 = new(255, 128, 0, 255);
    /// <summary>
    /// A packed value of zero has zero alpha, so this colour is fully transparent.
    /// </summary>
    private static ScottPlot.Color CollorSeriesTransparent = new(0);
}
