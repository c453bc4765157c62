/*
 * Runs the export side of the scan window: saving results, writing the prefab file list and
 * starting left or right foot scans. BtnAnnotate_Click switches saving on, then calls
 * BtnSave_Click directly, shows the annotate tab, or sets Program.GB_bSTLSave and goes through
 * BtnSaveFile_Click. BtnSave_Click checks that the prefab images are writable, captures eight
 * views with prefab_download and stores heel images. It then points Main.ViewSourceblock at the
 * saved files, writes the list in Prefabsave, and optionally uploads and transmits. GB_bFootSave
 * and GB_bSTLSave are one-shot flags: the caller sets them and the consumer clears them before
 * acting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace WelraTro
{
    public partial class ScanWnd2Scan : Window
    {
        #region Export

        /// <summary>
        /// Reads the BtnSaveFile toggle on each access, so it reflects changes made earlier in the
        /// same handler, as in BtnAnnotate_Click.
        /// </summary>
        private bool file_Save => BtnSaveFile.IsChecked == true;
        /// <summary>
        /// Holds the list file last written by Prefabsave.
        /// </summary>
        private FileInfo file;
        /// <summary>
        /// Prefabsave adds file names for each table here. A table whose first primary key column
        /// is named Name yields an rxf and a pdf built from row 1, columns 0 and 1; any other table
        /// yields one pdf from row 2, column 0. Each table therefore needs a primary key and enough
        /// rows.
        /// </summary>
        private List<DataTable> Prescription = new List<DataTable>();
        private string DIR => Program.prefabFolderDir;
        /// <summary>
        /// DIR_Select and SELECT_HOSPITAL compute the same value from SAVE_PATH on every access.
        /// The first names the c:\prefab list file and the second is passed to TransmitLocal.
        /// </summary>
        private string DIR_Select => TextDecoding.GetSelectedFolderName(FootSettingInfo.SAVE_PATH);
        private string SELECT_HOSPITAL => TextDecoding.GetSelectedFolderName(FootSettingInfo.SAVE_PATH);

        private void ShowScanPage()
        {
            MyTab.SelectedIndex = 0;
        }

        private void ShowAnnotatePage()
        {
            MyTab.SelectedIndex = 1;
        }

        private void Scan_Lsideview(int ballPrintsAngle)
        {
            // Scan_Lsideview and Scan_Rsideview both store the angle in
            // GP_LT_FOOT_ANGLE_BALLPRINTS and request the same lateral view; they differ only in
            // which 3D border they make visible.
            FootSettingInfo.GP_LT_FOOT_ANGLE_BALLPRINTS = ballPrintsAngle;
            D3ViewLeft.Visibility = Visibility.Visible;
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.lateral);
        }

        private void Scan_Rsideview(int ballPrintsAngle)
        {
            FootSettingInfo.GP_LT_FOOT_ANGLE_BALLPRINTS = ballPrintsAngle;
            D3ViewRight.Visibility = Visibility.Visible;
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.lateral);
        }

        /// <summary>
        /// Each call creates its own popup and DispatcherTimer. The timer's lambda captures both,
        /// closes the popup after the given delay (for example 3000 ms in BtnAnnotate_Click) and
        /// stops the timer, so it fires once.
        /// </summary>
        private void QuickMsgPopup(string msgCode, int milliseconds)
        {
            var popup = new System.Windows.Controls.Primitives.Popup
            {
                PlacementTarget = this,
                Placement = System.Windows.Controls.Primitives.PlacementMode.Center,
                Child = new Border
                {
                    Background = System.Windows.Media.Brushes.Black,
                    Padding = new Thickness(20),
                    Child = new TextBlock { Text = MultilingualClass.MultiLangClass.GetTopMsg(msgCode), Foreground = System.Windows.Media.Brushes.White, FontSize = 16 }
                },
                IsOpen = true
            };
            var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, args) => { timer.Stop(); popup.IsOpen = false; };
            timer.Start();
        }

        /// <summary>
        /// 8개 View를 화면에서 Capture하여 prefabFolderDir에 R{FixScanNo}_image_{View}.png로 저장
        /// </summary>
        private void prefab_download()
        {
            // names and views are parallel arrays: index i pairs a file suffix with an SDK
            // orientation, so both must keep the same length and order. WritableCheck,
            // BtnSave_Click and Prefabsave build the same eight suffixes separately.
            string[] names = { "Dorsal", "Plantar", "Medial", "Lateral", "Toe", "Heel", "Med45", "Lat45" };
            Analyze_Orientation[] views = { Analyze_Orientation.top, Analyze_Orientation.sole, Analyze_Orientation.medial, Analyze_Orientation.lateral,
                                            Analyze_Orientation.front, Analyze_Orientation.back, Analyze_Orientation.med45, Analyze_Orientation.lat45 };
            // PointToScreen gives the screen position of the grid's corners, and the capture size
            // is their difference cut to whole pixels. The grid must be on screen or PointToScreen
            // throws, and a zero-sized grid makes the Bitmap constructor throw.
            Point origin = ThreeDLayoutRoot.PointToScreen(new Point(0, 0));
            Point corner = ThreeDLayoutRoot.PointToScreen(new Point(ThreeDLayoutRoot.ActualWidth, ThreeDLayoutRoot.ActualHeight));
            var size = new System.Drawing.Size((int)(corner.X - origin.X), (int)(corner.Y - origin.Y));

            for (int i = 0; i < views.Length; i++)
            {
                // Switches the SDK to view i. The empty Invoke at Render priority then yields the
                // UI thread, so work queued at that priority or higher runs before the screen is
                // copied.
                App.mylsrSdk.AnalyzeViews((int)views[i]);
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() => { }));

                using (var bitmap = new System.Drawing.Bitmap(size.Width, size.Height))
                {
                    // CopyFromScreen takes whatever pixels are on screen in that rectangle,
                    // including any other window that covers it.
                    using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                        graphics.CopyFromScreen((int)origin.X, (int)origin.Y, 0, 0, size);
                    // Example: FixScanNo 12 and index 3 write prefabFolderDir\R12_image_Lateral
                    // followed by ImageSourcePath.PNG_TYPE.
                    bitmap.Save(Program.prefabFolderDir + "\\R" + FootSettingInfo.FixScanNo + "_image_" + names[i] + ImageSourcePath.PNG_TYPE, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            Program.WriteLog("prefab_download: views saved - " + Program.prefabFolderDir);

            // GB_bFootSave is a one-shot request from BtnAnnotate_Click; it is cleared before the
            // tab change, so later saves stay on the current tab.
            if (Program.GB_bFootSave)
            {
                Program.GB_bFootSave = false;
                ShowAnnotatePage();
            }
        }

        /// <summary>
        /// Annotate에서 STL Save 요청(GB_bSTLSave)일 때 결과 저장
        /// </summary>
        private void BtnSaveFile_Click(object sender, RoutedEventArgs e)
        {
            // A user click on BtnSaveFile only toggles it. The save runs only when GB_bSTLSave was
            // set, and the flag is cleared first so one request causes one save.
            if (Program.GB_bSTLSave)
            {
                Program.GB_bSTLSave = false;
                BtnSave_Click(null, null);
            }
        }

        /// <summary>
        /// BtnAnnotate를 눌렀을 때 3D Point Read한다
        /// </summary>
        private void BtnAnnotate_Click(object sender, RoutedEventArgs e)
        {
            // Saving is forced on the first time: the toggle is checked, a three-second notice
            // appears and ExportFileManager.SaveFlag is set, so file_Save is true in every branch
            // below.
            if (!file_Save) // saveFile Check가 안되어 있는 경우
            {
                BtnSaveFile.IsChecked = true;
                QuickMsgPopup("Welcome_Annotation", 3000);
                ExportFileManager.SaveFlag = true;
            }

            if (FootSettingInfo.GP_DIMENSION == 0) // C300
            {
                // For dimension 0, both branches act alike. A loaded scan is saved with
                // GB_bFootSave set, so prefab_download ends on the annotate tab; otherwise the
                // annotate tab is shown directly.
                if (file_Save == true && Main.filename != "")
                {
                    if (Main.isLoaded)
                    {
                        Program.GB_bFootSave = true; // BtnSave에서 3D_POINT Read 후 Image Save하고 화면을 이동시킴
                        BtnSave_Click(null, null);
                    }
                    else
                        ShowAnnotatePage();
                }
                else
                {
                    if (Main.isLoaded)
                    {
                        Program.GB_bFootSave = true; // BtnSave에서 3D_POINT Read 후 Image Save하고 화면화 화면 이동시킴
                        BtnSave_Click(null, null);
                    }
                    else
                        ShowAnnotatePage();
                }
            }
            else if ((FootSettingInfo.GP_DIMENSION == 1) && (Main.D_FILE != null))
            {
                // With a file name, the save goes through BtnSaveFile_Click via GB_bSTLSave.
                // Without one, a loaded scan is saved without GB_bFootSave, so prefab_download
                // does not change the tab.
                if (file_Save == true && Main.filename != "")
                {
                    Program.GB_bSTLSave = true;
                    BtnSaveFile_Click(null, null);
                }
                else
                {
                    if (Main.isLoaded)
                        BtnSave_Click(null, null);
                    else
                        ShowAnnotatePage();
                }
            }
            else
            {
                // Same decision as the dimension 1 case, for any other dimension or when
                // Main.D_FILE is null.
                if (file_Save == true && Main.filename != "")
                {
                    Program.GB_bSTLSave = true;
                    BtnSaveFile_Click(null, null);
                }
                else
                {
                    if (Main.isLoaded)
                        BtnSave_Click(null, null);
                    else
                        ShowAnnotatePage();
                }
            }

        }

        #endregion

        #region 서버 Prefab List 추가

        /// <summary>
        /// 폴더 쓰기 권한 확인
        /// </summary>
        public bool WritableCheck(string DEST_ROOT, int format)
        {
            // A non-empty SaveFolderTxt replaces the DEST_ROOT argument, so the prefab folder
            // BtnSave_Click passes is used only when the text box is empty.
            if (SaveFolderTxt.Text != "")
                DEST_ROOT = SaveFolderTxt.Text;
            try
            {
                string DEST_FORMAT;
                if (DEST_ROOT != "")
                {
                    if (GP_Format_1.IsChecked == true)
                        DEST_FORMAT = DEST_ROOT + ImageSourcePath.FULL_RXF_TYPE;
                    else if (GP_Format_2.IsChecked == true)
                        DEST_FORMAT = DEST_ROOT + ImageSourcePath.FULL_O3D_TYPE;
                    else
                        DEST_FORMAT = DEST_ROOT + ImageSourcePath.FULL_XYZ_TYPE;
                }
                else
                {
                    // With an empty root, the plantar save path is the folder to create.
                    DEST_FORMAT = ImageSourcePath.PLANTAR_SAVE_PATH;
                }

                if (!Directory.Exists(DEST_FORMAT))
                {
                    // Creating the format folder can throw, for example on a drive that does not
                    // exist or when access is denied; that ends in the outer catch.
                    Directory.CreateDirectory(DEST_FORMAT);
                    Program.WriteLog("Directory_Create Function - WritableCheck: Dorsal image directory created - " + DEST_FORMAT);
                }

                bool writeAllow = false;
                string[] imageFiles = { "\\R" + FootSettingInfo.FixScanNo + "_image_Dorsal" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Plantar" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Medial" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Lateral" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Toe" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Heel" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Med45" + ImageSourcePath.PNG_TYPE,
                                         "\\R" + FootSettingInfo.FixScanNo + "_image_Lat45" + ImageSourcePath.PNG_TYPE
                                       };

                for (int i = 0; i < imageFiles.Count(); i++)
                {
                    try
                    {
                        string imagePath = Program.prefabFolderDir + imageFiles[i];
                        // Each probe opens the image file for writing without truncating it. A
                        // file that did not exist is created with DeleteOnClose, so the probe
                        // leaves no file behind; an existing file is closed unchanged.
                        new FileStream(imagePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read, 1, File.Exists(imagePath) ? FileOptions.None : FileOptions.DeleteOnClose).Close();
                        writeAllow = true;
                    }
                    catch (Exception)
                    {
                        // The first file that cannot be opened ends the check with false; with
                        // eight constant names, a true result means all eight opened.
                        return false;
                    }
                }

                return writeAllow;

            }
            catch (Exception ex)
            {
                // Any failure outside the per-file probes, such as creating the folder, shows
                // error messages 116 and 3107, logs the exception and returns false.
                USOForm Message = new USOForm((App)System.Windows.Application.Current);
                Message.MsgTextBlock.Visibility = System.Windows.Visibility.Visible;
                Message.MsgTextBlock.Text = MultilingualClass.ErrorClass.GetErrorMsg("116")
                                          + MultilingualClass.ErrorClass.GetErrorMsg("3107");
                Message.ShowDialog();

                Program.WriteLog("Writable Check Failed: " + ex.ToString());
                return false;
            }
        }

        public void Prefabsave()
        {
            Stopwatch SW_1 = new Stopwatch();

            // Nothing is written unless PrefabSelect is checked and Main.isanalyzed is set.
            if (PrefabSelect.IsChecked == true && Main.isanalyzed)
            {
                SW_1.Start();
                Program.WriteLog("PreFab Start");

                // 처방전 저장 Flag Check
                int servercnt = Prescription.Count; // Server에 저장할 처방전 수
                // The previous save's upload result is cleared here, before BtnSave_Click may set
                // it again.
                file_UpLoadFaile = false;

                string file_path, filename;
                // The list location depends on the folder label. With the localized 0054 text, the
                // list goes to c:\prefab\{DIR_Select}_Prefab.txt with full paths under DIR.
                // Otherwise it goes to Program.ORDER_FOLDER\{column 33 of the selected order
                // row}\Prefab.txt with paths starting at \R.
                if (GP_File_Folder_Name.Content.ToString() == MultilingualClass.MultiLangClass.GetTopMsg("0054"))
                {
                    if (!Directory.Exists("c:\\prefab")) // prefab 폴더가 없으면
                    {
                        Directory.CreateDirectory("c:\\prefab");
                    }
                    // Example: DIR D:\P and FixScanNo 7 give the prefix D:\P\R7_, so the first
                    // list line is D:\P\R7_image_Dorsal.png.
                    file_path = DIR + "\\R" + FootSettingInfo.FixScanNo + "_";
                    filename = "c:\\prefab\\" + DIR_Select + "_Prefab.txt";
                }
                else // UnMapped Drive 의 경우 C:\IMAGE FILE 경로의 파일 사용용
                {
                    file_path = "\\R" + FootSettingInfo.FixScanNo + "_";

                    int idx;

                    // App.SelectOrderIndex picks the row; if the current application object is not
                    // an App, row 0 is used.
                    if (System.Windows.Application.Current is App curApp)
                        idx = curApp.SelectOrderIndex;
                    else
                        idx = 0;

                    filename = Program.ORDER_FOLDER + "\\" + Main.List_RequestInfo_ALL.Rows[idx][33] + "\\Prefab.txt";
                }

                file = new FileInfo(filename);
                // FileInfo.Create creates the list file or truncates an existing one, so each save
                // replaces the whole list; it throws if the order folder does not exist.
                FileStream fileStream = file.Create();
                using StreamWriter writer = new StreamWriter(fileStream);

                // Sixteen constant names come first, each ending in CRLF, followed by one or two
                // lines per prescription table.
                writer.Write(file_path + "image_Dorsal.png\r\n"
                             + file_path + "image_Plantar.png\r\n"
                             + file_path + "image_Medial.png\r\n"
                             + file_path + "image_Lateral.png\r\n"
                             + file_path + "image_Toe.png\r\n"
                             + file_path + "image_Heel.png\r\n"
                             + file_path + "image_Med45.png\r\n"
                             + file_path + "image_Lat45.png\r\n"
                             + file_path + "PressureAngle.rxf\r\n"
                             + file_path + "PressureAngle.pdf\r\n"
                             + file_path + "image_Dorsal_L.png\r\n"
                             + file_path + "image_Dorsal_R.png\r\n"
                             + file_path + "PressureAngle_L.rxf\r\n"
                             + file_path + "PressureAngle_L.pdf\r\n"
                             + file_path + "PressureAngle_R.rxf\r\n"
                             + file_path + "PressureAngle_R.pdf\r\n");


                for (int cnt = 0; cnt < servercnt; cnt++)
                {
                    DataTable obj = Prescription[cnt];
                    if (obj.PrimaryKey[0].ColumnName == "Name")
                        writer.Write(file_path + obj.Rows[1][0].ToString() + "_" + obj.Rows[1][1].ToString() + ".rxf\r\n" +
                                     file_path + obj.Rows[1][0].ToString() + "_" + obj.Rows[1][1].ToString() + ".pdf\r\n");
                    else
                        writer.Write(file_path + obj.Rows[2][0].ToString() + ".pdf\r\n");
                }

                writer.Flush();
                writer.Close();

                // Set only after the list is written; BtnSave_Click may already have set it after
                // capturing the images.
                Main.isSavedPrefab = true;

                SW_1.Stop();
            }
        }

        /// <summary>
        /// Holds the result of UploadAutomatic.PrefabFileUpLoadAutomatically; BtnSave_Click
        /// transmits locally only while it is false.
        /// </summary>
        public bool file_UpLoadFaile = false;
        /// <summary>
        /// 3D Scan 후 Image 저장 , RXF 파일 Save 완료시
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            BtnSanElastic.IsChecked = false;
            // Without a file name, the Main dialog is shown modally first; the save continues
            // afterwards even if the name is still empty.
            if (Main.filename == "")
            {
                Main fileNameDialog = new Main((App)System.Windows.Application.Current);
                fileNameDialog.ShowDialog();
            }

            bool writableVerify = true;
            // The write check runs only for prefab saves. When it fails, nothing below runs and
            // Main.isLoaded stays as it was.
            if (PrefabSelect.IsChecked == true)
            {
                if (WritableCheck(Program.prefabFolderDir, 1) == false)
                {
                    writableVerify = false;
                    USOForm Message = new USOForm((App)System.Windows.Application.Current);
                    Message.MsgTextBlock.Visibility = System.Windows.Visibility.Visible;
                    Message.MsgTextBlock.Text = MultilingualClass.ErrorClass.GetErrorMsg("116")
                                              + MultilingualClass.ErrorClass.GetErrorMsg("3107");
                    Message.ShowDialog();
                    Program.WriteLog("Writable Check Failed, No Saving!! " + Program.prefabFolderDir + "\\R" + FootSettingInfo.FixScanNo + "_image_Dorsal" + ImageSourcePath.PNG_TYPE);
                }
            }

            if (writableVerify)
            {
                // Main.isLoaded is cleared before saving. Later left and right button clicks then
                // start scans instead of switching to the scan tab, and BtnAnnotate_Click shows
                // the annotate tab directly.
                Main.isSavedPrefab = false;
                Main.isLoaded = false;

                // The eight views are captured only when there is a file name and
                // Main.granularityCount is not the string "7". Otherwise the Main.ViewSourceblock
                // paths below point at whatever files already exist.
                if (Main.filename != "" && Main.granularityCount != "7") // 고해상도 (화단자 약식)
                {
                    prefab_download();

                    if (PrefabSelect.IsChecked == true)
                        Main.isSavedPrefab = true;

                    // Each left/right pair of heel images goes to ExportPrefab.SaveImageFile with
                    // the same name; 30, 25 and ScanUtil.thickness are handed to PickupBtn
                    // unchanged.
                    var btn = Extensions.PickupBtn(IMAGE_HL_L_L, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Left_HeelMark");
                    btn = Extensions.PickupBtn(IMAGE_HL_L_R, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Left_HeelMark");
                    btn = Extensions.PickupBtn(IMAGE_HL_R_L, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Right_HeelMark");
                    btn = Extensions.PickupBtn(IMAGE_HL_R_R, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Right_HeelMark");
                    btn = Extensions.PickupBtn(IMAGE_HR_L_L, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Left_HeelMark2");
                    btn = Extensions.PickupBtn(IMAGE_HR_L_R, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Left_HeelMark2");
                    btn = Extensions.PickupBtn(IMAGE_HR_R_L, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Right_HeelMark2");
                    btn = Extensions.PickupBtn(IMAGE_HR_R_R, 30, 25, ScanUtil.thickness);
                    ExportPrefab.SaveImageFile(btn, "Right_HeelMark2");
                }

                // These eight paths are the same files prefab_download writes, so
                // Main.ViewSourceblock refers to the images just captured.
                if (PrefabSelect.IsChecked == true)
                { // 8개 Image Save 완료되면 Prefab에서 파일 보여주는 경로 저장
                    string dorsal = string.Format("{0}\\R{1}_image_Dorsal{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string plantar = string.Format("{0}\\R{1}_image_Plantar{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string medial = string.Format("{0}\\R{1}_image_Medial{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string lateral = string.Format("{0}\\R{1}_image_Lateral{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string toe = string.Format("{0}\\R{1}_image_Toe{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string heel = string.Format("{0}\\R{1}_image_Heel{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string med45 = string.Format("{0}\\R{1}_image_Med45{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);
                    string lat45 = string.Format("{0}\\R{1}_image_Lat45{2}", Program.prefabFolderDir, FootSettingInfo.FixScanNo, ImageSourcePath.PNG_TYPE);

                    Main.ViewSourceblock.Dorsal = new BitmapImage(new Uri(dorsal, UriKind.Absolute));
                    Main.ViewSourceblock.Plantar = new BitmapImage(new Uri(plantar, UriKind.Absolute));
                    Main.ViewSourceblock.Medial = new BitmapImage(new Uri(medial, UriKind.Absolute));
                    Main.ViewSourceblock.Lateral = new BitmapImage(new Uri(lateral, UriKind.Absolute));
                    Main.ViewSourceblock.Toe = new BitmapImage(new Uri(toe, UriKind.Absolute));
                    Main.ViewSourceblock.Heel = new BitmapImage(new Uri(heel, UriKind.Absolute));
                    Main.ViewSourceblock.Med45 = new BitmapImage(new Uri(med45, UriKind.Absolute));
                    Main.ViewSourceblock.Lat45 = new BitmapImage(new Uri(lat45, UriKind.Absolute));

                }
                else
                {
                    ScreenUtil.ClearPrefabBitmapSource();
                }

                // Prefabsave runs on every save and decides for itself whether to write, based on
                // PrefabSelect and Main.isanalyzed.
                Prefabsave();

                BtnSaveFile.IsChecked = true;

                CD_Export.Visibility = Visibility.Collapsed;

                // Automatic upload needs both UploadAfterSaving and PrefabSelect. Otherwise
                // file_UpLoadFaile keeps its previous value, which Prefabsave resets to false
                // whenever it writes a list.
                if (UploadAfterSaving.IsChecked == true && PrefabSelect.IsChecked == true)
                {
                    file_UpLoadFaile = UploadAutomatic.PrefabFileUpLoadAutomatically();
                }

                if (file_UpLoadFaile == false)
                {
                    
                    // A local transmit happens when direct IO is checked together with
                    // PrefabSelect, or when UploadAfterSaving is checked without PrefabSelect.
                    // Both send the folder name taken from SAVE_PATH.
                    if (GP_PrescriptionDirectIO.IsChecked == true && PrefabSelect.IsChecked == true)
                        USOLib.Types.InOutCenter.TransmitLocal(SELECT_HOSPITAL);
                    else if (UploadAfterSaving.IsChecked == true && PrefabSelect.IsChecked == false)
                        USOLib.Types.InOutCenter.TransmitLocal(SELECT_HOSPITAL);
                }
            }
        }

        #endregion

        #region Left Foot Scan (ScanFoot)
        /// <summary>
        /// With a loaded scan, the click only shows the scan tab. Otherwise, unless
        /// CopyManager.check_ScanFile is set, the left angle is copied into
        /// GP_FT_FOOT_ANGLE_BALLPRINTS, and the scan starts with that value.
        /// </summary>
        private void BtnLeft_Checked(object sender, RoutedEventArgs e)
        {
            if (Main.isLoaded)
            {
                ShowScanPage();
            }
            else
            {
                if (CopyManager.check_ScanFile == false)
                {
                    FootSettingInfo.GP_FT_FOOT_ANGLE_BALLPRINTS = FootSettingInfo.GP_LT_FOOT_ANGLE_BALLPRINTS;
                }
                Scan_Lsideview(FootSettingInfo.GP_FT_FOOT_ANGLE_BALLPRINTS);

                // After a scan starts, the button is left checked, whatever state the click
                // toggled it to.
                BtnLeft.IsChecked = true;
            }
        }



        private void BtnLeft_Unchecked(object sender, RoutedEventArgs e)
        {
            // Acts only while D3ViewLeft is visible; the event itself has already made IsChecked
            // false.
            if (D3ViewLeft.Visibility == Visibility.Visible)
            {
                BtnLeft.IsChecked = false;
            }
        }

        #endregion Left Foot Scan (ScanFoot)

        #region Right Foot Scan (ScanFoot)
        private void BtnRight_Checked(object sender, RoutedEventArgs e)
        {
            if (Main.isLoaded)
            {
                ShowScanPage();
            }
            else
            {
                // As on the left side, the angle is copied from the LT setting, and Scan_Rsideview
                // stores it back there.
                if (CopyManager.check_ScanFile == false)
                {
                    FootSettingInfo.GP_FT_FOOT_ANGLE_BALLPRINTS = FootSettingInfo.GP_LT_FOOT_ANGLE_BALLPRINTS;
                }
                Scan_Rsideview(FootSettingInfo.GP_FT_FOOT_ANGLE_BALLPRINTS);

                BtnRight.IsChecked = true;
            }
        }



        private void BtnRight_Unchecked(object sender, RoutedEventArgs e)
        {
            if (D3ViewRight.Visibility == Visibility.Visible)
            {
                BtnRight.IsChecked = false;
            }
        }
        #endregion Right Foot Scan (ScanFoot)
    }
}
