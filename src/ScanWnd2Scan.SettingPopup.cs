/*
 * Handlers for the scan window's settings popup and display button, which turn control changes
 * into numbered settings on App.mylsrSdk through SetSetting with EnSetting indexes. Most handlers
 * return at once while _bInit is false, so control changes made before then never reach the SDK.
 * UpdateModeSelection reads the scan mode back from the SDK, sets the four mode radios and
 * _ScanMode, then calls ApplyScanModeToControls to enable the matching exposure group. The Analyze
 * checkbox and the mode radios both end in UpdateAnalyzeState, which sets _nANALYZE, swaps the
 * forward button between next and save, and writes IDX_ANALYZE. Closing the popup clears the
 * option checkboxes and rebuilds last_GP_Scan_Mode1 and the centre slide bar visibility from
 * FootSettingInfo.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Intersoft.Client.Framework;

namespace WelraTro
{
    public partial class ScanWnd2Scan : Window
    {
        /// <summary>
        /// Asks the SDK to switch display and takes the new mode back through the out parameter.
        /// Modes 0, 1 and 2 each get their own button icon. Any other returned value leaves the
        /// icon that was already showing.
        /// </summary>
        private void BtnDisplay_Click(object sender, RoutedEventArgs e)
        {
            int displayMode = 0;
            App.mylsrSdk.ChangeDisplay(out displayMode);
            // The three checks are separate ifs, but they test one value against different
            // constants, so at most one icon assignment runs.
            if (displayMode == 0)
            {
                BtnDisplay.Icon = new BitmapImage(new Uri("/WelraTro;component/image/color.png", UriKind.RelativeOrAbsolute));
            }
            if (displayMode == 1)
            {
                BtnDisplay.Icon = new BitmapImage(new Uri("/WelraTro;component/image/solid.png", UriKind.RelativeOrAbsolute));
            }
            if (displayMode == 2)
            {
                BtnDisplay.Icon = new BitmapImage(new Uri("/WelraTro;component/image/isomap2.png", UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// 약식 탭 Setting Popup Window에서 오른쪽 상단 취소(X) 버튼 눌렀을 때 SettingDlg.IsOpen = false
        /// 약식 탭 Camera 갯수에 따른 Scan Button 사용 여부와 Maker Color 설정 제외
        /// </summary>
        private void ClosePopup_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks the Setting toggle as well, so the button no longer shows as pressed once
            // the popup is gone.
            SettingDlg.IsOpen = false;
            BtnSetting.IsChecked = false;

            // The ten optional selections and the nominal shoe size box are cleared on every
            // close, whatever the camera count or scan mode.
            OptionalSelect1.IsChecked = false;
            OptionalSelect2.IsChecked = false;
            OptionalSelect3.IsChecked = false;
            OptionalSelect4.IsChecked = false;
            OptionalSelect5.IsChecked = false;
            OptionalSelect6.IsChecked = false;
            OptionalSelect7.IsChecked = false;
            OptionalSelect8.IsChecked = false;
            OptionalSelect9.IsChecked = false;
            OptionalSelect10.IsChecked = false;
            NominalShoeSize.IsChecked = false;

            // There are two branches. With exactly two cameras the code also enables BtnRight,
            // handles GP_VIDEO 1, and runs the GP_DIMENSION check below. An unknown scan mode
            // there resets GP_SCAN_MODE to 1. With any other camera count, an unknown mode shows
            // Center_SlideBar1 instead and GP_SCAN_MODE is left alone.
            if (FootSettingInfo.VIDEOCOUNT == 2)
            {
                // Only GP_VIDEO 0 recomputes the slide bars. GP_VIDEO 1 sets last_GP_Scan_Mode1 to
                // 2. Any other value leaves last_GP_Scan_Mode1 as it was, unless the dimension
                // check below changes it.
                if (FootSettingInfo.GP_VIDEO == 0)
                {
                    // Scan mode 2 is stored as 0 in last_GP_Scan_Mode1, and every other mode is
                    // copied unchanged (mode 5 stores 5). For a mode outside 0..8, the final else
                    // below replaces this copy with 1.
                    if (FootSettingInfo.GP_SCAN_MODE == 2)
                    {
                        last_GP_Scan_Mode1 = 0;
                    }
                    else
                    {
                        last_GP_Scan_Mode1 = FootSettingInfo.GP_SCAN_MODE;
                    }

                    // These four button states are the same for every scan mode in this branch.
                    // Only the slide bars differ per mode.
                    BtnRight.IsEnabled = true;
                    Center_BtnMakeColor_Red.IsEnabled = false;
                    Center_BtnStory_Width.IsEnabled = true;
                    Center_BtnStory_Height.IsEnabled = false;


                    // At most one of the eight slide bars becomes visible. Mode 1 shows SlideBar1,
                    // but only when D11_FootType is above 0. Mode 2 shows SlideBar3. Modes 3 to 6
                    // show Laser, Laser1, Laser2 and Laser3 in that order. Modes 0, 7 and 8 hide
                    // them all. Center_SlideBar and Center_SlideBar2 are never made visible here.
                    if (FootSettingInfo.GP_SCAN_MODE == 0)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 1)
                    {
                        // A D11_FootType of 0 or below hides all four plain slide bars in mode 1,
                        // including SlideBar1.
                        if (D11_FootType > 0)
                        {
                            Center_SlideBar.Visibility = Visibility.Collapsed;
                            Center_SlideBar1.Visibility = Visibility.Visible;
                            Center_SlideBar2.Visibility = Visibility.Collapsed;
                            Center_SlideBar3.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            Center_SlideBar.Visibility = Visibility.Collapsed;
                            Center_SlideBar1.Visibility = Visibility.Collapsed;
                            Center_SlideBar2.Visibility = Visibility.Collapsed;
                            Center_SlideBar3.Visibility = Visibility.Collapsed;
                        }
                        // The laser bars are hidden in mode 1 whichever way the D11_FootType test
                        // went.
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 2)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 3)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 4)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 5)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 6)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Visible;
                    }   
                    else if (FootSettingInfo.GP_SCAN_MODE == 7)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 8)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }                  
                    else
                    {
                        // This is a mode outside 0..8, such as 9 or -1. All bars are hidden, and
                        // both GP_SCAN_MODE and last_GP_Scan_Mode1 are forced to 1, which
                        // overwrites the value copied a few lines earlier.
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                        FootSettingInfo.GP_SCAN_MODE = 1;
                        last_GP_Scan_Mode1 = 1;
                    }
                }
                else if (FootSettingInfo.GP_VIDEO == 1)
                {
                    // With GP_VIDEO 1 the slide bars and centre buttons keep whatever state they
                    // already had. Only the remembered mode changes.
                    last_GP_Scan_Mode1 = 2;
                }

                /********************* 그림자 없이 스캔, Add 2016-08-02 *********************/
                if (FootSettingInfo.GP_DIMENSION != 2)
                {
                    // This runs for any GP_VIDEO value whenever GP_DIMENSION is not 2. A
                    // Device_ST_Slave that is false or null disables the green scan button and
                    // overrides last_GP_Scan_Mode1.
                    if (Device_ST_Slave == false || Device_ST_Slave == null)
                    {
                        Center_BtnScan_Green.IsEnabled = false;

                        // Overrides the value set above. For example, GP_VIDEO 1 had stored 2, and
                        // this leaves 1.
                        last_GP_Scan_Mode1 = 1;
                    }
                }
            }
            else
            {
                // Any camera count other than 2 uses this branch. It has no BtnRight change, does
                // nothing for GP_VIDEO 1, and skips the GP_DIMENSION check.
                if (FootSettingInfo.GP_VIDEO == 0)
                {
                    if (FootSettingInfo.GP_SCAN_MODE == 2) // Device_ST_Slave = false  LegSupport Mode = 0
                    {
                        last_GP_Scan_Mode1 = 0;
                    }
                    else
                    {
                        last_GP_Scan_Mode1 = FootSettingInfo.GP_SCAN_MODE;
                    }

                    // Same fixed button states as the two-camera branch, minus the BtnRight
                    // enable.
                    Center_BtnMakeColor_Red.IsEnabled = false;
                    Center_BtnStory_Width.IsEnabled = true;
                    Center_BtnStory_Height.IsEnabled = false;

                    // Maps modes to slide bars exactly as in the two-camera branch. Only the final
                    // else differs.
                    if (FootSettingInfo.GP_SCAN_MODE == 0)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 1) // FootScan Only
                    {
                        if (D11_FootType > 0)
                        {
                            Center_SlideBar.Visibility = Visibility.Collapsed;
                            Center_SlideBar1.Visibility = Visibility.Visible;
                            Center_SlideBar2.Visibility = Visibility.Collapsed;
                            Center_SlideBar3.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            Center_SlideBar.Visibility = Visibility.Collapsed;
                            Center_SlideBar1.Visibility = Visibility.Collapsed;
                            Center_SlideBar2.Visibility = Visibility.Collapsed;
                            Center_SlideBar3.Visibility = Visibility.Collapsed;
                        }
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 2)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 3)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 4)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 5)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Visible;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 6)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Visible;


                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 7)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;


                    }
                    else if (FootSettingInfo.GP_SCAN_MODE == 8)
                    {
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Collapsed;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;


                    }
                  
                    else
                    {
                        // Unlike the two-camera branch, an unknown mode here shows
                        // Center_SlideBar1 and leaves GP_SCAN_MODE unchanged. last_GP_Scan_Mode1
                        // therefore keeps the copied out-of-range value.
                        Center_SlideBar.Visibility = Visibility.Collapsed;
                        Center_SlideBar1.Visibility = Visibility.Visible;
                        Center_SlideBar2.Visibility = Visibility.Collapsed;
                        Center_SlideBar3.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser1.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser2.Visibility = Visibility.Collapsed;
                        Center_SlideBar_Laser3.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // Set back to true at the end of every close, after the popup and slide bar state have
            // been reset.
            Main.isWheel = true;
        }

        /// <summary>
        /// Writes IDX_ACCOUNT_TYPE as 0 for GP_Shoe_Size_By_1 and 1 for GP_Shoe_Size_By_2. A check
        /// event from any other source writes nothing.
        /// </summary>
        private void GP_Shoe_Size_By_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (e.OriginalSource == GP_Shoe_Size_By_1)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_ACCOUNT_TYPE, 0);
                return;
            }
            if (e.OriginalSource == GP_Shoe_Size_By_2)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_ACCOUNT_TYPE, 1);
            }
        }

        /// <summary>
        /// Maps the checked radio to _ScanMode 0 to 3. The order of the next calls matters for
        /// IDX_ANALYZE. ApplyScanModeToControls may write it (0 for modes 2 and 3), then
        /// IDX_SCAN_MODE is written, and UpdateAnalyzeState writes IDX_ANALYZE last from the
        /// Analyze checkbox.
        /// </summary>
        private void GP_SCAN_MODE_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;

            // Resetting first means a source that matches none of the four radios is treated as
            // mode 0.
            _ScanMode = 0;
            if (e.OriginalSource == GP_BareFoot)
                _ScanMode = 0;
            else if (e.OriginalSource == GP_FootShape)
                _ScanMode = 1;
            else if (e.OriginalSource == GP_Foam)
                _ScanMode = 2;
            else if (e.OriginalSource == GP_PlasterCast)
                _ScanMode = 3;

            ApplyScanModeToControls();
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_SCAN_MODE, _ScanMode);
            UpdateAnalyzeState();
        }

        /// <summary>
        /// Syncs the mode radios with the scan mode the SDK holds, read with 0 as its first
        /// argument. A value outside 0..3 leaves the radios and _ScanMode as they were, and
        /// ApplyScanModeToControls then reuses the old _ScanMode.
        /// </summary>
        private void UpdateModeSelection()
        {
            // When nHasPsword is 2, Analyze is disabled and unchecked. Other values leave its
            // enabled and checked state untouched.
            if (nHasPsword == 2)
            {
                AnalyzeSelect.IsEnabled = false;
                AnalyzeSelect.CheckedState = false;
            }

            // The same variable is reused below for the read of setting 5.
            int value = 0;
            App.mylsrSdk.GetSetting(0, (int)EnSetting.IDX_SCAN_MODE, out value);
            if (value == 0)
            {
                GP_BareFoot.CheckedState = true;
                GP_FootShape.CheckedState = false;
                GP_PlasterCast.CheckedState = false;
                GP_Foam.CheckedState = false;
                _ScanMode = 0;
            }
            else if (value == 1)
            {
                GP_BareFoot.CheckedState = false;
                GP_FootShape.CheckedState = true;
                GP_PlasterCast.CheckedState = false;
                GP_Foam.CheckedState = false;
                _ScanMode = 1;
            }
            else if (value == 2)
            {
                GP_BareFoot.CheckedState = false;
                GP_FootShape.CheckedState = false;
                GP_PlasterCast.CheckedState = false;
                GP_Foam.CheckedState = true;
                _ScanMode = 2;
            }
            else if (value == 3)
            {
                GP_BareFoot.CheckedState = false;
                GP_FootShape.CheckedState = false;
                GP_PlasterCast.CheckedState = true;
                GP_Foam.CheckedState = false;
                _ScanMode = 3;
            }

            App.mylsrSdk.GetSetting(0, 5, out value);
            GP_PositiveModel.CheckedState = value == 1;

            // Whatever setting 5 held, the control ends up disabled and unchecked, and 0 is
            // written back to setting 5. ApplyScanModeToControls may enable it again for modes 0
            // and 1, but never checks it.
            GP_PositiveModel.IsEnabled = false;
            GP_PositiveModel.CheckedState = false;
            App.mylsrSdk.SetSetting(5, 0);

            // Enables the exposure group that belongs to the mode just read from the SDK.
            ApplyScanModeToControls();
        }

        /// <summary>
        /// Mode 0 (bare foot) disables all three exposure groups, and mode 1 enables only the foot
        /// shape group. Both keep the positive model option enabled and send _nANALYZE. Modes 2
        /// (foam) and 3 (plaster cast) enable their own group, turn the positive model off, hide
        /// the Analyze label and send 0 for IDX_ANALYZE. Any other value matches no case.
        /// </summary>
        private void ApplyScanModeToControls()
        {
            switch (_ScanMode)
            {
                case 0:
                case 1:
                    // For example, _ScanMode 1 passes (true, false, false), which enables only the
                    // five foot shape controls.
                    SetExposureControls(_ScanMode == 1, false, false);
                    GP_PositiveModel.IsEnabled = true;
                    AnalyzeLabel.Visibility = _nANALYZE == 1 ? Visibility.Visible : Visibility.Collapsed;
                    App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
                    break;
                case 2:
                case 3:
                    // Foam is the third parameter. Mode 2 passes (false, false, true) and mode 3
                    // passes (false, true, false).
                    SetExposureControls(false, _ScanMode == 3, _ScanMode == 2);
                    GP_PositiveModel.IsEnabled = false;
                    GP_PositiveModel.CheckedState = false;
                    AnalyzeLabel.Visibility = Visibility.Collapsed;
                    App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, 0);
                    break;
            }

            // Device type 2 turns off the positive model after the switch, so it overrides the
            // enable given for modes 0 and 1.
            if (MainWindow.nDeviceType == 2)
            {
                GP_PositiveModel.IsEnabled = false;
                GP_PositiveModel.CheckedState = false;
            }
        }

        /// <summary>
        /// Each flag enables or disables one group of five controls: a checkbox, two exposure
        /// inputs and two sliders. The callers in this class pass at most one true flag.
        /// </summary>
        private void SetExposureControls(bool footShape, bool plasterCast, bool foam)
        {
            cbxFootShapeExp.IsEnabled = footShape;
            GP_FootShape_LASER_EXP.IsEnabled = footShape;
            GP_FootShape_Color_EXP.IsEnabled = footShape;
            FootShapeLaserExpAllowSlider.IsEnabled = footShape;
            FootShapeColorExpAllowSlider.IsEnabled = footShape;

            cbxPlasterCastExp.IsEnabled = plasterCast;
            GP_PlasterCast_LASER_EXP.IsEnabled = plasterCast;
            GP_PlasterCast_Color_EXP.IsEnabled = plasterCast;
            PlasterCastLaserExpAllowSlider.IsEnabled = plasterCast;
            PlasterCastColorExpAllowSlider.IsEnabled = plasterCast;

            cbxFoamExp.IsEnabled = foam;
            GP_FOAM_LASER_EXP.IsEnabled = foam;
            GP_FOAM_Color_EXP.IsEnabled = foam;
            FoamLaserExpAllowSlider.IsEnabled = foam;
            FoamColorExpAllowSlider.IsEnabled = foam;
        }

        /// <summary>
        /// Format_1 writes 0 and Format_2 writes 1. Any other source falls through and writes 2.
        /// </summary>
        private void GP_Format_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (e.OriginalSource == GP_Format_1)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_FILE_FORMAT, 0);
                return;
            }
            if (e.OriginalSource == GP_Format_2)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_FILE_FORMAT, 1);
                return;
            }
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_FILE_FORMAT, 2);
        }

        /// <summary>
        /// Video_1 writes 0 for IDX_VIDEO_INPUT. A check from any other source writes 1.
        /// </summary>
        private void GP_VideoCamera_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (e.OriginalSource == GP_Video_1)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIDEO_INPUT, 0);
                return;
            }
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIDEO_INPUT, 1);
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Analyze 체크 박스 체크 여부
        /// Left_Pat.Image, Right_Pat.Image
        /// </summary>
        private void Analyze_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
                return;

            // Keeps the base shoe option as it was before this click changes the analyze and shoe
            // size options.
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            // IsChecked is nullable, so only an explicit true counts as checked. A null state goes
            // down the unchecked path.
            if (AnalyzeSelect.IsChecked == true)
            {
                RxFormSelect.IsEnabled = true;
                FootSettingInfo.GP_ANALYZE = 1;

                Left_Pat.Visibility = Visibility.Visible;
                Right_Pat.Visibility = Visibility.Visible;
            }
            else
            {
                // Clearing Analyze also unchecks and disables the Rx form option and resets
                // GP_RXFORM. This keeps Rx form from staying on without Analyze.
                RxFormSelect.IsChecked = false;
                RxFormSelect.IsEnabled = false;

                FootSettingInfo.GP_ANALYZE = 0;
                FootSettingInfo.GP_RXFORM = 0;

                Left_Pat.Visibility = Visibility.Collapsed;
                Right_Pat.Visibility = Visibility.Collapsed;
            }

            // Both paths select GP_Picture and clear nominal shoe size, both the checkbox and its
            // flag in FootSettingInfo.
            GP_Picture.IsChecked = true;
            NominalShoeSize.IsChecked = false;

            FootSettingInfo.GP_OPTION_NOMINALSHOESIZEFLAG = 0;

            // FootCounterBox visibility is re-evaluated from the license flag on every Analyze
            // click.
            if (LicenseClass.Base.FOOTMARKER_LICENSE == true)
            {
                FootCounterBox.Visibility = Visibility.Visible;
            }
            else
            {
                FootCounterBox.Visibility = Visibility.Collapsed;
            }

            UpdateAnalyzeState();
        }

        /// <summary>
        /// Derives _nANALYZE from the Analyze checkbox and updates the label, the forward button
        /// and the navigation text. It then pushes _nANALYZE to the SDK as IDX_ANALYZE.
        /// </summary>
        private void UpdateAnalyzeState()
        {
            if (AnalyzeSelect.CheckedState == true)
            {
                _nANALYZE = 1;
                AnalyzeLabel.Visibility = Visibility.Visible;
                UpdateNavigateName();
            }
            else
            {
                _nANALYZE = 0;
                AnalyzeLabel.Visibility = Visibility.Collapsed;
            }

            // nextIndex is 0 by default, the result step when Analyze is checked, and the check
            // step when Rx form is checked. Rx form wins because it is tested last.
            int nextIndex = 0;
            if (AnalyzeSelect.CheckedState == true)
                nextIndex = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                nextIndex = (int)Scan_Step.check;

            // If the next step is not beyond the current one, the forward button becomes save
            // (text 122); otherwise it shows next (text 30). For example, with neither box checked
            // nextIndex is 0, so any current index of 0 or more shows save.
            if (nextIndex <= m_nSelectIndex)
            {
                BtnForward.Icon = new BitmapImage(new Uri("/WelraTro;component/image/save v2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(122);
            }
            else
            {
                BtnForward.Icon = new BitmapImage(new Uri("/WelraTro;component/image/nextv2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(30);
            }

            UpdateNavigateName();
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
        }

        /// <summary>
        /// Tab indexes 0, 1 and 2 select language strings 24, 25 and 64. Any other index leaves
        /// NavigateName's text unchanged.
        /// </summary>
        private void UpdateNavigateName()
        {
            if (MyTab.SelectedIndex == 0)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            if (MyTab.SelectedIndex == 1)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
            if (MyTab.SelectedIndex == 2)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(64);
        }

        /// <summary>
        /// The slider value is truncated toward zero for both uses. A value of 12.7 sends 12 as
        /// IDX_ANGLE and stores 12 as the shoe foot gap byte.
        /// </summary>
        private void AllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int allowance = (int)AllowSlider.Value;
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANGLE, allowance);

            FootSettingInfo.GP_SCAN_SHOE_FOOT_GAP = (byte)AllowSlider.Value;
        }

        /// <summary>
        /// Writes IDX_UNIT as 0 or 1 by source. Other sources write nothing.
        /// </summary>
        private void GP_UNIT_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (e.OriginalSource == GP_UNIT_1)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UNIT, 0);
                return;
            }
            if (e.OriginalSource == GP_UNIT_2)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UNIT, 1);
            }
        }

        /// <summary>
        /// Sizes 1 and 2 show the shoe foot gap panel and size 3 hides it. Hidden keeps its layout
        /// space, unlike Collapsed used elsewhere. The SDK gets 0, 1 or 2, and other sources change
        /// nothing.
        /// </summary>
        private void GP_SHOE_SIZE_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (e.OriginalSource == GP_SHOE_SIZE_1)
            {
                showSFGap.Visibility = Visibility.Visible;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SHOE_SIZE, 0);
                return;
            }
            if (e.OriginalSource == GP_SHOE_SIZE_2)
            {
                showSFGap.Visibility = Visibility.Visible;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SHOE_SIZE, 1);
                return;
            }
            if (e.OriginalSource == GP_SHOE_SIZE_3)
            {
                showSFGap.Visibility = Visibility.Hidden;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SHOE_SIZE, 2);
            }
        }
    }
}
