/*
 * Exposes fixed values that cannot change at runtime: EYESIGHT is 1, LOCKAPP is 0, and both
 * licence flags are false.
 */
namespace WelraTro
{
    public static class LicenseClass
    {
        public static class Base
        {
            public const int EYESIGHT = 1;
            public static int LOCKAPP { get; } = 0;
            public static bool FVF_LICENSE { get; } = false;
            public static bool FOOTMARKER_LICENSE { get; } = false;
        }
    }
}
