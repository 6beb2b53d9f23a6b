/*
 * Managed copies of common-control structures for header and list-view notifications and custom
 * drawing, plus message and check-box state constants used with User32.SendMessage. Structs are
 * laid out sequentially by default, so the field order must match the native layout; reordering or
 * inserting fields breaks marshaling.
 */
using System;

#region Win32 Class Definition

namespace Valnoria.CCLibrary.Win32 
{
    public class Win32Defines
    {
        // NMHEADER notification structure.
        // see C:\PSDK\Include\Commctrl.h
        public struct NMHEADER {
            /// <summary>
            /// hdr comes first so that an NMHEADER pointer can also be read as an NMHDR; pitem
            /// points to an HDITEM.
            /// </summary>
            public NMHDR hdr;
            public int iItem;
            public int iButton;
            public IntPtr pitem;
        }

        // header item structure, pointed to by NMHEADER.pitem
        public struct HDITEM {
            /// <summary>
            /// mask holds W32_HDI bits that say which of the following fields are read or filled.
            /// </summary>
            public W32_HDI mask;
            /// <summary>
            /// cxy holds either the width or the height; HDI_WIDTH and HDI_HEIGHT share one bit.
            /// </summary>
            public int cxy;
            public string pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public W32_HDF fmt;
            public int lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            /// <summary>
            /// When type is HDFT_ISSTRING, pvFilter points to an HDTEXTFILTER.
            /// </summary>
            public IntPtr pvFilter;
        }

        public struct HDTEXTFILTER { 
            public string pszText; 
            public Int32 cchTextMax;
        }

        public struct NMHDR {
            public IntPtr hwndFrom;
            public int idFrom;
            /// <summary>
            /// code carries notification values such as the negative W32_HDN codes.
            /// </summary>
            public int code;
        }

        public struct LVITEM 
        {
            /// <summary>
            /// To change a check box, set mask to LVIF_STATE, stateMask to LVIS_STATEIMAGEMASK and
            /// state to LVITEM_CHECKED or LVITEM_UNCHECKED, then send it with LVM_SETITEMSTATE.
            /// </summary>
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            public uint stateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
            public int iIndent;     
        };

        //An NMLVCUSTOMDRAW structure consists of an NMCUSTOMDRAW structure
        //and list-view fields related to list-view item text and background colors.

        public struct NMLVCUSTOMDRAW 
        {
          public NMCUSTOMDRAW nmcd; 
          public int clrText; 
          public int clrTextBk; 
          public int iSubItem; 
          public UInt32 dwItemType; 
          public int clrFace;     
          public int iIconEffect;   
          public int iIconPhase;
          public int iPartId;
          public int iStateId;
          public RECT rcText;
          public uint uAlign;
        };

        public struct NMCUSTOMDRAW 
        { 
         public NMHDR hdr;
         public int dwDrawStage;
         public IntPtr hdc;
         public RECT rc;
         public int dwItemSpec;
         public int uItemState;
         public IntPtr lItemlParam;
        } ;

        public struct RECT 
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        
        // API Constants to talk to the ListView Control

        public const int WM_LBUTTONDBLCLK     =(0x0203);
        public const int WM_PAINT             =(0x000F);

        // Constants for Setting a ListView Check Box

        public const int LVM_SETITEMSTATE   = (0x1000+43);  // LVM_FIRST
        public const int LVIF_STATE         = 0x0008;
        public const int LVIS_STATEIMAGEMASK= 0xF000;
        /// <summary>
        /// The state image index sits in bits 12 to 15, so 0x2000 selects image 2 and 0x1000
        /// selects image 1.
        /// </summary>
        public const int LVITEM_CHECKED      = 0x2000;      // Checked item
        public const int LVITEM_UNCHECKED    = 0x1000;      // Unchecked item
    }
}
#endregion Win32 Class Definition
