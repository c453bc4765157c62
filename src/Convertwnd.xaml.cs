/*
 * Runs a window that batch-converts .usl files through the LsrSdkLib SDK. Files picked in
 * AddFiles_Click become ConvertFile items in a pending collection bound to gridview. Convert_Click
 * snapshots that list and hands it to a worker thread, whose ConvertProcess runs each SDK call on
 * the UI thread, one file at a time, and moves successes into the collection bound to
 * gridviewResult. On load, the password box is restored from a DPAPI-protected, base64 file in the
 * application directory, and that file is rewritten when a conversion is started. The save folder
 * and source format are read from the SDK on load, and format changes are written back to it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace WelraTro
{
    /// <summary>
    /// Interaction logic for ConvertWnd.xaml
    /// </summary>
    public partial class ConvertWnd : Window
    {
        /// <summary>
        /// Set at the end of Window_Loaded; until then GP_ConvertFormat_Checked does nothing, so
        /// only changes made after loading reach the SDK setting.
        /// </summary>
        private bool _bInit = false;
        /// <summary>
        /// True from the moment a conversion thread starts until ConvertProcess has gone through
        /// its list; Convert_Click returns early while it is set, so only one batch runs at a time.
        /// </summary>
        private bool _bEnterConvert = false;
        /// <summary>
        /// One row of either grid; every property raises PropertyChanged only when its value
        /// actually changes, which keeps the bound cells in step with conversion progress.
        /// </summary>
        public class ConvertFile : INotifyPropertyChanged
        {
            private int _nConvertState;
            private int _nConvertResult;
            private bool _bConveting;
            /// <summary>
            /// Maps a state to the status icon: 0 clears it, 1 and 3 show the cross image, and any
            /// other value (ConvertProcess passes 2 on success) shows the tick.
            /// </summary>
            public void SetConvertImageByState(int nState)
            {
                _nConvertState = nState;
                if (_nConvertState == 0)
                {
                    //转换前
                    ImagePath = "";
                }
                else if (_nConvertState == 1)
                {
                    //转换中
                    ImagePath = "image/Iswrong.png";
                }
                else if (_nConvertState == 3)
                {
                    //转换失败
                    ImagePath = "image/Iswrong.png";
                }
                else
                {
                    //转换完成
                    ImagePath = "image/Isright.png";
                }
            }
            /// <summary>
            /// Picks the tip text from the SDK result code: codes 3 and 1 each have their own
            /// localized string, and every other code shares a third.
            /// </summary>
            public void SetConvertResult(int nResult)
            {
                _nConvertResult = nResult;
                if(_nConvertResult == 3)
                {
                    InfoTip = MainWindow.LanguageConverter.Convert(311);
                }
                else if(_nConvertResult == 1)
                {
                    InfoTip = MainWindow.LanguageConverter.Convert(312);
                }
                else
                {
                    InfoTip = MainWindow.LanguageConverter.Convert(313);
                }
            }
            public bool IsConverting
            {
                get { return _bConveting; }
                set
                {
                    if (_bConveting != value)
                    {
                        _bConveting = value;
                        this.OnPropertyChanged("IsConverting");
                    }
                }
            }
            public string InfoTip
            {
                get { return _sTipText; }
                set
                {
                    if (_sTipText != value)
                    {
                        _sTipText = value;
                        this.OnPropertyChanged("InfoTip");
                    }
                }
            }
            public string ImagePath
            {
                get { return _sImagePath; }
                set
                {
                    if (_sImagePath != value)
                    {
                        _sImagePath = value;
                        this.OnPropertyChanged("ImagePath");
                    }
                }
            }
            public string FileName
            {
                get { return _sFileName; }
                set
                {
                    if (_sFileName != value)
                    {
                        _sFileName = value;
                        this.OnPropertyChanged("FileName");
                    }
                }
            }
            public string FilePath
            {
                get { return _sFilePath; }
                set
                {
                    if (_sFilePath != value)
                    {
                        _sFilePath = value;
                        this.OnPropertyChanged("FilePath");
                    }
                }
            }

            /// <summary>
            /// Copies the delegate to a local first, so a handler removed on another thread between
            /// the null check and the call cannot cause a null invocation.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            private string _sImagePath = "";
            private string _sTipText = "";
            private string _sFileName = "";
            private string _sFilePath = "";
        }
        /// <summary>
        /// Pending files bound to gridview; ClearAll empties only this collection, so finished rows
        /// stay listed.
        /// </summary>
        private ObservableCollection<ConvertFile> ConvertFile_Collection = new ObservableCollection<ConvertFile>();
        /// <summary>
        /// Successfully converted files, bound to gridviewResult in Window_Loaded; each item is
        /// added at most once.
        /// </summary>
        private ObservableCollection<ConvertFile> FinishedFile_Collection = new ObservableCollection<ConvertFile>();
        /// <summary>
        /// Static, so every ConvertWnd instance shares one SDK object and its settings.
        /// </summary>
        public static LsrSdkLib.LSR_SDK mylsrSdk = new LsrSdkLib.LSR_SDK();   
        /// <summary>
        /// Fills group headers, button captions and column headers with localized strings looked up
        /// by numeric ID; both grids use ID 309 for their first column.
        /// </summary>
        public ConvertWnd()
        {
            InitializeComponent();
            gp_fileformat.Header = MainWindow.LanguageConverter.Convert(302);
            gp_password.Header = MainWindow.LanguageConverter.Convert(303);
            gp_savefolder.Header = MainWindow.LanguageConverter.Convert(304);
            btnSelect.Content = MainWindow.LanguageConverter.Convert(305);

            AddFiles.Content = MainWindow.LanguageConverter.Convert(306);
            ClearAll.Content = MainWindow.LanguageConverter.Convert(307);
            Convert.Content = MainWindow.LanguageConverter.Convert(308);

            gridview.Columns[0].Header = MainWindow.LanguageConverter.Convert(309);
            gridview.Columns[1].Header = MainWindow.LanguageConverter.Convert(310);
            gridviewResult.Columns[0].Header = MainWindow.LanguageConverter.Convert(309);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Stretches the window to the work-area height just below the top and centers it
            // horizontally; for example, a 1920-wide work area and an 800-wide window give Left =
            // 560.
            Rect rect = SystemParameters.WorkArea;
            double fWndheight = rect.Height;
            double fWndwidth = SystemParameters.WorkArea.Width;
            this.Top = 1;
            this.Height = fWndheight;
            this.Left = (fWndwidth - this.Width) / 2;

            // Window_Closing clears this flag again.
            MainWindow.bConvertWndOpen = true;

           
            // The SDK writes the folder as UTF-16 into this buffer through a reference to its
            // first byte, which leaves room for 512 characters; nLen is then used as a character
            // count to cut off the unused tail.
            byte[] output = new byte[1024];
            int nLen = 0;
            mylsrSdk.GetConvertDstPath(out output[0], out nLen);
            String sPath = Encoding.Unicode.GetString(output);
            SavePath.Text = sPath.Substring(0, nLen);

            
            // Only values 0 and 1 select a radio option; any other value leaves both CheckedState
            // values untouched.
            int item = (int)LsrSdkLib.LSR_SDK.SETTING_ITEM.SETTING_CONVERT_SRC_FORMAT;
            int itemValue = 0;
            mylsrSdk.GetSetting(0, item, out itemValue);
            if (itemValue == 0)
            {
                GP_ConvertFormat_1.CheckedState = true;
                GP_ConvertFormat_2.CheckedState = false;
            }
            else if (itemValue == 1)
            {
                GP_ConvertFormat_1.CheckedState = false;
                GP_ConvertFormat_2.CheckedState = true;
            }


            // Restores the last password: the file holds base64 of bytes protected with DPAPI for
            // the current user, so only that Windows user can unprotect them. A missing file, bad
            // base64 or failed unprotect is swallowed, and the box keeps its text.
            FileStream fs = null;
            try
            {
                string fileUri = AppDomain.CurrentDomain.BaseDirectory;
                string filepath = fileUri + "pwxyz.xyz";
                fs = new FileStream(filepath, FileMode.Open);
                StreamReader reader = new StreamReader(fs, Encoding.UTF8);
                psword.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(System.Convert.FromBase64String(reader.ReadToEnd()), null, DataProtectionScope.CurrentUser));
                fs.Close();
                fs = null;
            }
            catch
            {
            }

            // Closes the stream when an exception skipped the close inside the try.
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            // Binds the finished list by setting ItemsSource through reflection on the element
            // found by name, with the same effect as assigning gridviewResult.ItemsSource.
            this.FindName("gridviewResult")
               .GetType()
               .GetProperty("ItemsSource")
               .SetValue(this.FindName("gridviewResult"), FinishedFile_Collection, null);
            _bInit = true;
        }

        /// <summary>
        /// Adds each chosen .usl file as a new pending item in state 0, with no icon; there is no
        /// duplicate check, so picking a file again lists it twice. Cancelling leaves the list as
        /// it is.
        /// </summary>
        private void AddFiles_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Multiselect = true;//该值确定是否可以选择多个文件
            dialog.FileName = string.Empty;
            dialog.FilterIndex = 1;//文件格式过滤的下标
            dialog.Filter = "Usl Files(*.usl)|*.usl";//设置要选择的文件的类型
            dialog.RestoreDirectory = true;//设置对话框是否记忆之前打开的目录
            Nullable<bool> result = dialog.ShowDialog();
            if (result == true)
            {
                foreach (string FileName in dialog.FileNames)
                {
                    ConvertFile file = new ConvertFile();
                    file.FileName = FileName;
                    file.IsConverting = false;
                    file.SetConvertImageByState(0);
                    ConvertFile_Collection.Add(file);
                }
                // The collection is assigned as ItemsSource after every successful pick; later
                // items appear through ObservableCollection change notifications.
                this.FindName("gridview")
                        .GetType()
                        .GetProperty("ItemsSource")
                        .SetValue(this.FindName("gridview"), ConvertFile_Collection, null);
            }
        }

        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            ConvertFile_Collection.Clear();
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MainWindow.bConvertWndOpen = false;
        }

        /// <summary>
        /// Does nothing while a batch runs or when nothing is pending. If the save folder does not
        /// exist, it shows a warning dialog with only the cancel button, captioned by string 118,
        /// and starts no conversion.
        /// </summary>
        private void Convert_Click(object sender, RoutedEventArgs e)
        {
            if(_bEnterConvert == true)
            {
                return;
            }
            if(ConvertFile_Collection.Count < 1)
            {
                return;
            }
            if(System.IO.Directory.Exists(SavePath.Text) == false)
            {
                MyDialogBox dlgBox = new MyDialogBox();
                dlgBox.Owner = this;
                dlgBox.WarnText.Text = MainWindow.LanguageConverter.Convert(314);
                dlgBox.BtnOk.Visibility = Visibility.Hidden;
                dlgBox.BtnCancel.Content = MainWindow.LanguageConverter.Convert(118);
                dlgBox.ShowDialog();
            }
            else
            {
                // ToList hands the worker a snapshot, so adding or clearing files during the run
                // does not change the list it iterates.
                Thread convertThread = new Thread(ConvertProcess);
                convertThread.Start(ConvertFile_Collection.ToList());
                _bEnterConvert = true;

                // Saves the current password in the same DPAPI-plus-base64 form that Window_Loaded
                // reads, replacing any earlier file.
                string fileUri = AppDomain.CurrentDomain.BaseDirectory;
                string filepath = fileUri + "pwxyz.xyz";
                FileStream fs = new FileStream(filepath, FileMode.Create);
                StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
                writer.Write(System.Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.psword.Text), null, DataProtectionScope.CurrentUser)));
                writer.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// Wraps a raw window handle as a WinForms IWin32Window, so the WinForms folder dialog can
        /// take this WPF window as its owner.
        /// </summary>
        public class OldWindow : System.Windows.Forms.IWin32Window   
        {    
            private IntPtr _handle;   
            public OldWindow(IntPtr handle)   
            {       
                _handle = handle;   
            }   
            IntPtr System.Windows.Forms.IWin32Window.Handle  
            {       
                get { return _handle; }   
            }
        }   

        /// <summary>
        /// Opens the folder picker at the current save path, owned by this window through its
        /// interop handle; only OK replaces SavePath.Text.
        /// </summary>
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = SavePath.Text;
            if (dialog.ShowDialog(new OldWindow(new WindowInteropHelper(this).Handle)) == System.Windows.Forms.DialogResult.OK)
                SavePath.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// Runs on the worker thread but does each conversion inside Dispatcher.Invoke, which
        /// blocks until the delegate ends. Files are therefore converted one after another on the
        /// UI thread, where psword and SavePath can be read. After the last file it clears
        /// _bEnterConvert.
        /// </summary>
        private void ConvertProcess(object files)
        {
            foreach(ConvertFile oneFile in (System.Collections.Generic.List<ConvertFile>)files)
            {
                oneFile.IsConverting = true;
                this.Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                    new Action(delegate
                    {
                        
                        
                        String input = oneFile.FileName;
                        UInt16[] Output = new UInt16[512];
                        int nSize = 0;
                        String sPsword = psword.Text;
                        String sSavePath = SavePath.Text;
                        // Falls back to the application directory if the chosen folder no longer
                        // exists.
                        if (System.IO.Directory.Exists(sSavePath) == false)
                        {
                            sSavePath = System.AppDomain.CurrentDomain.BaseDirectory;
                        }
                        // A result of 1 counts as success; Output receives the produced path as
                        // UTF-16 code units, and nSize gives how many of the 512 are used.
                        int bRes = mylsrSdk.ConvertFile(input, sSavePath, sPsword, out Output[0], out nSize);
                        
                        String sFilePath = new String(Array.ConvertAll(Output, c => (char)c));
                        oneFile.FilePath = sFilePath.Substring(0, nSize);
                        // Success shows state 2 (tick) and anything else state 3 (cross); for
                        // example, bRes 3 gives the cross plus the tip for code 3.
                        oneFile.SetConvertImageByState(bRes == 1 ? 2 : 3);
                        oneFile.SetConvertResult(bRes);
                        // Contains compares references here because ConvertFile does not override
                        // Equals, so converting the same item again adds no second row.
                        if (bRes == 1 && !FinishedFile_Collection.Contains(oneFile))
                            FinishedFile_Collection.Add(oneFile);
                        return;
                    }));
            }
            _bEnterConvert = false;
        }

        /// <summary>
        /// Writes the chosen source format to the SDK, 0 for the first option and 1 for the second;
        /// events are ignored until _bInit is set.
        /// </summary>
        private void GP_ConvertFormat_Checked(object sender, Intersoft.Client.Framework.ISRoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if(e.OriginalSource ==  GP_ConvertFormat_1)
            {
                int index = (int)LsrSdkLib.LSR_SDK.SETTING_ITEM.SETTING_CONVERT_SRC_FORMAT;
                mylsrSdk.SetSetting(index, 0);
            }
            else if (e.OriginalSource == GP_ConvertFormat_2)
            {
                int index = (int)LsrSdkLib.LSR_SDK.SETTING_ITEM.SETTING_CONVERT_SRC_FORMAT;
                mylsrSdk.SetSetting(index, 1);
            }
        }

        private void CloseMainWnd(object sender, RoutedEventArgs e)
        {
	        this.Close();
        }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Handles a double click the same way as a single left click.
        /// </summary>
        private void gridviewResult_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            gridviewResult_MouseLeftButtonDown(sender, e);
        }

        private void gridviewResult_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; the range check also keeps the index
            // inside FinishedFile_Collection.
            if(gridviewResult.SelectedIndex < 0 || gridviewResult.SelectedIndex > FinishedFile_Collection.Count - 1)
            {
                return;
            }
            string sfilepath = FinishedFile_Collection[gridviewResult.SelectedIndex].FilePath;
            // Quotes the path so that a path with spaces reaches explorer as a single argument.
            Process.Start(("explorer.exe "), "\"" + sfilepath + "\"");
        }
    }
}
