/*
 * Interop types for a native UPnP device scan: a Unicode struct with sequential layout and
 * fixed-size string buffers, the scan event kinds, and a stdcall callback that gets user data, the
 * event, a pointer and the device info by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace BackItUp.Infrastructure.UPnP
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct NUPnPDeviceInfo
    {
        /// <summary>
        /// ByValTStr with SizeConst 128 places a fixed 128-character buffer inline in the struct,
        /// and longer strings are cut off when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szIP;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szMachineName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szFriendlyName;

        //Shared Name1|Shared Name2|shared Name3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string szShareName;
    }

    /// <summary>
    /// Values are 0, 1 and 2 in declared order, and the native side must use the same numbering.
    /// </summary>
    public enum UPnPScanEvent
    {
        UPnPScanEvent_Start,
        UPnPScanEvent_End,
        UPnPScanEvent_FoundItem,
    }
    //设备轮询回调函数
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int UPnPScan_Callback(IntPtr pUserData, UPnPScanEvent eEvent, IntPtr lpParam1, ref NUPnPDeviceInfo lpParam2);
}
