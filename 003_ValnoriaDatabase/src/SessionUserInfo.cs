 namespace Valnoria.Database
{
    using Valnoria.Globals.Enums;

    /// <summary>
    /// Holds a per-session flag for ignoring the user ID. It defaults to false.
    /// </summary>
    public class SessionUserInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether [ignore user ID].
        /// </summary>
        /// <value><c>true</c> if [ignore user ID]; otherwise, <c>false</c>.</value>
        public bool IgnoreUserID
        {
            get { return _ignoreUserID; }
            set { _ignoreUserID = value; }
        }
        private bool _ignoreUserID = false;
    }
}
