/*
 * Turns the scanner SDK's callbacks into WPF screen state. ControlButtonEnable is a
 * change-notifying model whose image, progress and arch-height properties feed data bindings.
 * CScanStateSink implements ICallBack_ScanState. Scan_State maps the left/right state pair onto
 * button flags and panel visibility. Analyze_Data copies each native payload into one reused
 * buffer, then uses its type code either to build a heel or frontal bitmap or to decode UTF-16
 * text into the static ObservableCollections, text boxes or the model. The sink reaches the window
 * only through static members such as hScanWnd and the collections. The `_nMM` unit flag it sets
 * is later read by the arch-gap setter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using LsrSdkLib;
using System.Windows.Media;
using Intersoft.Client.UI.Aqua;
using System.Windows.Threading;

namespace WelraTro
{
    public partial class ScanWnd : System.Windows.Window
    {
        public partial class ControlButtonEnable : INotifyPropertyChanged
        {
            bool _bAnnotate;
            bool _bBack;

            double _nArchHeightLeft;
            double _nArchHeightRight;

            BitmapImage _bitmapImageLeft;
            BitmapImage _bitmapImageRight;
  
            /// <summary>
            /// Compares by reference, so assigning the same instance again raises nothing.
            /// Analyze_Data always builds a new BitmapImage, so every received heel image raises a
            /// change.
            /// </summary>
            public BitmapImage LeftHeelImage
            {
                set
                {
                    if (_bitmapImageLeft != value)
                    {
                        _bitmapImageLeft = value;
                        OnPropertyChanged("LeftHeelImage");
                    }
                }
                get { return _bitmapImageLeft; }
            }

            public BitmapImage RightHeelImage
            {
                set
                {
                    if (_bitmapImageRight != value)
                    {
                        _bitmapImageRight = value;
                        OnPropertyChanged("RightHeelImage");
                    }
                }
                get { return _bitmapImageRight; }
            }

            /// <summary>
            /// Backing fields for the frontal images, which Analyze_Data fills from FRONTAL_IMAGE
            /// payloads: index 0 goes to the left image, any other index to the right.
            /// </summary>
            BitmapImage _bitmapImageFrontalLeft;
            BitmapImage _bitmapImageFrontalRight;

            public BitmapImage LeftFrontalImage
            {
                set
                {
                    if (_bitmapImageFrontalLeft != value)
                    {
                        _bitmapImageFrontalLeft = value;
                        OnPropertyChanged("LeftFrontalImage");
                    }
                }
                get { return _bitmapImageFrontalLeft; }
            }

            public BitmapImage RightFrontalImage
            {
                set
                {
                    if (_bitmapImageFrontalRight != value)
                    {
                        _bitmapImageFrontalRight = value;
                        OnPropertyChanged("RightFrontalImage");
                    }
                }
                get { return _bitmapImageFrontalRight; }
            }

            double _dbSendProgress;

            /// <summary>
            /// Uses `!=` on doubles, so any numeric change notifies. NaN never equals itself, so
            /// assigning NaN raises the event on every assignment.
            /// </summary>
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
                get { return _dbSendProgress; }
            }

            bool _bIsDUOBtnVisible;
            bool _bIsDUO;
            bool _bIsSingle;
            bool _bFrontalReport;
            bool _bToggleRightChecked;
            bool _bScanLeftEnable;
            bool _bScanRightEnable;
            bool _bHas3DFile;
            bool _bHas3DFile_L;
            bool _bHas3DFile_R;
            bool _bHas3DFile_Pure_L;
            bool _bHas3DFile_Pure_R;
            bool _bHas3DFile2_Pure_L;
            bool _bHas3DFile2_Pure_R;    
            bool _bHas3DFile_LR;
            bool _bCanMoveFoot_L;
            bool _bCanMoveFoot_R;
            bool _bInPreview_L;
            bool _bInPreview_R;
            bool _bEmptyCheck;
            bool _malechecked;
            bool _femalechecked;
            bool _bIsNotUSOLX;

            /// <summary>
            /// Holds display text such as "Gap: 2.5 mm". It is rebuilt whenever
            /// StringArchHeightLeft changes, and notifies only when the text differs.
            /// </summary>
            public string StringArchHeightGap
            {
                set
                {
                    if (_strArchHeightGap != value)
                    {
                        _strArchHeightGap = value;
                        OnPropertyChanged("StringArchHeightGap");
                    }
                }
                get { return _strArchHeightGap; }
            }

            /// <summary>
            /// Setting a new left arch height also recomputes the gap text from both the left and
            /// right strings. Both strings must therefore hold numbers at that moment.
            /// </summary>
            public string StringArchHeightLeft
            {
                set
                {
                    if (_strArchHeightLeft != value)
                    {
                        // CurrentCulture may be read-only, so it is cloned before its currency
                        // decimal separator is changed. The process-wide culture is left
                        // untouched.
                        CultureInfo ci = (CultureInfo)(CultureInfo.CurrentCulture.Clone());
                        ci.NumberFormat.CurrencyDecimalSeparator = ".";

                        _strArchHeightLeft = value;
                        OnPropertyChanged("StringArchHeightLeft");
                    // The property is read back after the store, so _nL is the new value. A null
                    // right string makes double.Parse throw ArgumentNullException, and non-numeric
                    // text throws FormatException.
                    double _nL = double.Parse(StringArchHeightLeft, System.Globalization.NumberStyles.Any, ci);
                    double _nR = double.Parse(StringArchHeightRight, System.Globalization.NumberStyles.Any, ci);

                    // For example, left "12.5" and right "10" give a gap of 2.5 and the text "Gap:
                    // 2.5". Swapping the sides gives the same result because of Math.Abs.
                    double _nGap = Math.Abs(_nL - _nR);
                    // This local shadows the field of the same name. The number is formatted with
                    // the current culture, not the cloned one.
                    string _strArchHeightGap = "Gap: " + _nGap.ToString();

                    // The unit suffix follows the window's `_nMM` flag. Analyze_Data sets that
                    // flag before it assigns this property, so the suffix matches the unit of the
                    // incoming value.
                    if (ScanWnd.hScanWnd._nMM)
                        StringArchHeightGap = _strArchHeightGap + " mm";
                    else
                        StringArchHeightGap = _strArchHeightGap + " in";
                        
                    } 
                }
                get { return _strArchHeightLeft; }
            }

            #region INotifyPropertyChanged Members

            /// <summary>
            /// Delegate storage behind the INotifyPropertyChanged event that the property setters
            /// raise.
            /// </summary>
            private PropertyChangedEventHandler _propertyChangedHandler;

            #endregion
        }

        #region CallBack 

        /// <summary>
        /// Receives the SDK's scan-state and analysis callbacks. It writes straight into WPF
        /// controls and bound collections, so WPF requires these calls to run on the window's
        /// dispatcher thread.
        /// </summary>
        public class CScanStateSink : ICallBack_ScanState
        {
            /// <summary>
            /// The most recent state pair passed to Scan_State. Both start at 0.
            /// </summary>
            public int _nStateLeft;
            public int _nStateRight;

            /// <summary>
            /// Type code, side index and character count of the most recent Analyze_Data call. They
            /// are kept after the call returns.
            /// </summary>
            public int _nType;
            public int _nIndex;
            public int _nCount;

            /// <summary>
            /// A heel or frontal image is 320 × 640 pixels at 4 bytes each: 819,200 bytes in rows
            /// of 1,280 bytes.
            /// </summary>
            const int HEEL_IMAGE_WIDTH = 320;
            const int HEEL_IMAGE_HEIGHT = 640;
            /// <summary>
            /// Reused for every payload, whether text or image. It holds 1,228,800 bytes, so a text
            /// payload can be at most 614,400 UTF-16 characters. Bytes past the current payload
            /// keep data from earlier calls.
            /// </summary>
            byte[] sTextdata = new byte[640 * 480 * 4];
            /// <summary>
            /// Each image call replaces these with a new stream that holds the BMP-encoded image.
            /// </summary>
            MemoryStream msHeelImage = new MemoryStream();
            MemoryStream msToeImage = new MemoryStream();

            public CScanStateSink()
            {
                _nStateLeft = 0;
                _nStateRight = 0;
            }

            /// <summary>
            /// Type codes received as nType. Each VALUE/VALUE_TYPE pair has consecutive codes, so
            /// subtracting the first gives row 0 or 1 of the matching collection.
            /// </summary>
            public enum AnalyzeData
            {
                SHOE_SIZE = 0,
                MEASUREMENT_0 = 1,
                MEASUREMENT_1 = 2,
                MEASUREMENT_2 = 3,
                MEASUREMENT_3 = 4,
                MEASUREMENT_4 = 5,
                MEASUREMENT_5 = 6,
                MEASUREMENT_6 = 7,
                MEASUREMENT_7 = 8,
                MEASUREMENT_8 = 9,
                MEASUREMENT_9 = 10,
                MEASUREMENT_10 = 11,
                MEASUREMENT_11 = 12,
                MEASUREMENT_12 = 13,
                MEASUREMENT_13 = 14,
                MEASUREMENT_14 = 15,
                MEASUREMENT_15 = 16,
                MEASUREMENT_16 = 17,
                MET_1_5_LENGTH = 27,
                FIRST_NAME = 102,
                LAST_NAME = 103,
                OPTIONAL_TEXT = 104,
                SHOE_SIZE_DELTA_INC = 200,
                SHOE_SIZE_DELTA_DEC = 201,
                ARCH_HEIGHT_MOST = 202,
                ARCH_HEIGHT_AVE = 203,
                ARCH_INDEX = 204,
                ARCH_INDEX_TYPE = 205,
                SELECTED_POINT_INDEX = 206,
                HALLUX_ANGLE = 207,
                HALLUX_ANGLE_TYPE = 208,
                HEEL_ANGLE = 209,
                HEEL_ANGLE_TYPE = 210,
                LEG_ANGLE = 211,
                LEG_ANGLE_TYPE = 212,
                ARCH_HEIGHT_LATERAL = 213,
                HEEL_IMAGE = 214,
                FRONTAL_IMAGE = 215,
                FRONTAL_FOOT_ANGLE = 216,
                FRONTAL_FOOT_ANGLE_TYPE = 217,
                FRONTAL_LEG_ANGLE = 218,
                FRONTAL_LEG_ANGLE_TYPE = 219,
                CODE1_ERROR = 251,
                CUSTOM_INFO = 250,
            }

            /// <summary>
            /// Values below 3 on both sides are treated as per-foot scan states. Otherwise
            /// nStateLeft either carries a per-foot readiness state compared with eS04Ready, or
            /// acts as a selector code (106 to 109) with nStateRight as its answer.
            /// </summary>
            void ICallBack_ScanState.Scan_State(int nStateLeft, int nStateRight)
            {
                _nStateLeft = nStateLeft;
                _nStateRight = nStateRight;

                // State 0 enables scanning and preview for that foot, and state 2 marks that a 3D
                // file exists. For example, (0, 2) enables left scanning and sets the right
                // 3D-file flags.
                if (nStateLeft < 3 && nStateRight < 3)
                {
                    hScanWnd.AllBtnEnable.ScanLeftEnable_L = (_nStateLeft == 0 ? true : false);
                    hScanWnd.AllBtnEnable.ScanRightEnable_R = (_nStateRight == 0 ? true : false);

                    // While either foot is in state 1, the heel button is disabled and the setting
                    // and optional popups are closed. Heel images are dropped while those popups
                    // are open, so closing them lets heel images show again.
                    if (_nStateLeft == 1 || _nStateRight == 1)
                    {
                        hScanWnd.AllBtnEnable.HeelEnable = false;
                        
                        hScanWnd.SettingDlg.IsOpen = false;
                        hScanWnd.OptionalDlg.IsOpen = false;
                    }
                    else
                        hScanWnd.AllBtnEnable.HeelEnable = true;

                    // Setting & Optional button
                    if(_nStateLeft <= 2 && _nStateRight <= 2)
                    {
                        // Settings are enabled only when both feet are in state 0. For example,
                        // (0, 2) disables them.
                        if(_nStateLeft == 0 && _nStateRight == 0)
                            hScanWnd.AllBtnEnable.SettingEnable = true;
                        else
                            hScanWnd.AllBtnEnable.SettingEnable = false;
                    }

                    // The plain and PURE 3D-file flags take the same value here: true only for
                    // state 2.
                    hScanWnd.AllBtnEnable.Has3DFileC_L = (_nStateLeft == 2 ? true : false);
                    hScanWnd.AllBtnEnable.Has3DFileC_R = (_nStateRight == 2 ? true : false);

                    hScanWnd.AllBtnEnable.InPreview_L = (_nStateLeft == 0 ? true : false);
                    hScanWnd.AllBtnEnable.InPreview_R = (_nStateRight == 0 ? true : false);

                    hScanWnd.AllBtnEnable.Has3DFileC_PURE_L = (_nStateLeft == 2 ? true : false);
                    hScanWnd.AllBtnEnable.Has3DFileC_PURE_R = (_nStateRight == 2 ? true : false);

                    // A foot without a 3D file has its arch height reset to 0. Setting the left
                    // string recomputes the gap, which parses the right string, so the right
                    // string must already be numeric.
                    if (_nStateLeft != 2)
                    {
                        hScanWnd.AllBtnEnable.ArchHeightLeft = 0;
                        hScanWnd.AllBtnEnable.StringArchHeightLeft = "0";
                    }

                    if (_nStateRight != 2)
                    {
                        hScanWnd.AllBtnEnable.ArchHeightRight = 0;
                        hScanWnd.AllBtnEnable.StringArchHeightRight = "0";
                    }
                }
                else
                {
                    // Movement is allowed only on the side whose state equals eS04Ready. This is
                    // evaluated before the selector codes below, even when nStateLeft holds one of
                    // them.
                    hScanWnd.AllBtnEnable.CanMoveFoot_L = (_nStateLeft == (int)BUTTON_STATES.eS04Ready) ? true : false;
                    hScanWnd.AllBtnEnable.CanMoveFoot_R = (_nStateRight == (int)BUTTON_STATES.eS04Ready) ? true : false;

                    // Here nStateLeft selects a flag and nStateRight 101 means yes. For example,
                    // (106, 101) enables heel analysis, and (106, 100) disables it.
                    if (nStateLeft == 106)
                    {
                        hScanWnd.AllBtnEnable.HeelAnalyzeEnable = (nStateRight == 101) ? true : false;
                    }

                    // Code 107 both sets the heel-image flag and shows or collapses
                    // HeelViewPanel_A to match it.
                    if (nStateLeft == 107)
                    {
                        hScanWnd.AllBtnEnable.HeelImageExist = (nStateRight == 101) ? true : false;

                        if (hScanWnd.AllBtnEnable.HeelImageExist == false)
                            hScanWnd.HeelViewPanel_A.Visibility = System.Windows.Visibility.Collapsed;
                        else
                            hScanWnd.HeelViewPanel_A.Visibility = System.Windows.Visibility.Visible;
                    }

                    if (nStateLeft == 108)
                    {
                        hScanWnd.AllBtnEnable.FrontalAnalyzeEnable = (nStateRight == 101) ? true : false;
                    }

                    // Code 109 does the same for the frontal image and FrontalViewPanel_A.
                    if (nStateLeft == 109)
                    {
                        hScanWnd.AllBtnEnable.FrontalImageExist = (nStateRight == 101) ? true : false;

                        if (hScanWnd.AllBtnEnable.FrontalImageExist == false)
                            hScanWnd.FrontalViewPanel_A.Visibility = System.Windows.Visibility.Collapsed;
                        else
                            hScanWnd.FrontalViewPanel_A.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }

            /// <summary>
            /// pData is the first byte of a native buffer, and nCount is read as a count of 2-byte
            /// units. The payload is always copied into sTextdata first, and the type code then
            /// chooses how it is read.
            /// </summary>
            unsafe void ICallBack_ScanState.Analyze_Data(int nType, int nIndex, ref byte pData, int nCount)
            {
                // A writable copy of the current culture, used only when parsing the arch-height
                // average.
                CultureInfo ci = (CultureInfo)(CultureInfo.CurrentCulture.Clone());
                ci.NumberFormat.CurrencyDecimalSeparator = ".";

                // Stored before any branch runs, so they reflect this call even when an early
                // return skips the rest.
                _nType = nType;
                _nIndex = nIndex;
                _nCount = nCount;
                // Both buffers are pinned for the raw copy of nCount × 2 bytes. No bound is
                // checked, so nCount must stay at or below 614,400 to fit sTextdata.
                fixed(byte* _pTextdata = &sTextdata[0])
                fixed(byte* _pData = &pData)
                {
                    for (int i = 0; i < _nCount * 2; ++i)
                    {
                        *(_pTextdata + i) = *(_pData + i);
                    }
                }
                
                // The image branches always read the first 819,200 bytes of sTextdata, whatever
                // nCount is.
                if (_nType == (int)AnalyzeData.HEEL_IMAGE)
                {
                    // Heel images are ignored while either popup is open. The buffer and the
                    // fields above have already been updated.
                    if (hScanWnd.SettingDlg.IsOpen == true || hScanWnd.OptionalDlg.IsOpen == true)
                        return;

                    Bitmap img = null;
                        
                    fixed (byte* _pTextdata = &sTextdata[0])
                    {
                        IntPtr ptr = (IntPtr)_pTextdata;
                        // This Bitmap constructor wraps the given memory rather than copying it.
                        // The image must therefore be saved and disposed while the buffer is still
                        // pinned, inside this fixed block.
                        img = new Bitmap(HEEL_IMAGE_WIDTH, HEEL_IMAGE_HEIGHT, HEEL_IMAGE_WIDTH * 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb, ptr);
                        // A fresh stream is made for each image, so a BitmapImage built from an
                        // earlier stream keeps its own source.
                        msHeelImage = new MemoryStream();
                        img.Save(msHeelImage, System.Drawing.Imaging.ImageFormat.Bmp);
                        img.Dispose();
                    }

                    // Saving leaves the stream positioned at its end. Rewinding lets BitmapImage
                    // decode from the first byte.
                    msHeelImage.Position = 0;

                    BitmapImage bmi = new BitmapImage();
                    bmi.BeginInit();

                    bmi.StreamSource = msHeelImage;
                    bmi.EndInit();

                    // Index 0 means the left foot. Any other value means the right foot.
                    if (_nIndex == 0)
                        hScanWnd.AllBtnEnable.LeftHeelImage = bmi;
                    else
                        hScanWnd.AllBtnEnable.RightHeelImage = bmi;
                }
                else if(_nType == (int)AnalyzeData.FRONTAL_IMAGE)
                {
                    // Same layout and encoding as the heel image, but without the popup check, so
                    // frontal images are always applied.
                    Bitmap img = null;

                    fixed (byte* _pTextdata = &sTextdata[0])
                    {
                        IntPtr ptr = (IntPtr)_pTextdata;
                        img = new Bitmap(HEEL_IMAGE_WIDTH, HEEL_IMAGE_HEIGHT, HEEL_IMAGE_WIDTH * 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb, ptr);
                        msToeImage = new MemoryStream();
                        img.Save(msToeImage, System.Drawing.Imaging.ImageFormat.Bmp);
                        img.Dispose();
                    }

                    msToeImage.Position = 0;

                    BitmapImage bmi = new BitmapImage();
                    bmi.BeginInit();

                    bmi.StreamSource = msToeImage;
                    bmi.EndInit();

                    if (_nIndex == 0)
                        hScanWnd.AllBtnEnable.LeftFrontalImage= bmi;
                    else
                        hScanWnd.AllBtnEnable.RightFrontalImage = bmi;
                }
                else
                {
                    // Text payloads: decoding the whole buffer as UTF-16 and keeping the first
                    // nCount characters drops stale bytes. For example, nCount 4 over the bytes of
                    // "25.5" yields "25.5". Type codes that match no branch below, such as
                    // MEASUREMENT_12 to MEASUREMENT_16, change nothing else.
                    string _text = "";

                    _text = Encoding.Unicode.GetString(sTextdata);
                    _text = _text.Substring(0, _nCount);
                    
                    // Shoe-size text is written to row 0 in black. The increment and decrement
                    // codes below reuse the same row in green (0,192,0) and red (255,0,0).
                    if (_nType == (int)AnalyzeData.SHOE_SIZE) // shoe size
                    {
                        if (_nIndex == 0)
                        {
                            ShoeSize_Collection[0].ItemLeft = _text;
                            ShoeSize_Collection[0].ItemColorLeft = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                            
                        }
                        else
                        {
                            ShoeSize_Collection[0].ItemRight = _text;
                            ShoeSize_Collection[0].ItemColorRight = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                        }
                    }
                    else if (_nType == (int)AnalyzeData.SHOE_SIZE_DELTA_INC) // shoe size inc
                    {
                        // Shoe-size increment: green text in row 0.
                        if (_nIndex == 0)
                        {
                            ShoeSize_Collection[0].ItemLeft = _text;
                            ShoeSize_Collection[0].ItemColorLeft = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 192, 0));
                        }
                        else
                        {
                            ShoeSize_Collection[0].ItemRight = _text;
                            ShoeSize_Collection[0].ItemColorRight = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 192, 0));
                        }
                    }
                    else if (_nType == (int)AnalyzeData.SHOE_SIZE_DELTA_DEC) // shoe size dec
                    {
                        // Shoe-size decrement: red text in row 0.
                        if (_nIndex == 0)
                        {
                            ShoeSize_Collection[0].ItemLeft = _text;
                            ShoeSize_Collection[0].ItemColorLeft = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                        }
                        else
                        {
                            ShoeSize_Collection[0].ItemRight = _text;
                            ShoeSize_Collection[0].ItemColorRight = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                        }
                    }
                    else if (_nType == (int)AnalyzeData.ARCH_HEIGHT_MOST) // arch height most
                    {
                        // Keeps the text before the first space, so "12.3 mm" becomes "12.3". Text
                        // with no space makes IndexOf return -1, and Substring then throws.
                        if (_nIndex == 0)
                        {
                            string _value = _text.Substring(0, _text.IndexOf(' '));
                            ArchHeight_Collection[0].ItemLeft = _value;
                        }
                        else
                        {
                            string _value = _text.Substring(0, _text.IndexOf(' '));
                            ArchHeight_Collection[0].ItemRight = _value;
                        }
                    }
                    else if (_nType == (int)AnalyzeData.ARCH_HEIGHT_AVE) // arch height ave
                    {
                        // The average arch height goes into three places: the display row
                        // ArchHeight_Collection[1], the gap string, and a scaled numeric value.
                        if (_nIndex == 0)
                        {
                            string _value = _text.Substring(0, _text.IndexOf(' '));

                            double _dvalue = double.Parse(_value, System.Globalization.NumberStyles.Any, ci);

                            // Any text containing "mm" is scaled by 3 and sets the unit flag to
                            // millimetres. Other text is scaled by 76.2, which equals 3 × 25.4.
                            // For example, "12 mm" gives 36 and "0.5 in" gives 38.1.
                            if(_text.Contains("mm"))
                            {
                                _dvalue *= 3;
                                hScanWnd._nMM = true;
                            }
                            else
                            {
                                _dvalue *= 76.2;
                                hScanWnd._nMM = false;
                            }

                            // `_nMM` is set before this assignment, so the gap text the setter
                            // builds carries the matching unit suffix.
                            hScanWnd.AllBtnEnable.StringArchHeightLeft = _value;
                            ArchHeight_Collection[1].ItemLeft = _value;
                            hScanWnd.AllBtnEnable.ArchHeightLeft = _dvalue;
                        }
                        else
                        {
                            string _value = _text.Substring(0, _text.IndexOf(' '));

                            double _dvalue = double.Parse(_value, System.Globalization.NumberStyles.Any, ci);

                            if(_text.Contains("mm"))
                            {
                                _dvalue *= 3;
                                hScanWnd._nMM = true;
                            }
                            else
                            {
                                _dvalue *= 76.2;
                                hScanWnd._nMM = false;
                            }
                            hScanWnd.AllBtnEnable.StringArchHeightRight = _value;
                            ArchHeight_Collection[1].ItemRight = _value;
                            hScanWnd.AllBtnEnable.ArchHeightRight = _dvalue;
                        }
                    }
                    else if (_nType == (int)AnalyzeData.ARCH_HEIGHT_LATERAL) // arch height lateral
                    {
                        // The lateral arch height uses row 2 and the same cut at the first space.
                        if (_nIndex == 0)
                        {
                            string _value = _text.Substring(0, _text.IndexOf(' '));
                            ArchHeight_Collection[2].ItemLeft = _value;
                        }
                        else
                        {
                            string _value = _text.Substring(0, _text.IndexOf(' '));
                            ArchHeight_Collection[2].ItemRight = _value;
                        }
                    }
                    else if (_nType >= (int)AnalyzeData.ARCH_INDEX && _nType <= (int)AnalyzeData.ARCH_INDEX_TYPE) // arch index
                    {
                        // Codes 204 and 205 map to rows 0 and 1. For example, ARCH_INDEX_TYPE
                        // (205) writes row 1.
                        if (_nIndex == 0)
                            ArchIndex_Collection[_nType - (int)AnalyzeData.ARCH_INDEX].ItemLeft = _text;
                        else
                            ArchIndex_Collection[_nType - (int)AnalyzeData.ARCH_INDEX].ItemRight = _text;
                    }
                    else if(_nType == (int)AnalyzeData.CODE1_ERROR) // code1 error
                    {
                        // Shows the received text in a modal dialog with localized tip and button
                        // text. After the dialog closes, the process ends.
                        Code1DialogBox dlgBox = new Code1DialogBox();

                        dlgBox._strScreenShotName = MainWindow.LanguageConverter.Convert((int)WelraTro.Helper.LanguageConvertor.LanguageDictionaryList.CODE1_ERROR_SCREEN_SHOT_NAME);

                        dlgBox.WarnText.Text = _text;
                        dlgBox.WarnTipText.Text = MainWindow.LanguageConverter.Convert((int)WelraTro.Helper.LanguageConvertor.LanguageDictionaryList.CODE1_ERROR_TIP_1);
                        dlgBox.BtnOk.Content = MainWindow.LanguageConverter.Convert((int)WelraTro.Helper.LanguageConvertor.LanguageDictionaryList.CODE1_ERROR_TIP_2);

                        dlgBox.ShowDialog();

                        // Ends the whole process with exit code 0 once the modal dialog returns.
                        // No code after this point in the callback runs.
                        System.Environment.Exit(0);
                    }
                    else if (_nType >= (int)AnalyzeData.HALLUX_ANGLE && _nType <= (int)AnalyzeData.HALLUX_ANGLE_TYPE) // hallux angle
                    {
                        // Same offset pattern as the arch index. Hallux, heel-angle, leg-angle and
                        // both frontal pairs each write row 0 for the value and row 1 for its
                        // type.
                        if (_nIndex == 0)
                            Hallux_Collection[_nType - (int)AnalyzeData.HALLUX_ANGLE].ItemLeft = _text;
                        else
                            Hallux_Collection[_nType - (int)AnalyzeData.HALLUX_ANGLE].ItemRight = _text;
                    }
                    else if (_nType >= (int)AnalyzeData.HEEL_ANGLE && _nType <= (int)AnalyzeData.HEEL_ANGLE_TYPE) // heel angle
                    {
                        if (_nIndex == 0)
                            HeelAngle_Collection[_nType - (int)AnalyzeData.HEEL_ANGLE].ItemLeft = _text;
                        else
                            HeelAngle_Collection[_nType - (int)AnalyzeData.HEEL_ANGLE].ItemRight = _text;
                    }
                    else if(_nType >= (int)AnalyzeData.LEG_ANGLE && _nType <= (int)AnalyzeData.LEG_ANGLE_TYPE) // leg angle
                    {
                        if (_nIndex == 0)
                            LegAngle_Collection[_nType - (int)AnalyzeData.LEG_ANGLE].ItemLeft = _text;
                        else
                            LegAngle_Collection[_nType - (int)AnalyzeData.LEG_ANGLE].ItemRight = _text;
                    }
                    else if (_nType >= (int)AnalyzeData.FRONTAL_FOOT_ANGLE && _nType <= (int)AnalyzeData.FRONTAL_FOOT_ANGLE_TYPE) // frontal foot angle
                    {
                        // Codes 216 and 217 fill rows 0 and 1 of the frontal foot-angle
                        // collection.
                        if (_nIndex == 0)
                            Frontal_FootAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_FOOT_ANGLE].ItemLeft = _text;
                        else
                            Frontal_FootAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_FOOT_ANGLE].ItemRight = _text;
                    }
                    else if (_nType >= (int)AnalyzeData.FRONTAL_LEG_ANGLE && _nType <= (int)AnalyzeData.FRONTAL_LEG_ANGLE_TYPE) // frontal leg angle
                    {
                        if (_nIndex == 0)
                            Frontal_LegAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_LEG_ANGLE].ItemLeft = _text;
                        else
                            Frontal_LegAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_LEG_ANGLE].ItemRight = _text;
                    }
                    else if (_nType == (int)AnalyzeData.SELECTED_POINT_INDEX) // selec point index
                    {
                        // Parsed with the current culture. Non-numeric text throws
                        // FormatException, and a negative index would clear the landmark grid's
                        // selection.
                        int nPointIndex = Int32.Parse(_text);

                        if (_nIndex == 0)
                        {
                            hScanWnd.gvLandmarker_L.SelectedIndex = nPointIndex;
                        }
                        else
                        {
                            hScanWnd.gvLandmarker_R.SelectedIndex = nPointIndex;
                        }
                    }
                    else if(_nType >= (int)AnalyzeData.MEASUREMENT_0 && _nType <= (int)AnalyzeData.MEASUREMENT_6) // length
                    {
                        // MEASUREMENT_0 to MEASUREMENT_6 (codes 1 to 7) fill rows 0 to 6 of the
                        // length collection.
                        if (_nIndex == 0)
                            Foot_Collection_L[_nType - (int)AnalyzeData.MEASUREMENT_0].ItemLeft = _text;
                        else
                            Foot_Collection_L[_nType - (int)AnalyzeData.MEASUREMENT_0].ItemRight = _text;
                    }
                    else if (_nType >= (int)AnalyzeData.MEASUREMENT_7 && _nType <= (int)AnalyzeData.MEASUREMENT_9) // width
                    {
                        // Codes 8 to 10 fill width rows 0 to 2.
                        if (_nIndex == 0)
                            Foot_Collection_W[_nType - (int)AnalyzeData.MEASUREMENT_7].ItemLeft = _text;
                        else
                            Foot_Collection_W[_nType - (int)AnalyzeData.MEASUREMENT_7].ItemRight = _text;
                    }
                    else if (_nType == (int)AnalyzeData.MET_1_5_LENGTH) // ball width
                    {
                        // MET_1_5_LENGTH (27) fills width row 3, directly after the three width
                        // measurements.
                        if (_nIndex == 0)
                            Foot_Collection_W[3].ItemLeft = _text;
                        else
                            Foot_Collection_W[3].ItemRight = _text;
                    }
                    else if (_nType >= (int)AnalyzeData.MEASUREMENT_10 && _nType <= (int)AnalyzeData.MEASUREMENT_10) // height
                    {
                        // A single-code range: only code 11 matches, and it writes height row 0.
                        // The angle branch below likewise handles only code 12, in angle row 0.
                        if (_nIndex == 0)
                            Foot_Collection_H[_nType - (int)AnalyzeData.MEASUREMENT_10].ItemLeft = _text;
                        else
                            Foot_Collection_H[_nType - (int)AnalyzeData.MEASUREMENT_10].ItemRight = _text;
                    }
                    else if (_nType >= (int)AnalyzeData.MEASUREMENT_11 && _nType <= (int)AnalyzeData.MEASUREMENT_11) // angle
                    {
                        if (_nIndex == 0)
                            Foot_Collection_A[_nType - (int)AnalyzeData.MEASUREMENT_11].ItemLeft = _text;
                        else
                            Foot_Collection_A[_nType - (int)AnalyzeData.MEASUREMENT_11].ItemRight = _text;
                    }
                    else if (_nType == (int)AnalyzeData.FIRST_NAME) // first name
                        hScanWnd.FirstName.Text = _text;
                    else if (_nType == (int)AnalyzeData.LAST_NAME) // last name
                        hScanWnd.LastName.Text = _text;
                    else if (_nType == (int)AnalyzeData.OPTIONAL_TEXT) // optional text
                        hScanWnd.Optional.Text = _text;
                }
            }
        }

        #endregion

        /// <summary>
        /// Same image size as the sink's constants, available to the window's own static code.
        /// </summary>
        static int HEEL_IMAGE_WIDTH = 320;
        static int HEEL_IMAGE_HEIGHT = 640;

        #region ObservableCollection

        /// <summary>
        /// Static, so the nested sink class can reach them without a window instance.
        /// </summary>
        static ObservableCollection<LandMarkerSelect> LandMarkerSelect_Collection_L = new ObservableCollection<LandMarkerSelect>();
        static ObservableCollection<LandMarkerSelect> LandMarkerSelect_Collection_R = new ObservableCollection<LandMarkerSelect>();
        static ObservableCollection<ShoeLastExpSelect> FootShapeExpSelect_Collection = new ObservableCollection<ShoeLastExpSelect>();
        static ObservableCollection<ShoeLastExpSelect> ShoeLastExpSelect_Collection = new ObservableCollection<ShoeLastExpSelect>();
        static ObservableCollection<ShoeLastExpSelect> FoamExpSelect_Collection = new ObservableCollection<ShoeLastExpSelect>();
        

        /// <summary>
        /// Analyze_Data indexes these by position, so they must already hold rows before data
        /// arrives: at least 7 length rows, 4 width rows, 1 height row and 1 angle row.
        /// </summary>
        static ObservableCollection<CAnalyzeData> Foot_Collection_L = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> Foot_Collection_W = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> Foot_Collection_H = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> Foot_Collection_A = new ObservableCollection<CAnalyzeData>();
        /// <summary>
        /// Four-element arrays whose slots stay null until assigned.
        /// </summary>
        static CAnalyzeData[] Foot_Visible_Left = new CAnalyzeData[4];
        static CAnalyzeData[] Foot_Visible_Right = new CAnalyzeData[4];

        /// <summary>
        /// Rows must already exist for the callback to index: at least 1 shoe-size row, 3
        /// arch-height rows and 2 rows for each value/type collection. An index past the end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static ObservableCollection<CAnalyzeData> ShoeSize_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> ArchHeight_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> ArchIndex_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> Hallux_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> HeelAngle_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> LegAngle_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> Frontal_FootAngle_Collection = new ObservableCollection<CAnalyzeData>();
        static ObservableCollection<CAnalyzeData> Frontal_LegAngle_Collection = new ObservableCollection<CAnalyzeData>();
        
        #endregion

        /// <summary>
        /// Static, so one value is shared by every ScanWnd and can be read without an instance.
        /// </summary>
        public static bool bSendWndOpen = false;
    }     
}
