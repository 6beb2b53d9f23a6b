/*
 * Defines three named integer values, 0 through 2, with Word as the zero default.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public enum DescriptorType
    {
        Word = 0,
        ToEOL = 1,
        ToCloseToken = 2,
    }
}
