using System;

namespace Valnoria.CCLibrary.Controls {
    /// <summary>
    /// Filter Delegate.
    /// </summary>
    public delegate void FilterDelegate( string [] filterTxt );
}
