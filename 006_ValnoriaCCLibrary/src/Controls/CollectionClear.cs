using System.Runtime.InteropServices;

namespace Valnoria.CCLibrary.Controls 
{
    /// <summary>
    /// Summary description for CollectionEvents.
    /// </summary>
    [ComVisible(false)]
    public delegate void CollectionClear();

}
