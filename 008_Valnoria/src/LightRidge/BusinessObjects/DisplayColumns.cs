namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Column positions of a business object's fields in its grid, used as a SymDataField
    /// display index.
    /// </summary>
    public enum DisplayColumns
    {
        THREE = 3,
    }
}
