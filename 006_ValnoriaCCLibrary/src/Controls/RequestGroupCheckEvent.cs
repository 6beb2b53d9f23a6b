using System;

namespace Valnoria.CCLibrary.Controls {
    /// <summary>
    /// Used for communication with the Datagrid in the MasterTab
    /// </summary>
    public delegate void RequestGroupCheckEvent(object sender, System.EventArgs e);
}
