namespace Valnoria.CCLibrary.Win32 {
    public enum VirtualKeys {
        /// <summary>
        /// WParam value the menu panel compares on WM_KEYDOWN to close itself.
        /// </summary>
        VK_ESCAPE	= 0x1B,
        /// <summary>
        /// Key whose toggle state the status bar shows as NUM.
        /// </summary>
        VK_NUMLOCK	= 0x90
    }
}
