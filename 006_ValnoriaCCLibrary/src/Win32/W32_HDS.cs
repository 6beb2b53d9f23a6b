/*
 * Header window style bits that can be ORed together. HDS_HORZ is zero and adds nothing, while
 * HDS_FILTERBAR turns on a filter row under the header.
 */
namespace Valnoria.CCLibrary.Win32 
{
    public enum W32_HDS 
    {
        HDS_HORZ                = 0x0000,
        HDS_BUTTONS             = 0x0002,
        HDS_HOTTRACK            = 0x0004,
        HDS_HIDDEN              = 0x0008,
        HDS_DRAGDROP            = 0x0040,
        HDS_FULLDRAG            = 0x0080,
        HDS_FILTERBAR           = 0x0100
    }
}
