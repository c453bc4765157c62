/*
 * Provides two shared foot-graph objects whose only action passes a unit value to the SDK's unit
 * setting through App.mylsrSdk.
 */
namespace WelraTro
{
    public static class Paint3DPointCloud
    {
        public static readonly FootGraph PD_LeftFootGraph = new FootGraph();
        public static readonly FootGraph PD_RightFootGraph = new FootGraph();

        public class FootGraph
        {
            public void SetMeasuringUnit(ushort unit)
            {
                // Both graphs write the same setting. App.mylsrSdk starts as null, so it must be
                // assigned before this is called.
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_UNIT, unit);
            }
        }
    }
}
