/*
 * Event signature with sender and EventArgs, matching the other connection-state delegates.
 */
using System;

namespace Valnoria.CCLibrary.Controls {
    public delegate void LNKConnectionStateChanged(object sender, EventArgs e);
}
