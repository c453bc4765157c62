/*
 * Shows two result images side by side, loaded through ReportWnd.LoadResultImage when the window
 * loads. Its handlers close the window or drag it.
 */
using System.Windows;
using System.Windows.Input;

namespace WelraTro
{
    public partial class CompareAnotateWnd : Window
    {
        public CompareAnotateWnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// nFather is not read. The owner becomes the active open window; if several report active,
        /// the last one in the collection wins, and if none does, Owner is left unchanged.
        /// </summary>
        public void SetFather(int nFather)
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window.IsActive)
                    Owner = window;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CompareLeft.Source = ReportWnd.LoadResultImage("300_L.png");
            CompareRight.Source = ReportWnd.LoadResultImage("300_R.png");
        }

        private void CloseMainWnd(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
