namespace Valnoria.CCLibrary.Win32 
{
    public enum W32_HDFT 
    {
        /// <summary>
        /// The low values say the data type, and HDFT_HASNOVALUE is a flag ORed on.
        /// </summary>
        HDFT_ISSTRING       = 0x0000,    // pvFilter is LP_TEXT_FILTER data struct
        HDFT_ISNUMBER       = 0x0001,    // pvFilter is LP_NUMERIC_TEXT_FILTER
        HDFT_HASNOVALUE     = 0x8000,    // Clear whatever's there before
    }
}
