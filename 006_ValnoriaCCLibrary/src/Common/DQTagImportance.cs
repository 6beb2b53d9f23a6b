namespace Valnoria.CCLibrary.Common 
{
    /// <summary>
    /// Summary description for DQTagImportance.
    /// </summary>
    public enum DQTagImportance
    {
        /// <summary>
        /// The values count up from zero, so a lower number means higher importance.
        /// </summary>
        VHIGH = 0,  // Highest Importance to be set in Message Queueing, Rationalization and persistance to Database
        HIGH,       // HIGH Importance Message
        MEDIUM,     // MEDIUM Message
        NONE,       // No Importance can be set

    }
}
