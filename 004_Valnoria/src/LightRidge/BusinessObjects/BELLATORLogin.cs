/*
 * Maps a row of the Login table to BELLATORLogin and groups logins in BELLATORLogins. CopyRecord
 * copies the non-null columns of a data record into the properties. SetData fills command
 * parameters named after the same columns. The two login time fields pass through SymConverter in
 * both directions. BELLATORLogins keeps two Hashtables, one by UserID and one by UserName, filled
 * by its ItemAdded handler and read by the two lookup methods, which return null when nothing
 * matches.
 */
using System;
using System.Data;

//Namespace to place all classes related to a particular UI
//Having the same namespace for all entities would help easie clean up and also uniformity.
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria.Globals.Enums;
    using Valnoria.BusinessObjects;

    // Put the SymDataTable attribute to specify that all the fields are mapped to corresponding columns
    [SymDataTable("Login")]
    public class BELLATORLogin : BaseObject
    {
        #region private member variables
        private string _userId;
        private string _userName;
        private string _passWord;
        /// <summary>
        /// _lastLogin, _timeID and _currtimeID are DateTime values, so until set they hold
        /// DateTime.MinValue, never null.
        /// </summary>
        private DateTime _lastLogin;
        private string _lastLoginIp;
        private int _lastDataSetUsed;
        private DateTime _timeID;
        private DateTime _currtimeID;
        private bool _isLoggedIn;
        private string _ModePermission;
        private BELLATORUserRoleMappings _userRole;
       
        #endregion

        /// <summary>
        /// _userRole starts as an empty BELLATORUserRoleMappings; UserID gets no default and stays
        /// null until it is set or loaded.
        /// </summary>
        public BELLATORLogin()
        {
            _userRole = new BELLATORUserRoleMappings();
        }

        #region Properties public 

        /// <summary>
        /// UserID is the key field, so it also keys idHash in BELLATORLogins; changing it after the
        /// login is added leaves the map under the old id.
        /// </summary>
        [SymDataField("UserID", "UserID", "UserID", false, 0, DisplayTypes.DTY_STRING, DisplayEditTypes.DET_UNEDITABLE)]
        [SymKeyField("UserID")]
        public string UserID
        {
            get { return this._userId; }
            set
            {
                this._userId = value;
                SetDirtyFlag("UserID");
            }
        }
        
        [SymDataField("UserName", "UserName", "UserName", true, 0, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_EDITABLE)]
        public string UserName
        {
            get { return this._userName; }
            set
            {
                this._userName = value;
                SetDirtyFlag("UserName");
            }
        }
        /// <summary>
        /// The column is named Passwd while the property is PassWord; the attribute, the dirty
        /// flag, CopyRecord and SetData all use the column name Passwd.
        /// </summary>
        [SymDataField("Passwd", "PassWord", "PassWord", true, 1,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_EDITABLE)]
        public string PassWord
        {
            get
            {
                return this._passWord;
            }
            set
            {
                this._passWord = value;
                SetDirtyFlag("Passwd");
            }
        }

        [SymDataField("LastLogin", "LastLogin", "LastLogin", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public DateTime LastLogin
        {
            get
            {
                return this._lastLogin;
            }
            set
            {
                this._lastLogin = value;
                SetDirtyFlag("LastLogin");
            }
        }

        [SymDataField("LastLoginIP", "LastLoginIP", "LastLoginIP", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public string LastLoginIP
        {
            get
            {
                return this._lastLoginIp;
            }
            set
            {
                this._lastLoginIp = value;
                SetDirtyFlag("LastLoginIP");
            }
        }

        /// <summary>
        /// An int, so it reads as 0 until set or loaded.
        /// </summary>
        [SymDataField("LastDataSetUsed", "LastDataSetUsed", "LastDataSetUsed", false, 3,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public int LastDataSetUsed
        {
            get
            {
                return this._lastDataSetUsed;
            }
            set
            {
                this._lastDataSetUsed = value;
                SetDirtyFlag("LastDataSetUsed");
            }
        }

        [SymDataField("LoginDateTime", "LoginDateTime", "LoginDateTime", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public DateTime LoginDateTime
        {
            get
            {
                return this._timeID;
            }
            set
            {
                this._timeID = value;
                SetDirtyFlag("LoginDateTime");
            }
        }

        [SymDataField("CurrentDateTime", "CurrentDateTime", "CurrentDateTime", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public DateTime CurrentDateTime
        {
            get
            {
                return this._currtimeID;
            }
            set
            {
                this._currtimeID = value;
                SetDirtyFlag("CurrentDateTime");
            }
        }

        [SymDataField("IsLoggedIn", "IsLoggedIn", "IsLoggedIn", false, 0,
            DisplayTypes.DTY_YESNO, DisplayEditTypes.DET_UNEDITABLE)]
        public bool IsLoggedIn
        {
            get
            {
                return this._isLoggedIn;
            }
            set
            {
                this._isLoggedIn = value;
                SetDirtyFlag("IsLoggedIn");
            }
        }

        [SymDataField("ModePermission", "ModePermission", "ModePermission", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public string ModePermission
        {
            get
            {
                return this._ModePermission;
            }
            set
            {
                this._ModePermission = value;
                SetDirtyFlag("ModePermission");
            }
        }
        #endregion

        /// <summary>
        /// Columns holding DBNull are skipped and keep the current value. UserID, UserName, Passwd,
        /// LastLogin, LastLoginIP, LastDataSetUsed, IsLoggedIn and ModePermission are cast
        /// directly, so each column must already hold the matching .NET type or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["UserID"] != System.DBNull.Value)
            {
                UserID = (string)drec["UserID"];
            }
            if (drec["UserName"] != System.DBNull.Value)
            {
                UserName = (string)drec["UserName"];
            }
            if (drec["Passwd"] != System.DBNull.Value)
            {
                PassWord = (string)drec["Passwd"];
            }
            if (drec["LastLogin"] != System.DBNull.Value)
            {
                LastLogin = (DateTime)drec["LastLogin"];
            }
            if (drec["LastLoginIP"] != System.DBNull.Value)
            {
                LastLoginIP = (string)drec["LastLoginIP"];
            }
            if (drec["LastDataSetUsed"] != System.DBNull.Value)
            {
                LastDataSetUsed = (int)drec["LastDataSetUsed"];
            }
            if (drec["LoginDateTime"] != System.DBNull.Value)
            {
                // Unlike the other columns, LoginDateTime goes through SymConverter, given the
                // column value's runtime type and the property's type (DateTime), and only the
                // result is cast; CurrentDateTime below is read the same way.
                LoginDateTime = (DateTime)SymConverter.Convert(drec["LoginDateTime"].GetType(), drec["LoginDateTime"],
                    LoginDateTime.GetType());
            }
            if (drec["CurrentDateTime"] != System.DBNull.Value)
            {
                CurrentDateTime = (DateTime)SymConverter.Convert(drec["CurrentDateTime"].GetType(), drec["CurrentDateTime"],
                    CurrentDateTime.GetType()); 
            }
            if (drec["IsLoggedIn"] != System.DBNull.Value)
            {
                IsLoggedIn = (bool)drec["IsLoggedIn"];
            }
            if (drec["ModePermission"] != System.DBNull.Value)
            {
                ModePermission = (string)drec["ModePermission"];
            }
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            // Loops through the passed in collection and sees if a column name
            // maps to a property name. If it does, sets the value
            string paramname;
            foreach (IDataParameter idp in IParams)
            {
                // Strips every '@', so "@Passwd" becomes "Passwd" and matches the PassWord case
                // below; the match is case-sensitive.
                paramname = idp.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "UserID":
                        idp.Value = UserID;
                        break;
                    case "UserName":
                        idp.Value = UserName;
                        break;
                    case "Passwd":
                        idp.Value = PassWord;
                        break;
                    case "LastLogin":
                        // LastLogin is sent as a DateTime, while LoginDateTime and CurrentDateTime
                        // below are converted to string first.
                        idp.Value = LastLogin;
                        break;
                    case "LastLoginIP":
                        idp.Value = LastLoginIP;
                        break;
                    case "LastDataSetUsed":
                        idp.Value = LastDataSetUsed;
                        break;
                    case "LoginDateTime":
                        // SymConverter is asked for a string from the DateTime, so this parameter
                        // receives the converted value rather than a DateTime; an unset time is
                        // converted from DateTime.MinValue.
                        idp.Value = SymConverter.Convert(typeof(DateTime), 
                            LoginDateTime, typeof(string));
                        break;
                    case "CurrentDateTime":
                        idp.Value = SymConverter.Convert(typeof(DateTime), 
                            CurrentDateTime, typeof(string));
                        break;
                    case "IsLoggedIn":
                        idp.Value = IsLoggedIn;
                        break;
                    case "ModePermission":
                        idp.Value = ModePermission;
                        break;
                }
                // The date, int and bool properties sent directly are boxed and never null, so
                // mainly null strings or unmatched parameters become DBNull.Value here.
                if(idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }
    }

    /// <summary>
    /// Typed collection of logins with two lookup maps; the constructor attaches the handler that
    /// fills them.
    /// </summary>
    public class BELLATORLogins : CustomCollection
    {
        // Added maps - useful for retrieving entities quickly
        private System.Collections.Hashtable idHash = new System.Collections.Hashtable();
        /// <summary>
        /// Keyed by UserName, separately from idHash, so a login can be found by either its ID or
        /// its name.
        /// </summary>
        private System.Collections.Hashtable userNameHash = new System.Collections.Hashtable();
        public BELLATORLogins()
            : base()
        {
            this.ItemType = typeof(BELLATORLogin);
            this.ItemAdded += new System.EventHandler(this.BELLATORLogins_ItemAdded);
        }
        public new BELLATORLogin this[int index]
        {
            get { return (BELLATORLogin)base[index]; }
            set { base[index] = value; }
        }
        public new BELLATORLogins GetChanges()
        {
            return (BELLATORLogins)base.GetChanges();
        }
        /// <summary>
        /// Each map keeps only the first login for a key. For example, two logins with the same
        /// UserName both sit in the list and in idHash, but the name lookup returns the one added
        /// first. The two checks are independent, so a login whose UserID is already mapped can
        /// still enter userNameHash.
        /// </summary>
        private void BELLATORLogins_ItemAdded(Object sender, System.EventArgs e)
        {
            BELLATORLogin login = sender as BELLATORLogin;
            if (login != null && !this.idHash.Contains(login.UserID))
                this.idHash.Add(login.UserID, login);
            if (login != null && !this.userNameHash.Contains(login.UserName))
                this.userNameHash.Add(login.UserName, login);
        }

        /// <summary>
        /// Returns null when the id is not mapped; a null id makes the Hashtable throw
        /// ArgumentNullException, which is caught and turned into null.
        /// </summary>
        public BELLATORLogin GetBELLATORLoginObjFromID(string sID)
        {
            try
            {
                return (BELLATORLogin)this.idHash[sID];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup through userNameHash. Keys use default string equality, so "Admin" and
        /// "admin" are different names.
        /// </summary>
        public BELLATORLogin GetBELLATORLoginObjFromName(string userName)
        {
            try
            {
                return (BELLATORLogin)this.userNameHash[userName];
            }
            catch
            {
                return null;
            }
        }
    }
}
