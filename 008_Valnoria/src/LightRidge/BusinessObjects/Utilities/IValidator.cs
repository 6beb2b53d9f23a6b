/*
 * Declares one method that validates a value passed as object.
 */
namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
    public interface IValidator
    {
        void Validate(object bellatorSiteCompPropValue);
    }
}
