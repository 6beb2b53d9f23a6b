using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;

namespace Valnoria.LightRidge.DashBoardControlsLibrary.Controls
{
    /// <summary>
    /// Summary description for IDashBoardControl.
    /// </summary>
    public interface IDashBoardControl
    {
        /// <summary>
        /// Rebuilds PT from the control's current properties.
        /// </summary>
        void SetPropertyTable();

        /// <summary>
        /// Property Table
        /// </summary>
        PropertyTable PT		{ get; set;}

        /// <summary>
        /// Width of the RC
        /// </summary>
        float GetControlWidth();

        /// <summary>
        /// Height of the RC
        /// </summary>
        float GetControlHeight();
    }
}
