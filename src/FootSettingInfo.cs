namespace WelraTro
{
    public static class FootSettingInfo
    {
        /// <summary>
        /// SAVE_PATH takes Program.CUSTOMER_FOLDER once, when this class is first initialized; a
        /// later change to that field is not seen here.
        /// </summary>
        public static string SAVE_PATH = Program.CUSTOMER_FOLDER;
        public static int FixScanNo = 1;

        public static int VIDEOCOUNT = 2;
        public static int GP_VIDEO = 0;
        public static int GP_SYSTEM = 0;
        public static int GP_DIMENSION = 0;
        public static int GP_FOOTVERSION = 2;
        public static int POS_CALIB = 0;

        public static byte GP_SCAN_MODE = 1;
        public static byte GP_SCAN_FORMAT = 0;
        public static byte GP_VIEW = 0;
        public static byte GP_SHOE_SIZE = 0;
        public static byte GP_UNIT = 0;
        public static byte GP_AXIS = 0;
        public static byte GP_ATHLETIC = 0;
        public static byte GP_SCAN_SHOE_FOOT_GAP = 0;
        public static ushort GP_OPTION_BASESHOE = 0;
        public static ushort GP_OPTION_UNIT = 0;
        public static int GP_OPTION_UNIT_OF_WEIGHT = 0;
        public static int GP_OPTION_GRANULARITY_SENSITIVITY = 0;
        public static int GP_OPTION_HIGH_SPEED_MODE = 0;
        public static int GP_OPTION_NOMINALSHOESIZEFLAG = 0;
        public static int GP_NOMINALSHOESIZEFLAG = 0;
        public static int GP_ANALYZE = 0;
        public static int GP_RXFORM = 0;
        public static int GP_PICTURE = 0;
        public static int GP_ScanVerifyPositiveEnabler = 0;

        public static int GP_FT_FOOT_ANGLE_BALLPRINTS = 0;
        public static int GP_LT_FOOT_ANGLE_BALLPRINTS = 0;

        public static double GP_PRODUCT_RESOLUTION_DEFAULT = 32.0;
        public static double GP_MeasuringUnit = 10;
        /// <summary>
        /// Worked out once at type initialization from the two fields above: 10 / 32.0 = 0.3125.
        /// Later changes to GP_MeasuringUnit or GP_PRODUCT_RESOLUTION_DEFAULT do not update it.
        /// </summary>
        public static double GP_MeasuringPitch = GP_MeasuringUnit / GP_PRODUCT_RESOLUTION_DEFAULT;

        public static double LaserPO = 10;
        public static double ColorPO = 30;
        public static double FoamLaserPO = 10;
        public static double FoamColorPO = 30;
        public static double FootShapeLaserPO = 10;
        public static double FootShapeColorPO = 30;

        public static string PrintModule = "";
        public static int PrintVersion = 0;
    }
}
