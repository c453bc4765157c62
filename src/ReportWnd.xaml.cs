using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace WelraTro
{
    public partial class ReportWnd : Window
    {
        public ReportWnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// nFather is not read. Owner becomes the active window; if none is active, Owner stays
        /// unset.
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
            // A missing file yields null, which leaves that side blank.
            ReportLeft.Source = LoadResultImage("101_L.png");
            ReportRight.Source = LoadResultImage("101_R.png");
        }

        public static BitmapImage LoadResultImage(string name)
        {
            string folder;
            App.mylsrSdk.GetSavePath(out folder);
            string filepath = Path.Combine(folder, name);
            if (!File.Exists(filepath))
                return null;

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole file at EndInit, so the file is not held open after loading.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.UriSource = new Uri(filepath);
            image.EndInit();
            return image;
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
