/*
 * Holds a single process-wide SaveFlag, which starts false.
 */
namespace WelraTro
{
    public static class ExportFileManager
    {
        public static bool SaveFlag = false;
    }
}
