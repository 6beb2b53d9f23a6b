/*
 * Format bits for HDITEM.fmt, covering text alignment, sort arrows, image placement and content
 * kind.
 */
namespace Valnoria.CCLibrary.Win32 
{
    public enum W32_HDF 
    {
        HDF_LEFT            = 0x0000,
        HDF_RIGHT           = 0x0001,
        HDF_CENTER          = 0x0002,
        HDF_JUSTIFYMASK     = 0x0003,
        /// <summary>
        /// ~3 &amp; 0xFFFF = 0xFFFC; ANDing fmt with it clears the alignment bits.
        /// </summary>
        HDF_NOJUSTIFY       = (~((int)HDF_JUSTIFYMASK) & 0xFFFF),
        HDF_RTLREADING      = 0x0004,
        HDF_SORTDOWN        = 0x0200,
        HDF_SORTUP          = 0x0400,
        HDF_SORTED          = (HDF_SORTDOWN|HDF_SORTUP),
        /// <summary>
        /// ~0x0600 &amp; 0xF1FF = 0xF1FF; ANDing fmt with it clears both sort-arrow bits.
        /// </summary>
        HDF_NOSORT          = (~((int)HDF_SORTED) & 0xF1FF),
        HDF_IMAGE           = 0x0800,
        HDF_BITMAP_ON_RIGHT = 0x1000,
        HDF_BITMAP          = 0x2000,
        HDF_STRING          = 0x4000,
        HDF_OWNERDRAW       = 0x8000
    }
}
