/*
 * Holds backup settings as plain values: three backup paths, whether to copy to the remote path on
 * an interval, the interval with its time unit, and the time of the last remote backup.
 */
using System;

namespace Valnoria.LightRidge.Options.Backup
{
    /// <summary>
    /// Serializable, with a public parameterless constructor and read-write properties, so the
    /// whole object can be stored and restored as a unit.
    /// </summary>
    [Serializable]
    public class BackupSet
    {
        /// <summary>
        /// All string settings start as empty strings rather than null. No property validates a
        /// path or a value.
        /// </summary>
        private string _primaryBackupPath = "";
      
        private string _remoteBackUpPath = "";
        private string _auxiliaryBackUpPath = "";
        private bool _backuptoRemoteBackupPathonInterval = false;
        /// <summary>
        /// The interval, its unit and the last backup time are kept as text, so any parsing or
        /// checking of them happens in the code that reads this object.
        /// </summary>
        private string _backupInterval = "";
        private string _lastRemoteBackupDatetime = "";
        private string _timeUnit = "";

        public BackupSet()
        {
        }

        public string PrimaryBackupPath
        {
            get { return _primaryBackupPath; }
            set { _primaryBackupPath = value; }
        }

        public string AuxiliaryBackUpPath
        {
            get { return _auxiliaryBackUpPath; }
            set { _auxiliaryBackUpPath = value; }
        }

        public string RemoteBackUpPath
        {
            get { return _remoteBackUpPath; }
            set { _remoteBackUpPath = value; }
        }

        public bool BackuptoRemoteBackupPathonInterval
        {
            get { return _backuptoRemoteBackupPathonInterval; }
            set { _backuptoRemoteBackupPathonInterval = value; }
        }

        public string BackupInterval
        {
            get { return _backupInterval; }
            set { _backupInterval = value; }
        }

        public string LastRemoteBackupDatetime
        {
            get { return _lastRemoteBackupDatetime; }
            set { _lastRemoteBackupDatetime = value; }
        }
        public string TimeUnit
        {
            get { return _timeUnit; }
            set { _timeUnit = value; }
        }
    }
}
