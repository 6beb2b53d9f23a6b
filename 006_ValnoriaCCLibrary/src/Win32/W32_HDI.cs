/*
 * Bits for HDITEM.mask that name which fields a header message reads or fills.
 */
namespace Valnoria.CCLibrary.Win32 
{   
    public enum W32_HDI 
    {
        HDI_WIDTH       = 0x0001,
        /// <summary>
        /// HDI_HEIGHT reuses the width bit because cxy holds either value.
        /// </summary>
        HDI_HEIGHT      = HDI_WIDTH,
        HDI_TEXT        = 0x0002,
        HDI_FORMAT      = 0x0004,
        HDI_LPARAM      = 0x0008,
        HDI_BITMAP      = 0x0010,
        HDI_IMAGE       = 0x0020,
        HDI_DI_SETITEM  = 0x0040,
        HDI_ORDER       = 0x0080,
        HDI_FILTER      = 0x0100
    }
}
