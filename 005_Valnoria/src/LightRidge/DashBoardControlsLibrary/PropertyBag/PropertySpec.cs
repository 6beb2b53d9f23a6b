/*
 * Declares the delegate type for handlers that receive PropertySpecEventArgs.
 */
namespace Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag
{
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
