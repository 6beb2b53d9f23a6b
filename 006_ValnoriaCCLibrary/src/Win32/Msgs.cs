/*
 * Window message numbers; ToolBarMenuPanel.PreFilterMessage matches WM_KEYDOWN.
 */
namespace Valnoria.CCLibrary.Win32 
{
    public enum Msgs
    {
        WM_KEYDOWN     = 0x0100,
        WM_SHOWWINDOW  = 0x0018,
        WM_MDIMAXIMIZE = 0x0225
    }
}
