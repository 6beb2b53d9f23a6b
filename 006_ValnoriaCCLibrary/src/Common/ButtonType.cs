/*
 * Kinds of toolbar button: ordinary Standard items or Seperator lines, which ToolBarMenuPanel lays
 * out as rows.
 */
namespace Valnoria.CCLibrary.Common 
{
    public enum ButtonType 
    {
        Standard,
        Seperator
    }
}
