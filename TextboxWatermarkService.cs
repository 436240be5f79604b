using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace SmartConfig_WPF
{
    /// <summary>
    /// WatermarkService provides an attached "Watermark" property that can be used to
    /// display hint text in a TextBox when the TextBox is empty along with a custom adorner
    /// that draws the watermark using the TextBox's actual font. This ensures the watermark
    /// matches the textbox typography (fonttype, color, etc).
    /// </summary>
    public static class WatermarkService
    {
        /// <summary> Dependency property used to hold the watermark text on TextBox instances. </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark",
            typeof(string),
            typeof(WatermarkService),
            new PropertyMetadata(null, OnWatermarkChanged));

        /// <summary> Attach the watermark text to a TextBox. </summary>
        public static void SetWatermark(UIElement element, string value) => element.SetValue(WatermarkProperty, value);

        /// <summary> Gett the attached watermark text (if any). </summary>
        public static string GetWatermark(UIElement element) => (string)element.GetValue(WatermarkProperty);



        /* Local Subroutine used exclusively in this class for Watermark Program Flow */

        /// <summary> When the watermark is set, wire up event handlers and attach the adorner for the TextBox. </summary>
        private static void OnWatermarkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox tb) return;

            // Remove before add so that setting the watermark again never stacks duplicate
            // handlers on the same TextBox.
            tb.Loaded -= Tb_Loaded;
            tb.Loaded += Tb_Loaded;

            tb.TextChanged -= Tb_AnyChangeUpdate;
            tb.TextChanged += Tb_AnyChangeUpdate;

            // Focus changes count as updates because the hint hides while the box has keyboard
            // focus, even when it is empty.
            tb.GotKeyboardFocus -= Tb_AnyChangeUpdate;
            tb.GotKeyboardFocus += Tb_AnyChangeUpdate;

            tb.LostKeyboardFocus -= Tb_AnyChangeUpdate;
            tb.LostKeyboardFocus += Tb_AnyChangeUpdate;

            tb.IsVisibleChanged -= Tb_IsVisibleChanged;
            tb.IsVisibleChanged += Tb_IsVisibleChanged;

            tb.SizeChanged -= Tb_SizeChanged;
            tb.SizeChanged += Tb_SizeChanged;

            // A hint already shown keeps the text it was made with, so it gives way to the new one.
            if (GetExistingAdorner(tb) is WatermarkAdorner shown) AdornerLayer.GetAdornerLayer(tb).Remove(shown);
            // Runs now for boxes already in the tree; before load the layer is null and Tb_Loaded
            // retries.
            UpdateAdorner(tb);
        }


        /// <summary>
        /// A non-TextBox sender becomes null here, and UpdateAdorner returns on null.
        /// </summary>
        private static void Tb_Loaded(object? sender, RoutedEventArgs e) => UpdateAdorner(sender as TextBox);

        private static void Tb_AnyChangeUpdate(object? sender, EventArgs e) => UpdateAdorner(sender as TextBox);

        private static void Tb_IsVisibleChanged(object? sender, DependencyPropertyChangedEventArgs e) => UpdateAdorner(sender as TextBox);

        private static void Tb_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            // Force the adorner to re-layout so it keeps left padding matching the TextBox.
            if (GetExistingAdorner(sender as TextBox) is WatermarkAdorner adorner)
            {
                adorner.InvalidateVisual();
            }
        }


        /* Utility Subroutines used exclusively in this class for Watermark Adorner Operation. */
        /// <summary> (Re)apply the adorner to the TextBox. Adds the adorner when the TextBox is empty and has no keyboard focus, removes it when the TextBox has text or focus. </summary>
        private static void UpdateAdorner(TextBox? tb)
        {
            if (tb is null) return;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(tb);
            // There is no adorner layer until the box sits in a visual tree with an
            // AdornerDecorator, so skip until Loaded.
            if (layer is null) return;

            bool hasText = !string.IsNullOrEmpty(tb.Text);
            bool hasFocus = tb.IsKeyboardFocusWithin;
            // Show only when the box is empty, unfocused, visible and has non-empty watermark
            // text.
            bool visible = !hasText && !hasFocus && tb.IsVisible && !string.IsNullOrEmpty(GetWatermark(tb));

            WatermarkAdorner? existing = GetExistingAdorner(tb);
            if (visible)
            {
                // Add only when none exists, so repeated events never stack hint adorners.
                if (existing is null) layer.Add(new WatermarkAdorner(tb, GetWatermark(tb)));
            }
            else
            {
                if (existing is not null) layer.Remove(existing);
            }
        }

        /// <summary> Return any WatermarkAdorner currently applied to the TextBox (or null). </summary>
        private static WatermarkAdorner? GetExistingAdorner(TextBox tb)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(tb);
            if (layer is null) return null;
            // GetAdorners returns null when the element has no adorners, so use an empty array
            // instead.
            Adorner[]? adorners = (layer.GetAdorners(tb) is Adorner[] adornerArray) ? adornerArray : [];
            return (adorners is Adorner[] && adorners is not null) ? adorners.OfType<WatermarkAdorner>().FirstOrDefault() : null;
        }



        /// <summary> Adorner subclass that draws wraped watermark text respecting the TextBox left padding tabstop and tab</summary>
        private class WatermarkAdorner : Adorner    //TextBoxes typography, lefttoright wrapping.
        {
            private readonly TextBlock _text;

            private readonly TextBox _tb;

            public WatermarkAdorner(TextBox tb, string watermark) : base(tb)
            {
                _tb = tb;
                _text = new()
                {
                    Text = watermark,
                    TextWrapping = TextWrapping.Wrap,
                    Foreground = Brushes.Gray,
                    IsHitTestVisible = false,
                    SnapsToDevicePixels = true,
                    FontFamily = tb.FontFamily,
                    FontSize = tb.FontSize,
                    FontStyle = tb.FontStyle,
                    FontWeight = tb.FontWeight,
                    FontStretch = tb.FontStretch,
                    TextAlignment = tb.TextAlignment
                };
                // Display mode keeps the small grey text pixel-snapped, in line with
                // SnapsToDevicePixels.
                TextOptions.SetTextFormattingMode(_text, TextFormattingMode.Display);
                AddVisualChild(_text);
            }

            /// <summary>
            /// The TextBlock is the only visual child, so any index returns it.
            /// </summary>
            protected override int VisualChildrenCount => 1;
            protected override Visual GetVisualChild(int index) => _text;

            protected override Size MeasureOverride(Size constraint)
            {
                // Calculate but, where text starts at first character and make it wrap within the tabstop and zero margins window.
                Rect startRect = _tb.GetRectFromCharacterIndex(0, true);
                // The character rect can be NaN before layout or when empty, so start at 0 then.
                double left = double.IsNaN(startRect.X) ? 0 : startRect.X;
                double top = double.IsNaN(startRect.Y) ? 0 : startRect.Y;

                // available width and height from that startpoint to the right edge of the TextBove minus small right padding
                double maxWidth = Math.Max(0, _tb.ActualWidth - left - 2.0);
                double maxHeight = Math.Max(0, _tb.ActualHeight - top - 2.0);

                _text.MaxWidth = maxWidth;
                _text.Measure(new Size(maxWidth, maxHeight));
                // Claims the TextBox's full size so the adorner covers it exactly.
                return _tb.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                // Calculate the position and arrange with same as measure rect.
                Rect startRect = _tb.GetRectFromCharacterIndex(0, true);
                double left = double.IsNaN(startRect.X) ? 0 : startRect.X;
                double top = double.IsNaN(startRect.Y) ? 0 : startRect.Y;

                // The same rect as MeasureOverride, but based on finalSize, so both match once the
                // adorner fills the box.
                double maxWidth = Math.Max(0, finalSize.Width - left - 2.0);
                double maxHeight = Math.Max(0, finalSize.Height - top - 2.0);

                _text.Arrange(new Rect(new Point(left, top), new Size(maxWidth, maxHeight)));
                return finalSize;
            }
        }
    }
}
