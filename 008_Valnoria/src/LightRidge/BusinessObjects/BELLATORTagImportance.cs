using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents the tag importance
	/// </summary>
    [SymDataTable("TagImportance")]
    public class BELLATORTagImportance : BaseObject
    {
		#region Variables

		/// <summary>
		/// The Identifier
		/// </summary>
		private string _id;

		/// <summary>
		/// The Tag Importance type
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
		public BELLATORTagImportance()
        {
			// Each new tag importance gets a fresh GUID string as its key. A record loaded later
			// through CopyRecord replaces it.
			ID = Guid.NewGuid().ToString();
        }

		#region Properties

		/// <summary>
		/// <para>Represents the identifier</para>
		/// </summary>
	    [SymKeyField("ID")]
		[SymDataField("ID", "ID", "ID", Dock = 0.2)]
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
		/// <para>Represents the tag importance type</para>
		/// </summary>
		[SymDataField("Type", "Type", "Tag Importance", false, 0, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string Type
		{
			get { return _type; }
			set
			{
                // The old value is recorded only when there was one. The first assignment from the
                // constructor or from CopyRecord leaves no update entry.
                if (_type != null && _type != "")
                {
                    // The previous value is stored with the current tick count as its timestamp.
                    MarkForUpdation("Type", "Type", DateTime.Now.Ticks, _type);
                }
				_type = value;
				// The field is marked dirty even when the value does not change.
				SetDirtyFlag("Type");
			}
		}

		/// <summary>
		/// <para>Represents the description</para>
		/// </summary>
		[SymDataField("Description", "Description", "SID_DESCRIPTION", false, 1, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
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
			// DBNull columns are skipped, so the property keeps its current value rather than
			// being cleared.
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
            foreach (IDataParameter param in IParams)
            {
                // Parameters are matched by name with every "@" removed. Names not listed here are
                // left untouched.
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
                // for a database NULL.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
		#endregion
    }
}
