/*
 * Declares native entry points: CH341PT.DLL calls that register a device notification routine and
 * test whether a port name belongs to a CH341, plus the User32 PostMessage call.
 */
using System;
using System.Runtime.InteropServices;




namespace LanroVel.Devices.COM
{
    class CH340
    {
        //连接断开回调函数
        [DllImport("CH341PT.DLL")]       
        public static extern bool CH341PtSetDevNotify(string iDeviceID, CH341PT_NOTIFY_ROUTINE dt);

        [DllImport("CH341PT.DLL")]
        public static extern bool CH341PtNameIsCH341(string iPortName);

        //Windows API
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam); 
    }
}
