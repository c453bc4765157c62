/*
 * Lets the user pick a .usl file, loads it through this window's own SDK instance and lists left
 * and right values per item in a grid. The window registers as the scan-state callback on load and
 * unregisters on closing, keeping MainWindow.bOpenWndOpen true in between. LoadResult reports
 * through Analyze_Data, which fills _results, and through Scan_State, which shows or hides the
 * side columns. The grid is bound to whatever _results holds once LoadResult returns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LsrSdkLib;

namespace WelraTro
{
    public partial class OpenWnd : Window, ICallBack_ScanState
    {
        private LSR_SDK mylsrSdk = new LSR_SDK();
        /// <summary>
        /// Keyed by analysis type and sorted ascending, so rows appear in type order. Each value
        /// holds the left text at index 0 and the right text at index 1.
        /// </summary>
        private SortedDictionary<int, string[]> _results = new SortedDictionary<int, string[]>();

        public OpenWnd()
        {
            InitializeComponent();
            // Button and header texts come from entries 1 and 25 of the language file.
            BtnOpen.Content = MainWindow.LanguageConverter.Convert(1);
            gridview.Columns[0].Header = MainWindow.LanguageConverter.Convert(25);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow.bOpenWndOpen = true;
            mylsrSdk.Advise_ScanState(this);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            mylsrSdk.Unadvise_ScanState();
            MainWindow.bOpenWndOpen = false;
        }

        private void BtnOpen_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Usl Files(*.usl)|*.usl";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() != true)
                return;

            filename.Text = dialog.FileName;
            // Cleared first so rows from a previously opened file do not remain.
            _results.Clear();
            mylsrSdk.LoadResult(dialog.FileName);
            // Each key is cast to ScanWnd.CScanStateSink.AnalyzeData to give the row its name; a
            // side that was never reported stays null.
            gridview.ItemsSource = _results.Select(r => new { Name = ((ScanWnd.CScanStateSink.AnalyzeData)r.Key).ToString(), Left = r.Value[0], Right = r.Value[1] }).ToList();
        }

        void ICallBack_ScanState.Scan_State(int nStateLeft, int nStateRight)
        {
            // Only state 2 shows a side's column; any other state collapses it.
            gridview.Columns[1].Visibility = nStateLeft == 2 ? Visibility.Visible : Visibility.Collapsed;
            gridview.Columns[2].Visibility = nStateRight == 2 ? Visibility.Visible : Visibility.Collapsed;
        }

        unsafe void ICallBack_ScanState.Analyze_Data(int nType, int nIndex, ref byte pData, int nCount)
        {
            // The first value for a type creates its two-slot array.
            if (!_results.ContainsKey(nType))
                _results[nType] = new string[2];
            fixed (byte* _pData = &pData)
                _results[nType][nIndex] = new string((char*)_pData, 0, nCount);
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
