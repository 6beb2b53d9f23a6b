/*
 * Declares the handler signature for events carrying PropertySpecEventArgs from a sender.
 */
namespace Valnoria.Lightridge.LRRUI
{
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
