/*
 * Event signature with sender and EventArgs, shaped like the standard EventHandler.
 */
using System;

namespace Valnoria.CCLibrary.Controls {
    public delegate void ACTConnectionStateChanged(object sender, EventArgs e);
}
