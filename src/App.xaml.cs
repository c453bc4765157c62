/*
 * Holds process-wide state in static fields: an SDK handle that starts as null, a flag set to 1
 * when startup arguments are present, and the two integers parsed from those arguments.
 */
using System.Windows;
using LsrSdkLib;

namespace WelraTro
{
    public partial class App : Application
    {
        public static LSR_SDK mylsrSdk = null;
        public static int bCommandLine = 0;
        public static CommandLineInfo InitInfo = new CommandLineInfo();

        public int SelectOrderIndex { get; set; }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length < 1)
                return;

            bCommandLine = 1;
            // TryParse writes 0 on failure, so a non-numeric first argument leaves HasHeelCam at
            // 0.
            int.TryParse(e.Args[0], out InitInfo.HasHeelCam);
            // A non-numeric second argument sets ScanWnd to 0, not its default of 1; for example,
            // arguments "1 x" give HasHeelCam 1 and ScanWnd 0.
            if (e.Args.Length > 1)
                int.TryParse(e.Args[1], out InitInfo.ScanWnd);
        }

        public class CommandLineInfo
        {
            public int HasHeelCam = 0;
            public int ScanWnd = 1;
        }
    }
}
