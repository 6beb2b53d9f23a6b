/*
 * Two-value marker that tells odd positions from even ones.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Valnoria.CCLibrary.Common 
{
    public enum ColorSequence 
    {
        ODD,
        EVEN,    
    }
}
