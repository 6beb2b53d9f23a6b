/*
 * Maps one ResultViewTemplate row to an object holding a view name, two axis strings and a child
 * collection of sub-templates. CopyRecord reads a record in and SetData writes it out, and both
 * match on column or parameter names. The ID and the three text setters call SetDirtyFlag on each
 * change. The text setters also pass the previous value to MarkForUpdation once a non-empty one
 * exists.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;


namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORResultViewTemplate.
	/// </summary>
    [SymDataTable("ResultViewTemplate")]
	public class BELLATORResultViewTemplate : Valnoria.BusinessObjects.BaseObject
	{		
		string _id;
		string _viewName;
        string _xAxis;
        string _yAxis;
        BELLATORResultViewSubTemplates _bellatorResultViewSubTemplates;

		public BELLATORResultViewTemplate()
		{
            // Each new instance gets a fresh GUID string as its key, so an object built in code
            // has an ID before any record is copied in. CopyRecord later overwrites it when the
            // row's ID is not null.
            ID = Guid.NewGuid().ToString();
            _bellatorResultViewSubTemplates = new BELLATORResultViewSubTemplates();
		}
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false)]
		public string ID
		{
			get { return _id; }
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
		}

        [SymDataField("ViewName", "ViewName", "SID_VIEWName", true, 0, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
		public string ViewName
		{
			get { return _viewName; }
			set
			{
				// MarkForUpdation runs only when a non-empty value already exists. Assigning
				// "Plan" to a null ViewName skips it; assigning "Plan B" afterwards calls it with
				// the old "Plan" and the current tick count.
				if (_viewName != null && _viewName != "")
					MarkForUpdation("ViewName", "ViewName", DateTime.Now.Ticks, _viewName);
				_viewName = value;
				SetDirtyFlag("ViewName");
			}
		}

        [SymDataField("XAxis", "XAxis", "SID_XAXIS", true, 1, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
        public string XAxis
        {
            get { return _xAxis; }
            set
            {
                if (_xAxis != null && _xAxis != "")
                    MarkForUpdation("XAxis", "XAxis", DateTime.Now.Ticks, _xAxis);
                _xAxis = value;
                SetDirtyFlag("XAxis");
            }
        }

        [SymDataField("YAxis", "YAxis", "SID_YAXIS", true, 2, DisplayTypes.TextBox, DisplayEditTypes.NTextBox)]
        public string YAxis
        {
            get { return _yAxis; }
            set
            {
                if (_yAxis != null && _yAxis != "")
                    MarkForUpdation("YAxis", "YAxis", DateTime.Now.Ticks, _yAxis);
                _yAxis = value;
                SetDirtyFlag("YAxis");
            }
        }
        /// <summary>
        /// Children are linked through this object's ID to their ResultViewTemplateID. The setter
        /// replaces the whole collection without calling SetDirtyFlag.
        /// </summary>
        [SymChildData("ID", typeof(BELLATORResultViewSubTemplates), "ResultViewTemplateID", "ResultViewTemplateID", typeof(BELLATORResultViewSubTemplate))]
        public BELLATORResultViewSubTemplates ResultViewSubTemplates
        {
            get { return _bellatorResultViewSubTemplates; }
            set { _bellatorResultViewSubTemplates = value; }
        }
		public override void CopyRecord(IDataRecord drec)
		{
			// Null columns are skipped, so those properties keep their current values. Every
			// assignment goes through the setters, so loading a record also calls SetDirtyFlag.
			if(drec["ID"]!=DBNull.Value)
				this.ID = (string)drec["ID"];
			if(drec["ViewName"]!=DBNull.Value)
				this.ViewName = (string)drec["ViewName"];
            if (drec["XAxis"] != DBNull.Value)
                this.XAxis = (string)drec["XAxis"];
            if (drec["YAxis"] != DBNull.Value)
                this.YAxis = (string)drec["YAxis"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
            foreach (IDataParameter param in IParams)
            {
                // Parameter names are matched without the @ sign, so "@XAxis" selects the XAxis
                // case. Names with no case keep whatever value they already hold.
                string paramName = param.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "ViewName":
                        param.Value = this.ViewName;
                        break;
                    case "XAxis":
                        param.Value = this.XAxis;
                        break;
                    case "YAxis":
                        param.Value = this.YAxis;
                        break;
                }
                // A null left after the switch, from an unset property or an unmatched parameter,
                // is replaced with DBNull.Value, the form data providers take for SQL NULL.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
		}
	}
}
