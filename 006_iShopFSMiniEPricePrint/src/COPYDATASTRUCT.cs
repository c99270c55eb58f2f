using System;
using System.Runtime.InteropServices;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// The WM_COPYDATA message block of user32 SendMessage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
