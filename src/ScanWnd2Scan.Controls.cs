/*
 * Connects the window to its XAML layout and attaches every control's handler. InitializeComponent
 * loads ScanWnd2Scan.xaml as a Grid and walks all non-public instance fields of the class,
 * including those declared in the other partial files. It assigns each field the layout element of
 * the same name when that element fits the field's type. It then copies the Grid's resources to
 * the window, so lookups that start at the window (such as FindResource in MiniWnd) find them,
 * hides the system title bar and sets the Grid as content. Its EndInit leads WPF to call
 * OnInitialized, which runs ConnectLayoutEvents once the fields are filled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Aqua = Intersoft.Client.UI.Aqua;
using AquaInput = Intersoft.Client.UI.Aqua.UXInput;
using ISControls = Intersoft.Client.UI.Controls;
using ISInteractivity = Intersoft.Client.UI.Controls.Interactivity;
using ISData = Intersoft.Client.UI.Data;
using ISNavigation = Intersoft.Client.UI.Navigation;
using ISFramework = Intersoft.Client.Framework;

namespace WelraTro
{
    public partial class ScanWnd2Scan : Window
    {
        #region Title Bar, Customer Information

        /// <summary>
        /// LayoutRoot and every field below are set only by the reflection loop in
        /// InitializeComponent. That loop matches the field name to a named element of the loaded
        /// layout and assigns it only if the element is an instance of the field's type. Renaming a
        /// field or its layout name on one side alone leaves the field null with no error at load
        /// time. The failure appears later as a NullReferenceException in ConnectLayoutEvents or in
        /// a handler.
        /// </summary>
        internal Grid LayoutRoot;
        internal TextBlock MainWndTitle;
        internal Aqua.UXFlatButton BtnMini;
        internal Aqua.UXFlatButton BtnClose;
        /// <summary>
        /// This filename TextBlock is a layout element, distinct from the static string
        /// Main.filename that the save and annotate handlers test for emptiness.
        /// </summary>
        internal TextBlock filename;
        /// <summary>
        /// Assigned only if the layout's name scope holds an object named textblockcolor that is a
        /// SolidColorBrush; otherwise it stays null.
        /// </summary>
        internal SolidColorBrush textblockcolor;
        internal Aqua.UXFlatButton BtnNewScan;
        /// <summary>
        /// FirstName, LastName, Male and Female get no handler in ConnectLayoutEvents.
        /// </summary>
        internal ISControls.UXTextBox FirstName;
        internal ISControls.UXTextBox LastName;
        internal Aqua.UXRadioButton Male;
        internal Aqua.UXRadioButton Female;

        #endregion

        #region Optional Popup

        /// <summary>
        /// BtnOptional and OptionalClosePopup are wired in ConnectLayoutEvents, as are the two
        /// height/weight unit radio buttons. The CustomInfo boxes, their labels, the shoe fields
        /// and the Vis panels get no handlers there.
        /// </summary>
        internal Aqua.UXFlatButton BtnOptional;
        internal Popup OptionalDlg;
        internal Aqua.UXFlatButton OptionalClosePopup;
        internal Border GP_DOB_AGE_BEARING;
        internal ISControls.FieldLabel Optional_0;
        /// <summary>
        /// CustomInfo0 is a date-time up-down control, unlike CustomInfo1 to CustomInfo14, which
        /// are text boxes.
        /// </summary>
        internal AquaInput.UXDateTimeUpDown CustomInfo0;
        internal ISControls.FieldLabel Optional_1;
        internal ISControls.UXTextBox CustomInfo1;
        internal ISControls.FieldLabel Optional_4;
        internal ISControls.UXTextBox CustomInfo4;
        internal Border GP_WeightHeight;
        /// <summary>
        /// Both unit radio buttons route Click to the same HeightWeightUnit_Click, so that handler
        /// can only tell Metric from British by its sender or by reading IsChecked.
        /// </summary>
        internal Aqua.UXRadioButton HeightWeightUnit_Metric;
        internal Aqua.UXRadioButton HeightWeightUnit_British;
        internal ISControls.FieldLabel Optional_2;
        internal ISControls.UXTextBox CustomInfo2;
        internal TextBlock MB_HeightUnit;
        internal ISControls.FieldLabel Optional_3;
        internal ISControls.UXTextBox CustomInfo3;
        internal TextBlock MB_WeightUnit;
        internal ISControls.GroupBox GP_Nomina_Shoe;
        internal ISControls.FieldLabel DressShoeField;
        internal ISControls.UXTextBox DressShoe;
        internal ISControls.FieldLabel AthleticField;
        internal ISControls.UXTextBox Athletic;
        internal ISControls.FieldLabel CasualField;
        internal ISControls.UXTextBox txtCasual;
        internal ISControls.FieldLabel HeelsField;
        internal ISControls.UXTextBox txtHeelHeight;
        /// <summary>
        /// Vis1 to Vis10 are StackPanels, each declared before one Optional_n label and its
        /// CustomInfo n box, with n running from 5 to 14. The setting popup separately has ten
        /// OptionalSelect checkboxes.
        /// </summary>
        internal StackPanel Vis1;
        internal TextBlock Optional_5;
        internal ISControls.UXTextBox CustomInfo5;
        internal StackPanel Vis2;
        internal TextBlock Optional_6;
        internal ISControls.UXTextBox CustomInfo6;
        internal StackPanel Vis3;
        internal TextBlock Optional_7;
        internal ISControls.UXTextBox CustomInfo7;
        internal StackPanel Vis4;
        internal TextBlock Optional_8;
        internal ISControls.UXTextBox CustomInfo8;
        internal StackPanel Vis5;
        internal TextBlock Optional_9;
        internal ISControls.UXTextBox CustomInfo9;
        internal StackPanel Vis6;
        internal TextBlock Optional_10;
        internal ISControls.UXTextBox CustomInfo10;
        internal StackPanel Vis7;
        internal TextBlock Optional_11;
        internal ISControls.UXTextBox CustomInfo11;
        internal StackPanel Vis8;
        internal TextBlock Optional_12;
        internal ISControls.UXTextBox CustomInfo12;
        internal StackPanel Vis9;
        internal TextBlock Optional_13;
        internal ISControls.UXTextBox CustomInfo13;
        internal StackPanel Vis10;
        internal TextBlock Optional_14;
        internal ISControls.UXTextBox CustomInfo14;

        #endregion

        #region Setting Popup

        /// <summary>
        /// BtnSetting_Click reads BtnSetting.IsChecked to choose between opening SettingDlg and
        /// closing it through ClosePopup_Click, so this button acts as a toggle.
        /// </summary>
        internal Aqua.UXFlatButton BtnSetting;
        /// <summary>
        /// BtnSetting_Click overwrites this popup's Name property with "scanpage" on every opening.
        /// FindName lookups use the name the layout registered, not this property.
        /// </summary>
        internal Popup SettingDlg;
        internal Aqua.UXFlatButton ClosePopup;
        internal TextBlock scanno;
        /// <summary>
        /// Each video radio button has two Checked handlers: GP_VideoCamera_Checked first and then
        /// its own GP_Video_n_Checked. Handlers on one element run in the order they were added, so
        /// the shared handler runs before the device setup in the specific one.
        /// </summary>
        internal Aqua.UXRadioButton GP_Video_1;
        internal Aqua.UXRadioButton GP_Video_2;
        internal ISControls.GroupBox GP_SCAN_MODE;
        internal ISControls.GroupBox GP_ScanFoot;
        internal Aqua.UXCheckBox GhostRealColorSelect;
        /// <summary>
        /// GP_BareFoot, GP_FootShape, GP_Foam and GP_PlasterCast all send Checked to
        /// GP_SCAN_MODE_Checked. GP_BareFoot also sends Click to GP_BareFoot_Click, and both
        /// handlers write FootSettingInfo.GP_SCAN_MODE, so the value kept is the one written by
        /// whichever event is raised last.
        /// </summary>
        internal Aqua.UXRadioButton GP_BareFoot;
        internal Aqua.UXCheckBox GP_PositiveModel;
        internal Border GP_FootShapeBorder;
        internal Aqua.UXRadioButton GP_FootShape;
        internal ISData.UXDataComboBox cbxFootShapeExp;
        internal ISControls.FieldLabel GP_FootShape_LASER_EXP;
        internal AquaInput.UXSliderBar FootShapeLaserExpAllowSlider;
        internal ISControls.FieldLabel GP_FootShape_Color_EXP;
        internal AquaInput.UXSliderBar FootShapeColorExpAllowSlider;
        internal Border GP_ScanFoam;
        internal Aqua.UXRadioButton GP_Foam;
        internal ISData.UXDataComboBox cbxFoamExp;
        internal ISControls.FieldLabel GP_FOAM_LASER_EXP;
        internal AquaInput.UXSliderBar FoamLaserExpAllowSlider;
        internal ISControls.FieldLabel GP_FOAM_Color_EXP;
        internal AquaInput.UXSliderBar FoamColorExpAllowSlider;
        internal Aqua.UXRadioButton GP_PlasterCast;
        /// <summary>
        /// Foot shape and foam each have their own combo and slider handlers. The plaster cast
        /// controls use the generically named cbxObjectExp_SelectionChanged,
        /// LaserExpAllowSlider_ValueChanged and ColorExpAllowSlider_ValueChanged.
        /// </summary>
        internal ISData.UXDataComboBox cbxPlasterCastExp;
        internal ISControls.FieldLabel GP_PlasterCast_LASER_EXP;
        internal AquaInput.UXSliderBar PlasterCastLaserExpAllowSlider;
        internal ISControls.FieldLabel GP_PlasterCast_Color_EXP;
        internal AquaInput.UXSliderBar PlasterCastColorExpAllowSlider;
        internal Aqua.UXCheckBox ScanTabName;
        /// <summary>
        /// GP_Format_Checked clears both AnalyzeSelect and RxFormSelect and also disables
        /// RxFormSelect. GP_Video_2_Checked disables RxFormSelect too. Only GP_Video_1_Checked
        /// enables it again, and only when reference_for_app_path finds a report executable.
        /// </summary>
        internal Aqua.UXCheckBox AnalyzeSelect;
        internal Aqua.UXCheckBox RxFormSelect;
        /// <summary>
        /// UploadAfterSaving and PrefabSelect together steer BtnSave_Click. The automatic upload
        /// runs only when both are checked, and a local transmit without PrefabSelect needs
        /// UploadAfterSaving.
        /// </summary>
        internal Aqua.UXCheckBox UploadAfterSaving;
        /// <summary>
        /// PrefabSelect has no handler of its own; BtnSave_Click and Prefabsave read IsChecked
        /// directly whenever they run.
        /// </summary>
        internal Aqua.UXCheckBox PrefabSelect;
        internal ISControls.GroupBox GP_File_Folder;
        /// <summary>
        /// Any non-empty text here replaces the DEST_ROOT argument of WritableCheck.
        /// BtnSetting_Click and GP_File_Folder_Select_Click fill it from the save path.
        /// </summary>
        internal ISControls.UXTextBox SaveFolderTxt;
        internal Aqua.UXButton GP_File_Folder_Select;
        internal ISControls.GroupBox GP_File_Format;
        /// <summary>
        /// WritableCheck picks its subfolder from these buttons in order: GP_Format_1 gives the RXF
        /// path, GP_Format_2 the O3D path, and anything else (GP_Format_3 or none checked) the XYZ
        /// path.
        /// </summary>
        internal Aqua.UXRadioButton GP_Format_1;
        internal Border GP_SAVEFILE;
        internal Aqua.UXRadioButton GP_Format_2;
        internal Aqua.UXRadioButton GP_Format_3;
        /// <summary>
        /// Every GP_Format_Checked call disables GP_Picture, whichever format was chosen.
        /// </summary>
        internal Aqua.UXCheckBox GP_Picture;
        internal ISControls.GroupBox GP_VIEW_AFTERSCAN;
        internal Aqua.UXRadioButton view1;
        internal Aqua.UXRadioButton view2;
        internal ISControls.GroupBox ShoeSizeSetting;
        internal ISControls.GroupBox GP_SHOE_SIZE;
        internal Aqua.UXRadioButton GP_SHOE_SIZE_1;
        internal Aqua.UXRadioButton GP_SHOE_SIZE_2;
        internal Aqua.UXRadioButton GP_SHOE_SIZE_3;
        internal ISControls.GroupBox GP_SHOE_FOOT_GAP;
        internal StackPanel showSFGap;
        internal ISControls.FieldLabel GP_SHOE_FOOT_GAP_ALLOW;
        internal AquaInput.UXSliderBar AllowSlider;
        internal ISControls.GroupBox GP_Shoe_Size_By;
        internal Aqua.UXRadioButton GP_Shoe_Size_By_1;
        internal Aqua.UXRadioButton GP_Shoe_Size_By_2;
        internal ISControls.GroupBox GP_UNIT;
        internal Aqua.UXRadioButton GP_UNIT_1;
        internal Aqua.UXRadioButton GP_UNIT_2;
        internal ISControls.GroupBox GP_AXIS;
        internal Aqua.UXRadioButton GP_AXIS_1;
        internal Aqua.UXRadioButton GP_AXIS_2;
        internal ISControls.GroupBox GP_Decimation;
        internal AquaInput.UXSliderBar AllowSlider_P;
        internal ISControls.GroupBox GP_HighSpeed;
        /// <summary>
        /// Both high-speed radio buttons raise HighSpeedSelect_Click through Checked. The handler
        /// reads only HighSpeedSelect_1, so any state other than HighSpeedSelect_1 checked counts
        /// as high-speed mode 1.
        /// </summary>
        internal Aqua.UXRadioButton HighSpeedSelect_1;
        internal Aqua.UXRadioButton HighSpeedSelect_2;
        internal TextBlock ScanSpeedWarning;
        internal ISControls.GroupBox GP_OptionalSetlect;
        /// <summary>
        /// NominalShoeSize and OptionalSelect1 to OptionalSelect10 each have a dedicated Click
        /// handler rather than one shared handler.
        /// </summary>
        internal Aqua.UXCheckBox NominalShoeSize;
        internal Aqua.UXCheckBox OptionalSelect1;
        internal Aqua.UXCheckBox OptionalSelect2;
        internal Aqua.UXCheckBox OptionalSelect3;
        internal Aqua.UXCheckBox OptionalSelect4;
        internal Aqua.UXCheckBox OptionalSelect5;
        internal Aqua.UXCheckBox OptionalSelect6;
        internal Aqua.UXCheckBox OptionalSelect7;
        internal Aqua.UXCheckBox OptionalSelect8;
        internal Aqua.UXCheckBox OptionalSelect9;
        internal Aqua.UXCheckBox OptionalSelect10;

        #endregion

        #region Navigation Bar

        internal Aqua.UXFlatToggleButton BtnHeelLaser;
        internal Aqua.UXFlatButton BtnBack;
        internal TextBlock NavigateName;
        internal ISControls.StylishLabel ScanLabel;
        internal ISControls.StylishLabel AnalyzeLabel;
        internal ISControls.StylishLabel RxFormLabel;
        internal Aqua.UXFlatButton BtnForward;
        internal Aqua.UXFlatToggleButton BtnSanFoot;
        /// <summary>
        /// BtnSave_Click sets BtnSanElastic.IsChecked to false at the start of every save.
        /// </summary>
        internal Aqua.UXFlatToggleButton BtnSanElastic;
        internal Aqua.UXFlatButton BtnCompareAnnotate;
        internal Aqua.UXFlatButton BtnSanDuo;
        internal Aqua.UXFlatButton BtnBackDuo;
        /// <summary>
        /// Optional is a text box, separate from the BtnOptional button that opens OptionalDlg.
        /// </summary>
        internal ISControls.UXTextBox Optional;
        internal Aqua.UXHyperlinkButton BtnLogo;

        #endregion

        #region Scan Tab

        /// <summary>
        /// ShowScanPage and ShowAnnotatePage select tabs by index 0 and 1, so reordering MyTab's
        /// items changes which page those calls show.
        /// </summary>
        internal ISNavigation.UXTabControl MyTab;
        internal ISNavigation.UXTabItem tabScan;
        /// <summary>
        /// BtnLeft's Click, not its Checked event, is routed to BtnLeft_Checked, while Unchecked
        /// comes from the ToggleButton event. A click that unchecks the button therefore raises
        /// both events.
        /// </summary>
        internal Aqua.UXFlatToggleButton BtnLeft;
        internal Aqua.UXFlatButton BtnSanLeft;
        internal Aqua.UXFlatButton BtnBackLeft;
        internal TextBlock MoveFootLeft;
        internal Aqua.UXDropDownButton BtnPerspective;
        internal Aqua.UXMenuItem Scanmenu_Dorsal;
        internal Aqua.UXMenuItem Scanmenu_Plantar;
        internal Aqua.UXMenuItem Scanmenu_Medial;
        internal Aqua.UXMenuItem Scanmenu_Lateral;
        internal Aqua.UXMenuItem Scanmenu_Toe;
        internal Aqua.UXMenuItem Scanmenu_Heel;
        internal Aqua.UXMenuItem Scanmenu_Med45;
        internal Aqua.UXMenuItem Scanmenu_Lat45;
        internal Aqua.UXFlatButton BtnDisplay;
        internal Aqua.UXFlatToggleButton BtnFullScreen;
        internal TextBlock MoveFootRight;
        internal Aqua.UXFlatButton BtnSanRight;
        internal Aqua.UXFlatButton BtnBackRight;
        internal Aqua.UXFlatToggleButton BtnRight;
        internal Extended.ColumnDefinitionExtended columnLeftFoot;
        internal Extended.ColumnDefinitionExtended columnHeelView;
        internal Extended.ColumnDefinitionExtended columnRightFoot;
        /// <summary>
        /// Scan_Lsideview and Scan_Rsideview make D3ViewLeft and D3ViewRight visible when a scan
        /// starts. BtnLeft_Unchecked and BtnRight_Unchecked read that visibility.
        /// </summary>
        internal Border D3ViewLeft;
        internal Border D3ViewLeft2;
        internal ISInteractivity.UXStackPanel HeelViewPanel;
        internal Viewbox leftHeelViewBox;
        internal Viewbox rightHeelViewBox;
        internal ISInteractivity.UXStackPanel HeelViewPanel2;
        internal Viewbox leftHeelViewBox2;
        internal Viewbox rightHeelViewBox2;
        internal Border D3ViewRight2;
        internal Border D3ViewRight;

        #endregion

        #region Analyze Tab

        internal ISNavigation.UXTabItem tabAnalyze;
        internal Grid gridanalyze;
        internal Aqua.UXFlatToggleButton BtnLeft_A;
        internal Aqua.UXFlatToggleButton BtnMeasureLeft;
        internal Aqua.UXDropDownButton BtnPerspective_A;
        internal Aqua.UXMenuItem menu_Dorsal;
        internal Aqua.UXMenuItem menu_Plantar;
        internal Aqua.UXMenuItem menu_Medial;
        internal Aqua.UXMenuItem menu_Lateral;
        internal Aqua.UXMenuItem menu_Toe;
        internal Aqua.UXMenuItem menu_Heel;
        internal Aqua.UXMenuItem menu_Med45;
        internal Aqua.UXMenuItem menu_Lat45;
        internal Aqua.UXFlatButton BtnDisplay_A;
        internal Aqua.UXFlatToggleButton BtnFullScreen_A;
        internal Aqua.UXFlatButton BtnAnnotate;
        internal Aqua.UXFlatButton BtnReport;
        internal Aqua.UXFlatButton BtnFlip;
        internal Aqua.UXFlatToggleButton BtnMeasureRight;
        internal Aqua.UXFlatToggleButton BtnRight_A;
        /// <summary>
        /// prefab_download captures the screen rectangle this grid covers. Its on-screen size
        /// therefore sets the pixel size of every saved view image, and anything drawn over it at
        /// that moment is captured as well.
        /// </summary>
        internal Grid ThreeDLayoutRoot;
        internal Extended.ColumnDefinitionExtended LandmarkerGridview_L;
        internal Extended.ColumnDefinitionExtended Left3dview;
        internal Extended.ColumnDefinitionExtended MeasureGridview;
        internal Extended.ColumnDefinitionExtended Right3dview;
        internal Extended.ColumnDefinitionExtended LandmarkerGridview_R;
        internal ISControls.UXScrollViewer scrollviewLM_L;
        internal ISData.UXGridView gvLandmarker_L;
        internal Border D3ViewLeft_A;
        internal ISInteractivity.UXStackPanel HeelViewPanel_A;
        internal Viewbox leftHeelViewBox_A;
        internal Canvas LeftHeelCanvas_A;
        internal Viewbox rightHeelViewBox_A;
        internal Canvas RightHeelCanvas_A;
        internal ISInteractivity.UXStackPanel FrontalViewPanel_A;
        internal Viewbox leftFrontalViewBox_A;
        /// <summary>
        /// The frontal canvases get no mouse handlers in ConnectLayoutEvents, unlike the two heel
        /// canvases.
        /// </summary>
        internal Canvas LeftFrontalCanvas_A;
        internal Viewbox rightFrontalViewBox_A;
        internal Canvas RightFrontalCanvas_A;
        internal ISNavigation.UXTabControl MyTabOpen;
        internal ISNavigation.UXTabItem opentabitem1;
        /// <summary>
        /// Each of the four measurement groups has a left and a right visibility checkbox. All left
        /// ones share Foot_LeftSee_Clicked and all right ones share Foot_RightSee_Clicked, so only
        /// the sender tells those handlers which measurement was toggled.
        /// </summary>
        internal Aqua.UXCheckBox FootLength_Visible_L;
        internal TextBlock LengthHeader;
        internal TextBlock LengthUnit;
        internal Aqua.UXCheckBox FootLength_Visible_R;
        /// <summary>
        /// Of the four measurement grids, only gvFoot_L also handles LostFocus, through
        /// UXGridView_LostFocus.
        /// </summary>
        internal ISData.UXGridView gvFoot_L;
        internal Aqua.UXCheckBox FootWidth_Visible_L;
        internal TextBlock WidthHeader;
        internal TextBlock WidthUnit;
        internal Aqua.UXCheckBox FootWidth_Visible_R;
        internal ISData.UXGridView gvFoot_W;
        internal Aqua.UXCheckBox FootHeight_Visible_L;
        internal TextBlock HeightHeader;
        internal TextBlock HeightUnit;
        internal Aqua.UXCheckBox FootHeight_Visible_R;
        internal ISData.UXGridView gvFoot_H;
        internal Aqua.UXCheckBox FootAngle_Visible_L;
        internal TextBlock AngleHeader;
        internal TextBlock AngleUnit;
        internal Aqua.UXCheckBox FootAngle_Visible_R;
        internal ISData.UXGridView gvFoot_A;
        internal ISNavigation.UXTabItem opentabitem2;
        internal TextBlock ShoeSizeHeader;
        internal TextBlock ShoeSizeUnit;
        internal Aqua.UXFlatButton UpBtnLeft;
        internal Aqua.UXFlatButton DownBtnLeft;
        internal Aqua.UXFlatButton UpBtnRight;
        internal Aqua.UXFlatButton DownBtnRight;
        internal ISData.UXGridView gvShoeSize;
        internal TextBlock ArchHeightHeader;
        internal TextBlock ArchHeightUnit;
        internal ISData.UXGridView gvArchHeight;
        internal TextBlock ArchIndexHeader;
        internal TextBlock ArchIndexUnit;
        internal ISData.UXGridView gvArchIndex;
        internal TextBlock HalluxHeader;
        internal TextBlock HalluxAngleUnit;
        internal ISData.UXGridView gvHallux;
        internal TextBlock HeelAngleHeader;
        internal TextBlock HeelAngleUnit;
        internal ISData.UXGridView gvHeelAngle;
        internal TextBlock LegAngleHeader;
        internal TextBlock LegAngleUnit;
        internal ISData.UXGridView gvLegAngle;
        internal TextBlock FootAngleHeader;
        internal TextBlock FootAngleUnit;
        internal ISData.UXGridView gvFrontalFootAngle;
        internal TextBlock FrontalLegAngleHeader;
        internal TextBlock FrontalLegAngleUnit;
        internal ISData.UXGridView gvFrontalLegAngle;
        internal Border D3ViewRight_A;
        internal ISControls.UXScrollViewer scrollviewLM_R;
        internal ISData.UXGridView gvLandmarker_R;

        #endregion

        #region RxForm Tab

        internal ISNavigation.UXTabItem tabRxForm;
        /// <summary>
        /// A WPF WebBrowser whose LoadCompleted event goes to RxForm_LoadCompleted.
        /// </summary>
        internal WebBrowser RxFormTabItem;

        #endregion

        #region Setting, Export

        /// <summary>
        /// This label's Content is both display and state. Prefabsave compares its text with
        /// localized message 0054 to choose between the c:\prefab list file and the order-folder
        /// list file. BtnSetting_Click and GP_File_Folder_Select_Click are what set it.
        /// </summary>
        internal ISControls.StylishLabel GP_File_Folder_Name;
        internal ISControls.StylishLabel GP_File_Folder2;
        /// <summary>
        /// GP_PrescriptionDirectIO has no handler; BtnSave_Click reads it when deciding on a local
        /// transmit.
        /// </summary>
        internal Aqua.UXCheckBox GP_PrescriptionDirectIO;
        /// <summary>
        /// Shows localized message 0049, 0052 or 0053, depending on whether the save path is the
        /// order network drive, the customer folder or another folder.
        /// </summary>
        internal TextBlock Center_BtnDirectControl;
        internal TextBlock Center_BtnMakeColor_Green;
        internal Aqua.UXFlatButton Center_BtnMakeColor_Red;
        internal Aqua.UXFlatButton Center_BtnStory_Width;
        internal Aqua.UXFlatButton Center_BtnStory_Height;
        internal Aqua.UXFlatButton Center_BtnScan_Green;
        /// <summary>
        /// GP_SCAN_MODE_Checked leaves at most one of the eight Center slider bars visible for the
        /// current scan mode. Center_SlideBar and Center_SlideBar2 are only ever collapsed there.
        /// </summary>
        internal AquaInput.UXSliderBar Center_SlideBar;
        internal AquaInput.UXSliderBar Center_SlideBar1;
        internal AquaInput.UXSliderBar Center_SlideBar2;
        internal AquaInput.UXSliderBar Center_SlideBar3;
        internal AquaInput.UXSliderBar Center_SlideBar_Laser;
        internal AquaInput.UXSliderBar Center_SlideBar_Laser1;
        internal AquaInput.UXSliderBar Center_SlideBar_Laser2;
        internal AquaInput.UXSliderBar Center_SlideBar_Laser3;
        /// <summary>
        /// Collapsed after each completed save in BtnSave_Click.
        /// </summary>
        internal Border CD_Export;
        /// <summary>
        /// The file_Save property returns this toggle's IsChecked. BtnAnnotate_Click and
        /// BtnSave_Click set it to true, and its Click handler acts only when Program.GB_bSTLSave
        /// is set.
        /// </summary>
        internal Aqua.UXFlatToggleButton BtnSaveFile;
        internal Image Left_Pat;
        internal Image Right_Pat;
        internal Border FootCounterBox;
        /// <summary>
        /// BtnSave_Click passes the eight IMAGE_HL_* and IMAGE_HR_* images to Extensions.PickupBtn.
        /// Images sharing a side letter share a name argument; for example, IMAGE_HL_L_L and
        /// IMAGE_HL_L_R both go to "Left_HeelMark".
        /// </summary>
        internal Image IMAGE_HL_L_L;
        internal Image IMAGE_HL_L_R;
        internal Image IMAGE_HL_R_L;
        internal Image IMAGE_HL_R_R;
        internal Image IMAGE_HR_L_L;
        internal Image IMAGE_HR_L_R;
        internal Image IMAGE_HR_R_L;
        internal Image IMAGE_HR_R_R;

        #endregion

        /// <summary>
        /// 화면 Layout(ScanWnd2Scan.xaml)을 읽어 이름 붙은 Control을 위 Field에 연결
        /// </summary>
        public void InitializeComponent()
        {
            BeginInit();

            Grid root = (Grid)Application.LoadComponent(new Uri("/WelraTro;component/ScanWnd2Scan.xaml", UriKind.Relative));
            foreach (System.Reflection.FieldInfo field in typeof(ScanWnd2Scan).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                object element = root.FindName(field.Name);
                if (element != null && field.FieldType.IsInstanceOfType(element))
                    field.SetValue(this, element);
            }
            foreach (object key in root.Resources.Keys)
                Resources[key] = root.Resources[key];

            WindowStyle = WindowStyle.None;
            Content = root;

            EndInit();
        }

        /// <summary>
        /// WPF calls this when the window finishes initializing. Because InitializeComponent wraps
        /// its field assignment in BeginInit and EndInit, that moment comes after the fields are
        /// set, so the subscriptions below find them filled.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            // base.OnInitialized raises the Initialized event before any of the handlers below are
            // attached.
            base.OnInitialized(e);

            // Called once here. A second call would attach every handler again, and each event
            // would then run its handlers twice.
            ConnectLayoutEvents();
        }

        /// <summary>
        /// 화면 Control의 Event Handler 연결
        /// </summary>
        private void ConnectLayoutEvents()
        {
            // The loaded layout's root is a Grid, so window-level events such as Closing and
            // Loaded can only be attached in code.
            Closing += Window_Closing;
            ContentRendered += Window_ContentRendered;
            Loaded += Window_Loaded;
            LocationChanged += Window_LocationChanged;
            // DragMove needs the left mouse button to be down, which holds because it is called
            // from a MouseLeftButtonDown handler. With WindowStyle.None set in
            // InitializeComponent, pressing this title text is what drags the window.
            MainWndTitle.MouseLeftButtonDown += DragWindow;

            // Title Bar, Customer Information
            ((ButtonBase)BtnMini).Click += MiniWnd;
            ((ButtonBase)BtnClose).Click += CloseMainWnd;
            ((ButtonBase)BtnNewScan).Click += BtnNewScan_Click;

            // Optional Popup
            ((ButtonBase)BtnOptional).Click += BtnOptional_Click;
            ((ButtonBase)OptionalClosePopup).Click += OptionalClosePopup_Click;
            ((ButtonBase)HeightWeightUnit_Metric).Click += HeightWeightUnit_Click;
            ((ButtonBase)HeightWeightUnit_British).Click += HeightWeightUnit_Click;

            // Setting Popup
            ((ButtonBase)BtnSetting).Click += BtnSetting_Click;
            ((ButtonBase)ClosePopup).Click += ClosePopup_Click;
            ((Aqua.UXToggleButton)GP_Video_1).Checked += GP_VideoCamera_Checked;
            ((Aqua.UXToggleButton)GP_Video_2).Checked += GP_VideoCamera_Checked;
            ((Aqua.UXToggleButton)GP_Video_1).Checked += GP_Video_1_Checked;
            ((Aqua.UXToggleButton)GP_Video_2).Checked += GP_Video_2_Checked;
            ((Aqua.UXToggleButton)GP_BareFoot).Checked += GP_SCAN_MODE_Checked;
            ((ButtonBase)GP_BareFoot).Click += GP_BareFoot_Click;
            ((ButtonBase)GP_PositiveModel).Click += GP_PositiveModel_Clicked;
            ((Aqua.UXToggleButton)GP_FootShape).Checked += GP_SCAN_MODE_Checked;
            ((ISFramework.ISSelectionControl)cbxFootShapeExp).SelectionChanged += cbxFootShapeExp_SelectionChanged;
            ((RangeBase)FootShapeLaserExpAllowSlider).ValueChanged += FootShapeLaserExpAllowSlider_ValueChanged;
            ((RangeBase)FootShapeColorExpAllowSlider).ValueChanged += FootShapeColorExpAllowSlider_ValueChanged;
            ((Aqua.UXToggleButton)GP_Foam).Checked += GP_SCAN_MODE_Checked;
            ((ISFramework.ISSelectionControl)cbxFoamExp).SelectionChanged += cbxFoamExp_SelectionChanged;
            ((RangeBase)FoamLaserExpAllowSlider).ValueChanged += FoamLaserExpAllowSlider_ValueChanged;
            ((RangeBase)FoamColorExpAllowSlider).ValueChanged += FoamColorExpAllowSlider_ValueChanged;
            ((Aqua.UXToggleButton)GP_PlasterCast).Checked += GP_SCAN_MODE_Checked;
            ((ISFramework.ISSelectionControl)cbxPlasterCastExp).SelectionChanged += cbxObjectExp_SelectionChanged;
            ((RangeBase)PlasterCastLaserExpAllowSlider).ValueChanged += LaserExpAllowSlider_ValueChanged;
            ((RangeBase)PlasterCastColorExpAllowSlider).ValueChanged += ColorExpAllowSlider_ValueChanged;
            ((ButtonBase)AnalyzeSelect).Click += Analyze_Click;
            ((ButtonBase)RxFormSelect).Click += RxForm_Click;
            ((ButtonBase)UploadAfterSaving).Click += UploadAfterSaving_Click;
            ((ButtonBase)GP_File_Folder_Select).Click += GP_File_Folder_Select_Click;
            ((Aqua.UXToggleButton)GP_Format_1).Checked += GP_Format_Checked;
            ((Aqua.UXToggleButton)GP_Format_2).Checked += GP_Format_Checked;
            ((Aqua.UXToggleButton)GP_Format_3).Checked += GP_Format_Checked;
            ((ButtonBase)GP_Picture).Click += GP_PICTURE_Click;
            ((Aqua.UXToggleButton)view1).Checked += GP_View_Checked;
            ((Aqua.UXToggleButton)view2).Checked += GP_View_Checked;
            ((Aqua.UXToggleButton)GP_SHOE_SIZE_1).Checked += GP_SHOE_SIZE_Checked;
            ((Aqua.UXToggleButton)GP_SHOE_SIZE_2).Checked += GP_SHOE_SIZE_Checked;
            ((Aqua.UXToggleButton)GP_SHOE_SIZE_3).Checked += GP_SHOE_SIZE_Checked;
            ((RangeBase)AllowSlider).ValueChanged += AllowSlider_ValueChanged;
            ((Aqua.UXToggleButton)GP_Shoe_Size_By_1).Checked += GP_Shoe_Size_By_Checked;
            ((Aqua.UXToggleButton)GP_Shoe_Size_By_2).Checked += GP_Shoe_Size_By_Checked;
            ((Aqua.UXToggleButton)GP_UNIT_1).Checked += GP_UNIT_Checked;
            ((Aqua.UXToggleButton)GP_UNIT_2).Checked += GP_UNIT_Checked;
            ((Aqua.UXToggleButton)GP_AXIS_1).Checked += GP_Axis_Checked;
            ((Aqua.UXToggleButton)GP_AXIS_2).Checked += GP_Axis_Checked;
            ((RangeBase)AllowSlider_P).ValueChanged += AllowSlider_P_ValueChanged;
            ((Aqua.UXToggleButton)HighSpeedSelect_1).Checked += HighSpeedSelect_Click;
            ((Aqua.UXToggleButton)HighSpeedSelect_2).Checked += HighSpeedSelect_Click;
            ((ButtonBase)NominalShoeSize).Click += NominalShoeSize_Click;
            ((ButtonBase)OptionalSelect1).Click += OptionalSelect1_Click;
            ((ButtonBase)OptionalSelect2).Click += OptionalSelect2_Click;
            ((ButtonBase)OptionalSelect3).Click += OptionalSelect3_Click;
            ((ButtonBase)OptionalSelect4).Click += OptionalSelect4_Click;
            ((ButtonBase)OptionalSelect5).Click += OptionalSelect5_Click;
            ((ButtonBase)OptionalSelect6).Click += OptionalSelect6_Click;
            ((ButtonBase)OptionalSelect7).Click += OptionalSelect7_Click;
            ((ButtonBase)OptionalSelect8).Click += OptionalSelect8_Click;
            ((ButtonBase)OptionalSelect9).Click += OptionalSelect9_Click;
            ((ButtonBase)OptionalSelect10).Click += OptionalSelect10_Click;

            // Navigation Bar
            ((ButtonBase)BtnHeelLaser).Click += BtnHeelLaser_Click;
            ((ButtonBase)BtnBack).Click += BtnBack_Click;
            ((ButtonBase)BtnForward).Click += BtnForward_Click;
            ((ButtonBase)BtnSanFoot).Click += BtnSanFoot_Click;
            ((ButtonBase)BtnSanElastic).Click += BtnSanElastic_Click;
            ((ButtonBase)BtnCompareAnnotate).Click += BtnCompareAnnotate_Click;
            ((ButtonBase)BtnSanDuo).Click += BtnSanDuo_Click;
            ((ButtonBase)BtnBackDuo).Click += BtnBackDuo_Click;
            ((ButtonBase)BtnLogo).Click += BtnLogo_Click;
            ((ISFramework.ISSelectionControl)MyTab).SelectionChanged += MyTab_SelectionChanged;

            // Scan Tab
            ((ButtonBase)BtnLeft).Click += BtnLeft_Checked;
            ((ToggleButton)BtnLeft).Unchecked += BtnLeft_Unchecked;
            ((ButtonBase)BtnSanLeft).Click += BtnSanLeft_Click;
            ((ButtonBase)BtnBackLeft).Click += BtnBackLeft_Click;
            // Each item of the scan tab's perspective menu has its own handler; the analyze tab
            // has a parallel set of menu items with separate handlers.
            Scanmenu_Dorsal.Click += ScanDorsal_Click;
            Scanmenu_Plantar.Click += ScanPlantar_Click;
            Scanmenu_Medial.Click += ScanMedial_Click;
            Scanmenu_Lateral.Click += ScanLateral_Click;
            Scanmenu_Toe.Click += ScanToe_Click;
            Scanmenu_Heel.Click += ScanHeel_Click;
            Scanmenu_Med45.Click += ScanMed45_Click;
            Scanmenu_Lat45.Click += ScanLat45_Click;
            ((ButtonBase)BtnDisplay).Click += BtnDisplay_Click;
            ((ButtonBase)BtnFullScreen).Click += BtnFullScreen_Click;
            ((ButtonBase)BtnSanRight).Click += BtnSanRight_Click;
            ((ButtonBase)BtnBackRight).Click += BtnBackRight_Click;
            ((ButtonBase)BtnRight).Click += BtnRight_Checked;
            ((ToggleButton)BtnRight).Unchecked += BtnRight_Unchecked;

            // Analyze Tab
            ((ButtonBase)BtnMeasureLeft).Click += BtnMeasureLeft_Click;
            // The analyze tab's perspective menu mirrors the scan tab's, using its own handlers
            // from Dorsal_Click to Lat45_Click.
            menu_Dorsal.Click += Dorsal_Click;
            menu_Plantar.Click += Plantar_Click;
            menu_Medial.Click += Medial_Click;
            menu_Lateral.Click += Lateral_Click;
            menu_Toe.Click += Toe_Click;
            menu_Heel.Click += Heel_Click;
            menu_Med45.Click += Med45_Click;
            menu_Lat45.Click += Lat45_Click;
            ((ButtonBase)BtnDisplay_A).Click += BtnDisplay_A_Click;
            ((ButtonBase)BtnFullScreen_A).Click += BtnFullScreen_A_Click;
            ((ButtonBase)BtnAnnotate).Click += BtnAnnotate_Click;
            ((ButtonBase)BtnReport).Click += BtnReport_Click;
            ((ButtonBase)BtnFlip).Click += BtnFlip_Click;
            ((ButtonBase)BtnMeasureRight).Click += BtnMeasureRight_Click;
            // The landmark and measurement grids are subscribed without a cast, through the
            // SelectionChanged event of the grid type itself.
            gvLandmarker_L.SelectionChanged += gvLandmarker_L_SelectionChanged;
            // Each heel canvas receives left-button down, move and left-button up as three
            // separate handlers; the same three events are attached for the right canvas below.
            LeftHeelCanvas_A.MouseLeftButtonDown += LeftHeelCanvas_A_MouseLeftButtonDown;
            LeftHeelCanvas_A.MouseLeftButtonUp += LeftHeelCanvas_A_MouseLeftButtonUp;
            LeftHeelCanvas_A.MouseMove += LeftHeelCanvas_A_MouseMove;
            RightHeelCanvas_A.MouseLeftButtonDown += RightHeelCanvas_A_MouseLeftButtonDown;
            RightHeelCanvas_A.MouseLeftButtonUp += RightHeelCanvas_A_MouseLeftButtonUp;
            RightHeelCanvas_A.MouseMove += RightHeelCanvas_A_MouseMove;
            ((ButtonBase)FootLength_Visible_L).Click += Foot_LeftSee_Clicked;
            ((ButtonBase)FootLength_Visible_R).Click += Foot_RightSee_Clicked;
            ((UIElement)gvFoot_L).LostFocus += UXGridView_LostFocus;
            gvFoot_L.SelectionChanged += gvFoot_L_SelectionChanged;
            ((ButtonBase)FootWidth_Visible_L).Click += Foot_LeftSee_Clicked;
            ((ButtonBase)FootWidth_Visible_R).Click += Foot_RightSee_Clicked;
            gvFoot_W.SelectionChanged += gvFoot_W_SelectionChanged;
            ((ButtonBase)FootHeight_Visible_L).Click += Foot_LeftSee_Clicked;
            ((ButtonBase)FootHeight_Visible_R).Click += Foot_RightSee_Clicked;
            gvFoot_H.SelectionChanged += gvFoot_H_SelectionChanged;
            ((ButtonBase)FootAngle_Visible_L).Click += Foot_LeftSee_Clicked;
            ((ButtonBase)FootAngle_Visible_R).Click += Foot_RightSee_Clicked;
            gvFoot_A.SelectionChanged += gvFoot_A_SelectionChanged;
            gvLandmarker_R.SelectionChanged += gvLandmarker_R_SelectionChanged;
            // AddHandler on ButtonBase.ClickEvent catches Click events that bubble up from any
            // button inside these four grids, such as checkboxes in their rows. Because
            // handledEventsToo is not passed, only clicks not already marked handled reach these
            // handlers.
            foreach (UIElement grid in new UIElement[] { gvFoot_L, gvFoot_W, gvFoot_H, gvFoot_A })
            {
                // Both handlers are added for the same routed event, so every bubbled click runs
                // ItemLeftSee_Clicked and then ItemRightSee_Clicked. The grid arrives as sender;
                // the pressed button can only be identified through the event's Source or
                // OriginalSource.
                grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ItemLeftSee_Clicked));
                grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ItemRightSee_Clicked));
            }
            ((ButtonBase)UpBtnLeft).Click += UpBtnLeft_Click;
            ((ButtonBase)DownBtnLeft).Click += DownBtnLeft_Click;
            ((ButtonBase)UpBtnRight).Click += UpBtnRight_Click;
            ((ButtonBase)DownBtnRight).Click += DownBtnRight_Click;

            ((ButtonBase)BtnSaveFile).Click += BtnSaveFile_Click;

            // RxForm Tab
            RxFormTabItem.LoadCompleted += RxForm_LoadCompleted;
        }
    }
}
