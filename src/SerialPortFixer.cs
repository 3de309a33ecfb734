/*
 * Opens the named serial port through kernel32, reads its DCB, clears one flag bit, writes the DCB
 * back and closes the handle; it must run while nothing else has the port open.
 */
using System;
using System.Runtime.InteropServices;

namespace PubVIP
{
    /// <summary>
    /// 串口修复：读卡器打开串口前清除端口的 fAbortOnError 标志，避免端口出错后一直不可用
    /// </summary>
    internal static class SerialPortFixer
    {
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr CreateFile(string fileName, uint access, int share, IntPtr security, int creation, int flags, IntPtr template);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool GetCommState(IntPtr handle, byte[] dcb);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool SetCommState(IntPtr handle, byte[] dcb);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public static void Execute(string portName)
        {
            // The \\.\ prefix opens the device by name; 0xC0000000 asks for read and write, share
            // 0 allows no second handle, and 3 opens only a device that already exists.
            IntPtr handle = CreateFile(@"\\.\" + portName, 0xC0000000, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
            if (handle == new IntPtr(-1))
            {
                // If the open fails, the method returns quietly and the port is left as it was.
                return;
            }
            try
            {
                // DCB: DCBlength, BaudRate, 然后是标志位，fAbortOnError 为第 14 位
                byte[] dcb = new byte[28];
                // GetCommState needs DCBlength to be filled in before the call.
                BitConverter.GetBytes(dcb.Length).CopyTo(dcb, 0);
                if (GetCommState(handle, dcb))
                {
                    // Example: flags 0x4011 & ~0x4000 = 0x0011, and all other bits keep their
                    // value.
                    BitConverter.GetBytes(BitConverter.ToInt32(dcb, 8) & ~(1 << 14)).CopyTo(dcb, 8);
                    SetCommState(handle, dcb);
                }
            }
            finally
            {
                CloseHandle(handle);
            }
        }
    }
}
