/*
 * Event signature with the usual sender and EventArgs pair.
 */
using System;

namespace Valnoria.CCLibrary.Controls {
    public delegate void ConnectionStateChanged(object sender, EventArgs e);
}
