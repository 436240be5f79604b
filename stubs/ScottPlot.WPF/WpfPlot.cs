// Stand-in for ScottPlot.WPF's WpfPlot: shows its ScottPlot.Plot as an image that ScottPlot renders on Refresh.
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ScottPlot.WPF;

/// <summary>
/// A border that takes the space its panel gives it and shows the plot rendered at that size.
/// </summary>
public class WpfPlot : Border
{
    private readonly System.Windows.Controls.Image image = new() { Stretch = Stretch.Fill };

    public Plot Plot { get; } = new();

    public WpfPlot()
    {
        MinHeight = 200;
        Child = image;
        SizeChanged += (sender, e) => Refresh();
    }

    public void Refresh()
    {
        int width = (int)ActualWidth, height = (int)ActualHeight;
        if (width < 1 || height < 1) return;

        var bitmap = new BitmapImage();
        bitmap.BeginInit();
        bitmap.CacheOption = BitmapCacheOption.OnLoad;
        bitmap.StreamSource = new MemoryStream(Plot.GetImageBytes(width, height, ImageFormat.Png));
        bitmap.EndInit();
        image.Source = bitmap;
    }
}
