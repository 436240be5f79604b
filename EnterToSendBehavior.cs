/*
 * Makes Enter in a single-line, editable TextBox click the nearest visible, enabled Button.
 * FindActionButton climbs from the TextBox through its ancestors and uses FindVisibleButtons to
 * collect candidates inside each one; at the first level that has any, it picks the button whose
 * center is closest.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SmartConfig_WPF;

internal static class EnterToSendBehavior
{
    public static void Attach(Window window)
    {
        // PreviewKeyDown tunnels down from the window, so the key is seen before the TextBox
        // handles it.
        window.PreviewKeyDown += OnPreviewKeyDown;
    }

    private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Enter with modifiers, multi-line boxes and read-only boxes keep their normal behavior.
        if (e.Key != Key.Enter || Keyboard.Modifiers != ModifierKeys.None ||
            e.OriginalSource is not TextBox textBox || textBox.AcceptsReturn || textBox.IsReadOnly)
        {
            return;
        }

        Button actionButton = FindActionButton(textBox);
        if (actionButton == null || !actionButton.IsEnabled || actionButton.Visibility != Visibility.Visible)
        {
            return;
        }

        // Pushes the typed text to its binding source first, since a default TextBox binding only
        // updates when focus is lost.
        textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        ProgressFeedbackBehavior.BeginForButton(actionButton);
        actionButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, actionButton));
        e.Handled = true;
    }

    private static Button FindActionButton(FrameworkElement source)
    {
        for (DependencyObject current = source; current != null; current = VisualTreeHelper.GetParent(current))
        {
            if (current is FrameworkElement container)
            {
                List<Button> buttons = FindVisibleButtons(container).ToList();
                if (buttons.Count > 0)
                {
                    Point sourcePoint = source.TranslatePoint(
                        new Point(source.ActualWidth / 2D, source.ActualHeight / 2D), container);

                    // Compares squared center distances, because the square root does not change
                    // the ordering.
                    return buttons.OrderBy(button =>
                    {
                        Point buttonPoint = button.TranslatePoint(
                            new Point(button.ActualWidth / 2D, button.ActualHeight / 2D), container);
                        double dx = buttonPoint.X - sourcePoint.X;
                        double dy = buttonPoint.Y - sourcePoint.Y;
                        return (dx * dx) + (dy * dy);
                    }).First();
                }
            }

            // A GroupBox or TabItem is searched but not climbed past, so a button in another
            // section is never chosen.
            if (current is GroupBox or TabItem)
            {
                break;
            }
        }

        return null;
    }

    private static IEnumerable<Button> FindVisibleButtons(DependencyObject root)
    {
        int count = VisualTreeHelper.GetChildrenCount(root);
        for (int i = 0; i < count; i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(root, i);
            // Descends into every child, even hidden or disabled ones, but yields only buttons
            // that are visible and enabled.
            if (child is Button button && button.IsVisible && button.IsEnabled)
            {
                yield return button;
            }

            foreach (Button descendant in FindVisibleButtons(child))
            {
                yield return descendant;
            }
        }
    }
}
