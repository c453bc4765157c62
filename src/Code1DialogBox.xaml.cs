/*
 * Shows a dialog that saves a PNG of the whole primary screen to the desktop once its content is
 * first rendered, using _strScreenShotName as the file name. Its OK button closes it with a true
 * result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;

namespace WelraTro
{
    public partial class Code1DialogBox : Window
    {
        /// <summary>
        /// Must be set before the window is shown, because it is read when rendering completes.
        /// </summary>
        public string _strScreenShotName = "";

        public Code1DialogBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ContentRendered fires after the first render, so the dialog is already on screen and can
        /// appear in the capture.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Only the primary monitor's bounds are captured, so other screens are left out.
            System.Drawing.Rectangle area = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), _strScreenShotName);
            using (Bitmap bitmap = new Bitmap(area.Width, area.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(area.Location, System.Drawing.Point.Empty, area.Size);
                bitmap.Save(filepath, ImageFormat.Png);
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
