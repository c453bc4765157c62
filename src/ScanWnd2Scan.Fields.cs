/*
 * Holds the scan window's shared state: a static handle to the open instance, six native 3D view
 * hosts, window geometry, mode and save flags, camera flags, and Win32 imports. The partial
 * class's other file fills these in: the constructor sets hScanWnd, Window_ContentRendered creates
 * the hosts, Window_Loaded applies the camera and Duo flags, and ReadSettings loads _nANALYZE and
 * _nRxForm.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using Intersoft.Client.UI.Controls;
using Intersoft.Client.UI.Data;
using Intersoft.Client.UI.Navigation;
using Intersoft.Client.Framework;
using System.Reflection.Emit;

using WelraTro.Extended;


namespace WelraTro
{
    public partial class ScanWnd2Scan : System.Windows.Window
    {
        /// <summary>
        /// Standard Win32 list-box messages and notifications, for use as the msg argument of the
        /// SendMessage imports below.
        /// </summary>
        internal const int LBN_SELCHANGE = 1;
        internal const int WM_COMMAND = 273;
        internal const int WM_MOVE = 3;
        internal const int LB_GETCURSEL = 392;
        internal const int LB_GETTEXTLEN = 394;
        internal const int LB_ADDSTRING = 384;
        internal const int LB_GETTEXT = 393;
        internal const int LB_DELETESTRING = 386;
        internal const int LB_GETCOUNT = 395;

        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed window; other
        /// code reaches the window through this static.
        /// </summary>
        public static ScanWnd2Scan hScanWnd;
        ControlHost    Control3DViewLeft;
        ControlHost    Control3DViewRight;
        ControlHost    Control3DViewLeft2;
        ControlHost    Control3DViewRight2;
        ControlHost    Control3DViewLeft_A;
        ControlHost    Control3DViewRight_A;

        /// <summary>
        /// Both receive the work-area-sized width and left position in Window_Loaded.
        /// </summary>
        double _dbOldWndWidth  = 0;
        double _dbOldWndLeft   = 0;

        int m_nSelectIndex = 0;
        private bool _Busy = false;
        public bool _bFileSaved = true;
        private string custominfo= String.Empty;
        FtpWnd ftpwnd = null;
        public int _ScanMode = 0;
        public int _nANALYZE = 1;
        public int _nRxForm = 0;
        /// <summary>
        /// Becomes true in Window_ContentRendered, and only after FillTables and ReadSettings have
        /// run.
        /// </summary>
        public bool _bInit = false;
        int nHasPsword = 0;
        bool _bHasFootLR = false;
        private Point targetPoint;
        private int targetIndex;
        private bool _isMovingCurve;
        /// <summary>
        /// Passed as the task argument of SetScanTask when content first renders; it starts at 0.
        /// </summary>
        private int _ScanTaskIndex;
        /// <summary>
        /// Copied into AllBtnEnable's DUO_TYPE and Single_TYPE flags in Window_Loaded, so the bound
        /// controls follow it.
        /// </summary>
        public bool IsDuo { get; set; } = false;
        public bool IsZendalixX { get; set; } = false;

        // For checking cameras
        public bool HasHeelCamera { get; set; } = true;
        /// <summary>
        /// When both camera flags are false, Window_Loaded collapses the heel view column.
        /// </summary>
        public bool HasFrontalCamera { get; set; } = false;

        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpszOp, string lpszFile, string lpszParams, string lpszDir, MainWindow.ShowWindowCommands FsShowCmd);

        [DllImport("winInet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

        [DllImport("gdi32", EntryPoint = "DeleteObject")]
        private static extern int DeleteObject(IntPtr o);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        internal static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// This overload marshals lParam as a writable wide-character buffer, so the target window
        /// can write text into the StringBuilder.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        internal static extern int SendMessage(IntPtr hwnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder lParam);

        /// <summary>
        /// This overload passes lParam as a string and returns the raw IntPtr result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, string lParam);

        [DllImport("user32.dll", EntryPoint = "BlockInput", CharSet = CharSet.Auto)]
        internal static extern bool BlockInput(bool fBlockIt);
    }
}
