using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Win32;
using WinForms = System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace WelraTro
{
    /// <summary>
    /// FtpWnd.xaml 的互動邏輯
    /// </summary>
    public partial class FtpWnd : Window
    {
        private SITEINFO siteInfo;
        private SITEINFO HttpsiteInfo;
        /// <summary>
        /// One grid row. The setters notify only on actual change, and _IsFolder is a plain field
        /// with no notification.
        /// </summary>
        public class FtpFile : INotifyPropertyChanged
        {
            String _sFileName = "";
            public bool _IsFolder=false;
            bool _bSelectSend=false;
            double _dbSendProgress=0;

            public bool SelectSend
            {
                set
                {
                    if (_bSelectSend != value)
                    {
                        _bSelectSend = value;
                        OnPropertyChanged("SelectSend");
                    }
                }
                get
                {
                    return _bSelectSend;
                }
            }
            
            public String FtpFileName
            {
                set
                {
                    if (_sFileName != value) 
                    { 
                        _sFileName = value;
                        OnPropertyChanged("FtpFileName");
                    }
                }

                get
                {
                    return _sFileName;
                }
            }

            public double SendProgress
            {
                set
                {
                    if (_dbSendProgress != value)
                    {
                        _dbSendProgress = value;
                        OnPropertyChanged("SendProgress");
                    }
                }

                get
                {
                    return _dbSendProgress;
                }
            }

            protected void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        private ObservableCollection<FtpFile> FtpFile_Collection = new ObservableCollection<FtpFile>();

        public FtpWnd()
        {
            InitializeComponent();

            gpTransmit.Header = MainWindow.LanguageConverter.Convert(280);
            FtpIP.Header = MainWindow.LanguageConverter.Convert(281);			
            Ftpname.Header = MainWindow.LanguageConverter.Convert(282);
            Ftppassword.Header = MainWindow.LanguageConverter.Convert(283);
            AddFile.Content = MainWindow.LanguageConverter.Convert(284);
            AddFolder.Content = MainWindow.LanguageConverter.Convert(285);
            Send.Content = MainWindow.LanguageConverter.Convert(286);
            History.Content = MainWindow.LanguageConverter.Convert(146);           
            gridview.Columns[0].Header = MainWindow.LanguageConverter.Convert(287);
            gridview.Columns[1].Header = MainWindow.LanguageConverter.Convert(288);
            gridview.Columns[2].Header = MainWindow.LanguageConverter.Convert(289); 			
			OpenFtpLog.Content = MainWindow.LanguageConverter.Convert(276);
            FtpInternetConText.Text = MainWindow.LanguageConverter.Convert(277); 
            HttpInternetConText.Text = MainWindow.LanguageConverter.Convert(277);
            FtpServerConText.Text = MainWindow.LanguageConverter.Convert(278);
            SaveSetting.Content = MainWindow.LanguageConverter.Convert(279);			

            // 讀取Ftp設定檔
            FileStream FtpStream = null;
            // A missing or unreadable FTP.dat is ignored. The fields stay empty and siteInfo keeps
            // its default.
            try
            {
                String FTPpath = System.AppDomain.CurrentDomain.BaseDirectory; //取得EXE的路徑
                string filePath_FTP = FTPpath + "FTP.dat"; //檔名
                FtpStream = new FileStream(filePath_FTP, FileMode.Open);

                BinaryFormatter binFormat = new BinaryFormatter();
                siteInfo = (SITEINFO)binFormat.Deserialize(FtpStream);

                ServerIP.Text = siteInfo.ServerIP;
                Username.Text = siteInfo.UserName;
                FTPpassword.Password = siteInfo.PassWord;                
                FtpStream.Close();
                FtpStream = null;
            }
            catch
            {
            }
            // Closes the stream when Deserialize threw after the file was opened.
            if (FtpStream != null)
            {
                FtpStream.Close();
                FtpStream = null;
            }

            FtpStream = null;
            // 讀取Http設定檔
            try
            {
                string HttppathT = System.AppDomain.CurrentDomain.BaseDirectory; //取得EXE的路徑
                string filePath_Http = HttppathT + "Http.dat"; //檔名
                FtpStream = new FileStream(filePath_Http, FileMode.Open);
                BinaryFormatter binFormat = new BinaryFormatter();
                // ServerIP holds the service URL and UserName the target folder. HttpFileU is
                // updated only when the load succeeds.
                HttpsiteInfo = (SITEINFO)binFormat.Deserialize(FtpStream);
                ServiceUrl.Text = HttpsiteInfo.ServerIP;
                TargetFolder.Text = HttpsiteInfo.UserName; 
                HttpFileU.TargetFolder = TargetFolder.Text;
                HttpFileU.ServiceUrl = ServiceUrl.Text;
                FtpStream.Close();
                FtpStream = null;
            }
            catch
            {
            }
            if (FtpStream != null)
            {
                FtpStream.Close();
                FtpStream = null;
            }
            // Removed in Window_Closing; the static event would otherwise keep this window
            // reachable.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
        }

        public void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
            {
                // NetworkAvailabilityChanged is raised off the UI thread, so control updates go
                // through the Dispatcher.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action
                (
                    delegate()
                    {
                        InternetLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/greenlight.png", UriKind.RelativeOrAbsolute));
                        InternetLight_http.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/greenlight.png", UriKind.RelativeOrAbsolute));
                        SaveSetting.IsEnabled = true;
                    }
                ));
               	
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action
                (
                    delegate()
                    {
                        InternetLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                        InternetLight_http.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                        FtpLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                        // Going offline disables Send. Coming back online re-enables only
                        // SaveSetting; Send returns only after an FTP check succeeds.
                        SaveSetting.IsEnabled = false;
                        Send.IsEnabled = false;
                    }
                ));
            }

        }
        public bool CheckFtp(string ftpServerIP, string FtpUserName, string FtpUserPwd)
        {
            bool chkFlag = false;
            string uri = "ftp://" + ftpServerIP + "//";
            try
            {
                GC.Collect();
                System.Net.FtpWebRequest reqFTP = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(new Uri(uri));
                reqFTP.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
                // Gives up after 15 seconds, so the busy indicator clears within that time on an
                // unreachable server.
                reqFTP.Timeout = 15000;
                reqFTP.Credentials = new System.Net.NetworkCredential(FtpUserName, FtpUserPwd);
                reqFTP.UseBinary = true;
                // Active mode: the server opens the data connection back to this machine.
                reqFTP.UsePassive = false;
                // This is a process-wide setting and affects every later web request in the
                // program.
                System.Net.ServicePointManager.DefaultConnectionLimit = 200;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)reqFTP.GetResponse();
                Thread.Sleep(200);
                response.Close();
                chkFlag = true;
            }
            catch
            {
                chkFlag = false;
            }
            return chkFlag;
        }     
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Rect workingArea = System.Windows.SystemParameters.WorkArea;
            double workHeight = workingArea.Height;
            double workWidth = System.Windows.SystemParameters.WorkArea.Width;
            this.Top = 1;
            this.Height = workHeight;
            // The window fills the work-area height at a 4:3 width, capped at the work-area width
            // and centred. For example, a height of 1040 gives a width of about 1386.7; on a
            // 1920-wide area Left is about 266.7, and on a 1280-wide area the width becomes 1280
            // and Left 0.
            double wndWidth = workHeight * 4 / 3;
            if (workWidth < wndWidth)
                this.Width = workWidth;
            else
                this.Width = wndWidth;
            this.Left = (workWidth - this.Width) / 2;

            // These flags are set while this window is open and cleared in Window_Closing.
            MainWindow.bSendWndOpen = true;
            ScanWnd.bSendWndOpen = true;
            ScanWnd2Scan.bSendWndOpen = true;
			HttpFileU.ResourceOverride.EmptyFilesStatus = "   ";
            int dwFlag = 0;
            // This gives the initial state only; later changes arrive through
            // NetworkChange_NetworkAvailabilityChanged.
            bool bConnected = InternetGetConnectedState(ref dwFlag, 0);
            if (bConnected)
            {
                InternetLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/greenlight.png", UriKind.RelativeOrAbsolute));
                InternetLight_http.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/greenlight.png", UriKind.RelativeOrAbsolute));
                SaveSetting.IsEnabled = true;
                Thread oThread = new Thread(new ThreadStart(FtpConnectProcess));
                oThread.Start();
                // The busy indicator is cleared by FtpConnectProcess on both outcomes.
                ftpConnectB.IsBusy = true;
            }
            else
            {
                InternetLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                InternetLight_http.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                FtpLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                SaveSetting.IsEnabled = false;
                Send.IsEnabled = false;
            }

        }

        private void AddFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = true;
            fileDialog.FileName = string.Empty;
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;

            if (fileDialog.ShowDialog() == true)
            {
                foreach (string MyFile in fileDialog.FileNames)
                {
                    FtpFile item = new FtpFile();
                    item.SelectSend = true;
                    item.FtpFileName = MyFile;
                    item.SendProgress = 0.0;
                    FtpFile_Collection.Add(item);
                }
                // Reassigning the same collection is harmless; rows added later reach the grid
                // through the collection's change notifications.
                var grid = this.FindName("gridview") as Intersoft.Client.UI.Data.UXGridView;
                grid.ItemsSource = FtpFile_Collection;
            }
        }

        public void AddFile_Cmd(string[] strFileName, bool isFolder)
        {
            // Duplicate paths are not filtered out; each row is sent separately. Every name in the
            // array gets the same isFolder value.
            for (int i = 0; i < strFileName.Count(); i++)
            {
                FtpFile item = new FtpFile();
                item.SelectSend = true;
                item.FtpFileName = strFileName[i];
                item.SendProgress = 0.0;
                item._IsFolder = isFolder;
                FtpFile_Collection.Add(item);
            }
            var grid = this.FindName("gridview") as Intersoft.Client.UI.Data.UXGridView;
            grid.ItemsSource = FtpFile_Collection;
        }

        Thread MyThread;
        bool _bEnterTransfer = false;
        private void Send_Click(object sender, RoutedEventArgs e)
        {
            // Repeated clicks are ignored until Transfer resets the flag on the UI thread.
            if (_bEnterTransfer)
                return;
            
            // Transfer reads FtpFile_Collection by index on this worker thread. The grid is made
            // non-hit-testable so rows cannot be edited while it runs.
            MyThread = new Thread(new ThreadStart(Transfer));
            MyThread.Start();
            _bEnterTransfer = true;
            gridview.IsHitTestVisible = false;
        }
        void Transfer()
        {           
            // Uses the settings loaded or last saved, not unsaved text in the boxes.
            FtpWeb ftpWeb = new FtpWeb(siteInfo.ServerIP, null, siteInfo.UserName, siteInfo.PassWord);
            String Ftppath = System.AppDomain.CurrentDomain.BaseDirectory;
            string filePath = Ftppath + "FTP_Log.ini";  
          
            for (int i = 0; i < FtpFile_Collection.Count(); i++)
            {
                if (FtpFile_Collection[i].SelectSend)
                {
                    if (FtpFile_Collection[i]._IsFolder)
                    {
                        // The remote folder name is the text after the last backslash, e.g.
                        // C:\Data\Scans gives Scans; a path ending in a backslash, such as a drive
                        // root, gives an empty name.
                        int sIndex = FtpFile_Collection[i].FtpFileName.LastIndexOf("\\");
                        string FolderName = FtpFile_Collection[i].FtpFileName.Substring(sIndex + 1);
                        ftpWeb.MakeDir(FolderName);
                        ftpWeb.GotoDirectory(FolderName, false);
                        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(FtpFile_Collection[i].FtpFileName);
                        // GetFiles is not recursive, so files in subfolders of the chosen folder
                        // are not uploaded.
                        System.IO.FileInfo[] fi = di.GetFiles();
                        bool bAllSent = true;
                        // These counters are reset before each item; without the reset, a folder's
                        // totals would carry into the next item.
                        ftpWeb.nAllContentLength = 0;
                        ftpWeb.PercentComplete = 0;
                        ftpWeb._TotalByte = 0.0;
                        for (int j = 0; j < fi.Count(); j++)
                        {
                            // The byte total is the sum of every top-level file, e.g. 3 MB and 1
                            // MB give 4 MB, so one progress value spans the whole folder rather
                            // than restarting per file.
                            ftpWeb.nAllContentLength+=fi[j].Length ;
                        }
                        foreach (System.IO.FileInfo f in fi)
                        {
                            string uFile = f.DirectoryName + "\\" + f.Name;                          
                            bool upstate = ftpWeb.Upload(uFile);
                            if (upstate)
                            {
                                // This loop polls until the upload reports completion. The
                                // SendProgress setter only raises PropertyChanged when the value
                                // changes, so repeated equal readings do not notify the grid.
                                while(!ftpWeb.UploadComplete())
                                {
                                    FtpFile_Collection[i].SendProgress = ftpWeb.PercentComplete;
                                }
                                // Read once more after the loop, so the row shows the final value
                                // reached at completion.
                                FtpFile_Collection[i].SendProgress = ftpWeb.PercentComplete;
                            }
                           // Called whether or not Upload started, and before the failure check.
                           ftpWeb.ReleaseUpLoad();
                           if (!upstate || ftpWeb.UploadFailed())
                           {
                               bAllSent = false;
                               continue;
                           }
                           DateTime dt = DateTime.Now;
                           DateTime newdt = dt.ToLocalTime();
                           // The section name is the local time plus milliseconds, so two files
                           // logged within the same second still get separate INI sections.
                           string MyDataTime = newdt.ToString() + "." + newdt.ToString("fff");
                           WritePrivateProfileString(@MyDataTime, "FTP Server IP", siteInfo.ServerIP, filePath);
                           WritePrivateProfileString(@MyDataTime, "User Name", siteInfo.UserName, filePath);
                           WritePrivateProfileString(@MyDataTime, "Name", f.Name, filePath);
                           // This separator key closes each record; every successful file gets
                           // server, user, name and this line under its own section.
                           WritePrivateProfileString(@MyDataTime, "==================================", "=====================================", filePath);
                        }
                        // A folder row stays selected when any of its files failed, so the next
                        // Send retries the whole folder, including files that already arrived.
                        FtpFile_Collection[i].SelectSend = !bAllSent;
                
                        // Runs after every folder whatever its per-file results, before the next
                        // item is processed.
                        ftpWeb.GotoDirectory(null, true);

                    }
                    else
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(FtpFile_Collection[i].FtpFileName);
                        ftpWeb.nAllContentLength = fi.Length;
                        ftpWeb.PercentComplete = 0;
                        ftpWeb._TotalByte = 0.0;
                        bool upstate = ftpWeb.Upload(FtpFile_Collection[i].FtpFileName);
                        if (upstate)
                        {
                            while (!ftpWeb.UploadComplete())
                            {
                                FtpFile_Collection[i].SendProgress = ftpWeb.PercentComplete;
                            }
                            FtpFile_Collection[i].SendProgress = ftpWeb.PercentComplete;
                        }
                        ftpWeb.ReleaseUpLoad();
                        // A failed file keeps SelectSend true and is skipped for logging, so a
                        // later Send retries it.
                        if (!upstate || ftpWeb.UploadFailed())
                            continue;
                        // Cleared only after a successful upload, so the row is not sent again.
                        FtpFile_Collection[i].SelectSend = false;
                        DateTime dt = DateTime.Now;
                        DateTime newdt = dt.ToLocalTime();
                        string MyDataTime = newdt.ToString() + "." + newdt.ToString("fff");
                        WritePrivateProfileString(@MyDataTime, "FTP Server IP", siteInfo.ServerIP, filePath);
                        WritePrivateProfileString(@MyDataTime, "User Name", siteInfo.UserName, filePath);
                        WritePrivateProfileString(@MyDataTime, "Name", fi.Name, filePath);
                        WritePrivateProfileString(@MyDataTime, "==================================", "=====================================", filePath);
                    }
                }
            }
            // Flag, grid and thread field are reset on the UI thread. Until then Send_Click
            // returns at once.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action
            (
                delegate()
                {
                    _bEnterTransfer = false;                   
                    gridview.IsHitTestVisible = true;
                    MyThread = null;
                }
             ));
                
        }

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("winInet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);


        private void SaveSetting_Click(object sender, RoutedEventArgs e)
        {            
            siteInfo.ServerIP = ServerIP.Text;
            siteInfo.UserName = Username.Text;
            siteInfo.PassWord = FTPpassword.Password;
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            string filePath_FTP = path + "FTP.dat";
            // FileMode.Create truncates any existing FTP.dat. The connection is checked again
            // afterward, and Send is enabled only if that check passes.
            FileStream FtpStream = new FileStream(filePath_FTP, FileMode.Create);
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Serialize(FtpStream, siteInfo);
            FtpStream.Close();
            Thread oThread = new Thread(new ThreadStart(FtpConnectProcess));
            oThread.Start();
            ftpConnectB.IsBusy = true;
        }

        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(
        IntPtr hwnd,
        string lpszOp,
        string lpszFile,
        string lpszParams,
        string lpszDir,
        ShowWindowCommands FsShowCmd
        );
        /// <summary>
        /// These values match the Win32 SW_* show commands; the aliases share their numbers.
        /// </summary>
        public enum ShowWindowCommands : int
        {
            /// <summary>
            /// Hides the window and activates another window.
            /// </summary>
            SW_HIDE = 0,
            /// <summary>
            /// Activates and displays a window. If the window is minimized or 
            /// maximized, the system restores it to its original size and position.
            /// An application should specify this flag when displaying the window 
            /// for the first time.
            /// </summary>
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            /// <summary>
            /// Activates the window and displays it as a minimized window.
            /// </summary>
            SW_SHOWMINIMIZED = 2,
            /// <summary>
            /// Activates the window and displays it as a maximized window.
            /// </summary>
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            /// <summary>
            /// Displays a window in its most recent size and position. This value 
            /// is similar to the SW_SHOWNORMAL, except the window is not activated.
            /// </summary>
            SW_SHOWNOACTIVATE = 4,
            /// <summary>
            /// Activates the window and displays it in its current size and position. 
            /// </summary>
            SW_SHOW = 5,
            /// <summary>
            /// Minimizes the specified window and activates the next top-level 
            /// window in the Z order.
            /// </summary>
            SW_MINIMIZE = 6,
            /// <summary>
            /// Displays the window as a minimized window. This value is similar to
            /// SW_SHOWMINIMIZED, except the window is not activated.
            /// </summary>
            SW_SHOWMINNOACTIVE = 7,
            /// <summary>
            /// Displays the window in its current size and position. This value is 
            /// similar to SW_SHOW, except the window is not activated.
            /// </summary>
            SW_SHOWNA = 8,
            /// <summary>
            /// Activates and displays the window. If the window is minimized or 
            /// maximized, the system restores it to its original size and position. 
            /// An application should specify this flag when restoring a minimized window.
            /// </summary>
            SW_RESTORE = 9,
            /// <summary>
            /// Sets the show state based on the SW_* value specified in the 
            /// STARTUPINFO structure passed to the CreateProcess function by the 
            /// program that started the application.
            /// </summary>
            SW_SHOWDEFAULT = 10,
            SW_MAX = 10
        }

        /// <summary>
        /// Wraps the WPF window handle so the WinForms folder dialog opens as modal to this window.
        /// </summary>
        public class OldWindow : WinForms.IWin32Window
        {
            IntPtr _handle;
            public OldWindow(IntPtr handle)
            {
                _handle = handle;
            }

            #region IWin32Window 成員
            IntPtr WinForms.IWin32Window.Handle
            {
                get { return _handle; }
            }

            #endregion
        }

        private void AddFolder_Click(object sender, RoutedEventArgs e)
        {
            WinForms.FolderBrowserDialog fd = new WinForms.FolderBrowserDialog();
            HwndSource hs = PresentationSource.FromVisual(this) as HwndSource;
            WinForms.IWin32Window oldPerent = new OldWindow(hs.Handle);
            WinForms.DialogResult dr = fd.ShowDialog(oldPerent);           
            // Only Cancel is rejected; any other result adds the selected path as a folder row.
            if (dr == WinForms.DialogResult.Cancel)
                return;
            string FolderName = fd.SelectedPath;
            FtpFile item = new FtpFile();
            item.SelectSend = true;
            item.FtpFileName = FolderName;
            item.SendProgress = 0.0;
            item._IsFolder = true;
            FtpFile_Collection.Add(item);
             var grid = this.FindName("gridview") as Intersoft.Client.UI.Data.UXGridView;
            grid.ItemsSource = FtpFile_Collection;
        }

        private void History_Click(object sender, RoutedEventArgs e)
        {
            String Ftppath = System.AppDomain.CurrentDomain.BaseDirectory;
            string filePath = Ftppath + "FTP_Log.ini";
            // Opens the log with whatever program the shell associates with .ini files.
            ShellExecute(IntPtr.Zero,"open",filePath,null,null,ShowWindowCommands.SW_SHOWNORMAL);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MainWindow.bSendWndOpen = false;
            ScanWnd.bSendWndOpen = false;
            ScanWnd2Scan.bSendWndOpen = false;
            NetworkChange.NetworkAvailabilityChanged -= NetworkChange_NetworkAvailabilityChanged;
            // MyThread is non-null only between Send_Click and the end of Transfer.
            if (MyThread != null)
                MyThread.Abort();
        }

        private void CloseMainWnd(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void DragWindow(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void UXButton_Click(object sender, RoutedEventArgs e)
        {
            HttpsiteInfo.ServerIP = ServiceUrl.Text;
            HttpsiteInfo.UserName = TargetFolder.Text;
            HttpFileU.TargetFolder = TargetFolder.Text;
            HttpFileU.ServiceUrl = ServiceUrl.Text;

            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            string filePath_Http = path + "Http.dat";
            // Overwrites Http.dat with the service URL in ServerIP and the target folder in
            // UserName.
            FileStream HttpStream = new FileStream(filePath_Http, FileMode.Create);
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Serialize(HttpStream, HttpsiteInfo);
            HttpStream.Close();
        }

        private void FtpConnectProcess()
        {
                    //判斷ftp是否連接正常            
                    Thread.Sleep(100);
                    // Tests the saved siteInfo values, so edits that are typed but not saved are
                    // not checked.
                    bool bFtpOk = CheckFtp(siteInfo.ServerIP, siteInfo.UserName, siteInfo.PassWord);
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action
                    (
                        delegate()
                        {
                            if (bFtpOk)
                            {
                                FtpLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/greenlight.png", UriKind.RelativeOrAbsolute));
                                Send.IsEnabled = true;
                            }
                            else
                            {
                                FtpLight.Source = new BitmapImage(new Uri(@"/WelraTro;component/image/redlight.png", UriKind.RelativeOrAbsolute));
                                Send.IsEnabled = false;
                            }
                            ftpConnectB.IsBusy = false;
                        }
                     ));
        }
        private void BtnConnectFtp_Click(object sender, RoutedEventArgs e)
        {
            Thread oThread = new Thread(new ThreadStart(FtpConnectProcess));
            oThread.Start();
            ftpConnectB.IsBusy = true;
        }

        private void OpenFtpLog_Click(object sender, RoutedEventArgs e)
        {
            String Ftppath = System.AppDomain.CurrentDomain.BaseDirectory;
            string filePath = Ftppath + "FTP_Log.ini";
            ShellExecute(IntPtr.Zero, "open", filePath, null, null, ShowWindowCommands.SW_SHOWNORMAL);
        }
    }
}
