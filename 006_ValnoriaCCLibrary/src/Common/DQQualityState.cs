namespace Valnoria.CCLibrary.Common 
{
    /// <summary>
    /// Summary description for DQQUalityState.
    /// </summary>
    public enum DQQualityState
    {
        /// <summary>
        /// The values count up from zero in this order.
        /// </summary>
        GOOD,       // Quality State is Good
        BAD,        // Quality State is Severely Degraded
        NONE,       // Default Quality State, i.e. no state available
    }
}
