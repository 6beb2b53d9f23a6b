using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents the attribute health
	/// </summary>
    [SymDataTable("Status")]
    public class BELLATORStatus : BaseObject
    {
		#region Variables

		/// <summary>
		/// The Identifier
		/// </summary>
		private string _id;

		/// <summary>
		/// The Status type
		/// </summary>
		private string _type;

		/// <summary>
		/// The description
		/// </summary>
		private string _description;

		#endregion

		/// <summary>
		/// <para>Constructor</para>
		/// </summary>
		public BELLATORStatus()
        {
			// Each new status gets a fresh GUID string as its key. A record loaded later through
			// CopyRecord replaces it.
			ID = Guid.NewGuid().ToString();
        }

		#region Properties

		/// <summary>
		/// <para>Represents the identifier</para>
		/// </summary>
		[SymDataField("ID", "ID", "ID", Dock = 0.2)]
		[SymKeyField("ID")]
		public string ID
		{
			get { return _id; }
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
		}

		/// <summary>
		/// <para>Represents the status type</para>
		/// </summary>
		[SymDataField("Type", "Type", "Status", false, 0, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string Type
		{
			get { return _type; }
			set
			{
                // The old value is recorded only when there was one. The first assignment from the
                // constructor or from CopyRecord therefore leaves no update entry, while later
                // edits do.
                if (_type != null && _type != "")
                {
                    // The previous value goes in with the current tick count, so that entries made
                    // for the same field can be told apart by time.
                    MarkForUpdation("Type", "Type", DateTime.Now.Ticks, _type);
                }
				_type = value;
				// The field is marked dirty even if the new value equals the old one.
				SetDirtyFlag("Type");
			}
		}

		/// <summary>
		/// <para>Represents the description</para>
		/// </summary>
		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string Description
		{
			get { return _description; }
			set
			{
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
				_description = value;
				SetDirtyFlag("Description");
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// For copying the values from the record to variable names
		/// </summary>
		/// <param name="drec"> IDataRecord</param>
		/// <returns> void</returns>
		public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns are skipped, so the property keeps its current value, such as the
			// GUID from the constructor.
			if (drec["ID"] != DBNull.Value)
				ID = (string)drec["ID"];
			if (drec["Type"] != DBNull.Value)
				Type = (string)drec["Type"];
			if (drec["Description"] != DBNull.Value)
				Description = (string)drec["Description"];
		}

        /// <summary>
        /// For setting the objects into parameters
        /// </summary>
        /// <param name="IParams"> IDataParameterCollection</param>
        /// <returns> void</returns>
        public override void SetData(IDataParameterCollection IParams)
        {
            // Parameters are matched by name with every "@" removed, so "@Type" and "Type" both
            // fill from Type. Names not listed here keep whatever value they already had.
            foreach (IDataParameter param in IParams)
            {
                string strParam = param.ParameterName.Replace("@", "");
                switch (strParam)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "Type":
                        param.Value = Type;
                        break;
                    case "Description":
                        param.Value = Description;
                        break;
                }
                // A null property value becomes DBNull, because ADO.NET providers expect DBNull
                // rather than null for a database NULL.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }

		#endregion
    }
}
