namespace Valnoria.CCLibrary.Common 
{
    /// <summary>
    /// Summary description for OverrideState.
    /// </summary>
    public enum Overrides
    {
        /// <summary>
        /// Order gives the values TRUSTED 0, TEMPTRUSTED 1 and NONE 2.
        /// </summary>
        TRUSTED,    // Override State Trusted
        TEMPTRUSTED,// Override State Temporarily Trusted
        NONE,       // Doesn't exist in JDC
    }
}
