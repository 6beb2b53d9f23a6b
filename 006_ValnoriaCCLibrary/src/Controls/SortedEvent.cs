using System;

namespace Valnoria.CCLibrary.Controls {
    /// <summary>
    /// Used for communication with the Datagrid in the MasterTab
    /// </summary>
    public delegate void SortedEvent (object sender, System.EventArgs e);
}
