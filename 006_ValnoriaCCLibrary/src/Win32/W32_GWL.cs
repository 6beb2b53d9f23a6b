/*
 * Index values passed to User32.GetWindowLong and SetWindowLong to choose which window value is
 * read or replaced.
 */
namespace Valnoria.CCLibrary.Win32 
{
    public enum W32_GWL 
    {
        GWL_WNDPROC     =  (-4),
        GWL_HINSTANCE   =  (-6),
        GWL_HWNDPARENT  =  (-8),
        GWL_STYLE       =  (-16),
        GWL_EXSTYLE     =  (-20),
        GWL_USERDATA    =  (-21),
        GWL_ID          =  (-12)
    }
}
