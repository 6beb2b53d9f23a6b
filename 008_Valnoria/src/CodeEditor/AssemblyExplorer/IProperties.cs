/*
 * Declares a one-method contract that hands an arbitrary object to an implementer.
 */
namespace Valnoria.CodeEditor.AssemblyExplorer
{
    internal interface IProperties
    {
        void SetObject(object val);
    }
}
