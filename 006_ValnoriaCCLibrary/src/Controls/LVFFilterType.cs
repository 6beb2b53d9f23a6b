/*
 * Comparison operators a filter condition can apply: equality, inequality and the four orderings.
 */
using System.Windows.Forms;

namespace Valnoria.CCLibrary.Controls {
    public enum LVFFilterType 
    {
        Equal, NotEqual, Greater, GreaterEqual, Less, LessEqual
    }
}
