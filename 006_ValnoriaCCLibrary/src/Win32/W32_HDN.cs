/*
 * Header notification codes that arrive in NMHDR.code. All are negative, counting down from
 * HDN_FIRST = -300, and they come in ANSI (A) and Unicode (W) forms for item, divider, tracking
 * and drag events, plus filter notifications.
 */
namespace Valnoria.CCLibrary.Win32 
{
    public enum W32_HDN 
    {
        HDN_FIRST = (0 - 300),
        /// <summary>
        /// Each W code lies 20 below its A twin: HDN_ITEMCLICKA is -302 and HDN_ITEMCLICKW is -322.
        /// </summary>
        HDN_ITEMCHANGINGA = (HDN_FIRST-0),
        HDN_ITEMCHANGINGW = (HDN_FIRST-20),
        HDN_ITEMCHANGEDA = (HDN_FIRST-1),
        HDN_ITEMCHANGEDW = (HDN_FIRST-21),
        HDN_ITEMCLICKA = (HDN_FIRST-2),
        HDN_ITEMCLICKW = (HDN_FIRST-22),
        HDN_ITEMDBLCLICKA = (HDN_FIRST-3),
        HDN_ITEMDBLCLICKW = (HDN_FIRST-23),
        HDN_DIVIDERDBLCLICKA = (HDN_FIRST-5),
        HDN_DIVIDERDBLCLICKW = (HDN_FIRST-25),
        HDN_BEGINTRACKA = (HDN_FIRST-6),
        HDN_BEGINTRACKW = (HDN_FIRST-26),
        HDN_ENDTRACKA = (HDN_FIRST-7),
        HDN_ENDTRACKW = (HDN_FIRST-27),
        HDN_TRACKA = (HDN_FIRST-8),
        HDN_TRACKW = (HDN_FIRST-28),
        HDN_GETDISPINFOA = (HDN_FIRST-9),   // obsolete, comctl32 will never send this
        HDN_GETDISPINFOW = (HDN_FIRST-29),  // obsolete, comctl32 will never send this
        HDN_BEGINDRAG = (HDN_FIRST-10),
        HDN_ENDDRAG = (HDN_FIRST-11),
        HDN_FILTERCHANGE = (HDN_FIRST-12),
        HDN_FILTERBTNCLICK = (HDN_FIRST-13)
    }
}
