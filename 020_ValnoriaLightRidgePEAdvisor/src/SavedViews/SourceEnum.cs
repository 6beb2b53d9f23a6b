namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
    /// <summary>
    /// Specifies the file source.
    /// </summary>
    public enum SourceEnum
    {
        /// <summary>
        /// Local File
        /// </summary>
        LOCAL,
        /// <summary>
        /// Remote File
        /// </summary>
        REMOTE,
        /// <summary>
        /// LiveData
        /// </summary>
        LIVE,
        /// <summary>
        /// None
        /// </summary>
        NONE
    }
}
