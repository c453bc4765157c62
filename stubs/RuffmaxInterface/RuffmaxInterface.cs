// Stand-in for the Ruffmax USB device interface (the device is not rebuilt): registers kept in memory, presence read from RuffmaxInterface.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class RuffmaxInterface
{
    public static byte RuffmaxThickTable;
    public static uint POSout;
    public static uint USB_vpp_dac;
    public static uint USB_vcom_dac;

    static readonly Dictionary<string, uint> Registers = new Dictionary<string, uint>();
    static readonly Dictionary<string, string> Device = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(RuffmaxInterface).Assembly.Location), "RuffmaxInterface.txt"))
        .Where(l => !l.StartsWith("#") && l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).Trim());

    public static int DetectDevice()
    {
        return Device["Device"] == "1" ? 1 : 0;
    }

    public static bool Ruffmax2DChecking()
    {
        return DetectDevice() == 1 && Device["2D"] == "1";
    }

    public static uint UsbReadData(int nAddress, int nPage)
    {
        lock (Registers)
            return Registers.TryGetValue(nPage + ":" + nAddress, out uint value) ? value : 0;
    }

    public static void UsbWriteData(int nAddress, uint nValue, int nPage)
    {
        lock (Registers)
            Registers[nPage + ":" + nAddress] = nValue;
    }

    public static void writePLL(long vpp, long vcom)
    {
        UsbWriteData(0x06, (uint)vpp, 0);
        UsbWriteData(0x00, (uint)vcom, 0);
    }

    public static void RuffmaxWritePCA_CalibrataionTable()
    {
        UsbWriteData(0x00, POSout, 3);
        UsbWriteData(0x01, RuffmaxThickTable, 3);
    }

    public static void Ruffmax2DWritePCA_TABLE_RGBLA()
    {
        UsbWriteData(0x00, POSout, 4);
    }

    public static void Ruffmax2DWritePCA_8bit()
    {
        UsbWriteData(0x00, POSout, 5);
    }
}
