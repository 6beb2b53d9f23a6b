/*
 * Declares a callback signature carrying a sender object and a collection name as text.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public delegate void CollectionChanged(object sender, string collectionName);
}
