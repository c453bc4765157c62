/*
 * Holds two shared integer states: checkUsb starts at 0 and checkFolder at -1.
 */
namespace WelraTro
{
    public static class StorageInfo
    {
        public static int checkUsb = 0;
        public static int checkFolder = -1;
    }
}
