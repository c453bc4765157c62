// Stand-in for the scanner SDK's COM server LSR_SDK (device driver and 3D engine are not rebuilt): keeps settings, reports the devices of LsrSdkLib.txt, answers scans through ICallBack_ScanState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LsrSdkLib
{
    [ComVisible(true)]
    [Guid("8E5D415A-29BE-4033-95B7-E1D4B1897767")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LSR_SDK
    {
        public enum SETTING_ITEM
        {
            SETTING_CONVERT_SRC_FORMAT = 50
        }

        const int IMAGE_WIDTH = 320, IMAGE_HEIGHT = 640;
        const int SHOE_SIZE = 0, HEEL_ANGLE = 209, HEEL_IMAGE = 214, FRONTAL_IMAGE = 215, SHOE_SIZE_DELTA_INC = 200, SHOE_SIZE_DELTA_DEC = 201, CODE1_ERROR = 251;
        static readonly int[] Lengths = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 27 };
        static readonly int[] Heights = { 202, 203, 213 };
        static readonly int[] Measurements = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 27, 11, 12 };
        static readonly string Dir = Path.GetDirectoryName(typeof(LSR_SDK).Assembly.Location);
        static readonly Dictionary<int, int> Settings = new Dictionary<int, int>();

        Dictionary<string, string> file = new Dictionary<string, string>();
        ICallBack_ScanState sink;
        int[][] taskStates = { new int[2], new int[2] };
        int[] state { get { return taskStates[ScanType]; } set { taskStates[ScanType] = value; } }
        int[] delta = new int[2];
        bool flipped;
        HashSet<int>[] hidden = { new HashSet<int>(), new HashSet<int>() };
        public int Mode, Display, AnalyzeDisplay, ScanView, AnalyzeView, ScanFull, AnalyzeFull, ToolMoves, HeelLaser, ForeFootLaser;
        public int Landmarker = -1, LandmarkerFoot, Measurement = -1, ScanTask, ScanType, ScanOption;
        Dictionary<int, IntPtr> Views = new Dictionary<int, IntPtr>();
        public int Foot, Step, LandmarkerShown;
        Dictionary<string, string> info = new Dictionary<string, string>();
        static string savePath = Path.Combine(Dir, "Result");
        double[,,] heelPoints = new double[2, 3, 2], frontalPoints = new double[2, 3, 2];

        public LSR_SDK()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(Dir, "LsrSdkLib.txt")))
                if (!line.StartsWith("#") && line.Contains("="))
                    file[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1).Trim();
            lock (Settings)
                foreach (var kv in file.Where(kv => kv.Key.StartsWith("Setting.")))
                    if (!Settings.ContainsKey(int.Parse(kv.Key.Substring(8))))
                        Settings[int.Parse(kv.Key.Substring(8))] = int.Parse(kv.Value);
        }

        int Value(string key) => file.TryGetValue(key, out string v) && v != "" ? int.Parse(v) : 0;

        public void InitSDK(int mode, out int bComDeviceExist, out int bImageDeviceExist, out int bHeelCameraExist, out int bFrontalCameraExist, out int bLockPin)
        {
            Mode = mode;
            bComDeviceExist = Value("ComDevice");
            bImageDeviceExist = Value("ImageDevice");
            bHeelCameraExist = Value("HeelCamera");
            bFrontalCameraExist = Value("FrontalCamera");
            bLockPin = Value("LockPin");
        }

        public void GetDeviceType(out int nType)
        {
            nType = Value("DeviceType");
        }

        public void SetSetting(int nID, int nValue)
        {
            lock (Settings)
            {
                Settings[nID] = nValue;
                if (nID >= 40 && nID <= 42)
                {
                    string[] presets = file["Exposure"].Split(';');
                    string[] exposure = presets[Math.Min(Math.Max(nValue, 0), presets.Length - 1)].Split(' ');
                    Settings[30 + (nID - 40) * 2] = int.Parse(exposure[0]);
                    Settings[31 + (nID - 40) * 2] = int.Parse(exposure[1]);
                }
            }
        }

        public void GetSetting(int nKind, int nID, out int nValue)
        {
            lock (Settings)
                if (nKind != 0 || !Settings.TryGetValue(nID, out nValue))
                    nValue = Value("Setting." + nID);
        }

        int Setting(int nID)
        {
            GetSetting(0, nID, out int value);
            return value;
        }

        public void Advise_ScanState(ICallBack_ScanState callback)
        {
            sink = callback;
            SendState();
        }

        public void Unadvise_ScanState()
        {
            sink = null;
        }

        public void ReleaseSdk()
        {
            sink = null;
            taskStates = new[] { new int[2], new int[2] };
            delta = new int[2];
            Views.Clear();
        }

        public void Set3DView(int nView, IntPtr hWnd)
        {
            Views[nView] = hWnd;
        }

        public void ScanFoot(int nLeft, int nRight)
        {
            int[] feet = { nLeft, nRight };
            for (int step = 0; step < 2; step++)
            {
                for (int f = 0; f < 2; f++)
                    if (feet[f] == 1)
                        state[f] = step == 0 ? 1 : 11;
                SendState();
            }
            for (int f = 0; f < 2; f++)
                if (feet[f] == 1)
                {
                    delta[f] = 0;
                    hidden[f].Clear();
                    SendCameras(f);
                    if (!Measurable(f))
                        Send(CODE1_ERROR, f, "The scan could not be measured.");
                    else
                        foreach (var item in Results(f))
                            Send(item.Key, f, item.Value);
                    state[f] = 2;
                }
            SendState();
        }

        public void BackToPreview(int nLeft, int nRight)
        {
            if (nLeft == 1) state[0] = 0;
            if (nRight == 1) state[1] = 0;
            SendState();
        }

        public void SelectFoot(int nFoot)
        {
            Foot = nFoot;
        }

        public void SetStep(int nStep)
        {
            Step = nStep;
        }

        public void ShowLandMarker(int nShow)
        {
            LandmarkerShown = nShow;
        }

        public void NewScan()
        {
            taskStates = new[] { new int[2], new int[2] };
            delta = new int[2];
            hidden = new[] { new HashSet<int>(), new HashSet<int>() };
            info.Clear();
            heelPoints = new double[2, 3, 2];
            flipped = false;
            SendState();
        }

        public void SetCustomInfo(int nType, int nIndex, string sInfo)
        {
            info[nType + " " + nIndex] = sInfo;
        }

        public void SetSavePath(string sPath)
        {
            savePath = sPath;
        }

        public void GetSavePath(out string sPath)
        {
            sPath = savePath;
        }

        public int GetHeelPoint(int nFoot, int nIndex, out double x, out double y)
        {
            return GetPoint(heelPoints, Value("HeelCamera"), nFoot, nIndex, out x, out y);
        }

        public int GetFrontalPoint(int nFoot, int nIndex, out double x, out double y)
        {
            return GetPoint(frontalPoints, Value("FrontalCamera"), nFoot, nIndex, out x, out y);
        }

        int GetPoint(double[,,] points, int nCamera, int nFoot, int nIndex, out double x, out double y)
        {
            if (points[nFoot, nIndex, 1] == 0)
            {
                points[nFoot, nIndex, 0] = IMAGE_WIDTH / 2;
                points[nFoot, nIndex, 1] = IMAGE_HEIGHT * (nIndex + 1) / 4;
            }
            x = points[nFoot, nIndex, 0];
            y = points[nFoot, nIndex, 1];
            return nCamera == 1 && state[nFoot] == 2 ? 1 : 0;
        }

        public void SetHeelPoint(int nFoot, int nIndex, double x, double y)
        {
            heelPoints[nFoot, nIndex, 0] = x;
            heelPoints[nFoot, nIndex, 1] = y;
            double upper = Math.Atan2(heelPoints[nFoot, 1, 0] - heelPoints[nFoot, 0, 0], heelPoints[nFoot, 1, 1] - heelPoints[nFoot, 0, 1]);
            double lower = Math.Atan2(heelPoints[nFoot, 2, 0] - heelPoints[nFoot, 1, 0], heelPoints[nFoot, 2, 1] - heelPoints[nFoot, 1, 1]);
            double angle = (lower - upper) * 180 / Math.PI;
            Send(HEEL_ANGLE, nFoot, angle.ToString("0.0", CultureInfo.InvariantCulture));
            Send(HEEL_ANGLE + 1, nFoot, Math.Abs(angle) < 4 ? "Neutral" : (angle < 0) == (nFoot == 0) ? "Varus" : "Valgus");
        }

        public void SetScanTask(int nTask, int nType, int nOption)
        {
            ScanTask = nTask;
            ScanType = nType;
            ScanOption = nOption;
            if (nTask == 0)
                SendState();
        }

        void SendState()
        {
            sink?.Scan_State(state[0], state[1]);
        }

        void SendCameras(int foot)
        {
            int heel = Value("HeelCamera") == 1 ? 101 : 100, frontal = Value("FrontalCamera") == 1 ? 101 : 100;
            sink?.Scan_State(106, heel);
            sink?.Scan_State(107, heel);
            if (heel == 101)
                Send(HEEL_IMAGE, foot, BlankImage());
            sink?.Scan_State(108, frontal);
            sink?.Scan_State(109, frontal);
            if (frontal == 101)
                Send(FRONTAL_IMAGE, foot, BlankImage());
        }

        void Send(int nType, int nIndex, string text)
        {
            Send(nType, nIndex, Encoding.Unicode.GetBytes(text + "\0"), text.Length);
        }

        void Send(int nType, int nIndex, byte[] data)
        {
            Send(nType, nIndex, data, data.Length / 2);
        }

        void Send(int nType, int nIndex, byte[] data, int nCount)
        {
            sink?.Analyze_Data(nType, nIndex, ref data[0], nCount);
        }

        static byte[] BlankImage()
        {
            byte[] pixels = new byte[IMAGE_WIDTH * IMAGE_HEIGHT * 4];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = 0xFF;
            return pixels;
        }

        string Measured(int nType, int foot)
        {
            string[] values = file["Result." + nType].Split(' ');
            return values[(foot == 1) != flipped ? 1 : 0];
        }

        bool Measurable(int foot) => file.Where(kv => kv.Key.StartsWith("Result.")).Any(kv => kv.Value.Split(' ').ElementAtOrDefault((foot == 1) != flipped ? 1 : 0) is string v && v != "");

        double Length(int foot) => double.Parse(Measured(1, foot), CultureInfo.InvariantCulture);

        string ShoeSize(int foot)
        {
            double last = Length(foot) + Setting(3);
            switch (Setting(2))
            {
                case 0: return (Math.Round(last * 0.15 * 2) / 2 + delta[foot] * 0.5).ToString("0.0", CultureInfo.InvariantCulture);
                case 1: return (Math.Round((3 * last / 25.4 - 24) * 2) / 2 + delta[foot] * 0.5).ToString("0.0", CultureInfo.InvariantCulture);
                default: return (Math.Round(Length(foot) / 5) * 5 + delta[foot] * 5).ToString("0", CultureInfo.InvariantCulture);
            }
        }

        Dictionary<int, string> Results(int foot)
        {
            var results = new Dictionary<int, string> { [SHOE_SIZE] = ShoeSize(foot) };
            foreach (string key in file.Keys.Where(k => k.StartsWith("Result.")))
            {
                int nType = int.Parse(key.Substring(7));
                if (hidden[foot].Contains(Array.IndexOf(Measurements, nType)) || (nType > 27 && Setting(6) == 0))
                    continue;
                string text = Measured(nType, foot);
                if (Lengths.Contains(nType) || Heights.Contains(nType))
                {
                    double mm = double.Parse(text, CultureInfo.InvariantCulture);
                    text = Setting(1) == 0 ? mm.ToString("0.0", CultureInfo.InvariantCulture) : (mm / 25.4).ToString("0.00", CultureInfo.InvariantCulture);
                    if (Heights.Contains(nType))
                        text += Setting(1) == 0 ? " mm" : " in";
                }
                results[nType] = text;
            }
            return results;
        }

        public void ChangeShoeSizeDelta(int nFoot, int nDelta)
        {
            if (state[nFoot] != 2)
                return;
            delta[nFoot] += nDelta;
            Send(delta[nFoot] > 0 ? SHOE_SIZE_DELTA_INC : delta[nFoot] < 0 ? SHOE_SIZE_DELTA_DEC : SHOE_SIZE, nFoot, ShoeSize(nFoot));
        }

        public void FlipLRFoot(int nFlip)
        {
            if (nFlip != 1)
                return;
            flipped = !flipped;
            Array.Reverse(state);
            Array.Reverse(delta);
            Array.Reverse(hidden);
            for (int f = 0; f < 2; f++)
                if (state[f] == 2)
                    foreach (var item in Results(f))
                        Send(item.Key, f, item.Value);
            SendState();
        }

        public void SetMeasurementVisible(int nIndex, int nVisible, int nFoot, int nLast)
        {
            if (nVisible == 1)
                hidden[nFoot].Remove(nIndex);
            else
                hidden[nFoot].Add(nIndex);
        }

        public void SetMeasurementHighlight(int nIndex)
        {
            Measurement = nIndex;
        }

        public void SetLandMarkerHighlight(int nIndex, int nFoot)
        {
            Landmarker = nIndex;
            LandmarkerFoot = nFoot;
        }

        public void ChangeDisplay(out int nMode)
        {
            nMode = Display = (Display + 1) % 3;
        }

        public void AnalyzeChangeDisplay(out int nMode)
        {
            nMode = AnalyzeDisplay = (AnalyzeDisplay + 1) % 3;
        }

        public void Scan3DViews(int nView)
        {
            ScanView = nView;
        }

        public void AnalyzeViews(int nView)
        {
            AnalyzeView = nView;
        }

        public void RefreshPos(int nAnalyze, int nNormal)
        {
            if (nAnalyze == 1)
                AnalyzeFull = 1 - nNormal;
            else
                ScanFull = 1 - nNormal;
        }

        public void Update3DToolLocation()
        {
            ToolMoves++;
        }

        public void HeelLaserOnOff(int nOnOff)
        {
            HeelLaser = nOnOff;
        }

        public void ForeFootLaserOnOff(int nOnOff)
        {
            ForeFootLaser = nOnOff;
        }

        public void SaveResult(int nType, int nLeft, int nRight)
        {
            string folder = savePath;
            Directory.CreateDirectory(folder);
            string name = nType != 0 ? nType.ToString() : string.Join("_", new[] { "102 0", "103 0" }.Where(info.ContainsKey).Select(k => info[k]).Where(t => t != "").Concat(new[] { DateTime.Now.ToString("yyyyMMdd_HHmmss") }));
            var lines = new List<string> { "USL" };
            if (file["UslPassword"] != "")
                lines.Add("Password=" + file["UslPassword"]);
            int[] feet = { nLeft, nRight };
            for (int f = 0; f < 2; f++)
            {
                if (feet[f] != 1 || state[f] != 2)
                    continue;
                lines.AddRange(Results(f).Select(item => f + " " + item.Key + " " + item.Value));
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(IMAGE_WIDTH, IMAGE_HEIGHT, 96, 96, PixelFormats.Bgra32, null, BlankImage(), IMAGE_WIDTH * 4)));
                using (FileStream fs = File.Create(Path.Combine(folder, name + (f == 0 ? "_L.png" : "_R.png"))))
                    encoder.Save(fs);
            }
            lines.AddRange(info.Select(item => "Info " + item.Key + " " + item.Value));
            File.WriteAllLines(Path.Combine(folder, name + ".usl"), lines);
        }

        public int LoadResult(string sPath)
        {
            string[] lines = File.Exists(sPath) ? File.ReadAllLines(sPath) : new string[0];
            if (lines.Length == 0 || lines[0] != "USL")
                return 0;
            state = new int[2];
            foreach (string[] item in lines.Skip(1).Where(l => !l.StartsWith("Password=") && !l.StartsWith("Info ")).Select(l => l.Split(new[] { ' ' }, 3)))
            {
                state[int.Parse(item[0])] = 2;
                Send(int.Parse(item[1]), int.Parse(item[0]), item[2]);
            }
            SendState();
            return 1;
        }

        public void GetConvertDstPath(out byte pPath, out int nLength)
        {
            string path = file["ConvertDstPath"] != "" ? file["ConvertDstPath"] : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            pPath = 0;
            nLength = Copy(path, ref pPath);
        }

        public int ConvertFile(string sInput, string sFolder, string sPassword, out ushort pOutput, out int nSize)
        {
            pOutput = 0;
            nSize = 0;
            try
            {
                string[] lines = File.ReadAllLines(sInput);
                if (lines.Length == 0 || lines[0] != "USL")
                    return 0;
                if (lines.Length > 1 && lines[1].StartsWith("Password=") && lines[1].Substring(9) != sPassword)
                    return 3;
                string output = Path.Combine(sFolder, Path.GetFileNameWithoutExtension(sInput) + (Setting((int)SETTING_ITEM.SETTING_CONVERT_SRC_FORMAT) == 0 ? ".stl" : ".obj"));
                File.WriteAllLines(output, lines.Skip(1).Where(l => !l.StartsWith("Password=")));
                nSize = Copy(output, ref pOutput);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        static unsafe int Copy(string text, ref byte first)
        {
            int length = Math.Min(text.Length, 511);
            fixed (byte* p = &first)
                Marshal.Copy(Encoding.Unicode.GetBytes(text.Substring(0, length)), 0, (IntPtr)p, length * 2);
            return length;
        }

        static unsafe int Copy(string text, ref ushort first)
        {
            fixed (ushort* p = &first)
                return Copy(text, ref *(byte*)p);
        }
    }
}
