using System;
using System.Runtime.InteropServices;

#region User32 Class Definition

namespace Valnoria.CCLibrary.Win32 
{
    public class User32 
    {
        // API functions to talk to the ListView Control

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
        public static extern Int16 GetKeyState(int keyCode);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hwnd, UInt32 msg, int wParam, int lParam);

        [DllImport("user32")]
        public static extern IntPtr ChildWindowFromPoint(
            IntPtr hwnd,
            int xPoint,
            int yPoint);
    }
}
#endregion User32 Class Definition
