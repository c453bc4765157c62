// Stand-in for the scanner SDK's scan-state callback interface (LsrSdkLib COM server); the program implements it (CScanStateSink).
using System.Runtime.InteropServices;

namespace LsrSdkLib
{
    [ComVisible(true)]
    [Guid("5B0C5E2A-3F7D-4C1E-9A61-0E3B7F2D4A18")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICallBack_ScanState
    {
        void Scan_State(int nStateLeft, int nStateRight);
        void Analyze_Data(int nType, int nIndex, ref byte pData, int nCount);
    }
}
