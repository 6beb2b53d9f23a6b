/*
 * Choice between three-dimensional and flat drawing of a control.
 */
namespace  Valnoria.CCLibrary.Common 
{
    public enum DrawStyle 
    {
        Draw3D,
        DrawFlat, 
    }
}
