/*
 * Sets eight view image slots on Main.ViewSourceblock to null. The slots cover dorsal, plantar,
 * medial, lateral, toe, heel and the two 45-degree views.
 */
namespace WelraTro
{
    public static class ScreenUtil
    {
        public static void ClearPrefabBitmapSource()
        {
            Main.ViewSourceblock.Dorsal = null;
            Main.ViewSourceblock.Plantar = null;
            Main.ViewSourceblock.Medial = null;
            Main.ViewSourceblock.Lateral = null;
            Main.ViewSourceblock.Toe = null;
            Main.ViewSourceblock.Heel = null;
            Main.ViewSourceblock.Med45 = null;
            Main.ViewSourceblock.Lat45 = null;
        }
    }
}
