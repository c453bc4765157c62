// Stand-in for Intersoft ClientUI (commercial, not available here): the Aqua buttons, check and radio buttons and menu items.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Intersoft.Client.Framework;

namespace Intersoft.Client.UI.Aqua
{
    public class UXButton : Button
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(UXButton));
        public static readonly DependencyProperty IsToggleButtonProperty = DependencyProperty.Register(nameof(IsToggleButton), typeof(bool), typeof(UXButton));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(UXButton), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static UXButton()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var icon = new FrameworkElementFactory(typeof(Image));
            var button = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(UXButton), 1);
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(Icon)) { RelativeSource = button });
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Content)) { RelativeSource = button });
            content.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(icon);
            panel.AppendChild(content);
            var template = new DataTemplate { VisualTree = panel };
            template.Seal();
            ContentTemplateProperty.OverrideMetadata(typeof(UXButton), new FrameworkPropertyMetadata(template));
        }

        public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public bool IsToggleButton { get => (bool)GetValue(IsToggleButtonProperty); set => SetValue(IsToggleButtonProperty, value); }
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        protected override void OnClick()
        {
            if (IsToggleButton)
                IsChecked = IsChecked != true;
            base.OnClick();
        }
    }

    public class UXFlatButton : UXButton
    {
        public UXFlatButton() { SetResourceReference(StyleProperty, ToolBar.ButtonStyleKey); }
    }

    public class UXHyperlinkButton : UXButton
    {
        public UXHyperlinkButton() { SetResourceReference(StyleProperty, ToolBar.ButtonStyleKey); }
    }

    [ContentProperty(nameof(Items))]
    public class UXDropDownButton : UXButton
    {
        public UXDropDownButton() { ContextMenu = new ContextMenu { PlacementTarget = this, Placement = PlacementMode.Bottom }; }

        public ItemCollection Items => ContextMenu.Items;

        protected override void OnClick()
        {
            base.OnClick();
            ContextMenu.IsOpen = true;
        }
    }

    public class UXMenuItem : MenuItem
    {
        public new event ISRoutedEventHandler Click;

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new ISRoutedEventArgs(ClickEvent, this));
        }
    }

    public interface UXToggleButton
    {
        event ISRoutedEventHandler Checked;
    }

    public class UXFlatToggleButton : ToggleButton, UXToggleButton
    {
        public UXFlatToggleButton() { SetResourceReference(StyleProperty, ToolBar.ToggleButtonStyleKey); }

        public bool? CheckedState { get => IsChecked; set => IsChecked = value; }
        public new event ISRoutedEventHandler Checked, Click;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            Checked?.Invoke(this, new ISRoutedEventArgs(CheckedEvent, this));
        }

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new ISRoutedEventArgs(ClickEvent, this));
        }
    }

    public class UXCheckBox : CheckBox, UXToggleButton
    {
        public bool? CheckedState { get => IsChecked; set => IsChecked = value; }
        public new event ISRoutedEventHandler Checked, Click;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            Checked?.Invoke(this, new ISRoutedEventArgs(CheckedEvent, this));
        }

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new ISRoutedEventArgs(ClickEvent, this));
        }
    }

    public class UXRadioButton : RadioButton, UXToggleButton
    {
        public bool? CheckedState { get => IsChecked; set => IsChecked = value; }
        public new event ISRoutedEventHandler Checked, Click;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            Checked?.Invoke(this, new ISRoutedEventArgs(CheckedEvent, this));
        }

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new ISRoutedEventArgs(ClickEvent, this));
        }
    }
}

namespace Intersoft.Client.UI.Aqua.UXInput
{
    public class UXSliderBar : Slider { }

    public class UXDateTimeUpDown : DatePicker { }
}
