/*
 * Parameterless callback for a cleared collection; ComVisible(false) keeps it out of COM.
 */
using System.Runtime.InteropServices;

namespace Valnoria.CCLibrary.Common 
{
    [ComVisible(false)]
    public delegate void CollectionClear();  
}
