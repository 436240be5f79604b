using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SmartConfig_WPF;

/// <summary>
/// Pressing a button empties the progress bar beside it, so the device reply that fills the bar
/// to 100 shows that the value arrived.
/// </summary>
internal static class ProgressFeedbackBehavior
{
    public static void Attach(Window window)
    {
        // The preview event runs before the button's Click handler, so a handler or a reply that
        // fills the bar is never undone by this reset.
        window.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
    }

    private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // The press may land on the text or border inside a button, so the button is looked up
        // among the ancestors.
        for (DependencyObject current = e.OriginalSource as Visual; current != null; current = VisualTreeHelper.GetParent(current))
        {
            if (current is Button button)
            {
                if (button.IsEnabled && button.Visibility == Visibility.Visible)
                {
                    BeginForButton(button);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Sets the progress bar nearest to the button back to 0. Only bars inside the button's
    /// GroupBox or TabControl count; a button outside both changes nothing.
    /// </summary>
    public static void BeginForButton(Button button)
    {
        DependencyObject boundary = null;
        for (DependencyObject current = button; current != null; current = VisualTreeHelper.GetParent(current))
        {
            if (current is GroupBox or TabItem or TabControl)
            {
                boundary = current;
                break;
            }
        }

        if (boundary == null)
        {
            return;
        }

        // The search moves outward from the button, and the first ancestor holding a visible bar
        // wins, so a bar in the button's own row is taken before one elsewhere in the group.
        for (DependencyObject current = button; current != null; current = VisualTreeHelper.GetParent(current))
        {
            if (current is FrameworkElement container)
            {
                List<ProgressBar> bars = FindVisibleProgressBars(container).ToList();
                if (bars.Count > 0)
                {
                    Point buttonPoint = button.TranslatePoint(
                        new Point(button.ActualWidth / 2D, button.ActualHeight / 2D), container);

                    ProgressBar nearest = bars.OrderBy(bar =>
                    {
                        Point barPoint = bar.TranslatePoint(
                            new Point(bar.ActualWidth / 2D, bar.ActualHeight / 2D), container);
                        double dx = barPoint.X - buttonPoint.X;
                        double dy = barPoint.Y - buttonPoint.Y;
                        return (dx * dx) + (dy * dy);
                    }).First();

                    nearest.Value = 0;
                    return;
                }
            }

            if (current == boundary)
            {
                return;
            }
        }
    }

    private static IEnumerable<ProgressBar> FindVisibleProgressBars(DependencyObject root)
    {
        int count = VisualTreeHelper.GetChildrenCount(root);
        for (int i = 0; i < count; i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(root, i);
            if (child is ProgressBar bar && bar.Visibility == Visibility.Visible)
            {
                yield return bar;
            }

            foreach (ProgressBar descendant in FindVisibleProgressBars(child))
            {
                yield return descendant;
            }
        }
    }
}
