namespace Valnoria.Scripting
{
    /// <summary>
    /// The script languages a VsaScriptingHost is created for. The formula scripts the product
    /// writes (see the template in ScriptEditor) are in the JScript .NET form whichever name the
    /// caller gives, so every language name runs through the same JScriptTranslator.
    /// </summary>
    public enum VsaScriptingLanguages
    {
        VBASIC,
        VISUALBASIC,
        JScript
    }
}
