using System;
using System.Runtime.InteropServices;

namespace Valnoria.CCLibrary.Controls 
{
    /// <summary>
    /// Summary description for ToolBarEvents.
    /// </summary>
    [ComVisible(false)]
    public delegate void ToolbarButtonClick( 
                int ButtonIndex, 
                String ButtonText);
}
