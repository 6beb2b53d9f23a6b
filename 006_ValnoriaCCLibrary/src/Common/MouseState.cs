/*
 * Whether the mouse pointer is over a control or outside it.
 */
namespace Valnoria.CCLibrary.Common 
{
    public enum MouseState 
    {
        Over,
        Out
    }
}
