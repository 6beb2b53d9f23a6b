/*
 * Header control message numbers for SendMessage, all at or above 0x1200. The A and W names are
 * the ANSI and Unicode forms of the same request.
 */
namespace Valnoria.CCLibrary.Win32 
{
    public enum W32_HDM 
    { 
        HDM_FIRST               = (0x1200),
        //
        // Header
        //
        HDM_GETITEMCOUNT        = 0x1200,
        HDM_INSERTITEMA         = 0x1201,
        HDM_DELETEITEM          = 0x1202,
        HDM_GETITEMA            = 0x1203,
        HDM_SETITEMA            = 0x1204,
        HDM_LAYOUT              = 0x1205,
        HDM_HITTEST             = 0x1206,
        HDM_GETITEMRECT         = 0x1207,
        HDM_SETIMAGELIST        = 0x1208,
        HDM_GETIMAGELIST        = 0x1209,
        /// <summary>
        /// The Unicode forms sit apart from their ANSI twins: HDM_GETITEMW is 0x120b, while
        /// HDM_GETITEMA is 0x1203.
        /// </summary>
        HDM_INSERTITEMW         = 0x120a,
        HDM_GETITEMW            = 0x120b,
        HDM_SETITEMW            = 0x120c,
        /// <summary>
        /// Later codes are offsets from HDM_FIRST: HDM_ORDERTOINDEX is 0x120F and HDM_CLEARFILTER
        /// is 0x1218.
        /// </summary>
        HDM_ORDERTOINDEX    = (HDM_FIRST + 15),
        HDM_CREATEDRAGIMAGE = (HDM_FIRST + 16),
        HDM_GETORDERARRAY   = (HDM_FIRST + 17),
        HDM_SETORDERARRAY   = (HDM_FIRST + 18),
        HDM_SETHOTDIVIDER   = (HDM_FIRST + 19),
        HDM_SETBITMAPMARGIN = (HDM_FIRST + 20),
        HDM_GETBITMAPMARGIN = (HDM_FIRST + 21),
        HDM_SETFILTERCHANGETIMEOUT = (HDM_FIRST+22),
        HDM_EDITFILTER             = (HDM_FIRST+23),
        HDM_CLEARFILTER            = (HDM_FIRST+24)
    }
}
