/*
 * Maps one row of the WebUser table onto an object that holds a login name and password under a
 * GUID key. CopyRecord loads the three columns through the setters, which mark each field dirty,
 * and SetData copies the same values back into command parameters for saving. Each new object
 * starts with a fresh GUID string as its ID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	[Valnoria.BusinessObjects.SymDataTable("WebUser")]
	public class BELLATORWebUser:BaseObject
	{
		#region Member variables

		private string _Id;
		private string _webUser;
		private string _webPassword;
		private string _timeID;
		private string _userID;
		#endregion
        
		#region Constructors

		public BELLATORWebUser()
		{
			ID=Guid.NewGuid().ToString();
		}
		#endregion

		#region Public Members
       
        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.DateTime, Valnoria.Globals.Enums.DisplayEditTypes.ReadOnly)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _Id; }
            set { _Id = value; SetDirtyFlag("ID"); }
        }
        
        [SymDataField("WebUser", "WebUser", "WebUser", true, 0, Valnoria.Globals.Enums.DisplayTypes.Label, Valnoria.Globals.Enums.DisplayEditTypes.Editable)]
        public string WebUser
        {
            get { return _webUser; }
            set { _webUser = value; SetDirtyFlag("WebUser"); }
        }
        
        [SymDataField("WebPassword", "WebPassword", "WebPassword", false, 0, Valnoria.Globals.Enums.DisplayTypes.Label, Valnoria.Globals.Enums.DisplayEditTypes.Editable)]
        public string WebPassword
        {
            get { return _webPassword; }
            set { _webPassword = value; SetDirtyFlag("WebPassword"); }
        }		
        
		/// <summary>
		/// Only the ID, WebUser and WebPassword columns are read. A DBNull column leaves that
		/// property unchanged, so an unloaded ID keeps the constructor's GUID. A non-null value
		/// that is not a string throws InvalidCastException.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
            if (drec["ID"] != DBNull.Value)
                this.ID = (string)drec["ID"];

            if (drec["WebUser"] != DBNull.Value)
                this.WebUser = (string)drec["WebUser"];

            if (drec["WebPassword"] != DBNull.Value)
                this.WebPassword = (string)drec["WebPassword"];           
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter parameter in IParams)
			{
				String paramName=parameter.ParameterName.Replace("@","");
				
				switch(paramName)
				{
                    case "ID":
                        parameter.Value = this.ID;
                        break;
                    case "WebUser":
                        parameter.Value = this.WebUser;
                        break;
                    case "WebPassword":
                        parameter.Value = this.WebPassword;
                        break;                                     
				}
				// A null value is turned into DBNull so the provider writes SQL NULL.
				if (parameter.Value == null)
					parameter.Value = System.DBNull.Value;
			}
		}

		#endregion

	}
}
