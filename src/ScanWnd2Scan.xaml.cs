/*
 * Builds and runs the scan window. The constructor localizes every label and tooltip and binds the
 * window to a ControlButtonEnable instance, and Window_Loaded sizes the window to the work area
 * and applies device flags. Window_ContentRendered creates the native 3D view hosts, hands four of
 * them and a scan-state sink to the SDK, fills the result tables and loads stored settings into
 * the controls. FillTables must run before ReadSettings because the combo box selections need
 * their item sources. Closing prompts about an unsaved 3D file, then releases the SDK and the
 * power-event subscription; in command-line mode it reports an outcome code through the clipboard
 * before exiting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Xml;
using System.Drawing.Imaging;



namespace WelraTro
{
    public partial class ScanWnd2Scan : System.Windows.Window
    {
        public bool _nMM = true;
        /// <summary>
        /// Serves as the window's DataContext, so XAML bindings read button states, device flags
        /// and heel images from this object.
        /// </summary>
        ControlButtonEnable AllBtnEnable = new ControlButtonEnable();
        int m_nMaxIndex = 2;
        public bool _bFirstInitAnalyze = true;
        int[] _HeelAnalyzeExist = new int[2];
        System.Windows.Point[] _HeelPoint = { new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d) };
        
        int[] _FrontalAnalyzeExist = new int[2];
        System.Windows.Point[] _FrontalPoint = { new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d), new System.Windows.Point(0d, 0d) };
        

        public bool _bFirstInitRxForm = true;
        /// <summary>
        /// Registered with the SDK through Advise_ScanState once content renders, and detached in
        /// Window_Closing.
        /// </summary>
        private CScanStateSink scanstateSink  = new CScanStateSink();

        public ScanWnd2Scan()
        {
            InitializeComponent();
            // This is a static event, so it holds a reference to this window; each Window_Closing
            // branch removes the handler.
            Microsoft.Win32.SystemEvents.PowerModeChanged += OnPowerChange;

           

            // Publishes this instance through the static handle before the rest of the setup runs.
            ScanWnd2Scan.hScanWnd = this;

            
            // Bindings in the XAML resolve against AllBtnEnable rather than against the window
            // itself.
            this.DataContext = AllBtnEnable;
            // A value of -1 starts both landmark grids with no row selected.
            gvLandmarker_L.SelectedIndex = -1;
            gvLandmarker_R.SelectedIndex = -1;
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory is an absolute path, so the concatenation forms an absolute file Uri;
            // the logo file must exist at that path for the BitmapImage to load.
            string tmpFileName = dir + @"Customize\Logo\Logo.png";
            BitmapImage _logo = new BitmapImage(new Uri(tmpFileName));
            BtnLogo.Icon = _logo;
            // From here on, every caption, tooltip, header and watermark comes from
            // MainWindow.LanguageConverter by numeric text ID. To change a label, change its ID or
            // the language table.
            this.BtnNewScan.ToolTip = MainWindow.LanguageConverter.Convert(17);
            FirstName.WatermarkText = MainWindow.LanguageConverter.Convert(18);
            LastName.WatermarkText = MainWindow.LanguageConverter.Convert(19);
            Optional.WatermarkText = MainWindow.LanguageConverter.Convert(31);
            Male.Content = MainWindow.LanguageConverter.Convert(20);
            Female.Content = MainWindow.LanguageConverter.Convert(21);
            ScanLabel.Content = MainWindow.LanguageConverter.Convert(24);
            AnalyzeLabel.Content = MainWindow.LanguageConverter.Convert(25);
            RxFormLabel.Content = MainWindow.LanguageConverter.Convert(26);
            BtnDisplay.ToolTip = MainWindow.LanguageConverter.Convert(41);
            BtnFullScreen.ToolTip = MainWindow.LanguageConverter.Convert(42);
            BtnAnnotate.ToolTip = MainWindow.LanguageConverter.Convert(43);
            BtnReport.ToolTip = MainWindow.LanguageConverter.Convert(44);
            BtnCompareAnnotate.ToolTip = MainWindow.LanguageConverter.Convert(130);
            BtnHeelLaser.ToolTip = MainWindow.LanguageConverter.Convert(27);
            BtnFlip.ToolTip = MainWindow.LanguageConverter.Convert(45);
            BtnSetting.ToolTip = MainWindow.LanguageConverter.Convert(22);
            BtnOptional.ToolTip = MainWindow.LanguageConverter.Convert(31);
            BtnBack.ToolTip = MainWindow.LanguageConverter.Convert(36);
            BtnForward.ToolTip = MainWindow.LanguageConverter.Convert(122);
            NavigateName.Text = MainWindow.LanguageConverter.Convert(24);
            BtnSanLeft.ToolTip = MainWindow.LanguageConverter.Convert(35);
            BtnSanRight.ToolTip = MainWindow.LanguageConverter.Convert(35);
            BtnSanDuo.ToolTip = MainWindow.LanguageConverter.Convert(35);
            BtnBackLeft.ToolTip = MainWindow.LanguageConverter.Convert(36);
            BtnBackRight.ToolTip = MainWindow.LanguageConverter.Convert(36);
            BtnBackDuo.ToolTip = MainWindow.LanguageConverter.Convert(36);
            BtnSanFoot.ToolTip = MainWindow.LanguageConverter.Convert(33);
            BtnSanElastic.ToolTip = MainWindow.LanguageConverter.Convert(34);
            GP_ScanFoot.Header = MainWindow.LanguageConverter.Convert(61);
            GP_PositiveModel.Content = MainWindow.LanguageConverter.Convert(38);
            MoveFootLeft.Text = MainWindow.LanguageConverter.Convert(49);
            MoveFootRight.Text = MainWindow.LanguageConverter.Convert(49);
            GP_File_Folder.Header = MainWindow.LanguageConverter.Convert(53);
            GP_File_Folder_Select.Content = MainWindow.LanguageConverter.Convert(54);
            GP_File_Format.Header = MainWindow.LanguageConverter.Convert(55);
            GP_Format_1.Content = MainWindow.LanguageConverter.Convert(56);
            GP_Format_2.Content = MainWindow.LanguageConverter.Convert(57);
            GP_Format_3.Content = MainWindow.LanguageConverter.Convert(58);

            GP_Picture.Content = MainWindow.LanguageConverter.Convert(72);
            GP_Video_1.Content = MainWindow.LanguageConverter.Convert(15);
            GP_Video_2.Content = MainWindow.LanguageConverter.Convert(16);
            GP_AXIS.Header = MainWindow.LanguageConverter.Convert(69);
            GP_AXIS_1.Content = MainWindow.LanguageConverter.Convert(70);
            GP_AXIS_2.Content = MainWindow.LanguageConverter.Convert(71);
            GP_Decimation.Header = MainWindow.LanguageConverter.Convert(75);
            GP_Shoe_Size_By.Header = MainWindow.LanguageConverter.Convert(87);
            GP_Shoe_Size_By_1.Content = MainWindow.LanguageConverter.Convert(88);
            GP_Shoe_Size_By_2.Content = MainWindow.LanguageConverter.Convert(89);


            GP_HighSpeed.Header = MainWindow.LanguageConverter.Convert(50);
            HighSpeedSelect_1.Content = MainWindow.LanguageConverter.Convert(51);
            HighSpeedSelect_2.Content = MainWindow.LanguageConverter.Convert(52);
            ScanSpeedWarning.Text = MainWindow.LanguageConverter.Convert(48);
            GP_UNIT.Header = MainWindow.LanguageConverter.Convert(84);
            GP_UNIT_1.Content = MainWindow.LanguageConverter.Convert(85);
            GP_UNIT_2.Content = MainWindow.LanguageConverter.Convert(86);

            ShoeSizeSetting.Header = MainWindow.LanguageConverter.Convert(74);
            GP_SHOE_SIZE.Header = MainWindow.LanguageConverter.Convert(76);
            GP_SHOE_SIZE_1.Content = MainWindow.LanguageConverter.Convert(77);
            GP_SHOE_SIZE_2.Content = MainWindow.LanguageConverter.Convert(78);
            GP_SHOE_SIZE_3.Content = MainWindow.LanguageConverter.Convert(79);
            GP_SHOE_FOOT_GAP.Header = MainWindow.LanguageConverter.Convert(82);
            GP_SHOE_FOOT_GAP_ALLOW.Header = MainWindow.LanguageConverter.Convert(83);

            GP_SCAN_MODE.Header = MainWindow.LanguageConverter.Convert(59);
            GP_BareFoot.Content = MainWindow.LanguageConverter.Convert(60);
            GP_FootShape.Content = MainWindow.LanguageConverter.Convert(37);
            GP_Foam.Content = MainWindow.LanguageConverter.Convert(121);
            GP_PlasterCast.Content = MainWindow.LanguageConverter.Convert(66);
            GP_FootShape_LASER_EXP.Header = MainWindow.LanguageConverter.Convert(119);
            GP_FOAM_LASER_EXP.Header = MainWindow.LanguageConverter.Convert(119);
            GP_PlasterCast_LASER_EXP.Header = MainWindow.LanguageConverter.Convert(119);
            GP_FootShape_Color_EXP.Header = MainWindow.LanguageConverter.Convert(120);
            GP_FOAM_Color_EXP.Header = MainWindow.LanguageConverter.Convert(120);
            GP_PlasterCast_Color_EXP.Header = MainWindow.LanguageConverter.Convert(120);
            NominalShoeSize.Content = MainWindow.LanguageConverter.Convert(352);
            OptionalSelect1.Content = MainWindow.LanguageConverter.Convert(339);
            OptionalSelect2.Content = MainWindow.LanguageConverter.Convert(340);
            OptionalSelect3.Content = MainWindow.LanguageConverter.Convert(341);
            OptionalSelect4.Content = MainWindow.LanguageConverter.Convert(342);
            OptionalSelect5.Content = MainWindow.LanguageConverter.Convert(343);
            OptionalSelect6.Content = MainWindow.LanguageConverter.Convert(344);
            OptionalSelect7.Content = MainWindow.LanguageConverter.Convert(345);
            OptionalSelect8.Content = MainWindow.LanguageConverter.Convert(346);
            OptionalSelect9.Content = MainWindow.LanguageConverter.Convert(347);
            OptionalSelect10.Content = MainWindow.LanguageConverter.Convert(348);
            AnalyzeSelect.Content = MainWindow.LanguageConverter.Convert(63);
            PrefabSelect.Content = MainWindow.LanguageConverter.Convert(65);
            RxFormSelect.Content = MainWindow.LanguageConverter.Convert(26);

            UploadAfterSaving.Content = MainWindow.LanguageConverter.Convert(28);
            view1.Content = MainWindow.LanguageConverter.Convert(100);
            view2.Content = MainWindow.LanguageConverter.Convert(99);
            BtnPerspective.ToolTip = MainWindow.LanguageConverter.Convert(40); ;
            BtnPerspective_A.ToolTip = MainWindow.LanguageConverter.Convert(40);
            BtnDisplay_A.ToolTip = MainWindow.LanguageConverter.Convert(41);
            BtnFullScreen_A.ToolTip = MainWindow.LanguageConverter.Convert(42);

            menu_Plantar.Header = MainWindow.LanguageConverter.Convert(100);
            menu_Medial.Header = MainWindow.LanguageConverter.Convert(101);
            menu_Lateral.Header = MainWindow.LanguageConverter.Convert(102);
            menu_Toe.Header = MainWindow.LanguageConverter.Convert(103);
            menu_Heel.Header = MainWindow.LanguageConverter.Convert(104);
            menu_Med45.Header = MainWindow.LanguageConverter.Convert(105);
            menu_Lat45.Header = MainWindow.LanguageConverter.Convert(106);
            menu_Dorsal.Header = MainWindow.LanguageConverter.Convert(99);
            Scanmenu_Plantar.Header = MainWindow.LanguageConverter.Convert(100);
            Scanmenu_Medial.Header = MainWindow.LanguageConverter.Convert(101);
            Scanmenu_Lateral.Header = MainWindow.LanguageConverter.Convert(102);
            Scanmenu_Toe.Header = MainWindow.LanguageConverter.Convert(103);
            Scanmenu_Heel.Header = MainWindow.LanguageConverter.Convert(104);
            Scanmenu_Med45.Header = MainWindow.LanguageConverter.Convert(105);
            Scanmenu_Lat45.Header = MainWindow.LanguageConverter.Convert(106);
            Scanmenu_Dorsal.Header = MainWindow.LanguageConverter.Convert(99);


            opentabitem1.Header = MainWindow.LanguageConverter.Convert(110);
            opentabitem2.Header = MainWindow.LanguageConverter.Convert(111);
            BtnPerspective_A.ToolTip = MainWindow.LanguageConverter.Convert(40);
            BtnDisplay_A.ToolTip = MainWindow.LanguageConverter.Convert(41);
            BtnFullScreen_A.ToolTip = MainWindow.LanguageConverter.Convert(42);
            BtnMeasureLeft.ToolTip = MainWindow.LanguageConverter.Convert(42);
            BtnMeasureRight.ToolTip = MainWindow.LanguageConverter.Convert(42);

            // The Optional_* controls use IDs 321 to 335 in sequence: headers for 0 to 4 and text
            // for 5 to 14.
            Optional_0.Header = MainWindow.LanguageConverter.Convert(321);
            Optional_1.Header = MainWindow.LanguageConverter.Convert(322);
            Optional_2.Header = MainWindow.LanguageConverter.Convert(323);
            Optional_3.Header = MainWindow.LanguageConverter.Convert(324);
            Optional_4.Header = MainWindow.LanguageConverter.Convert(325);
            GP_Nomina_Shoe.Header = MainWindow.LanguageConverter.Convert(352);
            DressShoeField.Header = MainWindow.LanguageConverter.Convert(353);
            AthleticField.Header = MainWindow.LanguageConverter.Convert(354);
            CasualField.Header = MainWindow.LanguageConverter.Convert(355);
            HeelsField.Header = MainWindow.LanguageConverter.Convert(356);
            HeightWeightUnit_Metric.Content = MainWindow.LanguageConverter.Convert(92);
            HeightWeightUnit_British.Content = MainWindow.LanguageConverter.Convert(93);
            Optional_5.Text = MainWindow.LanguageConverter.Convert(326);
            Optional_6.Text = MainWindow.LanguageConverter.Convert(327);
            Optional_7.Text = MainWindow.LanguageConverter.Convert(328);
            Optional_8.Text = MainWindow.LanguageConverter.Convert(329);
            Optional_9.Text = MainWindow.LanguageConverter.Convert(330);
            Optional_10.Text = MainWindow.LanguageConverter.Convert(331);
            Optional_11.Text = MainWindow.LanguageConverter.Convert(332);
            Optional_12.Text = MainWindow.LanguageConverter.Convert(333);
            Optional_13.Text = MainWindow.LanguageConverter.Convert(334);
            Optional_14.Text = MainWindow.LanguageConverter.Convert(335);


        }




        /// <summary>
        /// Only Resume does any work; StatusChange and Suspend are accepted and ignored.
        /// </summary>
        private void OnPowerChange(object s, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                case Microsoft.Win32.PowerModes.Resume:
                    {
                        // Waits 2000 ms after resume, then writes value 1 to SDK setting 1000
                        // through SetSetting.
                        System.Threading.Thread.Sleep(2000);
                        App.mylsrSdk.SetSetting(1000, 1);
                        break;
                    }
                case Microsoft.Win32.PowerModes.StatusChange:
                    {
                        break;
                    }
                case Microsoft.Win32.PowerModes.Suspend: { break; }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // In command-line mode (bCommandLine == 1), the new-scan and setting buttons are
            // hidden and the heel camera flag comes from InitInfo; any HasHeelCam above 0 counts
            // as present.
            if (App.bCommandLine == 1)
            {
                BtnNewScan.Visibility = Visibility.Collapsed;
                BtnSetting.Visibility = Visibility.Collapsed;
                this.HasHeelCamera = App.InitInfo.HasHeelCam > 0;
            }

            // The two flags are complementary, so bindings can show either Duo-only or single-only
            // controls directly.
            AllBtnEnable.DUO_TYPE = IsDuo;
            AllBtnEnable.Single_TYPE = !(IsDuo);
            AllBtnEnable.NotUSOLX_TYPE = !this.IsZendalixX;
            double height;
            double width;
            // WorkArea is the desktop minus the taskbar, so the window fills the usable screen
            // from 0,0.
            System.Windows.Rect r = System.Windows.SystemParameters.WorkArea;

            height = r.Height;
            width = System.Windows.SystemParameters.WorkArea.Width;

            this.Top = 0;
            this.Height = height;
            this.Left = 0;
            this.Width = width;
            // Records the geometry just applied in the fields that keep the earlier width and left
            // position.
            _dbOldWndWidth = this.Width;
            _dbOldWndLeft = this.Left;
            filename.Text = " ";

            // With neither a heel camera nor a frontal camera, the heel column is collapsed and
            // given zero width so the other columns take its space.
            if (!this.HasHeelCamera && !this.HasFrontalCamera)
            {
                this.columnHeelView.Visibility = System.Windows.Visibility.Collapsed;
                this.columnHeelView.Width = new GridLength(0);
            }

        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The hosts are built here rather than in Window_Loaded because Create3DView sizes
            // each one from its border's ActualHeight and ActualWidth, which hold real values only
            // after layout.
            Control3DViewLeft = Create3DView(D3ViewLeft);
            Control3DViewRight = Create3DView(D3ViewRight);
            Control3DViewLeft_A = Create3DView(D3ViewLeft_A);
            Control3DViewRight_A = Create3DView(D3ViewRight_A);
            Control3DViewLeft2 = Create3DView(D3ViewLeft2);
            Control3DViewRight2 = Create3DView(D3ViewRight2);
            // The SDK gets four of the six hosts, at view slots 0, 1, 4 and 5; the _A hosts are
            // created but not handed to it here.
            App.mylsrSdk.Set3DView(0, Control3DViewLeft.hwndHost);
            App.mylsrSdk.Set3DView(1, Control3DViewRight.hwndHost);
            App.mylsrSdk.Set3DView(4, Control3DViewLeft2.hwndHost);
            App.mylsrSdk.Set3DView(5, Control3DViewRight2.hwndHost);

            // Attaches the sink so the SDK can report scan state; Window_Closing detaches it
            // before releasing the SDK.
            App.mylsrSdk.Advise_ScanState(scanstateSink);

            // Order matters: FillTables gives the exposure combo boxes their four items before
            // ReadSettings sets their SelectedIndex.
            FillTables();
            ReadSettings();

            // Set only once the controls show the stored settings.
            _bInit = true;

            // With the window initialized, the mode selection is updated, the foot scan button is
            // checked, and the SDK scan task is set from _ScanTaskIndex.
            UpdateModeSelection();
            BtnSanFoot.IsChecked = true;
            App.mylsrSdk.SetScanTask(0, _ScanTaskIndex, 0);
        }

        private ControlHost Create3DView(System.Windows.Controls.Border border)
        {
            // The host starts at the border's current rendered size, with height passed before
            // width.
            ControlHost host = new ControlHost(border.ActualHeight, border.ActualWidth);
            // Every host, left or right, gets this same message hook.
            host.MessageHook += View3DLeftMsgFilter;
            border.Child = host;
            // Forces a layout pass now, so the new child is measured and arranged before the host
            // is returned and registered.
            border.UpdateLayout();
            return host;
        }

        /// <summary>
        /// Reads one integer setting from SDK group 0; nValue starts at 0 before the call.
        /// </summary>
        private int ReadSetting(int nID)
        {
            int nValue = 0;
            App.mylsrSdk.GetSetting(0, nID, out nValue);
            return nValue;
        }

        private void ReadSettings()
        {
            string strPath;
            // The save folder is both shown in SaveFolderTxt and stored in
            // FootSettingInfo.SAVE_PATH.
            App.mylsrSdk.GetSavePath(out strPath);
            SaveFolderTxt.Text = strPath;
            FootSettingInfo.SAVE_PATH = strPath;

            // Each radio group is set by equality tests on the stored value, so a value outside
            // the listed cases leaves every button in that group unchecked. For example,
            // IDX_SHOE_SIZE = 2 checks GP_SHOE_SIZE_3 and hides showSFGap.
            int n = ReadSetting((int)EnSetting.IDX_ACCOUNT_TYPE);
            GP_Shoe_Size_By_1.IsChecked = n == 0;
            GP_Shoe_Size_By_2.IsChecked = n == 1;
            n = ReadSetting((int)EnSetting.IDX_UNIT);
            GP_UNIT_1.IsChecked = n == 0;
            GP_UNIT_2.IsChecked = n == 1;
            n = ReadSetting((int)EnSetting.IDX_SHOE_SIZE);
            GP_SHOE_SIZE_1.IsChecked = n == 0;
            GP_SHOE_SIZE_2.IsChecked = n == 1;
            GP_SHOE_SIZE_3.IsChecked = n == 2;
            showSFGap.Visibility = n == 2 ? Visibility.Hidden : Visibility.Visible;
            AllowSlider.Value = ReadSetting((int)EnSetting.IDX_ANGLE);
            GP_PositiveModel.IsChecked = ReadSetting(5) == 1;

            _nANALYZE = ReadSetting((int)EnSetting.IDX_ANALYZE);
            AnalyzeSelect.IsChecked = _nANALYZE == 1;
            // The analyze label collapses when turned off, while the Rx form label only becomes
            // Hidden and keeps its layout space.
            AnalyzeLabel.Visibility = _nANALYZE == 1 ? Visibility.Visible : Visibility.Collapsed;
            _nRxForm = ReadSetting((int)EnSetting.IDX_RxFORM);
            RxFormSelect.IsChecked = _nRxForm == 1;
            RxFormLabel.Visibility = _nRxForm == 1 ? Visibility.Visible : Visibility.Hidden;

            n = ReadSetting((int)EnSetting.IDX_FILE_FORMAT);
            GP_Format_1.IsChecked = n == 0;
            GP_Format_2.IsChecked = n == 1;
            GP_Format_3.IsChecked = n == 2;
            n = ReadSetting((int)EnSetting.IDX_AXIX);
            GP_AXIS_1.IsChecked = n == 0;
            GP_AXIS_2.IsChecked = n == 1;
            // This is integer division, so a stored 45 gives 2, not 2.25; the fraction is dropped
            // before the value reaches the slider.
            AllowSlider_P.Value = ReadSetting(11) / 20;
            n = ReadSetting((int)EnSetting.IDX_VIEW_MODE);
            view1.IsChecked = n == 0;
            view2.IsChecked = n == 1;
            n = ReadSetting((int)EnSetting.IDX_VIDEO_INPUT);
            GP_Video_1.IsChecked = n == 0;
            GP_Video_2.IsChecked = n == 1;
            UploadAfterSaving.IsChecked = ReadSetting((int)EnSetting.IDX_UploadAfterSaving) == 1;
            n = ReadSetting(17);
            HighSpeedSelect_1.IsChecked = n == 0;
            HighSpeedSelect_2.IsChecked = n == 1;

            // The two arrays pair by index, so they must keep the same length and order. For
            // example, i = 0 reads setting 18 into OptionalSelect1 and shows or collapses Vis1,
            // and i = 9 reads setting 27 for OptionalSelect10 and Vis10.
            System.Windows.Controls.CheckBox[] optionalSelects = { OptionalSelect1, OptionalSelect2, OptionalSelect3, OptionalSelect4, OptionalSelect5, OptionalSelect6, OptionalSelect7, OptionalSelect8, OptionalSelect9, OptionalSelect10 };
            UIElement[] optionalPanels = { Vis1, Vis2, Vis3, Vis4, Vis5, Vis6, Vis7, Vis8, Vis9, Vis10 };
            for (int i = 0; i < optionalSelects.Length; i++)
            {
                optionalSelects[i].IsChecked = ReadSetting(18 + i) == 1;
                optionalPanels[i].Visibility = optionalSelects[i].IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            }
            // Settings 28 and 29 follow the ten optional ones; the nominal shoe size group is
            // visible only when its checkbox is checked.
            NominalShoeSize.IsChecked = ReadSetting(28) == 1;
            GP_Nomina_Shoe.Visibility = NominalShoeSize.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            GP_Picture.IsChecked = ReadSetting(29) == 1;

            // Settings 40 to 42 are used as combo box indices, choosing among the four items that
            // FillTables adds (0 to 3).
            cbxPlasterCastExp.SelectedIndex = ReadSetting(40);
            cbxFoamExp.SelectedIndex = ReadSetting(41);
            cbxFootShapeExp.SelectedIndex = ReadSetting(42);
            // The exposure slider values for plaster cast, foam and foot shape come from settings
            // 30 to 35, with laser then color for each.
            PlasterCastLaserExpAllowSlider.Value = ReadSetting(30);
            PlasterCastColorExpAllowSlider.Value = ReadSetting(31);
            FoamLaserExpAllowSlider.Value = ReadSetting(32);
            FoamColorExpAllowSlider.Value = ReadSetting(33);
            FootShapeLaserExpAllowSlider.Value = ReadSetting(34);
            FootShapeColorExpAllowSlider.Value = ReadSetting(35);
        }

        private void FillTables()
        {
            // Left and right each get their own LandMarkerSelect objects, so the two grids never
            // share an item object.
            string[] landMarkers = { "Heel center", "First metatarsal head", "Fifth metatarsal head", "Navicular", "Toe tip", "Medial malleolus", "Lateral malleolus", "Instep" };
            LandMarkerSelect_Collection_L.Clear();
            LandMarkerSelect_Collection_R.Clear();
            foreach (string name in landMarkers)
            {
                LandMarkerSelect_Collection_L.Add(new LandMarkerSelect(name));
                LandMarkerSelect_Collection_R.Add(new LandMarkerSelect(name));
            }
            // The three exposure collections are filled together, so checking one for emptiness
            // keeps repeat calls from appending duplicates. Each item pairs index i with the label
            // i + 1; for example, index 0 shows "1" and index 3 shows "4".
            if (FootShapeExpSelect_Collection.Count == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    FootShapeExpSelect_Collection.Add(new ShoeLastExpSelect(i, (i + 1).ToString()));
                    ShoeLastExpSelect_Collection.Add(new ShoeLastExpSelect(i, (i + 1).ToString()));
                    FoamExpSelect_Collection.Add(new ShoeLastExpSelect(i, (i + 1).ToString()));
                }
            }
            // Each analysis table is rebuilt from scratch by FillTable, with one row per name in
            // the order given.
            FillTable(Foot_Collection_L, "Foot length", "Ball length", "Arch length", "Heel to fifth metatarsal", "Heel to instep", "First toe length", "Fifth toe length");
            FillTable(Foot_Collection_W, "Foot width", "Heel width", "Instep width", "Ball width");
            FillTable(Foot_Collection_H, "Instep height");
            FillTable(Foot_Collection_A, "Ball angle");
            FillTable(ShoeSize_Collection, "Shoe size");
            FillTable(ArchHeight_Collection, "Most", "Average", "Lateral");
            FillTable(ArchIndex_Collection, "Arch index", "Type");
            FillTable(Hallux_Collection, "Hallux angle", "Type");
            FillTable(HeelAngle_Collection, "Heel angle", "Type");
            FillTable(LegAngle_Collection, "Leg angle", "Type");
            FillTable(Frontal_FootAngle_Collection, "Foot angle", "Type");
            FillTable(Frontal_LegAngle_Collection, "Leg angle", "Type");
            // Indices 0 to 3 of each side's visibility array carry the length, width, height and
            // angle bindings below, so the arrays need at least four slots.
            for (int i = 0; i < 4; i++)
            {
                Foot_Visible_Left[i] = new CAnalyzeData("");
                Foot_Visible_Right[i] = new CAnalyzeData("");
            }
            FootLength_Visible_L.DataContext = Foot_Visible_Left[0];
            FootWidth_Visible_L.DataContext = Foot_Visible_Left[1];
            FootHeight_Visible_L.DataContext = Foot_Visible_Left[2];
            FootAngle_Visible_L.DataContext = Foot_Visible_Left[3];
            FootLength_Visible_R.DataContext = Foot_Visible_Right[0];
            FootWidth_Visible_R.DataContext = Foot_Visible_Right[1];
            FootHeight_Visible_R.DataContext = Foot_Visible_Right[2];
            FootAngle_Visible_R.DataContext = Foot_Visible_Right[3];

            // The item sources are assigned after the collections are filled. Because they are
            // ObservableCollections, later Clear and Add calls also update the grids.
            gvLandmarker_L.ItemsSource = LandMarkerSelect_Collection_L;
            gvLandmarker_R.ItemsSource = LandMarkerSelect_Collection_R;
            cbxFootShapeExp.ItemsSource = FootShapeExpSelect_Collection;
            cbxPlasterCastExp.ItemsSource = ShoeLastExpSelect_Collection;
            cbxFoamExp.ItemsSource = FoamExpSelect_Collection;
            gvFoot_L.ItemsSource = Foot_Collection_L;
            gvFoot_W.ItemsSource = Foot_Collection_W;
            gvFoot_H.ItemsSource = Foot_Collection_H;
            gvFoot_A.ItemsSource = Foot_Collection_A;
            gvShoeSize.ItemsSource = ShoeSize_Collection;
            gvArchHeight.ItemsSource = ArchHeight_Collection;
            gvArchIndex.ItemsSource = ArchIndex_Collection;
            gvHallux.ItemsSource = Hallux_Collection;
            gvHeelAngle.ItemsSource = HeelAngle_Collection;
            gvLegAngle.ItemsSource = LegAngle_Collection;
            gvFrontalFootAngle.ItemsSource = Frontal_FootAngle_Collection;
            gvFrontalLegAngle.ItemsSource = Frontal_LegAngle_Collection;
        }

        /// <summary>
        /// Clears first so that a repeat call replaces the table rather than extending it; called
        /// with no names, it leaves the collection empty.
        /// </summary>
        private static void FillTable(System.Collections.ObjectModel.ObservableCollection<CAnalyzeData> collection, params string[] names)
        {
            collection.Clear();
            foreach (string name in names)
                collection.Add(new CAnalyzeData(name));
        }

        /// <summary>
        /// Leaves every message unhandled and returns zero, so each 3D host processes its messages
        /// normally.
        /// </summary>
        private IntPtr View3DLeftMsgFilter(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            handled = false;
            return IntPtr.Zero;
        }


        private void BtnLogo_Click(object sender, RoutedEventArgs e)
        {
            // Opens only the first WebPage entry in the settings XML. The loop stops after its
            // first element whether or not that element has text, so an empty first entry opens
            // nothing even if later entries are filled.
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            string tmpFileName = dir + @"Customize\Settings\SettingInfomation.xml";
            System.Xml.XmlDocument doc1 = new System.Xml.XmlDocument();
            doc1.Load(tmpFileName);

            System.Xml.XmlElement xe = null;
            xe = doc1.DocumentElement;
            System.Xml.XmlNodeList WebNode = null;
            WebNode = xe.GetElementsByTagName("WebPage");
            foreach (System.Xml.XmlNode xn in WebNode)
            {
                if (xn.InnerText.Length < 1)
                {
                    break;
                }

                // Process.Start hands the text to the shell, which opens it with its default
                // handler.
                System.Diagnostics.Process.Start(xn.InnerText);
                break;
            }

        }



       



        /// <summary>
        /// Returns true when there is nothing to lose (the file is already saved, or Has3DFileC is
        /// false) or when the user confirms with OK. A false or null dialog result returns false.
        /// </summary>
        public bool Test_FileSave()
        {
            if (!_bFileSaved && ScanWnd2Scan.hScanWnd.AllBtnEnable.Has3DFileC)
            {
                MyDialogBox msgDlg = new MyDialogBox();
                msgDlg.Owner = this;
                msgDlg.WarnText.Text = MainWindow.LanguageConverter.Convert(115);
                msgDlg.BtnOk.Content = MainWindow.LanguageConverter.Convert(116);
                msgDlg.BtnCancel.Content = MainWindow.LanguageConverter.Convert(117);

                bool? bdlgResult = msgDlg.ShowDialog();
                if ((bdlgResult == true && bdlgResult != null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The three branches share the same teardown. They differ only in whether the user is
            // asked first and in the code left on the clipboard: "4" for an unsaved 3D file the
            // user confirmed, "7" for unsaved with no 3D file, and "5" otherwise.
            if (!_bFileSaved && ScanWnd2Scan.hScanWnd.AllBtnEnable.Has3DFileC)
            {
                MyDialogBox msgDlg = new MyDialogBox();
                msgDlg.Owner = this;
                msgDlg.WarnText.Text = MainWindow.LanguageConverter.Convert(115);
                msgDlg.BtnOk.Content = MainWindow.LanguageConverter.Convert(116);
                msgDlg.BtnCancel.Content = MainWindow.LanguageConverter.Convert(117);

                bool? bdlgResult = msgDlg.ShowDialog();
                // Only an explicit false cancels the close; in that case the teardown is skipped,
                // so the SDK and the power subscription stay in place.
                if (bdlgResult == false)
                {
                    e.Cancel = true;
                    return;
                }

                // The sink is detached before ReleaseSdk so no callback stays registered with an
                // SDK that is being released. The power handler is removed because the static
                // event would otherwise keep this window referenced.
                App.mylsrSdk.Unadvise_ScanState();
                App.mylsrSdk.ReleaseSdk();
                Microsoft.Win32.SystemEvents.PowerModeChanged -= OnPowerChange;

                MainWindow.bScanWndOpen = false;
                // _bFileSaved ends up false in every branch.
                _bFileSaved = false;
                if (App.bCommandLine == 1)
                {
                    // Passing true keeps the clipboard text available after the process exits,
                    // which Environment.Exit(0) does right after.
                    System.Windows.Clipboard.SetDataObject("4", true);
                    System.Environment.Exit(0);
                }
            }

            else if (!_bFileSaved && !ScanWnd2Scan.hScanWnd.AllBtnEnable.Has3DFileC)
            {


                App.mylsrSdk.Unadvise_ScanState();
                App.mylsrSdk.ReleaseSdk();
                Microsoft.Win32.SystemEvents.PowerModeChanged -= OnPowerChange;

                MainWindow.bScanWndOpen = false;
                _bFileSaved = false;
                if (App.bCommandLine == 1)
                {
                    System.Windows.Clipboard.SetDataObject("7", true);
                    System.Environment.Exit(0);
                }


            }
            else
            {
                App.mylsrSdk.Unadvise_ScanState();
                App.mylsrSdk.ReleaseSdk();
                Microsoft.Win32.SystemEvents.PowerModeChanged -= OnPowerChange;

                MainWindow.bScanWndOpen = false;
                _bFileSaved = false;
                if (App.bCommandLine == 1)
                {
                    System.Windows.Clipboard.SetDataObject("5", true);
                    System.Environment.Exit(0);
                }
            }



        }

        /// <summary>
        /// Creates a blank heel image and stores it in one of four AllBtnEnable slots. Task 0 picks
        /// LeftHeelImage or RightHeelImage by bLeft, and any other task picks the matching ...2
        /// property.
        /// </summary>
        private unsafe void FlushHeelImage(int nTaskIndex, bool bLeft)
        {

            MemoryStream memoryStream = new MemoryStream();
            // Setting every byte to 255 makes each 32bpp ARGB pixel opaque white, with A, R, G and
            // B all at 255.
            byte[] intensities = new byte[1228800];
            System.Drawing.Bitmap bitmap = null;
            for (int i = 0; i < 1228800; ++i)
            {
                intensities[i] = 255;
            }
            {
                // The array is pinned so its address stays valid while the Bitmap wraps it, and it
                // must hold at least 4 × HEEL_IMAGE_WIDTH × HEEL_IMAGE_HEIGHT bytes. The stride is
                // 4 bytes per pixel times the width, and saving and disposing happen inside the
                // fixed block so the pointer is never used after unpinning.
                fixed (byte* p = &intensities[0])
                {
                    IntPtr ptr = (IntPtr)p;
                    bitmap = new System.Drawing.Bitmap(HEEL_IMAGE_WIDTH, HEEL_IMAGE_HEIGHT, 4 * HEEL_IMAGE_WIDTH, PixelFormat.Format32bppArgb,ptr);
                    bitmap.Save(memoryStream, ImageFormat.Bmp);
                    bitmap.Dispose();
                }
            }
            
            // Rewinds the stream, which Save left at its end, so BitmapImage decodes from the
            // first byte.
            memoryStream.Position = 0;

            BitmapImage bmpImg = new BitmapImage();
            bmpImg.BeginInit();
            bmpImg.StreamSource = memoryStream;
            bmpImg.EndInit();
            if (nTaskIndex == 0)
            {
                if (bLeft)
                {
                    hScanWnd.AllBtnEnable.LeftHeelImage = bmpImg;
                }
                else
                {
                    hScanWnd.AllBtnEnable.RightHeelImage = bmpImg;
                }
            }
            else
            {
                if (bLeft)
                {
                    hScanWnd.AllBtnEnable.LeftHeelImage2 = bmpImg;
                }
                else
                {
                    hScanWnd.AllBtnEnable.RightHeelImage2 = bmpImg;
                }

            }
        }
    }
}
