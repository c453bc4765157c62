/*
 * Handles the scan window's toolbar, tab and grid events. It updates on-screen controls, copies
 * option values into FootSettingInfo, and forwards each choice to App.mylsrSdk through calls such
 * as SetSetting, AnalyzeViews, Scan3DViews, RefreshPos and SetMeasurementVisible. Many handlers
 * return while _bInit is false, so events raised before setup finishes reach neither the SDK nor
 * the settings. Several set _Busy while they run and return at once if it is already set, so one
 * action cannot start inside another. Measurement rows share one flat index space across four
 * grids: length rows 0 to 6, width rows 7 to 10, height row 11 and the Foot_Collection_A row 12.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using System.Windows.Automation.Provider;
using Intersoft.Client.Framework;
using Intersoft.Client.UI.Controls;
using Intersoft.Client.UI.Data;
using Intersoft.Client.UI.Navigation;
using WelraTro.Extended;

namespace WelraTro
{
	public partial class ScanWnd2Scan : Window
	{
		#region 按钮事件
		/// <summary>
		/// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Print 체크 박스 체크 여부
		/// Orthotic License - > 유지보수 Package를 제외하고 기본 제공
		/// </summary>
		private void RxForm_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored until _bInit is set, so start-up changes to the checkbox open no
            // dialogs and write no settings.
            if (!_bInit)
                return;
            if (_Busy)
                return;
            // _Busy is cleared only at the end of this handler. A repeated click while one of the
            // modal messages below is open therefore returns without acting.
            _Busy = true;
            // A new Main is built on every click and stored in main_, replacing any earlier
            // instance.
            main_ = new Main((App)System.Windows.Application.Current);

            if (RxFormSelect.IsChecked == true)
            {
                bool print_option;

                // The print option is decided from the application's startup folder. Only a true
                // result lets the RxForm choice stand.
                print_option = reference_for_app_path(System.Windows.Forms.Application.StartupPath);

                // print_option = true 경우 해당
                if (print_option == true)
                {
                    // Turning RxForm on also forces the analyze step on. Both are recorded as 1 in
                    // FootSettingInfo, together with the print module path and Main.VER converted
                    // to an int as the print version.
                    AnalyzeSelect.IsChecked = true;
                    RxFormSelect.IsChecked = true;

                    FootSettingInfo.GP_ANALYZE = 1;
                    FootSettingInfo.GP_RXFORM = 1;

                    FootSettingInfo.PrintModule = Main.Path_Install_OrthoReport.ToString();
                    FootSettingInfo.PrintVersion = Convert.ToInt32(Main.VER);

                    SaveFolderTxt.Text = FootSettingInfo.PrintModule;

                    // If the prefab option was off, it is switched on, its dependent option groups
                    // are enabled, pending order data is cleared, and the user sees messages 109
                    // and 201.
                    if (PrefabSelect.IsChecked == false)
                    {
                        PrefabSelect.IsChecked = true;
                        GP_File_Folder.IsEnabled = true;
                        GP_Shoe_Size_By.IsEnabled = true;
                        GP_AXIS.IsEnabled = true;

                        ClearOrderInformation();

                        USOForm Message = new USOForm((App)System.Windows.Application.Current);
                        Message.MsgTextBlock.Visibility = System.Windows.Visibility.Visible;
                        Message.MsgTextBlock.Text = MultilingualClass.ErrorClass.GetErrorMsg("109")
                                                  + MultilingualClass.ErrorClass.GetErrorMsg("201");
                        Message.ShowDialog();
                    }

                    // When checkUsb equals checkFolder, the order data is cleared and messages 109
                    // and 202 are shown. checkFolder is then reset to -1, so afterwards the two
                    // compare equal only if checkUsb is also -1.
                    if (StorageInfo.checkUsb == StorageInfo.checkFolder)
                    {
                        ClearOrderInformation();

                        USOForm Message = new USOForm((App)System.Windows.Application.Current);
                        Message.MsgTextBlock.Visibility = System.Windows.Visibility.Visible;
                        Message.MsgTextBlock.Text = MultilingualClass.ErrorClass.GetErrorMsg("109")
                                                  + MultilingualClass.ErrorClass.GetErrorMsg("202");
                        Message.ShowDialog();

                        StorageInfo.checkFolder = -1;
                    }

                    // The folder group header uses message 110 only when the default scan order
                    // base path is non-empty and the folder exists on disk. Otherwise the header
                    // falls back to the group's own Content.
                    if ((Program.DEFAULT_SCAN_ORDER_BASEPATH != "") && (System.IO.Directory.Exists(Program.DEFAULT_SCAN_ORDER_BASEPATH)))
                    {
                        GP_File_Folder.Header = MultilingualClass.ErrorClass.GetErrorMsg("110");
                    }
                    else
                    {
                        GP_File_Folder.Header = GP_File_Folder.Content;
                    }
                }
                else // print_option = false 경우 해당
                {
                    // Without the print option, the checkbox is unchecked again and GP_RXFORM is
                    // cleared before message 103 is shown.
                    RxFormSelect.IsChecked = false;
                    FootSettingInfo.GP_RXFORM = 0;

                    USOForm Message = new USOForm((App)System.Windows.Application.Current);
                    Message.MsgTextBlock.Visibility = System.Windows.Visibility.Visible;
                    Message.MsgTextBlock.Text = MultilingualClass.ErrorClass.GetErrorMsg("103");
                    Message.ShowDialog();
                }
            }
            else
            {
                // Unchecking clears the RxForm flag and empties the print module and version, so
                // no earlier print target stays recorded.
                FootSettingInfo.GP_RXFORM = 0;
                FootSettingInfo.PrintModule = "";
                FootSettingInfo.PrintVersion = 0;
            }

            // The checkbox state is read again after the branches above, which may have changed
            // it. It is then copied into _nRxForm, the SDK RxForm setting and the label's
            // visibility.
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
                RxFormLabel.Visibility = Visibility.Hidden;
            }

            // The furthest step implied by the options is picked, with RxForm overriding analyze;
            // for example, both checked gives Scan_Step.check. If that step is not past
            // m_nSelectIndex, the forward button shows the save v2.png image with text 122;
            // otherwise it shows nextv2.png with text 30.
            int nSelectIndex = 0;
            if (AnalyzeSelect.CheckedState == true)
                nSelectIndex = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                nSelectIndex = (int)Scan_Step.check;
            if (nSelectIndex <= m_nSelectIndex)
            {
                BtnForward.Icon = new BitmapImage(new Uri("/WelraTro;component/image/save v2.png", UriKind.Relative));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(122);
            }
            else
            {
                BtnForward.Icon = new BitmapImage(new Uri("/WelraTro;component/image/nextv2.png", UriKind.Relative));
                BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(30);
            }
            // The navigation caption is refreshed only for tab indices 0, 1 and 2; any other index
            // leaves the caption unchanged.
            if (MyTab.SelectedIndex == 0)
            {
                NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            }
            if (MyTab.SelectedIndex == 1)
            {
                NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
            }
            if (MyTab.SelectedIndex == 2)
            {
                NavigateName.Text = MainWindow.LanguageConverter.Convert(64);
            }
            _Busy = false;
        }

		/// <summary>
		/// Copies the upload-after-saving checkbox into the SDK setting as 1 or 0, behind the same
		/// _bInit and _Busy gates as the RxForm handler.
		/// </summary>
		private void UploadAfterSaving_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
                return;
            if (_Busy)
                return;
            _Busy = true;
            if (UploadAfterSaving.CheckedState == true)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UploadAfterSaving, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UploadAfterSaving, 0);
            }
            _Busy = false;
        }

		private void BtnDisplay_A_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;
            int displayMode = 0;
            // AnalyzeChangeDisplay switches the analysis rendering and reports the new mode
            // through the out parameter. Modes 0, 1 and 2 each get their own icon; any other value
            // leaves the icon unchanged.
            App.mylsrSdk.AnalyzeChangeDisplay(out displayMode);
            if (displayMode == 0)
                BtnDisplay_A.Icon = new BitmapImage(new Uri("/WelraTro;component/image/color.png", UriKind.Relative));
            if (displayMode == 1)
                BtnDisplay_A.Icon = new BitmapImage(new Uri("/WelraTro;component/image/solid.png", UriKind.Relative));
            if (displayMode == 2)
                BtnDisplay_A.Icon = new BitmapImage(new Uri("/WelraTro;component/image/isomap2.png", UriKind.Relative));
            _Busy = false;
        }

		/// <summary>
		/// Each of these eight handlers asks the SDK to turn the analysis view to one fixed
		/// Analyze_Orientation. They have no gate, so they act even before _bInit is set or while
		/// _Busy is held.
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

		private void Med45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.med45);
        }

		private void Lat45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.AnalyzeViews((int)Analyze_Orientation.lat45);
        }

		/// <summary>
		/// The two axis radio buttons are told apart by the event's OriginalSource: GP_AXIS_1
		/// writes 0 and GP_AXIS_2 writes 1 to IDX_AXIX. Any other source is ignored.
		/// </summary>
		private void GP_Axis_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;
            if (e.OriginalSource == GP_AXIS_1)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_AXIX, 0);
            }
            else if (e.OriginalSource == GP_AXIS_2)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_AXIX, 1);
            }
        }

		private void AllowSlider_P_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;
            // The SDK receives twenty times the whole slider value; for example, 3.7 truncates to
            // 3 and sends 60 for setting 11.
            int i32Temp = (int)AllowSlider_P.Value;
            App.mylsrSdk.SetSetting(11, 20 * i32Temp);

            MitigationSlider = true;
            int i = (int)AllowSlider_P.Value;
            // Writing the truncated value back snaps the slider to a whole number, and that same
            // number is what FootSettingInfo and the label receive.
            AllowSlider_P.Value = i;

            FootSettingInfo.GP_OPTION_GRANULARITY_SENSITIVITY = (int)AllowSlider_P.Value;

            // The label reads like "[ 3 ]" and is collapsed when the sensitivity is 0.
            Center_BtnMakeColor_Green.Text = string.Format("[ {0} ]", (int)AllowSlider_P.Value);

            if ((FootSettingInfo.GP_OPTION_GRANULARITY_SENSITIVITY != 0))
                Center_BtnMakeColor_Green.Visibility = Visibility.Visible;
            else
                Center_BtnMakeColor_Green.Visibility = Visibility.Collapsed;
        }

		private void BtnFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Full screen hides the top layout row, stretches the window to the work area's width
            // with its left edge at 1, and calls RefreshPos(0, 0). Leaving full screen restores
            // the row and calls RefreshPos(0, 1). This handler has no _Busy gate.
            if (BtnFullScreen.CheckedState == true)
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;
                // In single mode, the scan and back buttons are hidden and the left and right foot
                // buttons stop taking clicks. The else branch undoes exactly these changes.
                if (hScanWnd.AllBtnEnable.Single_TYPE)
                {
                    BtnSanLeft.Visibility = System.Windows.Visibility.Collapsed;
                    BtnBackLeft.Visibility = System.Windows.Visibility.Collapsed;
                    BtnSanRight.Visibility = System.Windows.Visibility.Collapsed;
                    BtnBackRight.Visibility = System.Windows.Visibility.Collapsed;
                    BtnLeft.IsHitTestVisible = false;
                    BtnRight.IsHitTestVisible = false;
                }
                double width = System.Windows.SystemParameters.WorkArea.Width;
                Width = width;
                Left = 1;
                App.mylsrSdk.RefreshPos(0, 0);
            }
            else
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;
                if (hScanWnd.AllBtnEnable.Single_TYPE)
                {
                    BtnSanLeft.Visibility = System.Windows.Visibility.Visible;
                    BtnBackLeft.Visibility = System.Windows.Visibility.Visible;
                    BtnSanRight.Visibility = System.Windows.Visibility.Visible;
                    BtnBackRight.Visibility = System.Windows.Visibility.Visible;
                    BtnLeft.IsHitTestVisible = true;
                    BtnRight.IsHitTestVisible = true;
                }
                // Width and left edge come back from _dbOldWndWidth and _dbOldWndLeft, which these
                // handlers only read. Height and top are never changed on either path.
                Width = _dbOldWndWidth;
                Left = _dbOldWndLeft;
                App.mylsrSdk.RefreshPos(0, 1);
            }
        }

		/// <summary>
		/// Same full-screen switch for the analysis tab, but gated by _Busy, calling RefreshPos
		/// with a first argument of 1 instead of 0, and leaving the single-mode buttons alone.
		/// </summary>
		private void BtnFullScreen_A_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;
            if (BtnFullScreen_A.CheckedState == true)
            {
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;
                double width = System.Windows.SystemParameters.WorkArea.Width;
                Width = width;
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

		private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Each move of the window is passed on so the SDK can update its 3D tool location.
            App.mylsrSdk.Update3DToolLocation();
        }

		/// <summary>
		/// Works like the axis handler: view1 writes 0 and view2 writes 1 to IDX_VIEW_MODE, and
		/// other sources are ignored.
		/// </summary>
		private void GP_View_Checked(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
                return;
            if (e.OriginalSource == view1)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIEW_MODE, 0);
            }
            else if (e.OriginalSource == view2)
            {
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIEW_MODE, 1);
            }
        }

		/// <summary>
		/// These eight handlers match the analysis view buttons and use the same
		/// Analyze_Orientation values, but call Scan3DViews instead.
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

		private void ScanLateral_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.lateral);
        }

		private void ScanToe_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.front);
        }

		private void ScanHeel_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.back);
        }

		private void ScanMed45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.med45);
        }

		private void ScanLat45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.lat45);
        }

		private void BtnReport_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;
            // The result is saved before the report window opens. _Busy stays set until the modal
            // report dialog closes, so gated buttons do nothing meanwhile.
            App.mylsrSdk.SaveResult(101, 1, 1);
            ReportWnd hReportWnd = new ReportWnd();
            hReportWnd.SetFather(0);
            hReportWnd.ShowDialog();
            _Busy = false;
        }

		/// <summary>
		/// Checking the left measure button hides the right-foot buttons, landmark list and 3D
		/// view, hides 3D layout column 3 and the top row, and sets ItemLeftSeeVisibility on every
		/// row and group header. Unchecking reverses each of these changes.
		/// </summary>
		private void BtnMeasureLeft_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;
            if (BtnMeasureLeft.CheckedState == true)
            {
                // Annotation and reporting are disabled and Has3DFileLR is forced to false while
                // one foot is measured. On uncheck, Has3DFileLR is restored from _bHasFootLR, not
                // simply set to true.
                BtnAnnotate.IsEnabled = false;
                BtnReport.IsEnabled = false;
                hScanWnd.AllBtnEnable.Has3DFileLR = false;
                BtnMeasureRight.Visibility = System.Windows.Visibility.Collapsed;
                BtnRight_A.Visibility = System.Windows.Visibility.Collapsed;
                // The left landmark list appears only when annotation is enabled; the right list
                // is always hidden here.
                if (hScanWnd.AllBtnEnable.AnnotateEnable)
                {
                    scrollviewLM_L.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    scrollviewLM_L.Visibility = System.Windows.Visibility.Collapsed;
                }
                scrollviewLM_R.Visibility = System.Windows.Visibility.Collapsed;
                D3ViewRight_A.Visibility = System.Windows.Visibility.Collapsed;
                // Foot_Visible_Left is indexed as exactly four group headers, one per grid, so
                // this loop is fixed at 4. The row loops follow each collection's Count.
                for (int i = 0; i < 4; i++)
                    Foot_Visible_Left[i].ItemLeftSeeVisibility = true;
                for (int i = 0; i < Foot_Collection_L.Count; i++)
                {
                    Foot_Collection_L[i].ItemLeftSeeVisibility = true;
                }
                for (int i = 0; i < Foot_Collection_W.Count; i++)
                {
                    Foot_Collection_W[i].ItemLeftSeeVisibility = true;
                }
                for (int i = 0; i < Foot_Collection_H.Count; i++)
                {
                    Foot_Collection_H[i].ItemLeftSeeVisibility = true;
                }
                for (int i = 0; i < Foot_Collection_A.Count; i++)
                {
                    Foot_Collection_A[i].ItemLeftSeeVisibility = true;
                }
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[3]).Visible = false;
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;
                // RefreshPos(1, 0) is called on entering and (1, 1) on leaving, the same pair the
                // analysis full-screen button uses.
                App.mylsrSdk.RefreshPos(1, 0);
            }
            else
            {
                BtnAnnotate.IsEnabled = true;
                BtnReport.IsEnabled = true;
                hScanWnd.AllBtnEnable.Has3DFileLR = _bHasFootLR;
                BtnMeasureRight.Visibility = System.Windows.Visibility.Visible;
                BtnRight_A.Visibility = System.Windows.Visibility.Visible;
                scrollviewLM_L.Visibility = System.Windows.Visibility.Collapsed;
                scrollviewLM_R.Visibility = System.Windows.Visibility.Collapsed;
                D3ViewRight_A.Visibility = System.Windows.Visibility.Visible;
                for (int i = 0; i < 4; i++)
                    Foot_Visible_Left[i].ItemLeftSeeVisibility = false;
                for (int i = 0; i < Foot_Collection_L.Count; i++)
                {
                    Foot_Collection_L[i].ItemLeftSeeVisibility = false;
                }
                for (int i = 0; i < Foot_Collection_W.Count; i++)
                {
                    Foot_Collection_W[i].ItemLeftSeeVisibility = false;
                }
                for (int i = 0; i < Foot_Collection_H.Count; i++)
                {
                    Foot_Collection_H[i].ItemLeftSeeVisibility = false;
                }
                for (int i = 0; i < Foot_Collection_A.Count; i++)
                {
                    Foot_Collection_A[i].ItemLeftSeeVisibility = false;
                }
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[3]).Visible = true;
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;
                App.mylsrSdk.RefreshPos(1, 1);
            }
            _Busy = false;
        }

		/// <summary>
		/// Right-foot twin of the left measuring handler. It hides 3D layout column 1 instead of 3
		/// and toggles the ItemRightSeeVisibility flags. On uncheck it collapses only the right
		/// landmark list.
		/// </summary>
		private void BtnMeasureRight_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;
            _Busy = true;
            if (BtnMeasureRight.CheckedState == true)
            {
                BtnAnnotate.IsEnabled = false;
                BtnReport.IsEnabled = false;
                hScanWnd.AllBtnEnable.Has3DFileLR = false;
                BtnMeasureLeft.Visibility = System.Windows.Visibility.Collapsed;
                BtnLeft_A.Visibility = System.Windows.Visibility.Collapsed;
                if (hScanWnd.AllBtnEnable.AnnotateEnable)
                {
                    scrollviewLM_R.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    scrollviewLM_R.Visibility = System.Windows.Visibility.Collapsed;
                }
                D3ViewLeft_A.Visibility = System.Windows.Visibility.Collapsed;
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[1]).Visible = false;
                for (int i = 0; i < 4; i++)
                    Foot_Visible_Right[i].ItemRightSeeVisibility = true;
                for (int i = 0; i < Foot_Collection_L.Count; i++)
                {
                    Foot_Collection_L[i].ItemRightSeeVisibility = true;
                }
                for (int i = 0; i < Foot_Collection_W.Count; i++)
                {
                    Foot_Collection_W[i].ItemRightSeeVisibility = true;
                }
                for (int i = 0; i < Foot_Collection_H.Count; i++)
                {
                    Foot_Collection_H[i].ItemRightSeeVisibility = true;
                }
                for (int i = 0; i < Foot_Collection_A.Count; i++)
                {
                    Foot_Collection_A[i].ItemRightSeeVisibility = true;
                }
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;
                App.mylsrSdk.RefreshPos(1, 0);
            }
            else
            {
                BtnAnnotate.IsEnabled = true;
                BtnReport.IsEnabled = true;
                hScanWnd.AllBtnEnable.Has3DFileLR = _bHasFootLR;
                BtnMeasureLeft.Visibility = System.Windows.Visibility.Visible;
                BtnLeft_A.Visibility = System.Windows.Visibility.Visible;
                scrollviewLM_R.Visibility = System.Windows.Visibility.Collapsed;
                D3ViewLeft_A.Visibility = System.Windows.Visibility.Visible;
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[1]).Visible = true;
                for (int i = 0; i < 4; i++)
                    Foot_Visible_Right[i].ItemRightSeeVisibility = false;
                for (int i = 0; i < Foot_Collection_L.Count; i++)
                {
                    Foot_Collection_L[i].ItemRightSeeVisibility = false;
                }
                for (int i = 0; i < Foot_Collection_W.Count; i++)
                {
                    Foot_Collection_W[i].ItemRightSeeVisibility = false;
                }
                for (int i = 0; i < Foot_Collection_H.Count; i++)
                {
                    Foot_Collection_H[i].ItemRightSeeVisibility = false;
                }
                for (int i = 0; i < Foot_Collection_A.Count; i++)
                {
                    Foot_Collection_A[i].ItemRightSeeVisibility = false;
                }
                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;
                App.mylsrSdk.RefreshPos(1, 1);
            }
            _Busy = false;
        }

		/// <summary>
		/// The guard drops any selection outside the collection, including -1 when nothing is
		/// selected, before any image changes.
		/// </summary>
		private void gvLandmarker_L_SelectionChanged(object sender, UXGridViewSelectionChangedEventArgs e)
		{
			int nSelect = gvLandmarker_L.SelectedIndex;
			if (nSelect < 0 || nSelect > LandMarkerSelect_Collection_L.Count - 1)
				return;
			// Every marker image is reset to state 0 before the chosen one is set to 1, so at most
			// one marker shows as selected. The SDK then highlights the same index with side
			// argument 0; the right-hand handler passes 1.
			for (int i = 0; i < LandMarkerSelect_Collection_L.Count; i++)
			{
				LandMarkerSelect_Collection_L[i].SetLandMarkerImageByState(0);
			}
			LandMarkerSelect_Collection_L[nSelect].SetLandMarkerImageByState(1);
			App.mylsrSdk.SetLandMarkerHighlight(nSelect, 0);
		}

		private void gvLandmarker_R_SelectionChanged(object sender, UXGridViewSelectionChangedEventArgs e)
		{
			int nSelect = gvLandmarker_R.SelectedIndex;
			if (nSelect < 0 || nSelect > LandMarkerSelect_Collection_R.Count - 1)
				return;
			for (int i = 0; i < LandMarkerSelect_Collection_R.Count; i++)
			{
				LandMarkerSelect_Collection_R[i].SetLandMarkerImageByState(0);
			}
			LandMarkerSelect_Collection_R[nSelect].SetLandMarkerImageByState(1);
			App.mylsrSdk.SetLandMarkerHighlight(nSelect, 1);
		}

		/// <summary>
		/// A group header's checkbox copies its state onto every row of that group and sends each
		/// row to the SDK by flat index. For example, Foot_Visible_Left[1] drives Foot_Collection_W
		/// rows 0 to 3, which are sent as indices 7 to 10.
		/// </summary>
		private void Foot_LeftSee_Clicked(object sender, RoutedEventArgs e)
		{
			bool bSee = Foot_Visible_Left[0].ItemLeftSee;
			int nAllIndex = 0;
			// The counts 7, 4, 1 and 1 are fixed, so each collection must hold at least that many
			// rows or indexing past its end fails. The third argument is 0 here and 1 in the
			// right-foot handler.
			for (int i = 0; i < 7; i++)
			{
				Foot_Collection_L[i].ItemLeftSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
			}
			nAllIndex += 7;
			bSee = Foot_Visible_Left[1].ItemLeftSee;
			for (int i = 0; i < 4; i++)
			{
				Foot_Collection_W[i].ItemLeftSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
			}
			nAllIndex += 4;
			bSee = Foot_Visible_Left[2].ItemLeftSee;
			for (int i = 0; i < 1; i++)
			{
				Foot_Collection_H[i].ItemLeftSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
			}
			nAllIndex += 1;
			// This last group is sent with a final argument of 1 instead of 0; it is the only
			// group that differs in this way.
			bSee = Foot_Visible_Left[3].ItemLeftSee;
			for (int i = 0; i < 1; i++)
			{
				Foot_Collection_A[i].ItemLeftSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 1);
			}
			nAllIndex += 1;
		}
		/// <summary>
		/// Right-foot twin of the header handler above. It sends the same flat indices with a third
		/// argument of 1.
		/// </summary>
		private void Foot_RightSee_Clicked(object sender, RoutedEventArgs e)
		{
			bool bSee = Foot_Visible_Right[0].ItemRightSee;
			int nAllIndex = 0;
			for (int i = 0; i < 7; i++)
			{
				Foot_Collection_L[i].ItemRightSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
			}
			nAllIndex += 7;
			bSee = Foot_Visible_Right[1].ItemRightSee;
			for (int i = 0; i < 4; i++)
			{
				Foot_Collection_W[i].ItemRightSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
			}
			nAllIndex += 4;
			bSee = Foot_Visible_Right[2].ItemRightSee;
			for (int i = 0; i < 1; i++)
			{
				Foot_Collection_H[i].ItemRightSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
			}
			nAllIndex += 1;
			bSee = Foot_Visible_Right[3].ItemRightSee;
			for (int i = 0; i < 1; i++)
			{
				Foot_Collection_A[i].ItemRightSee = bSee;
				int nSee = bSee ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 1);
			}
			nAllIndex += 1;
		}

		/// <summary>
		/// Length rows map straight to measurement indices 0 to 6, so the grid's SelectedIndex is
		/// passed unchanged.
		/// </summary>
		private void gvFoot_L_SelectionChanged(object sender, UXGridViewSelectionChangedEventArgs e)
        {
            App.mylsrSdk.SetMeasurementHighlight(gvFoot_L.SelectedIndex);
        }

		private void gvFoot_W_SelectionChanged(object sender, UXGridViewSelectionChangedEventArgs e)
        {
            // Width rows are offset by 7; for example, row 2 highlights measurement 9. A negative
            // index becomes -1, the same value the lost-focus handler sends to clear the
            // highlight.
            App.mylsrSdk.SetMeasurementHighlight(gvFoot_W.SelectedIndex < 0 ? -1 : gvFoot_W.SelectedIndex + 7);
        }

		private void gvFoot_H_SelectionChanged(object sender, UXGridViewSelectionChangedEventArgs e)
        {
            // The single height row maps to flat index 11.
            App.mylsrSdk.SetMeasurementHighlight(gvFoot_H.SelectedIndex < 0 ? -1 : gvFoot_H.SelectedIndex + 11);
        }

		private void gvFoot_A_SelectionChanged(object sender, UXGridViewSelectionChangedEventArgs e)
        {
            // The Foot_Collection_A row is offset by 12, the last flat index.
            App.mylsrSdk.SetMeasurementHighlight(gvFoot_A.SelectedIndex < 0 ? -1 : gvFoot_A.SelectedIndex + 12);
        }

		/// <summary>
		/// Leaving a grid clears any measurement highlight by sending -1.
		/// </summary>
		private void UXGridView_LostFocus(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.SetMeasurementHighlight(-1);
        }

		/// <summary>
		/// Rather than finding the clicked row, this re-sends every left-side row of all four
		/// groups, indices 0 to 12, from its current ItemLeftSee value. The final argument is 1
		/// only for the Foot_Collection_A row.
		/// </summary>
		private void ItemLeftSee_Clicked(object sender, RoutedEventArgs e)
		{
			int nAllIndex = 0;
			for (int i = 0; i < 7; i++)
			{
				bool bVisible_T = Foot_Collection_L[i].ItemLeftSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 0, 0);
			}
			nAllIndex += 7;
			for (int i = 0; i < 4; i++)
			{
				bool bVisible_T = Foot_Collection_W[i].ItemLeftSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 0, 0);
			}
			nAllIndex += 4;
			for (int i = 0; i < 1; i++)
			{
				bool bVisible_T = Foot_Collection_H[i].ItemLeftSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 0, 0);
			}
			nAllIndex += 1;
			for (int i = 0; i < 1; i++)
			{
				bool bVisible_T = Foot_Collection_A[i].ItemLeftSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 0, 1);
			}
			nAllIndex += 1;
		}

		/// <summary>
		/// Right-side twin of the handler above. It reads ItemRightSee and sends a third argument
		/// of 1.
		/// </summary>
		private void ItemRightSee_Clicked(object sender, RoutedEventArgs e)
        {
			int nAllIndex = 0;
			for (int i = 0; i < 7; i++)
			{
				bool bVisible_T = Foot_Collection_L[i].ItemRightSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 1, 0);
			}
			nAllIndex += 7;
			for (int i = 0; i < 4; i++)
			{
				bool bVisible_T = Foot_Collection_W[i].ItemRightSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 1, 0);
			}
			nAllIndex += 4;
			for (int i = 0; i < 1; i++)
			{
				bool bVisible_T = Foot_Collection_H[i].ItemRightSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 1, 0);
			}
			nAllIndex += 1;
			for (int i = 0; i < 1; i++)
			{
				bool bVisible_T = Foot_Collection_A[i].ItemRightSee;
				int nSee_T = bVisible_T ? 1 : 0;
				App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee_T, 1, 1);
			}
			nAllIndex += 1;
		}

		/// <summary>
		/// Each click changes the shoe size by one step. The first argument picks the foot (0 for
		/// the left buttons, 1 for the right), and the second is +1 or -1.
		/// </summary>
		private void UpBtnLeft_Click(object sender, RoutedEventArgs e)
		{
			App.mylsrSdk.ChangeShoeSizeDelta(0, 1);
		}
		private void DownBtnLeft_Click(object sender, RoutedEventArgs e)
		{
			App.mylsrSdk.ChangeShoeSizeDelta(0, -1);
		}
		private void UpBtnRight_Click(object sender, RoutedEventArgs e)
		{
			App.mylsrSdk.ChangeShoeSizeDelta(1, 1);
		}
		private void DownBtnRight_Click(object sender, RoutedEventArgs e)
		{
			App.mylsrSdk.ChangeShoeSizeDelta(1, -1);
		}

		/// <summary>
		/// The flip runs only after confirmation in a modal dialog owned by this window, with
		/// localised text and buttons.
		/// </summary>
		private void BtnFlip_Click(object sender, RoutedEventArgs e)
        {
            MyDialogBox dlg = new MyDialogBox();
            dlg.Owner = this;
            dlg.WarnText.Text = MainWindow.LanguageConverter.Convert(46);
            dlg.BtnOk.Content = MainWindow.LanguageConverter.Convert(116);
            dlg.BtnCancel.Content = MainWindow.LanguageConverter.Convert(117);
            bool? result = dlg.ShowDialog();
            // Only an explicit false stops here. Because result is a bool?, a null result fails
            // this comparison and proceeds to the flip, just as true does.
            if (result == false)
            {
                return;
            }
            else
            {
                // After the SDK swaps left and right, the heel points and frontal 2D points are
                // reloaded to match the swapped feet.
                App.mylsrSdk.FlipLRFoot(1);
                LoadHeelPoint();
                LoadFrontalPoint2D();
            }
        }
		/// <summary>
		/// Opens or closes the optional popup by inverting IsOpen; nothing happens before _bInit is
		/// set.
		/// </summary>
		private void BtnOptional_Click(object sender, RoutedEventArgs e)
		{
			if (!_bInit)
				return;
			OptionalDlg.IsOpen = !OptionalDlg.IsOpen;
		}

		/// <summary>
		/// Annotation Pop-Up Window에서 오른쪽 상단 취소(X) 버튼 눌렀을 때 SettingDlg.IsOpen = false
		/// </summary>
		private void OptionalClosePopup_Click(object sender, RoutedEventArgs e)
		{
			// This close button shuts the settings popup as well, so neither popup stays open.
			OptionalDlg.IsOpen = false;

            SettingDlg.IsOpen = false;
		}
		/// <summary>
		/// Setting 30 gets the slider value truncated to a whole number, while
		/// FootSettingInfo.LaserPO keeps the unrounded double. The two can differ; for example, 4.6
		/// sends 4 but stores 4.6.
		/// </summary>
		private void LaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;
            int i32Temp = (int)PlasterCastLaserExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(30, i32Temp);

            FootSettingInfo.LaserPO = PlasterCastLaserExpAllowSlider.Value;
        }
        /// <summary>
        /// Same pattern as the laser slider, for setting 31 and FootSettingInfo.ColorPO.
        /// </summary>
        private void ColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;
            int i32Temp = (int)PlasterCastColorExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(31, i32Temp);

            FootSettingInfo.ColorPO = PlasterCastColorExpAllowSlider.Value;
        }
		#endregion
	}

}
