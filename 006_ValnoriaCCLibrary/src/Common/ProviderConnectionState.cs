namespace Valnoria.CCLibrary.Common {
    /// <summary>
    /// Summary description for ProviderConnectionStatus.
    /// </summary>
    public enum ProviderConnectionState
    {
        /// <summary>
        /// The values count up from zero, from DOWN 0 to OVERRIDE 4.
        /// </summary>
        DOWN,
        UP,
        ACTIVE,
        INTERIM,
        OVERRIDE
    }
}
