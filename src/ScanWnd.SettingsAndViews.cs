/*
 * Handles the scanner window's settings controls and 3D view buttons, and passes each choice on to
 * App.mylsrSdk as an indexed setting or view command. Most handlers return early until _bInit is
 * true, so checked events raised before that write no settings. Scan mode, Analyze and RxForm
 * changes share one recalculation: the Analyze and RxForm check states choose a target step, and
 * comparing it with m_nSelectIndex decides whether BtnForward shows the save icon or the next
 * icon. _Busy blocks re-entry into the click handlers that set it, and CloseMainWnd also checks
 * it. The full-screen toggles hide the first layout row and stretch the window, then restore the
 * width and left position saved in _dbOldWndWidth and _dbOldWndLeft.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text;
using Microsoft.Win32;
using Intersoft.Client.UI.Controls;
using Intersoft.Client.Framework;
using WelraTro.Extended;

namespace WelraTro
{
    public partial class ScanWnd : Window
    {
        private void ClosePopup_Click(object sender, RoutedEventArgs e)
        {
            // Only closes the settings popup; the settings themselves are already written by the
            // individual handlers as each control changes.
            SettingDlg.IsOpen = false;
        }

        private void GP_Shoe_Size_By_Checked(object sender, ISRoutedEventArgs e)
        {
            // Ignores the event until initialization has finished, so setting up the radio buttons
            // does not write settings.
            if (_bInit == false) return;
            // Maps the first button to account type 0 and the second to 1; any other source writes
            // nothing.
            if (e.OriginalSource == GP_Shoe_Size_By_1)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_ACCOUNT_TYPE, 0);
            else if (e.OriginalSource == GP_Shoe_Size_By_2)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_ACCOUNT_TYPE, 1);
        }

        private void GP_SCAN_MODE_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;
            // Defaults to 0 (BareFoot), so a checked event from a control not listed below still
            // leaves a valid mode before the switch runs.
            _ScanMode = 0;
            if (e.OriginalSource == GP_BareFoot)
                _ScanMode = 0;//BareFoot
            else if (e.OriginalSource == GP_FootShape)
                _ScanMode = 1;//FootShape
            else if (e.OriginalSource == GP_Foam)
                _ScanMode = 2;//Foam
            else if (e.OriginalSource == GP_PlasterCast)
                _ScanMode = 3;//PlasterCast
            // Each mode enables only its own exposure group (checkbox, laser and color exposure
            // buttons, two sliders) and disables the other two. BareFoot disables all three
            // groups.
            switch (_ScanMode)
            {
                // BareFoot and 3D Foot Shape keep Analyze and the positive model available, and
                // re-apply the stored _nANALYZE state to the checkbox and label.
                case 0://"BareFoot":
                    cbxFootShapeExp.IsEnabled = false;
                    GP_FootShape_LASER_EXP.IsEnabled = false;
                    GP_FootShape_Color_EXP.IsEnabled = false;
                    FootShapeLaserExpAllowSlider.IsEnabled = false;
                    FootShapeColorExpAllowSlider.IsEnabled = false;
                    cbxPlasterCastExp.IsEnabled = false;
                    GP_PlasterCast_LASER_EXP.IsEnabled = false;
                    GP_PlasterCast_Color_EXP.IsEnabled = false;
                    PlasterCastLaserExpAllowSlider.IsEnabled = false;
                    PlasterCastColorExpAllowSlider.IsEnabled = false;
                    cbxFoamExp.IsEnabled = false;
                    GP_FOAM_LASER_EXP.IsEnabled = false;
                    GP_FOAM_Color_EXP.IsEnabled = false;
                    FoamLaserExpAllowSlider.IsEnabled = false;
                    FoamColorExpAllowSlider.IsEnabled = false;
                    AnalyzeSelect.IsEnabled = true;
                    GP_PositiveModel.IsEnabled = true;
                    if (_nANALYZE == 1)
                    {
                        AnalyzeSelect.CheckedState = true;
                        AnalyzeLabel.Visibility = Visibility.Visible;
                        // Writes the previous _nANALYZE value. The end of the method writes the
                        // setting again from the final check state.
                        App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
                    }
                    else
                    {
                        AnalyzeSelect.CheckedState = false;
                        AnalyzeLabel.Visibility = Visibility.Collapsed;
                        App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
                    }
                    break;

                case 1://"3D Foot Shape":
                    cbxFootShapeExp.IsEnabled = true;
                    GP_FootShape_LASER_EXP.IsEnabled = true;
                    GP_FootShape_Color_EXP.IsEnabled = true;
                    FootShapeLaserExpAllowSlider.IsEnabled = true;
                    FootShapeColorExpAllowSlider.IsEnabled = true;
                    cbxPlasterCastExp.IsEnabled = false;
                    GP_PlasterCast_LASER_EXP.IsEnabled = false;
                    GP_PlasterCast_Color_EXP.IsEnabled = false;
                    PlasterCastLaserExpAllowSlider.IsEnabled = false;
                    PlasterCastColorExpAllowSlider.IsEnabled = false;
                    cbxFoamExp.IsEnabled = false;
                    GP_FOAM_LASER_EXP.IsEnabled = false;
                    GP_FOAM_Color_EXP.IsEnabled = false;
                    FoamLaserExpAllowSlider.IsEnabled = false;
                    FoamColorExpAllowSlider.IsEnabled = false;
                    AnalyzeSelect.IsEnabled = true;
                    GP_PositiveModel.IsEnabled = true;
                    if (_nANALYZE == 1)
                    {
                        AnalyzeSelect.CheckedState = true;
                        AnalyzeLabel.Visibility = Visibility.Visible;
                        App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
                    }
                    else
                    {
                        AnalyzeSelect.CheckedState = false;
                        AnalyzeLabel.Visibility = Visibility.Collapsed;
                        App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
                    }
                    break;

                // Foam and Plaster Cast do not allow Analyze or the positive model: both are
                // unchecked and disabled, and analyze is written as 0 right away.
                case 2://"Foam Anatomy":
                    cbxFootShapeExp.IsEnabled = false;
                    GP_FootShape_LASER_EXP.IsEnabled = false;
                    GP_FootShape_Color_EXP.IsEnabled = false;
                    FootShapeLaserExpAllowSlider.IsEnabled = false;
                    FootShapeColorExpAllowSlider.IsEnabled = false;
                    cbxPlasterCastExp.IsEnabled = false;
                    GP_PlasterCast_LASER_EXP.IsEnabled = false;
                    GP_PlasterCast_Color_EXP.IsEnabled = false;
                    PlasterCastLaserExpAllowSlider.IsEnabled = false;
                    PlasterCastColorExpAllowSlider.IsEnabled = false;
                    cbxFoamExp.IsEnabled = true;
                    GP_FOAM_LASER_EXP.IsEnabled = true;
                    GP_FOAM_Color_EXP.IsEnabled = true;
                    FoamLaserExpAllowSlider.IsEnabled = true;
                    FoamColorExpAllowSlider.IsEnabled = true;
                    AnalyzeSelect.IsEnabled = false;
                    GP_PositiveModel.IsEnabled = false;
                    // Unchecking here matters because the block after the switch reads
                    // AnalyzeSelect.CheckedState to derive _nANALYZE. For these modes that yields
                    // 0.
                    GP_PositiveModel.CheckedState = false;
                    AnalyzeSelect.CheckedState = false;
                    AnalyzeLabel.Visibility = Visibility.Collapsed;
                    App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, 0);

                    break;

                case 3://"Plaster Cast (3DCMS software)"
                    cbxFootShapeExp.IsEnabled = false;
                    GP_FootShape_LASER_EXP.IsEnabled = false;
                    GP_FootShape_Color_EXP.IsEnabled = false;
                    FootShapeLaserExpAllowSlider.IsEnabled = false;
                    FootShapeColorExpAllowSlider.IsEnabled = false;
                    cbxPlasterCastExp.IsEnabled = true;
                    GP_PlasterCast_LASER_EXP.IsEnabled = true;
                    GP_PlasterCast_Color_EXP.IsEnabled = true;
                    PlasterCastLaserExpAllowSlider.IsEnabled = true;
                    PlasterCastColorExpAllowSlider.IsEnabled = true;
                    cbxFoamExp.IsEnabled = false;
                    GP_FOAM_LASER_EXP.IsEnabled = false;
                    GP_FOAM_Color_EXP.IsEnabled = false;
                    FoamLaserExpAllowSlider.IsEnabled = false;
                    FoamColorExpAllowSlider.IsEnabled = false;
                    AnalyzeSelect.IsEnabled = false;
                    GP_PositiveModel.IsEnabled = false;
                    GP_PositiveModel.CheckedState = false;
                    AnalyzeSelect.CheckedState = false;
                    AnalyzeLabel.Visibility = Visibility.Collapsed;
                    App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, 0);

                    break;
            }
            // Applied after the switch so it overrides whatever the mode enabled. With nHasPsword
            // at 2, Analyze stays off in every mode.
            if (nHasPsword == 2)
            {
                AnalyzeSelect.IsEnabled = false;
                AnalyzeSelect.CheckedState = false;
            }

            // Same override pattern for device type 2: the positive model is always unchecked and
            // disabled, even in the BareFoot and Foot Shape modes.
            if (MainWindow.nDeviceType == 2)
            {
                GP_PositiveModel.IsEnabled = false;
                GP_PositiveModel.CheckedState = false;
            }

            // The scan mode is written only after the UI has been adjusted. Analyze is written
            // again at the end, because the overrides above can still change it.
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_SCAN_MODE, _ScanMode);

            //Naigvision label
            if (AnalyzeSelect.CheckedState == true)
            {
                // _nANALYZE is recomputed from the checkbox so it matches what the user now sees
                // after the mode and device overrides.
                _nANALYZE = 1;
                AnalyzeLabel.Visibility = Visibility.Visible;
                if (MyTab.SelectedIndex == 0)
                    NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
                if (MyTab.SelectedIndex == 1)
                    NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
                if (MyTab.SelectedIndex == 2)
                    NavigateName.Text = MainWindow.LanguageConverter.Convert(64);
            }
            else
            {
                _nANALYZE = 0;
                AnalyzeLabel.Visibility = Visibility.Collapsed;
            }

            // Picks the last step of the flow: result when Analyze is checked, check when RxForm
            // is checked. RxForm wins because it is tested second. With neither checked, n stays
            // 0.
            int n = 0;
            if (AnalyzeSelect.CheckedState == true)
                n = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                n = (int)Scan_Step.check;

            // When the current tab index has reached the last step, the forward button becomes a
            // save button; otherwise it advances. For example, with neither option checked, n is
            // 0, so any m_nSelectIndex of 0 or more shows the save icon.
            if (n <= m_nSelectIndex)
            {
                BtnForward.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/save v2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(122);
            }
            else
            {
                BtnForward.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/nextv2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(30);
            }

            // Refreshes the navigation caption for tabs 0 to 2; any other tab index leaves the
            // text unchanged.
            if (MyTab.SelectedIndex == 0)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            if (MyTab.SelectedIndex == 1)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
            if (MyTab.SelectedIndex == 2)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(64);

            // Final write of the analyze flag, so the stored setting matches _nANALYZE after all
            // overrides.
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
        }

        private void GP_Format_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;

            // Format buttons 1 and 2 map to 0 and 1. Any other source, including a third button,
            // falls through to 2.
            if (e.OriginalSource == GP_Format_1)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_FILE_FORMAT, 0);
            else if (e.OriginalSource == GP_Format_2)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_FILE_FORMAT, 1);
            else
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_FILE_FORMAT, 2);
        }

        private void GP_VideoCamera_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;

            // Only GP_Video_1 selects input 0; every other source selects input 1.
            if (e.OriginalSource == GP_Video_1)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIDEO_INPUT, 0);
            else
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIDEO_INPUT, 1);
        }

        /// <summary>
        /// Runs the same sequence as the end of GP_SCAN_MODE_Checked (set _nANALYZE and the label,
        /// recompute the forward button, refresh the caption, write IDX_ANALYZE) without touching
        /// the scan mode.
        /// </summary>
        private void Analyze_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false) return;

            if (AnalyzeSelect.CheckedState == true)
            {
                _nANALYZE = 1;
                AnalyzeLabel.Visibility = Visibility.Visible;
                if (MyTab.SelectedIndex == 0)
                    NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
                if (MyTab.SelectedIndex == 1)
                    NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
                if (MyTab.SelectedIndex == 2)
                    NavigateName.Text = MainWindow.LanguageConverter.Convert(64);
            }
            else
            {
                _nANALYZE = 0;
                AnalyzeLabel.Visibility = Visibility.Collapsed;
            }

            // RxForm overrides Analyze in choosing the last step, as in the scan mode handler; see
            // the comparison with m_nSelectIndex below.
            int n = 0;
            if (AnalyzeSelect.CheckedState == true)
                n = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                n = (int)Scan_Step.check;

            if (n <= m_nSelectIndex)
            {
                BtnForward.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/save v2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(122);
            }
            else
            {
                BtnForward.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/nextv2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(30);
            }

            if (MyTab.SelectedIndex == 0)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            if (MyTab.SelectedIndex == 1)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
            if (MyTab.SelectedIndex == 2)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(64);

            App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANALYZE, _nANALYZE);
        }

        private void AllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_bInit == false) return;

            // The cast truncates toward zero, so a slider value of 12.9 is sent as 12.
            int n = (int)AllowSlider.Value;

            App.mylsrSdk.SetSetting((int)EnSetting.IDX_ANGLE, n);
        }

        private void GP_UNIT_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;
            // Unit buttons 1 and 2 map to 0 and 1; other sources write nothing.
            if (e.OriginalSource == GP_UNIT_1)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UNIT, 0);
            else if (e.OriginalSource == GP_UNIT_2)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UNIT, 1);
        }

        private void GP_SHOE_SIZE_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;
            // Options 1 and 2 show showSFGap and option 3 hides it. Hidden keeps its layout space,
            // unlike Collapsed.
            if (e.OriginalSource == GP_SHOE_SIZE_1)
            {
                showSFGap.Visibility = Visibility.Visible;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SHOE_SIZE, 0);
            }
            else if (e.OriginalSource == GP_SHOE_SIZE_2)
            {
                showSFGap.Visibility = Visibility.Visible;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SHOE_SIZE, 1);
            }
            else if (e.OriginalSource == GP_SHOE_SIZE_3)
            {
                showSFGap.Visibility = Visibility.Hidden;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SHOE_SIZE, 2);
            }
        }

        /// <summary>
        /// Unlike Analyze_Click, this handler also checks _Busy, so a second click during
        /// processing is dropped.
        /// </summary>
        private void RxForm_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false) return;

            if (_Busy)
                return;
            _Busy = true;

            // Stores the RxForm flag in both _nRxForm and the SDK, and shows the RxForm label only
            // while the box is checked.
            if (RxFormSelect.CheckedState == true)
            {
                _nRxForm = 1;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_RxFORM, 1);
                RxFormLabel.Visibility = Visibility.Visible;
            }
            else
            {
                _nRxForm = 0;
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_RxFORM, 0);
                RxFormLabel.Visibility = Visibility.Collapsed;
            }


            // Recomputes the last step because turning RxForm on or off changes which step the
            // forward button treats as final.
            int n = 0;
            if (AnalyzeSelect.CheckedState == true)
                n = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                n = (int)Scan_Step.check;

            if (n <= m_nSelectIndex)
            {
                BtnForward.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/save v2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(122);
            }
            else
            {
                BtnForward.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/nextv2.png", UriKind.RelativeOrAbsolute));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(30);
            }

            if (MyTab.SelectedIndex == 0)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            if (MyTab.SelectedIndex == 1)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
            if (MyTab.SelectedIndex == 2)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(64);
            // Clears the busy flag only at the end, so the flag blocks other guarded handlers for
            // the whole update.
            _Busy = false;
        }

        private void UploadAfterSaving_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false) return;

            if (_Busy)
                return;
            _Busy = true;

            // Writes 1 while the checkbox is checked and 0 otherwise.
            if (UploadAfterSaving.CheckedState == true)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UploadAfterSaving, 1);
            else
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UploadAfterSaving, 0);

            _Busy = false;
        }
        /// <summary>
        /// The SDK cycles the analysis display itself and reports the new mode through n. Here the
        /// icon is only updated to match: 0 is color, 1 is solid, 2 is isomap. Any other value
        /// leaves the previous icon.
        /// </summary>
        private void BtnDisplay_A_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;

            int n;

            App.mylsrSdk.AnalyzeChangeDisplay(out n);

            if (n == 0)
                BtnDisplay_A.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/color.png", UriKind.RelativeOrAbsolute));
            if (n == 1)
                BtnDisplay_A.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/solid.png", UriKind.RelativeOrAbsolute));
            if (n == 2)
                BtnDisplay_A.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/isomap2.png", UriKind.RelativeOrAbsolute));

            _Busy = false;
        }

        /// <summary>
        /// The analysis view buttons map to Analyze_Orientation values: Plantar is sole, Dorsal is
        /// top, Toe is front and Heel is back. None of them check _bInit or _Busy.
        /// </summary>
        private void Plantar_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.sole);
        }

        private void Dorsal_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.top);
        }

        private void Medial_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.medial);
        }

        private void Lateral_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.lateral);
        }

        private void Toe_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.front);
        }

        private void Heel_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.back);
        }

        /// <summary>
        /// The 45-degree buttons use their own orientation values, med45 and lat45, rather than a
        /// combination of medial or lateral.
        /// </summary>
        private void Med45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.med45);
        }

        private void Lat45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.lat45);
        }

        private void GP_Axis_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;
            // The two axis buttons map to 0 and 1 under the IDX_AXIX setting; other sources write
            // nothing.
            if (e.OriginalSource == GP_AXIS_1)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_AXIX, 0);
            else if (e.OriginalSource == GP_AXIS_2)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_AXIX, 1);
        }

        /// <summary>
        /// Writes to setting index 11 directly, not through EnSetting. The truncated slider value
        /// is multiplied by 20, so a value of 3.7 becomes 3 and sends 60.
        /// </summary>
        private void AllowSlider_P_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_bInit == false) return;

            int n = (int)AllowSlider_P.Value;

            App.mylsrSdk.SetSetting(11, 20 * n);
        }

        private void BtnFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Entering full screen hides the window's first row and widens the window to the work
            // area, so the taskbar stays uncovered. The SDK is then told through RefreshPos to
            // reposition, with 0 as the first argument for this button and 0 as the second for
            // entering.
            if (BtnFullScreen.CheckedState == true)
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;
                // In single-type mode the side scan and back buttons are also hidden, and
                // BtnLeft/BtnRight stop taking clicks. The else branch restores them under the
                // same condition.
                if (hScanWnd.AllBtnEnable.Single_TYPE)
                {
                    BtnSanLeft.Visibility = Visibility.Hidden;
                    BtnBackLeft.Visibility = Visibility.Hidden;
                    BtnSanRight.Visibility = Visibility.Hidden;
                    BtnBackRight.Visibility = Visibility.Hidden;
                    BtnLeft.IsHitTestVisible = false;
                    BtnRight.IsHitTestVisible = false;
                }
                double dbWidthScreen = SystemParameters.WorkArea.Width;
                Width = dbWidthScreen;
                // Left is set to 1 rather than 0; the height is not changed, only the width and
                // horizontal position.
                Left = 1;
                App.mylsrSdk.RefreshPos(0, 0);
            }
            else
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;
                if (hScanWnd.AllBtnEnable.Single_TYPE)
                {
                    BtnSanLeft.Visibility = Visibility.Visible;
                    BtnBackLeft.Visibility = Visibility.Visible;
                    BtnSanRight.Visibility = Visibility.Visible;
                    BtnBackRight.Visibility = Visibility.Visible;
                    BtnLeft.IsHitTestVisible = true;
                    BtnRight.IsHitTestVisible = true;
                }
                // Restores the width and left position from _dbOldWndWidth and _dbOldWndLeft, so
                // those fields must hold the normal placement before full screen is toggled off.
                Width = _dbOldWndWidth;
                Left = _dbOldWndLeft;
                App.mylsrSdk.RefreshPos(0, 1);
            }
        }

        /// <summary>
        /// Analysis-view variant of the full-screen toggle: it passes 1 as the first RefreshPos
        /// argument, leaves the side buttons alone and is guarded by _Busy.
        /// </summary>
        private void BtnFullScreen_A_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;

            if (BtnFullScreen_A.CheckedState == true)
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;
                double dbWidthScreen = SystemParameters.WorkArea.Width;
                Width = dbWidthScreen;
                Left = 1;
                App.mylsrSdk.RefreshPos(1, 0);
            }
            else
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;
                Width = _dbOldWndWidth;
                Left = _dbOldWndLeft;
                App.mylsrSdk.RefreshPos(1, 1);
            }
            _Busy = false;
        }

        /// <summary>
        /// DragMove only works while the primary mouse button is down, so this handler must be
        /// attached to a left-button-down event.
        /// </summary>
        private void DragWindow(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CloseMainWnd(object sender, RoutedEventArgs e)
        {
            // Closing is refused while a guarded handler is running or before initialization has
            // finished.
            if (_Busy)
                return;
            if (_bInit == false) return;
            this.Close();
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Runs on every window move so the SDK's 3D tool follows the window, including the
            // moves made by the full-screen toggles.
            App.mylsrSdk.Update3DToolLocation();
        }

        private void MiniWnd(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void GP_View_Checked(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false) return;
            // View buttons 1 and 2 map to view modes 0 and 1; other sources write nothing.
            if (e.OriginalSource == view1)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIEW_MODE, 0);
            else if (e.OriginalSource == view2)
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIEW_MODE, 1);
        }

        /// <summary>
        /// The scan-stage view buttons reuse the Analyze_Orientation values but call Scan3DViews
        /// rather than AnalyzeViews. Only plantar, dorsal and medial are handled here.
        /// </summary>
        private void ScanPlantar_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.sole);
        }

        private void ScanDorsal_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.top);
        }

        private void ScanMedial_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.medial);
        }
    }
}
