/*
 * One filter condition: a column index, a comparison operator, the value's data kind and its text,
 * visible only inside the library.
 */
using System;
using System.Windows.Forms;

namespace Valnoria.CCLibrary.Controls {
    internal struct LVFFilter 
    {
        internal int Column;
        internal LVFFilterType Compare;
        internal LVFDataType Type;
        internal string Text;
    }

}
