/*
 * Holds one process-wide flag, check_ScanFile, which starts false.
 */
namespace WelraTro
{
    public static class CopyManager
    {
        public static bool check_ScanFile = false;
    }
}
