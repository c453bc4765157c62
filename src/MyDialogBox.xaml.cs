/*
 * A confirmation dialog whose OK and Cancel buttons set DialogResult to true or false, with a
 * handler that drags the window.
 */
using System.Windows;
using System.Windows.Input;

namespace WelraTro
{
    public partial class MyDialogBox : Window
    {
        public MyDialogBox()
        {
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog; on a window opened with
            // Show it throws.
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
