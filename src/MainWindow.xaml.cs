/*
 * Hosts the launcher window, where each toolbar button either brings an already open child window
 * to the front or creates a new one, tracked through the public static flags. The two scan buttons
 * start a worker thread that sleeps briefly and then returns to the UI thread. There StartSdk
 * creates the SDK COM object, reads which hardware is present and the device type, and either
 * opens a scan window or fills the problem popup grid with one row per checked device. The SDK
 * outputs are kept in public static fields, and the SDK object is also stored in App.mylsrSdk.
 * Closing is cancelled while an open scan window's Test_FileSave returns false.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Intersoft.Client.UI.Data;
using LsrSdkLib;

namespace WelraTro
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Class identifier passed to Type.GetTypeFromCLSID so StartSdk can create the SDK COM
        /// object.
        /// </summary>
        private static readonly Guid LsrSdkClassId = new Guid("8E5D415A-29BE-4033-95B7-E1D4B1897767");

        private static LanguageConverter customLanguage = new LanguageConverter();

        /// <summary>
        /// Filled as out values by InitSDK, where 1 means present; StartSdk treats the device as
        /// usable only if the first two are both 1.
        /// </summary>
        public static int bComDeviceExist = 0;
        public static int bImageDeviceExist = 0;
        public static int bHeelCameraExist = 0;
        public static int bFrontalCameraExist = 0;
        /// <summary>
        /// Reset to 0 before each InitSDK call; a nonzero value afterwards makes the device
        /// unusable and switches the warning text.
        /// </summary>
        public static int bLockPin = 0;
        /// <summary>
        /// Device type from GetDeviceType: 0 to 3 opens a scan window (1 sets IsDuo, 2 sets
        /// IsZendalixX), above 3 shows a version error, and below 0 does nothing.
        /// </summary>
        public static int nDeviceType = 1;
        /// <summary>
        /// Open-window flags checked by the button handlers; bScanWndOpen is set in StartSdk and
        /// shared by both scan buttons, while the others are not set in this class.
        /// </summary>
        public static bool bScanWndOpen = false;
        public static bool bOpenWndOpen = false;
        public static bool bSendWndOpen = false;
        public static bool bConvertWndOpen = false;
        public static bool bHelpWndOpen = false;
        /// <summary>
        /// The most recent SDK instance created by StartSdk.
        /// </summary>
        public static LSR_SDK mylsrSdk = null;
        public static LSR_SDK mylsrSdk2 = null;

        private ScanWnd scanWnd;
        private ScanWnd2Scan scanWnd2;
        /// <summary>
        /// Result of the most recent StartSdk device check.
        /// </summary>
        private bool bDeviceIsOK;
        private OpenWnd openWnd;
        private FtpWnd ftpwnd;
        private ConvertWnd convertWnd;

        /// <summary>
        /// Rows bound to the problem grid, rebuilt on each ShowDeviceProblems call.
        /// </summary>
        private ObservableCollection<WrongDevice> WrongDevice_Collection = new ObservableCollection<WrongDevice>();

        /// <summary>
        /// Win32 ShellExecute from shell32, used by Help_Click to open the help PDF with its
        /// associated program.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpszOp, string lpszFile, string lpszParams, string lpszDir, ShowWindowCommands FsShowCmd);

        /// <summary>
        /// Tooltips, the warning text and the grid headers are looked up in LanguageConverter by
        /// numeric index.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            BtnScan.ToolTip = LanguageConverter.Convert(0);
            BtnScan2.ToolTip = LanguageConverter.Convert(5);
            BtnOpen.ToolTip = LanguageConverter.Convert(1);
            BtnSend.ToolTip = LanguageConverter.Convert(2);
            BtnConvert.ToolTip = LanguageConverter.Convert(3);
            BtnHelp.ToolTip = LanguageConverter.Convert(4);
            Warningtext.Text = LanguageConverter.Convert(8);
            gridview.Columns[0].Header = LanguageConverter.Convert(9);
            gridview.Columns[1].Header = LanguageConverter.Convert(10);
            gridview.Columns[2].Header = LanguageConverter.Convert(11);
        }

        public static LanguageConverter LanguageConverter
        {
            get { return customLanguage; }
        }

        /// <summary>
        /// Centres the window horizontally in the work area and pins it to the top edge; for
        /// example, a 1920-wide work area and an 800-wide window give Left = 560. When
        /// App.bCommandLine is 1, a scan starts at once, using the two-scan window if
        /// App.InitInfo.ScanWnd is 2.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            double workWidth = SystemParameters.WorkArea.Width;
            Top = 1;
            Left = (workWidth - Width) / 2;

            if (App.bCommandLine == 1 && App.InitInfo.ScanWnd == 2)
                BtnDoubleScan_Click(BtnScan2, e);
            else if (App.bCommandLine == 1)
                BtnScan_Click(BtnScan, e);
        }

        /// <summary>
        /// Returns the first file in path matching the filename wildcard, or null when the folder
        /// is missing or has no match; "first" follows the order returned by Directory.GetFiles.
        /// </summary>
        private static string FindFile(string filename, string path)
        {
            if (!Directory.Exists(path))
                return null;

            string[] files = Directory.GetFiles(path, filename);
            if (files.Length < 1)
                return null;
            return files[0];
        }

        /// <summary>
        /// Runs on the worker thread started by BtnScan_Click. After the 200 ms sleep,
        /// Dispatcher.Invoke runs the SDK start and window creation on the UI thread and blocks
        /// this thread until that finishes.
        /// </summary>
        private void InitDevice()
        {
            Thread.Sleep(200);
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (!StartSdk(1, busyindicator))
                    return;

                if (nDeviceType >= 0 && nDeviceType <= 3)
                {
                    scanWnd = new ScanWnd();
                    // Both flags come from the same type value, so at most one is true; types 0
                    // and 3 leave both false.
                    scanWnd.IsDuo = nDeviceType == 1;
                    scanWnd.IsZendalixX = nDeviceType == 2;
                    scanWnd.HasHeelCamera = bHeelCameraExist == 1;
                    scanWnd.HasFrontalCamera = bFrontalCameraExist == 1;
                    scanWnd.Show();
                }
                else if (nDeviceType > 3)
                {
                    MessageBox.Show("Get Device Version Failed.");
                }
            }));
        }

        /// <summary>
        /// Same sequence as InitDevice, but starts the SDK in mode 2, clears the second busy
        /// indicator and opens a ScanWnd2Scan window.
        /// </summary>
        private void InitDevice2()
        {
            Thread.Sleep(200);
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (!StartSdk(2, busyindicator2))
                    return;

                if (nDeviceType >= 0 && nDeviceType <= 3)
                {
                    scanWnd2 = new ScanWnd2Scan();
                    scanWnd2.IsDuo = nDeviceType == 1;
                    scanWnd2.IsZendalixX = nDeviceType == 2;
                    scanWnd2.HasHeelCamera = bHeelCameraExist == 1;
                    scanWnd2.HasFrontalCamera = bFrontalCameraExist == 1;
                    scanWnd2.Show();
                }
                else if (nDeviceType > 3)
                {
                    MessageBox.Show("Get Device Version Failed.");
                }
            }));
        }

        /// <summary>
        /// Creates a new SDK COM object on every call and initialises it in the given mode, which
        /// fills the static presence flags and the device type. The device is usable only when the
        /// serial and image flags are both 1 and bLockPin is 0; for example, values 1, 1, 1 fail
        /// because of the lock pin. The busy indicator is cleared whether or not the check passes.
        /// </summary>
        private bool StartSdk(int mode, BusyIndicator.BusyIndicator indicator)
        {
            mylsrSdk = App.mylsrSdk = (LSR_SDK)Activator.CreateInstance(Type.GetTypeFromCLSID(LsrSdkClassId));
            bLockPin = 0;
            mylsrSdk.InitSDK(mode, out bComDeviceExist, out bImageDeviceExist, out bHeelCameraExist, out bFrontalCameraExist, out bLockPin);
            mylsrSdk.GetDeviceType(out nDeviceType);

            bDeviceIsOK = bComDeviceExist == 1 && bImageDeviceExist == 1 && bLockPin == 0;
            indicator.IsBusy = false;

            if (!bDeviceIsOK)
            {
                ShowDeviceProblems();
                return false;
            }

            // On success the problem popup is closed, and bScanWndOpen becomes true only for the
            // types that the callers open a window for, so a type above 3 leaves both scan buttons
            // able to retry.
            DeviceInfo.IsOpen = false;
            bScanWndOpen = nDeviceType >= 0 && nDeviceType <= 3;
            return true;
        }

        /// <summary>
        /// Shows the generic warning, replaced by the lock-pin message when bLockPin is nonzero,
        /// then lists all three checked devices with a right or wrong image each and opens the
        /// popup.
        /// </summary>
        private void ShowDeviceProblems()
        {
            Warningtext.Text = LanguageConverter.Convert(8);
            if (bLockPin != 0)
                Warningtext.Text = LanguageConverter.Convert(39);

            // Clearing first keeps repeated failed attempts from stacking duplicate rows.
            WrongDevice_Collection.Clear();

            WrongDevice device = new WrongDevice();
            device.DeviceName = "USB-SERIAL CH340";
            device.DeviceDescription = LanguageConverter.Convert(12);
            device.SetLoadImageByState(bComDeviceExist == 1);
            WrongDevice_Collection.Add(device);

            device = new WrongDevice();
            device.DeviceName = "ScanPod3D USB2.0 Camera";
            device.DeviceDescription = LanguageConverter.Convert(13);
            device.SetLoadImageByState(bImageDeviceExist == 1);
            WrongDevice_Collection.Add(device);

            device = new WrongDevice();
            device.DeviceName = "Lock Pin";
            device.DeviceDescription = LanguageConverter.Convert(14);
            device.SetLoadImageByState(bLockPin == 0);
            WrongDevice_Collection.Add(device);

            (FindName("gridview") as UXGridView).ItemsSource = WrongDevice_Collection;
            DeviceInfo.IsOpen = true;
        }

        /// <summary>
        /// If a scan window is already flagged open, this restores and activates it instead of
        /// starting another. Otherwise initialisation runs on a new thread, and the busy indicator
        /// is set right after Start while the worker is still in its sleep.
        /// </summary>
        private void BtnScan_Click(object sender, RoutedEventArgs e)
        {
            if (bScanWndOpen)
            {
                if (scanWnd != null)
                {
                    scanWnd.WindowState = WindowState.Normal;
                    scanWnd.Activate();
                }
                return;
            }

            Thread thread = new Thread(InitDevice);
            thread.Start();
            busyindicator.IsBusy = true;
        }

        private void BtnDoubleScan_Click(object sender, RoutedEventArgs e)
        {
            // Checks the same bScanWndOpen flag as BtnScan_Click, and restores scanWnd2 only if it
            // has been created.
            if (bScanWndOpen)
            {
                if (scanWnd2 != null)
                {
                    scanWnd2.WindowState = WindowState.Normal;
                    scanWnd2.Activate();
                }
                return;
            }

            Thread thread = new Thread(InitDevice2);
            thread.Start();
            busyindicator2.IsBusy = true;
        }

        /// <summary>
        /// The open, send and convert buttons follow one pattern: restore the existing window when
        /// its flag is set, otherwise create and show a new one.
        /// </summary>
        private void BtnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (bOpenWndOpen)
            {
                if (openWnd != null)
                {
                    openWnd.WindowState = WindowState.Normal;
                    openWnd.Activate();
                }
                return;
            }

            openWnd = new OpenWnd();
            openWnd.Show();
        }

        private void BtnSend_Click(object sender, RoutedEventArgs e)
        {
            if (bSendWndOpen)
            {
                if (ftpwnd != null)
                {
                    ftpwnd.WindowState = WindowState.Normal;
                    ftpwnd.Activate();
                }
                return;
            }

            ftpwnd = new FtpWnd();
            ftpwnd.Show();
        }

        private void BtnConvert_Click(object sender, RoutedEventArgs e)
        {
            if (bConvertWndOpen)
            {
                if (convertWnd != null)
                {
                    convertWnd.WindowState = WindowState.Normal;
                    convertWnd.Activate();
                }
                return;
            }

            convertWnd = new ConvertWnd();
            convertWnd.Show();
        }

        /// <summary>
        /// Opens the first PDF found in the Customize\Help_File folder under the application base
        /// directory through the shell.
        /// </summary>
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string helpDir = baseDir + "Customize\\Help_File\\";
            string helpFile = FindFile("*.pdf", helpDir);
            ShellExecute(IntPtr.Zero, "open", helpFile, null, null, ShowWindowCommands.SW_SHOWNORMAL);
        }

        /// <summary>
        /// Acts only once a scan window has been opened, and cancels closing if either scan
        /// window's Test_FileSave returns false; both windows are asked even when the first has
        /// already cancelled.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!bScanWndOpen)
                return;

            if (nDeviceType >= 0 && nDeviceType <= 3)
            {
                if (scanWnd != null && !scanWnd.Test_FileSave())
                    e.Cancel = true;
                if (scanWnd2 != null && !scanWnd2.Test_FileSave())
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// DragMove moves the window with the mouse and needs the left button to be pressed.
        /// </summary>
        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CloseMainWnd(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Row model for the device problem grid; its property setters raise PropertyChanged only
        /// when the value actually changes.
        /// </summary>
        public class WrongDevice : INotifyPropertyChanged
        {
            private bool _bLoadOk = true;
            private string _sImagePath = "";
            private string _sDeviceName = "";
            private string _sDeviceDescription = "";

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Writes the image path field directly, so no PropertyChanged is raised;
            /// ShowDeviceProblems calls it before adding the row to the collection.
            /// </summary>
            public void SetLoadImageByState(bool bOk)
            {
                _bLoadOk = bOk;
                _sImagePath = _bLoadOk ? "image/Isright.png" : "image/Iswrong.png";
            }

            public string ImagePath
            {
                get { return _sImagePath; }
                set
                {
                    if (_sImagePath != value)
                    {
                        _sImagePath = value;
                        OnPropertyChanged("ImagePath");
                    }
                }
            }

            public string DeviceName
            {
                get { return _sDeviceName; }
                set
                {
                    if (_sDeviceName != value)
                    {
                        _sDeviceName = value;
                        OnPropertyChanged("DeviceName");
                    }
                }
            }

            public string DeviceDescription
            {
                get { return _sDeviceDescription; }
                set
                {
                    if (_sDeviceDescription != value)
                    {
                        _sDeviceDescription = value;
                        OnPropertyChanged("DeviceDescription");
                    }
                }
            }

            /// <summary>
            /// Copies the handler to a local before the null check, so an unsubscribe on another
            /// thread cannot null it between the check and the call.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Show-window codes passed to ShellExecute; several names share one value, for example
        /// SW_NORMAL and SW_SHOWNORMAL are both 1.
        /// </summary>
        public enum ShowWindowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_MAX = 10,
        }
    }
}
