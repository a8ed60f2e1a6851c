/*
 * Declares the Win32 DestroyIcon call, which frees a native icon handle.
 */
using System;
using System.Runtime.InteropServices;
namespace NormeVo
{
    public class User32
    {
        /// <summary>
        /// SetLastError is false, so a failure shows only as a zero return.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Ansi, SetLastError = false,
            ExactSpelling = false, PreserveSig = true, CallingConvention = CallingConvention.Winapi)]
        public static extern int DestroyIcon(IntPtr hIcon);
    }
}
