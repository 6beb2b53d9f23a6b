/*
 * Collection callback that receives a position and the object at it; ComVisible(false) hides it
 * from COM.
 */
using System;
using System.Runtime.InteropServices;

namespace Valnoria.CCLibrary.Common 
{
    [ComVisible(false)]
    public delegate void CollectionChange(int index, Object value);
}
