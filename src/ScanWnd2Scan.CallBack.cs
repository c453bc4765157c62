/*
 * Receives callbacks from the scanner library and turns them into window state. CScanStateSink
 * implements the library's callback interface. Scan_State maps a pair of left and right state
 * codes onto enable flags in hScanWnd.AllBtnEnable and onto panel visibility. Analyze_Data copies
 * each payload into one reusable buffer that the sink owns. It then decodes the buffer as a
 * 320x640 image or as UTF-16 text and writes the result into the static collections, image
 * properties or text boxes. Those collections are written by fixed row index, so their rows must
 * exist before any measurement callback arrives.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

using Intersoft.Client.UI.Aqua;


using Microsoft.Win32;

using System.Collections.ObjectModel;

using System.Runtime.CompilerServices;

using System.Windows.Media.Media3D;

namespace WelraTro
{
    /// <summary>
    /// Interaction logic for ScanWnd2Scan.xaml
    /// </summary>
    public partial class ScanWnd2Scan : Window
    {
        // Heel Image
        private static int HEEL_IMAGE_WIDTH = 320;
        /// <summary>
        /// One image is 320 x 640 pixels at 4 bytes per pixel, which is 819200 bytes. Inside the
        /// nested sink, the constants of the same name hide these fields, so the sink uses its own
        /// values.
        /// </summary>
        private static int HEEL_IMAGE_HEIGHT = 640;
        // Landmarker Select Combo data
        private static ObservableCollection<LandMarkerSelect> LandMarkerSelect_Collection_L = new ObservableCollection<LandMarkerSelect>();
        private static ObservableCollection<LandMarkerSelect> LandMarkerSelect_Collection_R = new ObservableCollection<LandMarkerSelect>();
        // Shoe Last Combo data
        private static ObservableCollection<ShoeLastExpSelect> FootShapeExpSelect_Collection = new ObservableCollection<ShoeLastExpSelect>();
        private static ObservableCollection<ShoeLastExpSelect> ShoeLastExpSelect_Collection = new ObservableCollection<ShoeLastExpSelect>();
        private static ObservableCollection<ShoeLastExpSelect> FoamExpSelect_Collection = new ObservableCollection<ShoeLastExpSelect>();
        // Foot Size data
        private static ObservableCollection<CAnalyzeData> Foot_Collection_L = new ObservableCollection<CAnalyzeData>();
        /// <summary>
        /// Width rows: MEASUREMENT_7 to MEASUREMENT_9 fill rows 0 to 2, and MET_1_5_LENGTH always
        /// fills row 3. At least four rows are needed.
        /// </summary>
        private static ObservableCollection<CAnalyzeData> Foot_Collection_W = new ObservableCollection<CAnalyzeData>();
        /// <summary>
        /// Only MEASUREMENT_10 writes here, to row 0.
        /// </summary>
        private static ObservableCollection<CAnalyzeData> Foot_Collection_H = new ObservableCollection<CAnalyzeData>();
        /// <summary>
        /// Only MEASUREMENT_11 writes here, to row 0.
        /// </summary>
        private static ObservableCollection<CAnalyzeData> Foot_Collection_A = new ObservableCollection<CAnalyzeData>();
        private static CAnalyzeData[] Foot_Visible_Left = new CAnalyzeData[4];
        private static CAnalyzeData[] Foot_Visible_Right = new CAnalyzeData[4];
        // Shoe Size data
        private static ObservableCollection<CAnalyzeData> ShoeSize_Collection = new ObservableCollection<CAnalyzeData>();
        // Arch Height data
        private static ObservableCollection<CAnalyzeData> ArchHeight_Collection = new ObservableCollection<CAnalyzeData>();
        // Arch Index data
        private static ObservableCollection<CAnalyzeData> ArchIndex_Collection = new ObservableCollection<CAnalyzeData>();
        // Hallux data
        private static ObservableCollection<CAnalyzeData> Hallux_Collection = new ObservableCollection<CAnalyzeData>();
        // Heel Angle data
        private static ObservableCollection<CAnalyzeData> HeelAngle_Collection = new ObservableCollection<CAnalyzeData>();
        // Leg Angle data
        private static ObservableCollection<CAnalyzeData> LegAngle_Collection = new ObservableCollection<CAnalyzeData>();

        // Frontal Foot Angle data
        private static ObservableCollection<CAnalyzeData> Frontal_FootAngle_Collection = new ObservableCollection<CAnalyzeData>();
        // Frontal Leg Angle data
        private static ObservableCollection<CAnalyzeData> Frontal_LegAngle_Collection = new ObservableCollection<CAnalyzeData>();

        public static bool bSendWndOpen = false;

        /// <summary>
        /// Class CScanStateSink     scanner state callback function class
        /// </summary>
        public class CScanStateSink : LsrSdkLib.ICallBack_ScanState
        {
            /// <summary>
            /// These constants apply to both heel and frontal images. The stride is 320 * 4 = 1280
            /// bytes per row, and a whole image is 819200 bytes.
            /// </summary>
            private const int HEEL_IMAGE_WIDTH = 320;
            private const int HEEL_IMAGE_HEIGHT = 640;
            /// <summary>
            /// These fields hold the last pair of codes passed to Scan_State. The constructor
            /// starts both sides at 0, the idle state.
            /// </summary>
            public int _nStateLeft;
            public int _nStateRight;
            /// <summary>
            /// These fields hold the last arguments passed to Analyze_Data. They are overwritten
            /// before any decoding happens. A _nIndex of 0 means the left foot, and any other value
            /// means the right.
            /// </summary>
            public int _nType;
            public int _nIndex;
            public int _nCount;
            /// <summary>
            /// Every Analyze_Data call reuses this buffer and writes from its start. 1228800 bytes
            /// holds 614400 UTF-16 characters or one 819200-byte image. Bytes past the current copy
            /// keep data from earlier calls.
            /// </summary>
            private byte[] sTextdata = new byte[1228800];
            /// <summary>
            /// A new stream is created for each heel image, and the BitmapImage built from it reads
            /// from that stream.
            /// </summary>
            private MemoryStream msHeelImage = new MemoryStream();
            private MemoryStream msToeImage = new MemoryStream();

            public CScanStateSink() : base()
            {
                _nStateLeft = 0;
                _nStateRight = 0;
            }

            /// <summary>
            /// Class CScanStateSink callback function: Scanner state changed.
            /// </summary>
            void LsrSdkLib.ICallBack_ScanState.Scan_State(int nStateLeft, int nStateRight)
            {
                // Values of 3 and above are not preview states. In the branch for those values,
                // the left value can be a report code and the right value its result.
                _nStateLeft = nStateLeft;
                _nStateRight = nStateRight;
                // Device Preview State using State {0:Invisible, 1:InPreview, 2:InMeasureFoot, 3:InMeasureScale}
                if ((_nStateLeft < 3) && (_nStateRight < 3))
                {
                    // A side's scan button is enabled only while that side reports 0.
                    hScanWnd.AllBtnEnable.ScanLeftEnable_L = ((_nStateLeft == 0) ? true : false);
                    hScanWnd.AllBtnEnable.ScanRightEnable_R = ((_nStateRight == 0) ? true : false);
                    // If either side is previewing (1), heel actions are disabled and both dialogs
                    // are closed.
                    if ((_nStateLeft == 1) || (_nStateRight == 1))
                    {
                        hScanWnd.AllBtnEnable.HeelEnable = false;
                        hScanWnd.SettingDlg.IsOpen = false;
                        hScanWnd.OptionalDlg.IsOpen = false;
                    }
                    else
                    {
                        hScanWnd.AllBtnEnable.HeelEnable = true;
                    }
                    if ((_nStateLeft <= 2) && (_nStateRight <= 2))
                    {
                        // Settings are enabled only when both sides are idle. Example: (0, 2)
                        // disables Settings, and (0, 0) enables it.
                        if ((_nStateLeft == 0) && (_nStateRight == 0))
                        {
                            hScanWnd.AllBtnEnable.SettingEnable = true;
                        }
                        else
                        {
                            hScanWnd.AllBtnEnable.SettingEnable = false;
                        }
                    }
                    // _ScanTaskIndex 0 drives the first set of 3D-file flags, and any other value
                    // drives the C2 set. State 2 marks a side that holds a measured foot.
                    if (hScanWnd._ScanTaskIndex == 0)
                    {
                        hScanWnd.AllBtnEnable.Has3DFileC_L = ((_nStateLeft == 2) ? true : false);
                        hScanWnd.AllBtnEnable.Has3DFileC_R = ((_nStateRight == 2) ? true : false);
                        hScanWnd.AllBtnEnable.InPreview_L = ((_nStateLeft == 0) ? true : false);
                        hScanWnd.AllBtnEnable.InPreview_R = ((_nStateRight == 0) ? true : false);

                        hScanWnd.AllBtnEnable.Has3DFileC_PURE_L = ((_nStateLeft == 2) ? true : false);
                        hScanWnd.AllBtnEnable.Has3DFileC_PURE_R = ((_nStateRight == 2) ? true : false);
                        // Both Main flags become true when either side is in state 2. This happens
                        // only for task 0.
                        Main.isLoaded = Main.isanalyzed = ((_nStateLeft == 2) || (_nStateRight == 2));
                    }
                    else
                    {
                        hScanWnd.AllBtnEnable.Has3DFileC2_L = ((_nStateLeft == 2) ? true : false);
                        hScanWnd.AllBtnEnable.Has3DFileC2_R = ((_nStateRight == 2) ? true : false);
                        hScanWnd.AllBtnEnable.InPreview_L = ((_nStateLeft == 0) ? true : false);
                        hScanWnd.AllBtnEnable.InPreview_R = ((_nStateRight == 0) ? true : false);

                        hScanWnd.AllBtnEnable.Has3DFileC2_PURE_L = ((_nStateLeft == 2) ? true : false);
                        hScanWnd.AllBtnEnable.Has3DFileC2_PURE_R = ((_nStateRight == 2) ? true : false);
                    }
                    // When a side no longer holds a measurement, its arch height is reset to 0 and
                    // "0". This clears a value written earlier by ARCH_HEIGHT_AVE.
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
                    // Foot movement is allowed only when a side's code equals
                    // BUTTON_STATES.eS04Ready.
                    hScanWnd.AllBtnEnable.CanMoveFoot_L = ((_nStateLeft == (int)BUTTON_STATES.eS04Ready) ? true : false);
                    hScanWnd.AllBtnEnable.CanMoveFoot_R = ((_nStateRight == (int)BUTTON_STATES.eS04Ready) ? true : false);

                    // Here the left argument selects the report and a right value of 101 means
                    // yes. Example: (106, 101) enables heel analysis, and (106, 100) disables it.
                    if (nStateLeft == 106)
                    {
                        hScanWnd.AllBtnEnable.HeelAnalyzeEnable = ((nStateRight == 101) ? true : false);
                    }
                    // Panel visibility follows the flag. (107, 101) shows the heel panel, and any
                    // other right value collapses it.
                    if (nStateLeft == 107)
                    {
                        hScanWnd.AllBtnEnable.HeelImageExist = ((nStateRight == 101) ? true : false);
                        if (!hScanWnd.AllBtnEnable.HeelImageExist)
                        {
                            hScanWnd.HeelViewPanel_A.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            hScanWnd.HeelViewPanel_A.Visibility = Visibility.Visible;
                        }
                    }
                    // This mirrors code 106 for frontal analysis.
                    if (nStateLeft == 108)
                    {
                        hScanWnd.AllBtnEnable.FrontalAnalyzeEnable = ((nStateRight == 101) ? true : false);
                    }
                    // This mirrors code 107 for the frontal panel.
                    if (nStateLeft == 109)
                    {
                        hScanWnd.AllBtnEnable.FrontalImageExist = ((nStateRight == 101) ? true : false);
                        if (!hScanWnd.AllBtnEnable.FrontalImageExist)
                            hScanWnd.FrontalViewPanel_A.Visibility = Visibility.Collapsed;
                        else
                            hScanWnd.FrontalViewPanel_A.Visibility = Visibility.Visible;
                    }
                }
            }

            /// <summary>
            /// The members are the nType codes that Analyze_Data dispatches on. Each value and its
            /// _TYPE partner are adjacent numbers, so subtracting the base value gives row 0 for
            /// the value and row 1 for the type.
            /// </summary>
            public enum AnalyzeData : int
            {
                SHOE_SIZE = 0,
                /// <summary>
                /// Implicit numbering continues from SHOE_SIZE = 0, so MEASUREMENT_0 is 1 and
                /// MEASUREMENT_16 is 17.
                /// </summary>
                MEASUREMENT_0,
                MEASUREMENT_1,
                MEASUREMENT_2,
                MEASUREMENT_3,
                MEASUREMENT_4,
                MEASUREMENT_5,
                MEASUREMENT_6,
                MEASUREMENT_7,
                MEASUREMENT_8,
                MEASUREMENT_9,
                MEASUREMENT_10,
                MEASUREMENT_11,
                MEASUREMENT_12,
                MEASUREMENT_13,
                MEASUREMENT_14,
                MEASUREMENT_15,
                MEASUREMENT_16,
                MET_1_5_LENGTH = 27,
                /// <summary>
                /// The three name and text codes fill text boxes whatever the value of _nIndex.
                /// </summary>
                FIRST_NAME = 102,
                LAST_NAME = 103,
                OPTIONAL_TEXT = 104,
                /// <summary>
                /// The delta codes reuse the shoe size row and only change its colour.
                /// </summary>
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
                /// <summary>
                /// These two codes carry raw pixels instead of text.
                /// </summary>
                HEEL_IMAGE = 214,
                FRONTAL_IMAGE = 215,
                FRONTAL_FOOT_ANGLE = 216,
                FRONTAL_FOOT_ANGLE_TYPE = 217,
                FRONTAL_LEG_ANGLE = 218,
                FRONTAL_LEG_ANGLE_TYPE = 219,
                /// <summary>
                /// Receiving this code shows a modal dialog and then ends the process.
                /// </summary>
                CODE1_ERROR = 251,
                CUSTOM_INFO = 250
            }

            /// <summary>
            /// Class CScanStateSink callback function: Analyze Data.
            /// </summary>
            unsafe void LsrSdkLib.ICallBack_ScanState.Analyze_Data(int nType, int nIndex, ref byte pData, int nCount)
            {
                // The current culture is cloned so its settings are not modified. The clone is
                // used only by the Double.Parse calls for average arch height.
                CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                culture.NumberFormat.CurrencyDecimalSeparator = ".";
                _nType = nType;
                _nIndex = nIndex;
                _nCount = nCount;

                // Both buffers are pinned while the bytes are copied. _nCount is a character
                // count, so _nCount * 2 bytes are copied. Example: _nCount 5 copies 10 bytes.
                fixed (byte* pDestArray = &(sTextdata[0]))
                {
                    fixed (byte* pSrcArray = &pData)
                    {
                        for (int i = 0; i < ((_nCount * 2)); i++)
                        {
                            *(pDestArray + i) = *(pSrcArray + i);
                        }
                    }
                }
                // Heel images are dropped while either dialog is open. The buffer and the _n
                // fields have already been updated at this point.
                if (_nType == (int)AnalyzeData.HEEL_IMAGE)
                {
                    if (hScanWnd.SettingDlg.IsOpen || hScanWnd.OptionalDlg.IsOpen)
                        return;
                    System.Drawing.Bitmap bmp = null;
                    fixed (byte* p = &(sTextdata[0]))
                    {
                        System.IntPtr ptr = (System.IntPtr)p;
                        // The Bitmap wraps the pinned buffer directly with a 1280-byte stride. It
                        // is saved to BMP inside the fixed block because it reads that memory, and
                        // the memory stays pinned only within the block.
                        bmp = new System.Drawing.Bitmap(
                            HEEL_IMAGE_WIDTH,
                            HEEL_IMAGE_HEIGHT,
                            HEEL_IMAGE_WIDTH * 4,
                            System.Drawing.Imaging.PixelFormat.Format32bppArgb,
                            ptr);
                        msHeelImage = new MemoryStream();
                        bmp.Save(msHeelImage, System.Drawing.Imaging.ImageFormat.Bmp);
                        bmp.Dispose();
                    }
                    // The stream is rewound so the BitmapImage decodes from the first byte of the
                    // saved BMP.
                    msHeelImage.Position = 0;

                    BitmapImage myBitmapImage = new BitmapImage();

                    // BitmapImage.StreamSource must be in a BeginInit/EndInit block.
                    myBitmapImage.BeginInit();
                    myBitmapImage.StreamSource = msHeelImage;
                    myBitmapImage.EndInit();

                    //set image source
                    if (hScanWnd.MyTab.SelectedIndex == 0)
                    {
                        if (_nIndex == 0)
                        {
                            if (hScanWnd._ScanTaskIndex == 0)
                                hScanWnd.AllBtnEnable.LeftHeelImage = myBitmapImage;
                            else
                                hScanWnd.AllBtnEnable.LeftHeelImage2 = myBitmapImage;
                        }
                        else
                        {
                            if (hScanWnd._ScanTaskIndex == 0)
                                hScanWnd.AllBtnEnable.RightHeelImage = myBitmapImage;
                            else
                                hScanWnd.AllBtnEnable.RightHeelImage2 = myBitmapImage;
                        }
                    }
                    else
                    {
                        if (_nIndex == 0)
                            hScanWnd.AllBtnEnable.LeftHeelImage = myBitmapImage;
                        else
                            hScanWnd.AllBtnEnable.RightHeelImage = myBitmapImage;
                    }
                }
                else if (_nType == (int)AnalyzeData.FRONTAL_IMAGE)
                {
                    // Frontal images are decoded the same way as heel images, with the same
                    // dimensions. Unlike heel images, there is no dialog check and no tab or task
                    // distinction.
                    System.Drawing.Bitmap bmp = null;
                    fixed (byte* p = &(sTextdata[0]))
                    {
                        System.IntPtr ptr = (System.IntPtr)p;
                        bmp = new System.Drawing.Bitmap(
                            HEEL_IMAGE_WIDTH,
                            HEEL_IMAGE_HEIGHT,
                            HEEL_IMAGE_WIDTH * 4,
                            System.Drawing.Imaging.PixelFormat.Format32bppArgb,
                            ptr);
                        msToeImage = new MemoryStream();
                        bmp.Save(msToeImage, System.Drawing.Imaging.ImageFormat.Bmp);
                        bmp.Dispose();
                    }
                    msToeImage.Position = 0;

                    BitmapImage myBitmapImage = new BitmapImage();

                    // BitmapImage.StreamSource must be in a BeginInit/EndInit block.
                    myBitmapImage.BeginInit();
                    myBitmapImage.StreamSource = msToeImage;
                    myBitmapImage.EndInit();

                    //set image source
                    if (_nIndex == 0)
                        hScanWnd.AllBtnEnable.LeftFrontalImage = myBitmapImage;
                    else
                        hScanWnd.AllBtnEnable.RightFrontalImage = myBitmapImage;
                }
                else
                {
                    String lpsz = "";
                    // The whole buffer is decoded, which gives 614400 characters. Only the first
                    // _nCount characters are then kept, so leftover bytes from earlier calls are
                    // discarded. Example: _nCount 4 with "24.5" keeps "24.5".
                    lpsz = System.Text.Encoding.Unicode.GetString(sTextdata);
                    lpsz = lpsz.Substring(0, _nCount);

                    // All three shoe size codes write row 0, so the most recent one wins. The
                    // colour marks the kind of value: black for plain, green (0,192,0) for the
                    // increase delta, and red for the decrease delta.
                    if (_nType == (int)AnalyzeData.SHOE_SIZE)
                    {
                        if (_nIndex == 0)
                        {
                            ShoeSize_Collection[0].ItemLeft = lpsz;
                            ShoeSize_Collection[0].ItemColorLeft = new SolidColorBrush(Color.FromRgb(0x0, 0x0, 0x0));
                        }
                        else
                        {
                            ShoeSize_Collection[0].ItemRight = lpsz;
                            ShoeSize_Collection[0].ItemColorRight = new SolidColorBrush(Color.FromRgb(0x0, 0x0, 0x0));
                        }
                    }
                    if (_nType == (int)AnalyzeData.SHOE_SIZE_DELTA_INC)
                    {
                        if (_nIndex == 0)
                        {
                            ShoeSize_Collection[0].ItemLeft = lpsz;
                            ShoeSize_Collection[0].ItemColorLeft = new SolidColorBrush(Color.FromRgb(0x0, 192, 0));
                        }
                        else
                        {
                            ShoeSize_Collection[0].ItemRight = lpsz;
                            ShoeSize_Collection[0].ItemColorRight = new SolidColorBrush(Color.FromRgb(0x0, 192, 0));
                        }
                    }
                    if (_nType == (int)AnalyzeData.SHOE_SIZE_DELTA_DEC)
                    {
                        if (_nIndex == 0)
                        {
                            ShoeSize_Collection[0].ItemLeft = lpsz;
                            ShoeSize_Collection[0].ItemColorLeft = new SolidColorBrush(Color.FromRgb(0xff, 0x0, 0x0));
                        }
                        else
                        {
                            ShoeSize_Collection[0].ItemRight = lpsz;
                            ShoeSize_Collection[0].ItemColorRight = new SolidColorBrush(Color.FromRgb(0xff, 0x0, 0x0));
                        }
                    }
                    if (_nType == (int)AnalyzeData.ARCH_HEIGHT_MOST)
                    {
                        // Only the text before the first space is kept. Example: "23.4 mm" gives
                        // "23.4". Text without a space makes IndexOf return -1, and Substring then
                        // throws ArgumentOutOfRangeException.
                        String lpszTemp = lpsz.Substring(0, lpsz.IndexOf(' '));
                        if (_nIndex == 0)
                            ArchHeight_Collection[0].ItemLeft = lpszTemp;
                        else
                            ArchHeight_Collection[0].ItemRight = lpszTemp;
                    }
                    if (_nType == (int)AnalyzeData.ARCH_HEIGHT_AVE)
                    {
                        if (_nIndex == 0)
                        {
                            String lpszTemp = lpsz.Substring(0, lpsz.IndexOf(' '));
                            // The numeric value is converted to the scale used by ArchHeightLeft.
                            // Text containing "mm" is multiplied by 3. Any other text is treated
                            // as inches and multiplied by 76.2. Example: "12.0 mm" gives 36.0, and
                            // "0.5 in" gives 38.1. _nMM records which unit was seen.
                            double nArchHeight = Double.Parse(lpszTemp, NumberStyles.Any, culture);
                            if (lpsz.Contains("mm"))
                            {
                                nArchHeight *= 3.0;
                                hScanWnd._nMM = true;
                            }
                            else
                            {
                                nArchHeight *= 25.4 * 3.0;
                                hScanWnd._nMM = false;
                            }
                            // The display string and row 1 keep the unconverted number, and only
                            // ArchHeightLeft holds the scaled value.
                            hScanWnd.AllBtnEnable.StringArchHeightLeft = lpszTemp;
                            ArchHeight_Collection[1].ItemLeft = lpszTemp;
                            hScanWnd.AllBtnEnable.ArchHeightLeft = nArchHeight;
                        }
                        else
                        {
                            String lpszTemp = lpsz.Substring(0, lpsz.IndexOf(' '));
                            // The right side uses the same parsing and scaling, and it also
                            // overwrites the shared _nMM flag.
                            double nArchHeight = Double.Parse(lpszTemp, NumberStyles.Any, culture);
                            if (lpsz.Contains("mm"))
                            {
                                nArchHeight *= 3.0;
                                hScanWnd._nMM = true;
                            }
                            else
                            {
                                nArchHeight *= 25.4 * 3.0;
                                hScanWnd._nMM = false;
                            }
                            hScanWnd.AllBtnEnable.StringArchHeightRight = lpszTemp;
                            ArchHeight_Collection[1].ItemRight = lpszTemp;
                            hScanWnd.AllBtnEnable.ArchHeightRight = nArchHeight;
                        }
                    }
                    if (_nType == (int)AnalyzeData.ARCH_HEIGHT_LATERAL)
                    {
                        // Lateral arch height goes to row 2 and is trimmed at the first space,
                        // like the other arch height rows.
                        String lpszTemp = lpsz.Substring(0, lpsz.IndexOf(' '));
                        if (_nIndex == 0)
                            ArchHeight_Collection[2].ItemLeft = lpszTemp;
                        else
                            ArchHeight_Collection[2].ItemRight = lpszTemp;
                    }
                    // The row is _nType minus ARCH_INDEX. Example: ARCH_INDEX_TYPE (205) - 204
                    // gives row 1.
                    if ((_nType >= (int)AnalyzeData.ARCH_INDEX) && (_nType <= (int)AnalyzeData.ARCH_INDEX_TYPE))
                    {
                        if (_nIndex == 0)
                            ArchIndex_Collection[_nType - (int)AnalyzeData.ARCH_INDEX].ItemLeft = lpsz;
                        else
                            ArchIndex_Collection[_nType - (int)AnalyzeData.ARCH_INDEX].ItemRight = lpsz;
                    }

                    if (_nType == (int)AnalyzeData.CODE1_ERROR)
                    {
                        // The warning text comes from the payload. The other strings come from the
                        // language converter.
                        Code1DialogBox dlgBox = new Code1DialogBox();
                        dlgBox._strScreenShotName = MainWindow.LanguageConverter.Convert((int)WelraTro.Helper.LanguageConvertor.LanguageDictionaryList.CODE1_ERROR_SCREEN_SHOT_NAME);
                        dlgBox.WarnText.Text = lpsz;
                        dlgBox.WarnTipText.Text = MainWindow.LanguageConverter.Convert((int)WelraTro.Helper.LanguageConvertor.LanguageDictionaryList.CODE1_ERROR_TIP_1);
                        dlgBox.BtnOk.Content = MainWindow.LanguageConverter.Convert((int)WelraTro.Helper.LanguageConvertor.LanguageDictionaryList.CODE1_ERROR_TIP_2);
                        dlgBox.ShowDialog();
                        // The process exits once the dialog closes, so no later branch runs for
                        // this call.
                        Environment.Exit(0);
                    }
                    // Hallux angle goes to row 0 and its type to row 1. The heel, leg and frontal
                    // blocks below follow the same pattern.
                    if ((_nType >= (int)AnalyzeData.HALLUX_ANGLE) && (_nType <= (int)AnalyzeData.HALLUX_ANGLE_TYPE))
                    {
                        if (_nIndex == 0)
                            Hallux_Collection[_nType - (int)AnalyzeData.HALLUX_ANGLE].ItemLeft = lpsz;
                        else
                            Hallux_Collection[_nType - (int)AnalyzeData.HALLUX_ANGLE].ItemRight = lpsz;
                    }

                    if ((_nType >= (int)AnalyzeData.HEEL_ANGLE) && (_nType <= (int)AnalyzeData.HEEL_ANGLE_TYPE))
                    {
                        if (_nIndex == 0)
                            HeelAngle_Collection[_nType - (int)AnalyzeData.HEEL_ANGLE].ItemLeft = lpsz;
                        else
                            HeelAngle_Collection[_nType - (int)AnalyzeData.HEEL_ANGLE].ItemRight = lpsz;
                    }

                    if ((_nType >= (int)AnalyzeData.LEG_ANGLE) && (_nType <= (int)AnalyzeData.LEG_ANGLE_TYPE))
                    {
                        if (_nIndex == 0)
                            LegAngle_Collection[_nType - (int)AnalyzeData.LEG_ANGLE].ItemLeft = lpsz;
                        else
                            LegAngle_Collection[_nType - (int)AnalyzeData.LEG_ANGLE].ItemRight = lpsz;
                    }

                    if ((_nType >= (int)AnalyzeData.FRONTAL_FOOT_ANGLE) && (_nType <= (int)AnalyzeData.FRONTAL_FOOT_ANGLE_TYPE))
                    {
                        if (_nIndex == 0)
                            Frontal_FootAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_FOOT_ANGLE].ItemLeft = lpsz;
                        else
                            Frontal_FootAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_FOOT_ANGLE].ItemRight = lpsz;
                    }
                    if ((_nType >= (int)AnalyzeData.FRONTAL_LEG_ANGLE) && (_nType <= (int)AnalyzeData.FRONTAL_LEG_ANGLE_TYPE))
                    {
                        if (_nIndex == 0)
                            Frontal_LegAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_LEG_ANGLE].ItemLeft = lpsz;
                        else
                            Frontal_LegAngle_Collection[_nType - (int)AnalyzeData.FRONTAL_LEG_ANGLE].ItemRight = lpsz;
                    }

                    if (_nType == (int)AnalyzeData.SELECTED_POINT_INDEX)
                    {
                        // Int32.Parse throws FormatException if the text is not an integer. The
                        // value becomes the selected landmarker row for that foot.
                        int nSelectedIndex = Int32.Parse(lpsz);
                        if (_nIndex == 0)
                            hScanWnd.gvLandmarker_L.SelectedIndex = nSelectedIndex;
                        else
                            hScanWnd.gvLandmarker_R.SelectedIndex = nSelectedIndex;
                    }

                    // Codes 1 to 7 map to rows 0 to 6, so the collection needs seven rows.
                    // Example: MEASUREMENT_3 (4) writes row 3.
                    if ((_nType >= (int)AnalyzeData.MEASUREMENT_0) && (_nType <= (int)AnalyzeData.MEASUREMENT_6))
                    {
                        if (_nIndex == 0)
                            Foot_Collection_L[_nType - (int)AnalyzeData.MEASUREMENT_0].ItemLeft = lpsz;
                        else
                            Foot_Collection_L[_nType - (int)AnalyzeData.MEASUREMENT_0].ItemRight = lpsz;
                    }

                    // Codes 8 to 10 map to rows 0 to 2.
                    if ((_nType >= (int)AnalyzeData.MEASUREMENT_7) && (_nType <= (int)AnalyzeData.MEASUREMENT_9))
                    {
                        if (_nIndex == 0)
                            Foot_Collection_W[_nType - (int)AnalyzeData.MEASUREMENT_7].ItemLeft = lpsz;
                        else
                            Foot_Collection_W[_nType - (int)AnalyzeData.MEASUREMENT_7].ItemRight = lpsz;
                    }

                    // The range covers only code 27, which always writes row 3, the slot after the
                    // three width measurements.
                    if ((_nType >= (int)AnalyzeData.MET_1_5_LENGTH) && (_nType <= (int)AnalyzeData.MET_1_5_LENGTH))
                    {
                        if (_nIndex == 0)
                            Foot_Collection_W[3].ItemLeft = lpsz;
                        else
                            Foot_Collection_W[3].ItemRight = lpsz;
                    }

                    // The range holds only MEASUREMENT_10 (11), so the row is always 0.
                    if ((_nType >= (int)AnalyzeData.MEASUREMENT_10) && (_nType <= (int)AnalyzeData.MEASUREMENT_10))
                    {
                        if (_nIndex == 0)
                            Foot_Collection_H[_nType - (int)AnalyzeData.MEASUREMENT_10].ItemLeft = lpsz;
                        else
                            Foot_Collection_H[_nType - (int)AnalyzeData.MEASUREMENT_10].ItemRight = lpsz;
                    }

                    // The range holds only MEASUREMENT_11 (12), so the row is always 0.
                    if ((_nType >= (int)AnalyzeData.MEASUREMENT_11) && (_nType <= (int)AnalyzeData.MEASUREMENT_11))
                    {
                        if (_nIndex == 0)
                            Foot_Collection_A[_nType - (int)AnalyzeData.MEASUREMENT_11].ItemLeft = lpsz;
                        else
                            Foot_Collection_A[_nType - (int)AnalyzeData.MEASUREMENT_11].ItemRight = lpsz;
                    }
                    // Name and optional text replace the whole text box content.
                    if (_nType == (int)AnalyzeData.FIRST_NAME)
                    {
                        hScanWnd.FirstName.Text = lpsz;
                    }
                    if (_nType == (int)AnalyzeData.LAST_NAME)
                    {
                        hScanWnd.LastName.Text = lpsz;
                    }
                    if (_nType == (int)AnalyzeData.OPTIONAL_TEXT)
                    {
                        hScanWnd.Optional.Text = lpsz;
                    }
                }
            }
        };
    }
}
