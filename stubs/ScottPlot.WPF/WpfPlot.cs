// Stand-in for ScottPlot.WPF's WpfPlot: shows its ScottPlot.Plot as an image that ScottPlot renders on Refresh.
using System.IO;
using System.Windows.Media.Imaging;

namespace ScottPlot.WPF;

public class WpfPlot : System.Windows.Controls.Image
{
    public Plot Plot { get; } = new();

    public WpfPlot()
    {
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
        Source = bitmap;
    }
}
