/*
 * Hosts a native child window inside WPF. BuildWindowCore creates a window of the plain static
 * class, sized from the constructor values and parented to the handle WPF supplies, and publishes
 * its handle through hwndHost. DestroyWindowCore destroys that window when WPF tears the host
 * down.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace WelraTro
{
    public class ControlHost : HwndHost
    {
        const int WS_CHILD = 0x40000000;
        const int WS_VISIBLE = 0x10000000;
        const int WS_CLIPCHILDREN = 0x02000000;

        readonly int hostHeight;
        readonly int hostWidth;

        /// <summary>
        /// Sizes are cast to int, which truncates to whole pixels; for example, 120.7 becomes 120.
        /// </summary>
        public ControlHost(double height, double width)
        {
            hostHeight = (int)height;
            hostWidth = (int)width;
        }

        /// <summary>
        /// Zero until WPF calls BuildWindowCore, which happens when the host is first placed in a
        /// live visual tree.
        /// </summary>
        public IntPtr hwndHost { get; private set; }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            // WS_CHILD ties the window to the WPF parent at position 0,0. WS_CLIPCHILDREN stops
            // this window painting over its own child windows.
            hwndHost = CreateWindowEx(0, "static", "", WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN, 0, 0, hostWidth, hostHeight, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, 0);
            return new HandleRef(this, hwndHost);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindow(hwnd.Handle);
        }

        [DllImport("user32.dll", EntryPoint = "CreateWindowEx", CharSet = CharSet.Unicode)]
        static extern IntPtr CreateWindowEx(int dwExStyle, string lpszClassName, string lpszWindowName, int style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInst, [MarshalAs(UnmanagedType.AsAny)] object pvParam);

        [DllImport("user32.dll", EntryPoint = "DestroyWindow", CharSet = CharSet.Unicode)]
        static extern bool DestroyWindow(IntPtr hwnd);
    }
}
