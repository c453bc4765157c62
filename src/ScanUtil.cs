/*
 * Shares one Thickness of 2 on every side.
 */
using System.Windows;

namespace WelraTro
{
    public static class ScanUtil
    {
        public static readonly Thickness thickness = new Thickness(2);
    }
}
