/*
 * Defines three named integer values, 0 through 2, with WholeWord as the zero default.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public enum DescriptorRecognition
    {
        WholeWord = 0,
        StartsWith = 1,
        Contains = 2,
    }
}
