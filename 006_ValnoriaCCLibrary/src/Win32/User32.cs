/*
 * P/Invoke declarations of user32 functions: reading key state, sending messages with an integer
 * or an HDITEM parameter, finding the child window at a point, and reading or replacing window
 * longs chosen by W32_GWL.
 */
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

        /// <summary>
        /// There are two SendMessage overloads: one takes plain integers, the other passes an
        /// HDITEM by reference so the control can fill it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hwnd, UInt32 msg, int wParam, int lParam);

        [DllImport("user32")]
        public static extern IntPtr ChildWindowFromPoint(
            IntPtr hwnd,
            int xPoint,
            int yPoint);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hwnd, int msg, int wParam, ref Win32Defines.HDITEM lParam);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hwnd, int index, int newLong);
    }
}
#endregion User32 Class Definition
