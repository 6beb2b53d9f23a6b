/*
 * Delegate for change notices that carry the sender and the changed property's name.
 */
namespace Valnoria.BusinessObjects
{
	public delegate void PropertyChanged(object sender, string propertyName);
}
