/*
 * Callback taking an index and the affected object; ComVisible(false) hides it from COM.
 */
using System;
using System.Runtime.InteropServices;

namespace Valnoria.CCLibrary.Controls 
{
    [ComVisible(false)]
    public delegate void  CollectionChange(int index, Object value);
}   
