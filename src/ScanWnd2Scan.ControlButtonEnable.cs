/*
 * Extends the scan window's bindable button-state model with second heel images, extra 3D-file
 * flags, a task-button flag and left and right arch heights. Whenever either arch height changes,
 * StringArchHeightGap is recomputed as the absolute difference of the two, with an mm or in suffix
 * chosen by ScanWnd2Scan.hScanWnd._nMM.
 */
using System;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace WelraTro
{
    public partial class ScanWnd2Scan
    {
        public class ControlButtonEnable : ScanWnd.ControlButtonEnable
        {
            string _strArchHeightLeft = "0";
            string _strArchHeightRight = "0";
            BitmapImage _bitmapImageLeft2;
            BitmapImage _bitmapImageRight2;
            bool _bHas3DFile2_L;
            bool _bHas3DFile2_R;
            bool _bHas3DFile2_Pure_L;
            bool _bHas3DFile2_Pure_R;
            bool _bTaskBtnVisible = true;

            public BitmapImage LeftHeelImage2 { get { return _bitmapImageLeft2; } set { Set(ref _bitmapImageLeft2, value, "LeftHeelImage2"); } }
            public BitmapImage RightHeelImage2 { get { return _bitmapImageRight2; } set { Set(ref _bitmapImageRight2, value, "RightHeelImage2"); } }
            public bool Has3DFileC2_L { get { return _bHas3DFile2_L; } set { Set(ref _bHas3DFile2_L, value, "Has3DFileC2_L"); } }
            public bool Has3DFileC2_R { get { return _bHas3DFile2_R; } set { Set(ref _bHas3DFile2_R, value, "Has3DFileC2_R"); } }
            public bool Has3DFileC2_PURE_L { get { return _bHas3DFile2_Pure_L; } set { Set(ref _bHas3DFile2_Pure_L, value, "Has3DFileC2_PURE_L"); } }
            public bool Has3DFileC2_PURE_R { get { return _bHas3DFile2_Pure_R; } set { Set(ref _bHas3DFile2_Pure_R, value, "Has3DFileC2_PURE_R"); } }
            public bool TASK_BTN_VISIBLE { get { return _bTaskBtnVisible; } set { Set(ref _bTaskBtnVisible, value, "TASK_BTN_VISIBLE"); } }

            /// <summary>
            /// Declared with new, so code holding a ScanWnd.ControlButtonEnable reference uses the
            /// base member and does not update the gap.
            /// </summary>
            public new string StringArchHeightLeft
            {
                get { return _strArchHeightLeft; }
                set
                {
                    // Set returns whether the value changed, so an unchanged value skips the
                    // recalculation.
                    if (Set(ref _strArchHeightLeft, value, "StringArchHeightLeft"))
                        UpdateArchHeightGap();
                }
            }

            public new string StringArchHeightRight
            {
                get { return _strArchHeightRight; }
                set
                {
                    if (Set(ref _strArchHeightRight, value, "StringArchHeightRight"))
                        UpdateArchHeightGap();
                }
            }

            void UpdateArchHeightGap()
            {
                CultureInfo ci = (CultureInfo)(CultureInfo.CurrentCulture.Clone());
                ci.NumberFormat.CurrencyDecimalSeparator = ".";

                // double.Parse throws on non-numeric text, so both sides must always hold numbers,
                // as the "0" defaults do.
                double _nL = double.Parse(StringArchHeightLeft, NumberStyles.Any, ci);
                double _nR = double.Parse(StringArchHeightRight, NumberStyles.Any, ci);
                // For example, 25.5 and 23 give "Gap: 2.5". ToString uses the current culture, so
                // the decimal mark follows it.
                string _strArchHeightGap = "Gap: " + Math.Abs(_nL - _nR).ToString();

                // Reads a static window reference, which must be set before any arch height
                // changes.
                if (ScanWnd2Scan.hScanWnd._nMM)
                    StringArchHeightGap = _strArchHeightGap + " mm";
                else
                    StringArchHeightGap = _strArchHeightGap + " in";
            }
        }
    }
}
