// Stand-in for Intersoft ClientUI (commercial, not available here): text, password, label, group, layout and busy controls.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Intersoft.Client.UI.Controls
{
    public class UXTextBox : TextBox
    {
        readonly Watermark mark;

        public UXTextBox()
        {
            mark = new Watermark(this);
            Loaded += (s, e) => { if (VisualTreeHelper.GetParent(mark) == null) AdornerLayer.GetAdornerLayer(this)?.Add(mark); };
            Unloaded += (s, e) => (VisualTreeHelper.GetParent(mark) as AdornerLayer)?.Remove(mark);
            IsVisibleChanged += (s, e) => mark.InvalidateVisual();
        }

        public string WatermarkText { get => mark.Text; set { mark.Text = value; mark.InvalidateVisual(); } }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            mark.InvalidateVisual();
        }

        class Watermark : Adorner
        {
            public string Text;

            public Watermark(TextBox box) : base(box) { IsHitTestVisible = false; }

            protected override void OnRender(DrawingContext dc)
            {
                var box = (TextBox)AdornedElement;
                if (string.IsNullOrEmpty(Text) || box.Text.Length > 0 || !box.IsVisible)
                    return;
                var typeface = new Typeface(box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch);
                dc.DrawText(new FormattedText(Text, CultureInfo.CurrentCulture, box.FlowDirection, typeface, box.FontSize, Brushes.Gray, VisualTreeHelper.GetDpi(this).PixelsPerDip),
                    new Point(box.BorderThickness.Left + box.Padding.Left + 2, box.BorderThickness.Top + box.Padding.Top + 1));
            }
        }
    }

    public class UXPasswordBox : Decorator
    {
        readonly PasswordBox box = new PasswordBox();

        public UXPasswordBox() { Child = box; }

        public string Password { get => box.Password; set => box.Password = value; }
    }

    public class FieldLabel : HeaderedContentControl { }

    public class GroupBox : System.Windows.Controls.GroupBox { }

    public class StylishLabel : Label { }

    public class UXScrollViewer : ScrollViewer { }

    public class UXBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(UXBusyIndicator));

        static UXBusyIndicator()
        {
            var grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var cover = new FrameworkElementFactory(typeof(Border));
            cover.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            cover.SetBinding(VisibilityProperty, new Binding(nameof(IsBusy)) { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
            var bar = new FrameworkElementFactory(typeof(ProgressBar));
            bar.SetValue(ProgressBar.IsIndeterminateProperty, true);
            bar.SetValue(WidthProperty, 120.0);
            bar.SetValue(HeightProperty, 14.0);
            cover.AppendChild(bar);
            grid.AppendChild(cover);
            var template = new ControlTemplate(typeof(UXBusyIndicator)) { VisualTree = grid };
            template.Seal();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UXBusyIndicator), new FrameworkPropertyMetadata(typeof(UXBusyIndicator)));
            TemplateProperty.OverrideMetadata(typeof(UXBusyIndicator), new FrameworkPropertyMetadata(template));
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
    }
}

namespace Intersoft.Client.UI.Controls.Interactivity
{
    public class UXStackPanel : StackPanel { }
}

namespace Intersoft.Client.UI.Layout
{
    public class DockPanel : System.Windows.Controls.DockPanel { }
}
