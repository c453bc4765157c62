// Stand-in for the scanner SDK's setting flags (LsrSdkLib); 1000 is the id ScanWnd sends in the same place.
namespace usolsdksdk
{
    public static class SettingFlags
    {
        public const int SF_RIGHT_LOAD_SET = 1000;
    }
}
