using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WelraTro
{
    /// <summary>
    /// Modal dialog that asks for an order name. On OK it creates the order folder and appends a
    /// row to List_RequestInfo_ALL.
    /// </summary>
    public class Main : Window
    {
        public static string filename = "";
        public static string D_FILE = null;
        public static string granularityCount = "";
        public static bool isLoaded = false;
        public static bool isanalyzed = false;
        public static bool isSavedPrefab = false;
        public static bool islock = true;
        public static bool isWheel = true;
        public static readonly DataTable List_RequestInfo_ALL = NewRequestTable();
        public static readonly ViewSource ViewSourceblock = new ViewSource();

        public static string Check_File = "";
        public static readonly string DxPrint = "2";
        public static readonly string OldPrint = "1";
        public static string VER = "0";
        public static int Install_Check = -1;
        public static Uri Install_OrthoReport = null;
        public static string Path_Install_OrthoReport = "";
        public static string Path_Install_Ver_OrthoReport = "";

        private readonly App app;
        private readonly TextBox FileNameBox = new TextBox { Margin = new Thickness(20, 20, 20, 10) };

        public Main(App app)
        {
            this.app = app;
            // Takes the first of the two folders that exists, or "" when neither does.
            Check_File = new[] { "C:\\Program Files\\Orthotics", "C:\\Program Files (x86)\\Orthotics" }.FirstOrDefault(Directory.Exists) ?? "";

            // WPF throws if Owner is set to a window that has not been shown, hence the visibility
            // check.
            if (app.MainWindow != null && app.MainWindow.IsVisible)
                Owner = app.MainWindow;
            Title = "File Name";
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var btnOk = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(0, 0, 20, 20), HorizontalAlignment = HorizontalAlignment.Right };
            btnOk.Click += BtnOk_Click;
            Content = new StackPanel { Children = { FileNameBox, btnOk } };
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            string name = FileNameBox.Text.Trim();
            // An empty name, or one with characters invalid in a file name, is ignored and the
            // dialog stays open.
            if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return;

            filename = name;
            // CreateDirectory does nothing if the folder exists, so reusing a name adds another
            // row for the same folder.
            Directory.CreateDirectory(Path.Combine(Program.ORDER_FOLDER, name));
            DataRow row = List_RequestInfo_ALL.NewRow();
            // Column 33 is the last of the 34 columns made in NewRequestTable and holds the name.
            row[33] = name;
            List_RequestInfo_ALL.Rows.Add(row);
            // Points the selection at the row just added.
            app.SelectOrderIndex = List_RequestInfo_ALL.Rows.Count - 1;
            // Setting DialogResult also closes the dialog.
            DialogResult = true;
        }

        private static DataTable NewRequestTable()
        {
            var table = new DataTable("RequestInfo");
            // Columns are unnamed and reached only by index.
            for (int i = 0; i < 34; i++)
                table.Columns.Add();
            return table;
        }

        public class ViewSource
        {
            public ImageSource Dorsal, Plantar, Medial, Lateral, Toe, Heel, Med45, Lat45;
        }
    }
}
