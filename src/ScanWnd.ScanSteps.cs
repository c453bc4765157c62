/*
 * Event handlers for the scan window forward UI changes to the shared App.mylsrSdk object. Toggles
 * and sliders write numbered settings, combo boxes write a preset and read back the two slider
 * values that go with it, and scan, back, foot and display buttons call the matching SDK
 * operations. A step wizard is held in m_nSelectIndex. BtnForward_Click and BtnBack_Click move it,
 * skipping the result step when _nANALYZE is 0, and GoToStep syncs the SDK, the tab control, the
 * point markers and the forward button's icon. Heel markers can be dragged: mouse-down picks a
 * marker, mouse-move repositions it and sends it to the SDK, and mouse-up releases capture. _Busy
 * guards several handlers against re-entry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Shapes;

namespace WelraTro
{

    public partial class ScanWnd
    {
        /// <summary>
        /// Writes 1 to setting 29 when the toggle is checked and 0 otherwise. A null CheckedState
        /// fails the == true test, so it counts as unchecked.
        /// </summary>
        private void GP_PICTURE_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int settingId = 29;
            if (GP_Picture.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(settingId, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(settingId, 0);
            }

            _Busy = false;
        }

        /// <summary>
        /// Writes the selected index as preset 41, then reads settings 32 and 33 back into the two
        /// foam sliders. Assigning slider Value raises their ValueChanged handlers. Those handlers
        /// check only _bInit, not _Busy, so they write the read values back to 32 and 33.
        /// </summary>
        private void cbxFoamExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (!_bInit)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int selectedIndex = cbxFoamExp.SelectedIndex;
            int presetId = 41;
            App.mylsrSdk.SetSetting(presetId, selectedIndex);

            int settingId = 32;
            int value = 0;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FoamLaserExpAllowSlider.Value = value;

            settingId = 33;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FoamColorExpAllowSlider.Value = value;

            _Busy = false;
        }

        /// <summary>
        /// The int cast truncates toward zero, so a value of 12.7 is sent to setting 32 as 12. This
        /// is the same setting that cbxFoamExp_SelectionChanged reads into this slider.
        /// </summary>
        private void FoamLaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FoamLaserExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(32, value);
        }

        private void FoamColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FoamColorExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(33, value);
        }

        /// <summary>
        /// Follows the same pattern as the foam preset, using preset 42 and slider settings 34 and
        /// 35.
        /// </summary>
        private void cbxFootShapeExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (!_bInit)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int selectedIndex = cbxFootShapeExp.SelectedIndex;
            int presetId = 42;
            App.mylsrSdk.SetSetting(presetId, selectedIndex);

            int settingId = 34;
            int value = 0;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FootShapeLaserExpAllowSlider.Value = value;

            settingId = 35;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FootShapeColorExpAllowSlider.Value = value;

            _Busy = false;
        }

        private void FootShapeLaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FootShapeLaserExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(34, value);
        }

        private void FootShapeColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FootShapeColorExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(35, value);
        }

        /// <summary>
        /// One toggle drives both the heel and forefoot laser calls with the same 1 or 0 value.
        /// Unlike most handlers here, it has no _bInit or _Busy check.
        /// </summary>
        private void BtnHeelLaser_Click(object sender, RoutedEventArgs e)
        {
            int onOff = 0;
            if (BtnHeelLaser.CheckedState == true)
            {
                onOff = 1;
            }

            App.mylsrSdk.HeelLaserOnOff(onOff);
            App.mylsrSdk.ForeFootLaserOnOff(onOff);
        }

        /// <summary>
        /// Sends 1 or 0 to setting 5, depending on the toggle's checked state.
        /// </summary>
        private void GP_PositiveModel_Clicked(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
                return;

            int value = 0;
            if (GP_PositiveModel.CheckedState == true)
            {
                value = 1;
            }

            App.mylsrSdk.SetSetting(5, value);
        }

        /// <summary>
        /// Picks the unit label texts by LanguageConverter index: 98 and 96 when metric is checked,
        /// 86 and 97 otherwise. The return keeps the second pair from overwriting the first.
        /// </summary>
        private void HeightWeightUnit_Click(object sender, RoutedEventArgs e)
        {
            if (HeightWeightUnit_Metric.CheckedState == true)
            {
                MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(98);
                MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(96);
                return;
            }

            MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(86);
            MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(97);
        }

        /// <summary>
        /// Does nothing when this foot has no heel analysis. Only canvas children at indices 0–2
        /// are accepted, because PlacePoints puts the three markers there and the two lines at 3
        /// and 4, so a click on a line starts no drag. The marker index and the click offset inside
        /// the marker are stored, and mouse capture keeps move events coming after the cursor
        /// leaves the marker.
        /// </summary>
        private void Process_MouseLeftButtonDown(MouseButtonEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            IInputElement element = e.Source as IInputElement;
            if (element == null)
                return;

            Canvas canvas = GetCanvas(nFootIndex, 0);
            for (int i = 0; i < canvas.Children.Count; i++)
            {
                bool isTarget = element.Equals(canvas.Children[i]);
                if (isTarget && i <= 2)
                {
                    targetIndex = i;
                    targetPoint = e.GetPosition(element);
                    element.CaptureMouse();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns if nothing holds mouse capture. Otherwise it releases capture and ends the drag
        /// by clearing _isMovingCurve.
        /// </summary>
        private void Process_MouseLeftButtonUp(MouseButtonEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            UIElement captured = Mouse.Captured as UIElement;
            if (captured == null)
                return;

            Mouse.Capture(null);

            if (_isMovingCurve)
            {
                _isMovingCurve = false;
            }
        }

        /// <summary>
        /// The left heel canvas handlers pass foot index 0 and the right ones pass 1. All real work
        /// happens in the shared Process_ methods.
        /// </summary>
        private void LeftHeelCanvas_A_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseLeftButtonDown(e, nFootIndex);
        }

        private void LeftHeelCanvas_A_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseLeftButtonUp(e, nFootIndex);
        }

        private void LeftHeelCanvas_A_MouseMove(object sender, MouseEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseMove(e, nFootIndex);
        }

        private void RightHeelCanvas_A_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseLeftButtonDown(e, nFootIndex);
        }

        private void RightHeelCanvas_A_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseLeftButtonUp(e, nFootIndex);
        }

        private void RightHeelCanvas_A_MouseMove(object sender, MouseEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseMove(e, nFootIndex);
        }

        /// <summary>
        /// Acts only while a child of this foot's heel canvas holds capture, so a capture on
        /// another canvas is ignored. The new centre is the cursor minus the grab offset plus half
        /// the marker size, which keeps the marker fixed under the cursor. For example, a 10x10
        /// marker grabbed at (3,4) with the cursor at (50,60) gets centre (52,61), and PlacePoints
        /// then sets Left 47 and Top 56.
        /// </summary>
        private void Process_MouseMove(MouseEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            FrameworkElement captured = Mouse.Captured as FrameworkElement;
            Canvas canvas = GetCanvas(nFootIndex, 0);
            if (captured == null || captured.Parent != canvas)
                return;

            _isMovingCurve = true;
            Point position = e.GetPosition(canvas);
            Point point = new Point(position.X - targetPoint.X + captured.Width / 2, position.Y - targetPoint.Y + captured.Height / 2);
            // Points are stored flat at foot*3 + marker, so marker 2 of the right foot goes to
            // index 5. The canvas is redrawn and the SDK updated on every move.
            _HeelPoint[nFootIndex * 3 + targetIndex] = point;
            PlacePoints(canvas, _HeelPoint, nFootIndex, true);
            App.mylsrSdk.SetHeelPoint(nFootIndex, targetIndex, point.X, point.Y);
        }

        /// <summary>
        /// nType 0 selects the heel canvases and any other value the frontal ones. nFootIndex 0
        /// means left and any other value means right.
        /// </summary>
        private Canvas GetCanvas(int nFootIndex, int nType)
        {
            if (nType == 0)
                return nFootIndex == 0 ? LeftHeelCanvas_A : RightHeelCanvas_A;
            return nFootIndex == 0 ? LeftFrontalCanvas_A : RightFrontalCanvas_A;
        }

        /// <summary>
        /// Reads three heel points per foot into indices foot*3 + i, so _HeelPoint needs at least
        /// six entries. The exist flag is overwritten by each of the three calls, so the third
        /// call's result decides whether the markers are shown.
        /// </summary>
        private void LoadHeelPoint()
        {
            for (int nFootIndex = 0; nFootIndex < 2; nFootIndex++)
            {
                for (int i = 0; i < 3; i++)
                {
                    double x, y;
                    _HeelAnalyzeExist[nFootIndex] = App.mylsrSdk.GetHeelPoint(nFootIndex, i, out x, out y);
                    _HeelPoint[nFootIndex * 3 + i] = new Point(x, y);
                }
                PlacePoints(GetCanvas(nFootIndex, 0), _HeelPoint, nFootIndex, _HeelAnalyzeExist[nFootIndex] != 0);
            }
        }

        /// <summary>
        /// Does the same for the frontal points and canvases. Here too, the last GetFrontalPoint
        /// result for each foot sets visibility.
        /// </summary>
        private void LoadFrontalPoint2D()
        {
            for (int nFootIndex = 0; nFootIndex < 2; nFootIndex++)
            {
                for (int i = 0; i < 3; i++)
                {
                    double x, y;
                    _FrontalAnalyzeExist[nFootIndex] = App.mylsrSdk.GetFrontalPoint(nFootIndex, i, out x, out y);
                    _FrontalPoint[nFootIndex * 3 + i] = new Point(x, y);
                }
                PlacePoints(GetCanvas(nFootIndex, 1), _FrontalPoint, nFootIndex, _FrontalAnalyzeExist[nFootIndex] != 0);
            }
        }

        /// <summary>
        /// Expects the canvas's first five children to be three FrameworkElement markers followed
        /// by two Line objects; the casts throw otherwise. Each marker is centred on its point by
        /// subtracting half its width and height. The lines join point 0 to 1 and point 1 to 2.
        /// Hidden, unlike Collapsed, keeps layout space.
        /// </summary>
        private static void PlacePoints(Canvas canvas, Point[] points, int nFootIndex, bool bExist)
        {
            for (int i = 0; i < 3; i++)
            {
                FrameworkElement marker = (FrameworkElement)canvas.Children[i];
                Canvas.SetLeft(marker, points[nFootIndex * 3 + i].X - marker.Width / 2);
                Canvas.SetTop(marker, points[nFootIndex * 3 + i].Y - marker.Height / 2);
                marker.Visibility = bExist ? Visibility.Visible : Visibility.Hidden;
            }
            for (int i = 0; i < 2; i++)
            {
                Line line = (Line)canvas.Children[3 + i];
                line.X1 = points[nFootIndex * 3 + i].X;
                line.Y1 = points[nFootIndex * 3 + i].Y;
                line.X2 = points[nFootIndex * 3 + i + 1].X;
                line.Y2 = points[nFootIndex * 3 + i + 1].Y;
                line.Visibility = bExist ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Each click flips the settings popup between open and closed. Clicks are ignored until
        /// _bInit is set.
        /// </summary>
        private void BtnSetting_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            SettingDlg.IsOpen = !SettingDlg.IsOpen;
        }

        /// <summary>
        /// The folder dialog starts at the current text. Cancelling leaves both the text box and
        /// the SDK save path unchanged.
        /// </summary>
        private void GP_File_Folder_Select_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = SaveFolderTxt.Text;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            SaveFolderTxt.Text = dialog.SelectedPath;
            App.mylsrSdk.SetSavePath(dialog.SelectedPath);
        }

        private void BtnSanLeft_Click(object sender, RoutedEventArgs e)
        {
            ScanFoot(0);
        }

        private void BtnSanRight_Click(object sender, RoutedEventArgs e)
        {
            ScanFoot(1);
        }

        private void BtnSanDuo_Click(object sender, RoutedEventArgs e)
        {
            ScanFoot(2);
        }

        /// <summary>
        /// Maps nFoot to two flags. The first is 1 unless nFoot is 1, and the second is 1 unless
        /// nFoot is 0. So 0 gives (1,0), 1 gives (0,1) and 2 gives (1,1). Popups are closed before
        /// scanning, and the result is marked unsaved.
        /// </summary>
        private void ScanFoot(int nFoot)
        {
            if (_Busy)
                return;
            _Busy = true;

            SettingDlg.IsOpen = false;
            OptionalDlg.IsOpen = false;
            App.mylsrSdk.ScanFoot(nFoot != 1 ? 1 : 0, nFoot != 0 ? 1 : 0);
            _bFileSaved = false;

            _Busy = false;
        }

        /// <summary>
        /// BackToPreview uses the same two-flag pattern: left is (1,0), right is (0,1) and both is
        /// (1,1).
        /// </summary>
        private void BtnBackLeft_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.BackToPreview(1, 0);
        }

        private void BtnBackRight_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.BackToPreview(0, 1);
        }

        private void BtnBackDuo_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.BackToPreview(1, 1);
        }

        private void BtnLeft_Click(object sender, RoutedEventArgs e)
        {
            SelectFoot(0);
        }

        private void BtnRight_Click(object sender, RoutedEventArgs e)
        {
            SelectFoot(1);
        }

        /// <summary>
        /// Keeps the two foot buttons mutually exclusive. Any value other than 0 or 1 leaves both
        /// unchecked.
        /// </summary>
        private void SelectFoot(int nFoot)
        {
            BtnLeft.IsChecked = nFoot == 0;
            BtnRight.IsChecked = nFoot == 1;
            AllBtnEnable.ToggleRightChecked = nFoot == 1;
            App.mylsrSdk.SelectFoot(nFoot);
        }

        /// <summary>
        /// Requires a 3D file to exist. The final step n is result when AnalyzeSelect is checked,
        /// or check when RxFormSelect is checked; the latter wins if both are checked. If neither
        /// is checked, n stays 0.
        /// </summary>
        private void BtnForward_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy || !AllBtnEnable.Has3DFileC)
                return;
            _Busy = true;

            int n = 0;
            if (AnalyzeSelect.CheckedState == true)
                n = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                n = (int)Scan_Step.check;

            // Once the current step reaches n, Forward saves instead of advancing. With n at 0,
            // every step qualifies, so each press saves.
            if (n <= m_nSelectIndex)
            {
                SaveScan();
            }
            else
            {
                // Advancing skips the result step when _nANALYZE is 0. GoToStep then clamps the
                // index to m_nMaxIndex.
                m_nSelectIndex++;
                if (m_nSelectIndex == (int)Scan_Step.result && _nANALYZE == 0)
                    m_nSelectIndex++;
                GoToStep();
            }
            _Busy = false;
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            // Back is ignored at step 0. It skips the result step under the same rule as Forward.
            if (_Busy || m_nSelectIndex == 0)
                return;
            _Busy = true;

            m_nSelectIndex--;
            if (m_nSelectIndex == (int)Scan_Step.result && _nANALYZE == 0)
                m_nSelectIndex--;
            GoToStep();

            _Busy = false;
        }

        /// <summary>
        /// The clamp comes first so the SDK and the tab control get the same index. On the result
        /// step, the two 3D view hosts are attached only on the first visit, after UpdateLayout has
        /// run a layout pass. The heel and frontal points are reloaded on every visit.
        /// </summary>
        private void GoToStep()
        {
            m_nSelectIndex = Math.Min(m_nSelectIndex, m_nMaxIndex);
            App.mylsrSdk.SetStep(m_nSelectIndex);
            MyTab.SelectedIndex = m_nSelectIndex;

            if (m_nSelectIndex == (int)Scan_Step.result)
            {
                _bHasFootLR = AllBtnEnable.Has3DFileLR;
                if (_bFirstInitAnalyze)
                {
                    UpdateLayout();
                    App.mylsrSdk.Set3DView(2, Control3DViewLeft_A.hwndHost);
                    App.mylsrSdk.Set3DView(3, Control3DViewRight_A.hwndHost);
                    App.mylsrSdk.RefreshPos(1, 1);
                    _bFirstInitAnalyze = false;
                }
                LoadHeelPoint();
                LoadFrontalPoint2D();
            }
            // The RxForm page loads only while _bFirstInitRxForm is true. RxForm_LoadCompleted
            // clears the flag, and BtnNewScan_Click sets it again.
            if (m_nSelectIndex == (int)Scan_Step.check && _bFirstInitRxForm)
                RxFormTabItem.Navigate(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Customize\RxForm\RxForm.html"));

            // Repeats BtnForward_Click's calculation of n, so the save icon appears exactly when
            // the next Forward press will save.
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

            // Sets a title only for tabs 0–2. Any other tab leaves the previous text in place.
            if (MyTab.SelectedIndex == 0)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            if (MyTab.SelectedIndex == 1)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(25);
            if (MyTab.SelectedIndex == 2)
                NavigateName.Text = MainWindow.LanguageConverter.Convert(64);
        }

        /// <summary>
        /// Runs after the page finishes loading and calls its setPatient script. It passes the
        /// names, the optional text and both sides of the first shoe size entry.
        /// </summary>
        private void RxForm_LoadCompleted(object sender, NavigationEventArgs e)
        {
            _bFirstInitRxForm = false;
            RxFormTabItem.InvokeScript("setPatient", FirstName.Text, LastName.Text, Optional.Text, ShoeSize_Collection[0].ItemLeft, ShoeSize_Collection[0].ItemRight);
        }

        /// <summary>
        /// Writes the names and optional text first. Then it writes 20 CUSTOM_INFO entries at
        /// indices 0–19: CustomInfo0–14 at 0–14, the sex code ("M", "F" or empty) at 15, and the
        /// three shoe texts and heel height at 16–19.
        /// </summary>
        private void SaveScan()
        {
            App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.FIRST_NAME, 0, FirstName.Text);
            App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.LAST_NAME, 0, LastName.Text);
            App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.OPTIONAL_TEXT, 0, Optional.Text);

            string[] customInfo = { CustomInfo0.Text, CustomInfo1.Text, CustomInfo2.Text, CustomInfo3.Text, CustomInfo4.Text, CustomInfo5.Text, CustomInfo6.Text, CustomInfo7.Text,
                CustomInfo8.Text, CustomInfo9.Text, CustomInfo10.Text, CustomInfo11.Text, CustomInfo12.Text, CustomInfo13.Text, CustomInfo14.Text,
                Male.IsChecked == true ? "M" : Female.IsChecked == true ? "F" : "", DressShoe.Text, Athletic.Text, txtCasual.Text, txtHeelHeight.Text };
            for (int i = 0; i < customInfo.Length; i++)
                App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.CUSTOM_INFO, i, customInfo[i]);

            // The SaveResult flags say which feet have a 3D file. Afterwards the scan is marked
            // saved and the window shows the patient name.
            App.mylsrSdk.SaveResult(0, AllBtnEnable.Has3DFileC_L ? 1 : 0, AllBtnEnable.Has3DFileC_R ? 1 : 0);
            _bFileSaved = true;
            filename.Text = FirstName.Text + " " + LastName.Text;
        }

        /// <summary>
        /// Stops if Test_FileSave returns false. After resetting the SDK it sets _bFileSaved to
        /// true, so the cleared state counts as saved. It then re-arms the RxForm page load and
        /// returns the wizard to step 0.
        /// </summary>
        private void BtnNewScan_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy || _bInit == false)
                return;
            if (!Test_FileSave())
                return;
            _Busy = true;

            App.mylsrSdk.NewScan();
            _bFileSaved = true;
            filename.Text = " ";
            FirstName.Text = "";
            LastName.Text = "";
            Optional.Text = "";
            Male.IsChecked = false;
            Female.IsChecked = false;
            foreach (System.Windows.Controls.TextBox box in new System.Windows.Controls.TextBox[] { CustomInfo1, CustomInfo2, CustomInfo3, CustomInfo4, CustomInfo5, CustomInfo6, CustomInfo7,
                CustomInfo8, CustomInfo9, CustomInfo10, CustomInfo11, CustomInfo12, CustomInfo13, CustomInfo14, DressShoe, Athletic, txtCasual, txtHeelHeight })
                box.Text = "";
            CustomInfo0.Text = "";
            FillAnalyzeTables();
            _bFirstInitRxForm = true;

            m_nSelectIndex = 0;
            GoToStep();

            _Busy = false;
        }

        /// <summary>
        /// The SDK switches display mode and reports the new mode in n. Modes 0–2 each get an icon,
        /// and any other value keeps the current icon.
        /// </summary>
        private void BtnDisplay_Click(object sender, RoutedEventArgs e)
        {
            int n;
            App.mylsrSdk.ChangeDisplay(out n);

            if (n == 0)
                BtnDisplay.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/color.png", UriKind.RelativeOrAbsolute));
            if (n == 1)
                BtnDisplay.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/solid.png", UriKind.RelativeOrAbsolute));
            if (n == 2)
                BtnDisplay.Icon = new BitmapImage(new Uri(@"/WelraTro;component/image/isomap2.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Flips the annotate state and passes it to the SDK as 1 or 0.
        /// </summary>
        private void BtnAnnotate_Click(object sender, RoutedEventArgs e)
        {
            AllBtnEnable.AnnotateEnable = !AllBtnEnable.AnnotateEnable;
            App.mylsrSdk.ShowLandMarker(AllBtnEnable.AnnotateEnable ? 1 : 0);
        }

        /// <summary>
        /// The duo button is visible only while the first tab is selected.
        /// </summary>
        private void MyTab_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            AllBtnEnable.DUO_BTN_VISIBLE = MyTab.SelectedIndex == 0;
        }
    }
}
