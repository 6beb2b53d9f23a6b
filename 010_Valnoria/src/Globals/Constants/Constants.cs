namespace Valnoria.Globals
{
    /// <summary>
    /// Values shared by the business objects.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Width of a grid column as a share of the grid.
        /// </summary>
        public const double DEFAULT_CTRL_WIDTH = 0.2;

        /// <summary>
        /// Prefix of the names of the query parameters.
        /// </summary>
        public const string IPARAM = "@";

        /// <summary>
        /// Form of the time stamps written to the TID columns.
        /// </summary>
        public const string DEFAULT_DATETIMEFORMAT_WITH_24HSEC = "MM-dd-yyyy HH:mm:ss";
    }
}
