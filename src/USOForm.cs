/*
 * Builds a fixed-width message window in code: a wrapping text block, collapsed until a caller
 * shows it, above a right-aligned OK button that closes the window with a true result.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelraTro
{
    public class USOForm : Window
    {
        public TextBlock MsgTextBlock = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(20), Visibility = Visibility.Collapsed };

        public USOForm(App app)
        {
            // The main window becomes the owner only while it is visible, because WPF rejects an
            // owner that has not been shown; otherwise the form opens without an owner.
            if (app.MainWindow != null && app.MainWindow.IsVisible)
                Owner = app.MainWindow;
            Title = "WelraTro";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // IsDefault lets the Enter key press this button.
            var btnOk = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(0, 0, 20, 20), HorizontalAlignment = HorizontalAlignment.Right };
            btnOk.Click += (s, e) => DialogResult = true;
            Content = new StackPanel { Children = { MsgTextBlock, btnOk } };
        }
    }
}
