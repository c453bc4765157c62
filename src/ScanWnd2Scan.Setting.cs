/*
 * Holds the setting popup's state and handlers. Most radio-button handlers copy one selected_*
 * byte field into a static FootSettingInfo setting, and for view and unit pass it on to
 * App.mylsrSdk or the foot graphs. The two video-source handlers configure the device through
 * RuffmaxInterface: they set MAX_XPOS and MAX_YPOS, write calibration tables, read two DAC values
 * with fallbacks and write the PLL. GP_Video_2_Checked compares pos_calib with
 * FootSettingInfo.POS_CALIB to skip an unneeded table write. The popup and folder handlers keep
 * the save-path texts in step with FootSettingInfo.SAVE_PATH.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WelraTro
{
    public partial class ScanWnd2Scan : Window
    {
        /// <summary>
        /// Snapshot of FootSettingInfo.GP_OPTION_BASESHOE, taken each time BtnSetting_Click opens
        /// the popup.
        /// </summary>
        ushort last_baseshoe = 0;

        /// <summary>
        /// Each selected_* field is copied into one FootSettingInfo setting by one handler:
        /// Scan_Mode1 into GP_SCAN_MODE, Scan_Format1 into GP_SCAN_FORMAT, View1 into GP_VIEW,
        /// Shoe_Size1 into GP_SHOE_SIZE and Unit1 into GP_UNIT.
        /// </summary>
        byte selected_GP_Scan_Mode1 = 0;
        byte selected_GP_Scan_Format1 = 0;

        byte selected_GP_View1 = 0;
        byte selected_GP_Shoe_Size1 = 0;

        byte selected_GP_Unit1 = 0;

        /// <summary>
        /// GP_Axis_Checked copies selected_GP_ATHLETIC into FootSettingInfo.GP_AXIS, and
        /// GP_Shoe_Size_By_Checked copies selected_GP_ORTHO1 into FootSettingInfo.GP_ATHLETIC.
        /// </summary>
        byte selected_GP_ATHLETIC = 0;
        byte selected_GP_ORTHO1 = 0;
        byte selected_GP_DIMENSION1 = 0;

        /// <summary>
        /// Both video handlers store the current scan mode here first. GP_Video_1_Checked then
        /// replaces the mode with selected_GP_Scan_Mode1, while GP_Video_2_Checked leaves it as it
        /// was.
        /// </summary>
        byte last_GP_Scan_Mode1 = 0;
        /// <summary>
        /// In scan mode 1, a value above zero makes GP_SCAN_MODE_Checked show Center_SlideBar1;
        /// zero or below keeps every slider collapsed.
        /// </summary>
        int D11_FootType = 0;
        bool? Device_ST_Slave = null;
        /// <summary>
        /// GP_SCAN_MODE_Checked sets this to true for modes 6 and 7; no handler in this file sets
        /// it back to false.
        /// </summary>
        bool SPACE_ANGLE_SCAN = false;
        /// <summary>
        /// MAX_XPOS and MAX_YPOS start at 1920 by 1280. GP_Video_1_Checked sets only MAX_XPOS, to
        /// 1920. GP_Video_2_Checked sets 1280 by 1280 when GP_FOOTVERSION is 2 or more, and 1280 by
        /// 960 otherwise. So choosing video 2 on version 1 and then video 1 leaves 1920 by 960.
        /// </summary>
        int MAX_XPOS = 1920;
        int MAX_YPOS = 1280;
        int TRIGGER_SEPERATE = 0;
        /// <summary>
        /// Mirrors FootSettingInfo.GP_OPTION_HIGH_SPEED_MODE; HighSpeedSelect_Click writes 0 or 1
        /// to both together.
        /// </summary>
        int File_Delet_Select = 0;
        bool MitigationSlider = false;
        Main main_;

        /// <summary>
        /// 현재 Order(File 이름, Request 정보) 초기화
        /// </summary>
        private void ClearOrderInformation()
        {
            // An empty Main.filename makes BtnSave_Click open the Main dialog to ask for a name
            // before saving.
            Main.filename = "";
            // Only the rows are removed; the columns stay. Prefabsave reads
            // Main.List_RequestInfo_ALL.Rows[idx][33] in its order-folder branch, so rows must be
            // loaded again before a prefab list is written there.
            Main.List_RequestInfo_ALL.Rows.Clear();
        }

        private void ErrorHandling(StringBuilder sBuilder)
        {
            // The message is logged first, so it is recorded even if the dialog below is never
            // dismissed.
            Program.WriteLog(sBuilder.ToString());

            USOForm Message = new USOForm((App)System.Windows.Application.Current);
            Message.MsgTextBlock.Visibility = System.Windows.Visibility.Visible;
            Message.MsgTextBlock.Text = sBuilder.ToString();
            // ShowDialog is modal, so a caller such as GP_Video_1_Checked continues its device
            // setup only after the user closes the message.
            Message.ShowDialog();
        }

        private void DefaultView()
        {
            // GP_View_Checked calls this for GP_VIEW 0 and ShoeCounterColorView for any other
            // value; they write 0 or 1 to the SDK's IDX_VIEW_MODE setting.
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIEW_MODE, 0);
        }

        private void ShoeCounterColorView()
        {
            App.mylsrSdk.SetSetting((int)EnSetting.IDX_VIEW_MODE, 1);
        }

        #region 약식 Button, Popup, Text 이벤트 Handler

        /// <summary>
        /// 약식 탭 Setting 버튼을 클릭했을 때 SettingDlg.IsOpen = true, Main.islock = 0, Mouse Pointer True, FootSettingInfo.GP_SCAN_MODE
        /// SAVE_PATH 값과 GP_File_Folder.Content Not Null일 경우 Header와 Content에 Annotation Setting 결과 표시
        /// </summary>
        private void BtnSetting_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked true opens the popup; any other state, including null, closes it through
            // ClosePopup_Click.
            if (BtnSetting.IsChecked == true)
            {
                // Opening the settings discards the current order: Main.filename becomes empty and
                // the request rows are cleared, so the next save asks for a file name again.
                ClearOrderInformation();

                last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;
                Main.islock = false;

                SettingDlg.IsOpen = true;

                SettingDlg.Name = "scanpage"; // PopUP에 scanpage란 Name 줌

                this.Cursor = System.Windows.Input.Cursors.Arrow; // Mouse Pointer 보이게 하는 기능(Wait..)에서 원래 모양으로 변경

                // With an empty SAVE_PATH, the folder texts keep whatever they showed before.
                if (String.IsNullOrEmpty(FootSettingInfo.SAVE_PATH) == false)
                {
                    // The group box header takes the content's value only when content exists; a
                    // null Content keeps the previous header.
                    if (GP_File_Folder.Content != null)
                        GP_File_Folder.Header = GP_File_Folder.Content;

                    SaveFolderTxt.Text = FootSettingInfo.SAVE_PATH;

                    // Three cases set the folder texts. The customer folder gives message 0052 and
                    // an empty folder name, and the order network drive gives 0049 and 0055. Any
                    // other path gives 0053 and 0054; that 0054 text is what Prefabsave later
                    // tests to use the c:\prefab list file.
                    if (FootSettingInfo.SAVE_PATH != Program.CUSTOMER_FOLDER)
                    {
                        if (FootSettingInfo.SAVE_PATH == Program.ORDER_NETWORK_DRIVE)
                        {
                            Center_BtnDirectControl.Text = MultilingualClass.MultiLangClass.GetTopMsg("0049");    // "Prefab 서버 전송";

                            GP_File_Folder_Name.Content = MultilingualClass.MultiLangClass.GetTopMsg("0055");     // "네트워크 드라이브"
                        }
                        else
                        {
                            Center_BtnDirectControl.Text = MultilingualClass.MultiLangClass.GetTopMsg("0053");    // "연구실 폴더로 전송";

                            GP_File_Folder_Name.Content = MultilingualClass.MultiLangClass.GetTopMsg("0054");     //"Disk에 저장"
                        }
                    }
                    else
                    {
                        Center_BtnDirectControl.Text = MultilingualClass.MultiLangClass.GetTopMsg("0052");        // "Folder ");
                        GP_File_Folder_Name.Content = "";
                    }

                }

                Main.isWheel = false;
            }
            else
            {
                ClosePopup_Click(sender, e);
            }
        }

        #endregion

        #region 약식 Option, 설정 이벤트 Handler
        /// <summary>
        /// Returns true only when a report executable is found and is larger than 6,000,000 bytes,
        /// and records in Main which one was found. Install_Check is 0 with Main.DxPrint for the
        /// first name and 1 with Main.OldPrint for OldReport.exe. It is -1 when neither file exists
        /// or Main.Check_File matches neither install root. The two root branches differ only in
        /// that the second also stores the executable in FootSettingInfo.PrintModule.
        /// </summary>
        private bool reference_for_app_path(string path)
        {
            string str1, str2, str3;
            bool result = false;

            // Main.Check_File is compared by exact, case-sensitive string equality, so a trailing
            // backslash or different letter case falls through to the final else.
            if (Main.Check_File == "C:\\Program Files\\Orthotics")
            {
                str1 = "C:\\Program Files\\Orthotics\\DxPrinter.exe";
                str2 = "C:\\Program Files\\Orthotics\\OldMPD.exe";

                // The first executable is looked for directly in path, but the copy whose size
                // decides the result sits in the files subfolder. If only the top-level one
                // exists, the result is false, with Install_Check 0 and an empty
                // Path_Install_OrthoReport.
                if (File.Exists(path + "\\ReporterOrthotics.exe"))
                {
                    str3 = path + "\\files\\ReporterOrthotics.exe";

                    FileInfo file = new FileInfo(str3);
                    // Example: a 7,000,000-byte copy in the files subfolder passes and becomes
                    // Path_Install_OrthoReport; a copy of exactly 6,000,000 bytes fails because
                    // the test is strictly greater.
                    if (file.Exists && file.Length > 6000000)
                    {
                        result = true;
                        Main.Install_Check = 0;
                        Main.Install_OrthoReport = new Uri(str1);
                        Main.Path_Install_OrthoReport = str3;
                        Main.Path_Install_Ver_OrthoReport = Main.Path_Install_OrthoReport;
                        Main.VER = Main.DxPrint;
                    }
                    else
                    {
                        result = false;
                        Main.Install_Check = 0;
                        Main.Path_Install_OrthoReport = "";
                    }
                }
                else
                {
                    // OldReport.exe is only checked when the first executable is absent from path,
                    // so the first takes priority.
                    if (File.Exists(path + "\\OldReport.exe"))
                    {
                        str3 = path + "\\OldReport.exe";

                        FileInfo file = new FileInfo(str3);
                        // No Exists check comes before Length here, since File.Exists has just
                        // tested this same path.
                        if (file.Length > 6000000)
                        {
                            result = true;
                            Main.Install_Check = 1;
                            Main.Install_OrthoReport = new Uri(str2);
                            Main.Path_Install_OrthoReport = str3;
                            Main.Path_Install_Ver_OrthoReport = Main.Path_Install_OrthoReport;
                            Main.VER = Main.OldPrint;
                        }
                        else
                        {
                            result = false;
                            Main.Install_Check = 1;
                            Main.Path_Install_OrthoReport = "";
                        }
                    }
                    else
                    {
                        result = false;
                        // -1 means no report executable was found; the Uri and path fields in Main
                        // keep whatever an earlier call stored.
                        Main.Install_Check = -1;
                    }
                }
            }
            else if (Main.Check_File == "C:\\Program Files (x86)\\Orthotics")
            {
                str1 = "C:\\Program Files (x86)\\Orthotics\\DxPrinter.exe";
                str2 = "C:\\Program Files (x86)\\Orthotics\\OldMPD.exe";
                if (File.Exists(path + "\\ReporterOrthotics.exe"))
                {
                    str3 = path + "\\files\\ReporterOrthotics.exe";

                    FileInfo file = new FileInfo(str3);
                    if (file.Exists && file.Length > 6000000)
                    {
                        result = true;
                        Main.Install_Check = 0;

                        // Only this second install root stores the found executable as
                        // FootSettingInfo.PrintModule.
                        FootSettingInfo.PrintModule = str3;

                        Main.Install_OrthoReport = new Uri(str1);
                        Main.Path_Install_OrthoReport = str3;
                        Main.Path_Install_Ver_OrthoReport = Main.Path_Install_OrthoReport;
                        Main.VER = Main.DxPrint;
                    }
                    else
                    {
                        result = false;
                        Main.Install_Check = 0;
                        Main.Path_Install_OrthoReport = "";
                    }
                }
                else
                {
                    if (File.Exists(path + "\\OldReport.exe"))
                    {
                        str3 = path + "\\OldReport.exe";

                        FileInfo file = new FileInfo(str3);
                        if (file.Length > 6000000)
                        {
                            result = true;
                            Main.Install_Check = 1;

                            FootSettingInfo.PrintModule = str3;

                            Main.Install_OrthoReport = new Uri(str2);
                            Main.Path_Install_OrthoReport = str3;
                            Main.Path_Install_Ver_OrthoReport = Main.Path_Install_OrthoReport;
                            Main.VER = Main.OldPrint;
                        }
                        else
                        {
                            result = false;
                            Main.Install_Check = 1;
                            Main.Path_Install_OrthoReport = "";
                        }
                    }
                    else
                    {
                        result = false;
                        Main.Install_Check = -1;
                    }
                }
            }
            else
            {
                // An unmatched install root clears the print module and version and returns false
                // without touching the Main path fields.
                FootSettingInfo.PrintModule = "";
                FootSettingInfo.PrintVersion = 0;
                Main.Install_Check = -1;
            }

            return result;
        }
        #endregion

        #region 약식 File Format 이벤트 Handler
        /// <summary>
        /// Remembers the calibration position last written to the device, so GP_Video_2_Checked can
        /// skip rewriting the table when FootSettingInfo.POS_CALIB has not changed.
        /// </summary>
        private uint pos_calib = 0;
        /// <summary>
        /// Applies the first video source. It enables the Rx form option if a report executable is
        /// found, then reprograms the device with a freshly read calibration position and DAC
        /// values.
        /// </summary>
        private void GP_Video_1_Checked(object sender, RoutedEventArgs e)
        {
            // The result only ever enables RxFormSelect; a false result leaves it in its current
            // state.
            if (reference_for_app_path(System.Windows.Forms.Application.StartupPath) == true) // Rx form Exe & DLL 제어
            {
                RxFormSelect.IsEnabled = true;
            }

            MAX_XPOS = 1920;

            TRIGGER_SEPERATE = 0;

            // After these three assignments, last_GP_Scan_Mode1 holds the previous mode and
            // GP_SCAN_MODE holds selected_GP_Scan_Mode1.
            last_GP_Scan_Mode1 = FootSettingInfo.GP_SCAN_MODE;
            FootSettingInfo.GP_SCAN_MODE = last_GP_Scan_Mode1;

            FootSettingInfo.GP_SCAN_MODE = selected_GP_Scan_Mode1;

            // GP_SYSTEM 2 overrides any selected mode with 0.
            if (FootSettingInfo.GP_SYSTEM == 2)
            {
                FootSettingInfo.GP_SCAN_MODE = 0; // C200, LegSupport Mode
            }

            // 1 C3 Thickness
            RuffmaxInterface.RuffmaxThickTable = 0x0;

            // 2. C3 PCA Calibration Table
            RuffmaxInterface.POSout = RuffmaxInterface.UsbReadData(0x24, 2) + 1;

            // POSout is the register value plus one, so it is zero only when that sum comes out
            // zero, not when the register reads zero. In that case an error is shown and
            // FootSettingInfo.POS_CALIB keeps its old value. pos_calib is still set to zero below,
            // and the table is still written.
            if (RuffmaxInterface.POSout == 0)
            {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.AppendLine("RuffmaxInterface.POSout is Zero!!!");
                ErrorHandling(sBuilder);
            }
            else
            {
                FootSettingInfo.POS_CALIB = (int)RuffmaxInterface.POSout;
            }
            
            // When POS_CALIB was not updated above, pos_calib now differs from it, so a following
            // GP_Video_2_Checked on its non-2D path rewrites the calibration table.
            pos_calib = RuffmaxInterface.POSout;
            RuffmaxInterface.RuffmaxWritePCA_CalibrataionTable();

            // Both DAC values are read back from the device, and a zero read is replaced by a
            // constant fallback first, so these calls never pass zero to writePLL.
            RuffmaxInterface.USB_vpp_dac = RuffmaxInterface.UsbReadData(0x06, 0);
            RuffmaxInterface.USB_vcom_dac = RuffmaxInterface.UsbReadData(0x00, 0);

            if (RuffmaxInterface.USB_vpp_dac == 0)
            {
                RuffmaxInterface.USB_vpp_dac = 0x1ef;
            }

            if (RuffmaxInterface.USB_vcom_dac == 0)
            {
                RuffmaxInterface.USB_vcom_dac = 0x1d5;
            }

            RuffmaxInterface.writePLL(RuffmaxInterface.USB_vpp_dac, RuffmaxInterface.USB_vcom_dac);
        }

        /// <summary>
        /// 약식 File Keep Format CCD Setting
        /// </summary>
        private void GP_Video_2_Checked(object sender, RoutedEventArgs e)
        {
            // Video 2 turns the Rx form off in both the settings and the UI, whatever
            // reference_for_app_path would report.
            FootSettingInfo.GP_RXFORM = 0;

            RxFormSelect.IsEnabled = false;

            TRIGGER_SEPERATE = 0;

            if (FootSettingInfo.GP_FOOTVERSION >= 2)
            {
                MAX_YPOS = 1280;
                MAX_XPOS = 1280;
            }
            else
            {
                MAX_YPOS = 960;
                MAX_XPOS = 1280;
            }

            // Unlike GP_Video_1_Checked, this handler does not apply selected_GP_Scan_Mode1; the
            // mode stays as it was unless GP_SYSTEM is 2.
            last_GP_Scan_Mode1 = FootSettingInfo.GP_SCAN_MODE;
            FootSettingInfo.GP_SCAN_MODE = last_GP_Scan_Mode1;

            if (FootSettingInfo.GP_SYSTEM == 2)
            {
                FootSettingInfo.GP_SCAN_MODE = 0; // C200, LegSupport Mode
            }
            // When DetectDevice returns 1 and the 2D check passes, the RGBLA table is written and
            // pos_calib is synced to POS_CALIB without writing the calibration table.
            if (RuffmaxInterface.DetectDevice() == 1 && RuffmaxInterface.Ruffmax2DChecking())
            {
                RuffmaxInterface.Ruffmax2DWritePCA_TABLE_RGBLA();

                pos_calib = (uint)FootSettingInfo.POS_CALIB;
            }
            else
            {
                // Sensor Table
                {
                    // The calibration table is rewritten only when the position changed since the
                    // last write, for example after GP_Video_1_Checked stored zero because of a
                    // failed read.
                    if (pos_calib != FootSettingInfo.POS_CALIB)
                    {
                        pos_calib = (uint)FootSettingInfo.POS_CALIB;

                        RuffmaxInterface.RuffmaxWritePCA_CalibrataionTable();
                    }
                    
                    if (RuffmaxInterface.Ruffmax2DChecking())
                    {
                        // These three register writes run in this set order, and only when
                        // Ruffmax2DChecking passes, before the 8-bit table is written.
                        RuffmaxInterface.UsbWriteData(0x19, 0xf0, 1);
                        RuffmaxInterface.UsbWriteData(0x18, 0x00, 1);
                        RuffmaxInterface.UsbWriteData(0x18, 0x01, 1);

                        RuffmaxInterface.Ruffmax2DWritePCA_8bit();
                    }                    
                }
            }

            RuffmaxInterface.USB_vpp_dac = RuffmaxInterface.UsbReadData(0x06, 0);
            RuffmaxInterface.USB_vcom_dac = RuffmaxInterface.UsbReadData(0x00, 0);

            if (RuffmaxInterface.USB_vpp_dac == 0)
            {
                RuffmaxInterface.USB_vpp_dac = 0x1ef;
            }

            if (RuffmaxInterface.USB_vcom_dac == 0)
            {
                RuffmaxInterface.USB_vcom_dac = 0x1d5;
            }
            RuffmaxInterface.writePLL(RuffmaxInterface.USB_vpp_dac, RuffmaxInterface.USB_vcom_dac);
            // The thickness table is reset last here, whereas GP_Video_1_Checked resets it before
            // any other device write.
            RuffmaxInterface.RuffmaxThickTable = 0x0;
        }
        #endregion

        #region 약식 Scan Mode 이벤트 Handler
        /// <summary>
        /// Copies selected_GP_Scan_Mode1 into GP_SCAN_MODE, then shows at most one of the eight
        /// Center slider bars. Mode 1 shows Center_SlideBar1 only when D11_FootType is above zero,
        /// and mode 2 shows Center_SlideBar3. Modes 3 to 6 show Center_SlideBar_Laser through
        /// Center_SlideBar_Laser3, modes 0 and 7 show none, and any other value shows
        /// Center_SlideBar1.
        /// </summary>
        private void GP_SCAN_MODE_Checked(object sender, RoutedEventArgs e)
        {
            // Every radio button routed here writes the same field value, so the resulting mode
            // depends on selected_GP_Scan_Mode1, not on which button was checked.
            FootSettingInfo.GP_SCAN_MODE = selected_GP_Scan_Mode1;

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
            else if (FootSettingInfo.GP_SCAN_MODE == 6) // 최종 Plaster Mode
            {
                // Modes 6 and 7 also set SPACE_ANGLE_SCAN, and switching to another mode
                // afterwards leaves it true.
                SPACE_ANGLE_SCAN = true;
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
                SPACE_ANGLE_SCAN = true;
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
                // Any value outside 0 to 7 lands here and shows Center_SlideBar1, the same slider
                // mode 1 shows for a positive D11_FootType.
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

        /// <summary>
        /// LegSupport Mode 선택 했을 때
        /// </summary>
        private void GP_BareFoot_Click(object sender, RoutedEventArgs e)
        {
            // Writes GP_SCAN_MODE as 2 when GP_BareFoot is checked and 1 when it is not, replacing
            // any value GP_SCAN_MODE_Checked stored from selected_GP_Scan_Mode1. Slider visibility
            // is not recomputed here.
            if (GP_BareFoot.IsChecked == true)
            {
                FootSettingInfo.GP_SCAN_MODE = 2;
            }
            else
            {
                FootSettingInfo.GP_SCAN_MODE = 1;
            }
        }

        #endregion

        #region Laser 강도 조정 슬라이드 바 Handler

        #region Foot Shape Slider
        #endregion // Foot Shape Slider

        #region Foam Slider
        #endregion // Foam Slider

        #region PlasterCast Slider
        #endregion // PlasterCast Slider

        #endregion 

        #region Scan File Format 이벤트 함수

        /// <summary>
        /// Choosing any file format also turns off analysis and the Rx form. Both checkboxes are
        /// cleared, RxFormSelect and GP_Picture are disabled, and GP_ANALYZE and GP_RXFORM are set
        /// to 0. Only GP_Video_1_Checked enables RxFormSelect again.
        /// </summary>
        private void GP_Format_Checked(object sender, RoutedEventArgs e)
        {
            FootSettingInfo.GP_SCAN_FORMAT = selected_GP_Scan_Format1;
            FootSettingInfo.GP_RXFORM = 0;

            GP_Picture.IsEnabled = false;

            // Rx Form 화면에서 File Format No 선택시 RxForm 비활성화  
            AnalyzeSelect.IsChecked = false;
            RxFormSelect.IsChecked = false;
            RxFormSelect.IsEnabled = false;

            FootSettingInfo.GP_ANALYZE = 0;
            FootSettingInfo.GP_RXFORM = 0;
        }
        #endregion

        #region Scan Folder 설정 이벤트 함수

        private void GP_File_Folder_Select_Click(object sender, RoutedEventArgs e)
        {
            // OpenFileDialog serves as a folder picker. With CheckFileExists and ValidateNames
            // off, the user can accept the placeholder name in any folder, and only the folder
            // part of the returned path is used.
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = Program.CUSTOMER_FOLDER,
                ValidateNames = false,                              // Check for valid filename
                ShowReadOnly = false,                               // Prevent selection of readonly files
                CheckFileExists = false,
                DereferenceLinks = false,
                AddExtension = false,
                FileName = "Select the folder",
                Filter = "Folders | None"
            };

            // Cancel leaves SAVE_PATH, the texts and the SDK save path unchanged.
            if (dialog.ShowDialog() == true)
            {
                // Example: accepting the placeholder in D:\Scans returns D:\Scans\Select the
                // folder, and GetDirectoryName gives D:\Scans.
                string selectedPath = System.IO.Path.GetDirectoryName(dialog.FileName);

                // An empty directory part resets SAVE_PATH to Program.CUSTOMER_FOLDER;
                // SaveFolderTxt keeps its earlier text in this case.
                if (selectedPath == "")
                {
                    FootSettingInfo.SAVE_PATH = Program.CUSTOMER_FOLDER;
                    GP_File_Folder2.Content = FootSettingInfo.SAVE_PATH;

                    GP_File_Folder_Name.Content = "";
                }
                else
                {
                    SaveFolderTxt.Text = selectedPath;

                    FootSettingInfo.SAVE_PATH = selectedPath;
                    GP_File_Folder2.Content = FootSettingInfo.SAVE_PATH;

                    // Here the label gets TextDecoding.GetSelectedFolderName's result instead of
                    // the localized 0054 text that BtnSetting_Click sets. Prefabsave compares the
                    // label with that 0054 text to choose its list file location.
                    GP_File_Folder_Name.Content = TextDecoding.GetSelectedFolderName(FootSettingInfo.SAVE_PATH);

                    if (FootSettingInfo.SAVE_PATH != Program.CUSTOMER_FOLDER)
                    {
                        if (FootSettingInfo.SAVE_PATH == Program.ORDER_NETWORK_DRIVE)
                        {
                            Center_BtnDirectControl.Text = MultilingualClass.MultiLangClass.GetTopMsg("0049");      // "Prefab 서버 전송";
                        }
                        else
                        {
                            Center_BtnDirectControl.Text = MultilingualClass.MultiLangClass.GetTopMsg("0053");      // "연구실 폴더로 전송";
                        }
                    }
                    else
                    {
                        Center_BtnDirectControl.Text = MultilingualClass.MultiLangClass.GetTopMsg("0052");          // "Folder 설정";
                        GP_File_Folder_Name.Content = "";
                    }
                }
                // The SDK save path is updated on every confirmed dialog, including the reset to
                // the customer folder.
                App.mylsrSdk.SetSavePath(FootSettingInfo.SAVE_PATH);
            }
        }
        #endregion

        #region Image 저장 설정 이벤트 함수

        #endregion

        #region HighSpeed 이벤트 함수
        /// <summary>
        /// 초고속 Mode 선택 했을 때
        /// </summary>
        private void HighSpeedSelect_Click(object sender, RoutedEventArgs e)
        {
            if (HighSpeedSelect_1.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_HIGH_SPEED_MODE = 0;
                File_Delet_Select = 0;
            }
            else
            {
                FootSettingInfo.GP_OPTION_HIGH_SPEED_MODE = 1;
                File_Delet_Select = 1;
            }
        }

        #endregion

        #region View 설정 이벤트 함수

        private void GP_View_Checked(object sender, RoutedEventArgs e)
        {
            FootSettingInfo.GP_VIEW = selected_GP_View1;

            if (FootSettingInfo.GP_VIEW == 0)
            {
                DefaultView();
            }
            else
            {
                ShoeCounterColorView();
            }
        }
        #endregion

        #region Shoe Size 설정 이벤트 함수
        private void GP_SHOE_SIZE_Checked(object sender, RoutedEventArgs e)
        {
            FootSettingInfo.GP_SHOE_SIZE = selected_GP_Shoe_Size1;
        }
        #endregion

        #region Size 환산 설정 이벤트 함수
        private void GP_UNIT_Checked(object sender, RoutedEventArgs e)
        {
            // Unit 0 uses 10 and any other value uses 25.4, so GP_MeasuringPitch is 2.54 times
            // larger in the second case, whatever GP_PRODUCT_RESOLUTION_DEFAULT is.
            FootSettingInfo.GP_UNIT = selected_GP_Unit1;

            if (FootSettingInfo.GP_UNIT == 0)
            {
                FootSettingInfo.GP_MeasuringUnit = 10;
            }
            else
            {
                FootSettingInfo.GP_MeasuringUnit = 25.4;
            }

            FootSettingInfo.GP_MeasuringPitch = (FootSettingInfo.GP_MeasuringUnit / FootSettingInfo.GP_PRODUCT_RESOLUTION_DEFAULT); // 32.0
            // Both foot graphs receive the unit code itself, not the computed pitch.
            Paint3DPointCloud.PD_LeftFootGraph.SetMeasuringUnit(FootSettingInfo.GP_UNIT);
            Paint3DPointCloud.PD_RightFootGraph.SetMeasuringUnit(FootSettingInfo.GP_UNIT);
        }
        #endregion

        #region Axis 환산 설정 이벤트 함수
        private void GP_Axis_Checked(object sender, RoutedEventArgs e)
        {
            // The axis setting is stored before the message, so the warning shown for axis 1 does
            // not undo the choice.
            FootSettingInfo.GP_AXIS = selected_GP_ATHLETIC;

            if (FootSettingInfo.GP_AXIS == 1)
            {
                StringBuilder AxisStr = new StringBuilder();
                AxisStr.AppendFormat("1) {0}", MultilingualClass.MultiLangClass.GetTopMsg("0109")); // "RxForm 사용 시 Medial Axis 기준을 선택하실 수 없습니다."
                AxisStr.AppendFormat("2) {0}", MultilingualClass.MultiLangClass.GetTopMsg("0083")); // "외부 Input Device 사용/미사용 여부를 확인바랍니다.\n입력하신 외부 device Access Code를 확인하여 주시기 바랍니다."

                MessageBox.Show(AxisStr.ToString(), MultilingualClass.ErrorClass.GetErrorMsg("104"));
            }
        }
        #endregion

        #region 분류 기준 설정 이벤트 함수

        private void GP_Shoe_Size_By_Checked(object sender, RoutedEventArgs e)
        {
            FootSettingInfo.GP_ATHLETIC = selected_GP_ORTHO1;
        }
        #endregion

        #region Decimation 설정 이벤트 함수

        #endregion
    }
}
