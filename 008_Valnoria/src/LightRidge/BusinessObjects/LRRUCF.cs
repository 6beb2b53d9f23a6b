/*
 * Represents one unit conversion row of the UCF table, linking a FromUnit and a ToUnit through a
 * conversion formula, and maps it to and from the database like the other entities here. The
 * formula is held twice. ConversionFormula is the stored ID string, and ConversionFormulaObj is a
 * BELLATORFormula whose FormulaChanged event copies its ID into ConversionFormula. The constructor
 * creates a GUID ID and a new formula object and subscribes to that event. LRRUCFs indexes these
 * objects by FromUnit|ToUnit and by ID when they are added.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using System.Drawing.Design;
using System.ComponentModel;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// It represents the  UCF entity.
    /// </summary>
    [SymDataTable("UCF")]
    public class LRRUCF : BaseObject
    {
        #region Properties

        /// <summary>
        /// The ID setter stores the value without a dirty flag, so the GUID assigned in the
        /// constructor does not mark the object dirty.
        /// </summary>
        private string _id;
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Default, DisplayEditTypes.Readonly)]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;

            }
        }

        private string _fromUnit;
        /// <summary>
        /// Indicates FromUnit.
        /// </summary>
        [SymDataField("FromUnit", "FromUnit", "SID_FROMUNIT", true, 0, DisplayTypes.ForeignKey, DisplayEditTypes.Readwrite)]
        [SymForeignKeyField("FromUnit", typeof(LRRUOMs), "Name", "ID")]
        public string FromUnit
        {
            get { return _fromUnit; }
            set
            {
               // The prior value is recorded only when it is non-empty, and the field is then
               // always marked dirty. ToUnit follows the same steps.
               if (_fromUnit != null && _fromUnit != "")
                {
                    MarkForUpdation("FromUnit", "FromUnit", DateTime.Now.Ticks, _fromUnit);
                }
                _fromUnit = value;
                SetDirtyFlag("FromUnit");

            }
        }

        private string _toUnit;
        /// <summary>
        /// Indicates ToUnit.
        /// </summary>
        [SymDataField("ToUnit", "ToUnit", "SID_TOUNIT", true, 1, DisplayTypes.ForeignKey, DisplayEditTypes.Readwrite)]
        [SymForeignKeyField("ToUnit", typeof(LRRUOMs), "Name", "ID")]
        public string ToUnit
        {
            get { return _toUnit; }
            set
            {
                if (_toUnit != null && _toUnit != "")
                {
                    MarkForUpdation("ToUnit", "ToUnit", DateTime.Now.Ticks, _toUnit);
                }
                _toUnit = value;
                SetDirtyFlag("ToUnit");

            }
        }

        private string _conversionFormula;
        /// <summary>
        /// Indicates ConversionFormula.
        /// </summary>
        [SymDataField("ConversionFormula", "ConversionFormula", "ConversionFormula", false, 96, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH * 4, typeof(BELLATORFormula))]
        public string ConversionFormula
        {
            get { return _conversionFormula; }
            set
            {
                // A null assignment is ignored entirely, so the stored formula ID cannot be set
                // back to null through this setter.
                if (value != null)
                {
                    _conversionFormula = value;
                    SetDirtyFlag("ConversionFormula");
                }
            }
        }

        private BELLATORFormula _conversionFormulaObj = null;
        /// <summary>
        /// Marked with SymViewField rather than SymDataField, and SetData has no case for it, so
        /// only its ID reaches the database, through ConversionFormula. The EditorAttribute names
        /// the UITypeEditor that property grids use to edit it.
        /// </summary>
        [EditorAttribute(typeof(Valnoria.LightRidge.BusinessObjects.TypeEditors.BELLATORConversionFormulaEditor), typeof(UITypeEditor))]
        [SymViewField("ConversionFormulaObj", "ConversionFormulaObj", "SID_CONVERSIONFORMULA", true, 32, DisplayTypes.Object, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH * 4, typeof(BELLATORFormula))]
        public BELLATORFormula ConversionFormulaObj
        {
            get { return _conversionFormulaObj; }
            set
            {
                // A null value is ignored, so the formula object created by the constructor is
                // never cleared through this setter.
                if (value != null)
                {
                    _conversionFormulaObj = value;
                    //Need to update if the referenced formula changes
                    ConversionFormula = _conversionFormulaObj.ID;
                    // Removing before adding keeps the handler attached to the new object only
                    // once, even if the same object is assigned again; assigning it twice still
                    // leaves one subscription.
                    _conversionFormulaObj.FormulaChanged -= new EventHandler(ConversionFormulaObj_FormulaChanged);
                    _conversionFormulaObj.FormulaChanged += new EventHandler(ConversionFormulaObj_FormulaChanged);
                    SetDirtyFlag("ConversionFormulaObj");
                }

            }
        }

        private bool _base;
        /// <summary>
        /// Indicates Base.
        /// </summary>
        [SymDataField("Base", "Base", "SID_BASE", false, 3, DisplayTypes.Bool, DisplayEditTypes.Readwrite)]
        public bool Base
        {
            get { return _base; }
            set
            {

                // Bool fields always record their prior value, including the default false on the
                // first assignment, since there is no empty check like the one in the string
                // setters. IsDynamic follows the same steps.
                MarkForUpdation("Base", "Base", DateTime.Now.Ticks, _base);
                _base = value;
                SetDirtyFlag("Base");

            }
        }
        
        private string _formulaName;
        /// <summary>
        /// Indicates FormulaName.
        /// </summary>
        [SymDataField("FormulaName", "FormulaName", "FormulaName", false, 3, DisplayTypes.Default, DisplayEditTypes.Readwrite)]
        public string FormulaName
        {
            get { return _formulaName; }
            set
            {
               _formulaName = value;
                SetDirtyFlag("FormulaName");

            }
        }

        private string _formulaDesc;
        /// <summary>
        /// Indicates FormulaDesc.
        /// </summary>
        [SymDataField("FormulaDesc", "FormulaDesc", "FormulaDesc", false, 3, DisplayTypes.Default, DisplayEditTypes.Readwrite)]
        public string FormulaDesc
        {
            get { return _formulaDesc; }
            set
            {
                _formulaDesc = value;
                SetDirtyFlag("FormulaDesc");

            }
        }

        private bool _isDynamic;
        /// <summary>
        /// Indicates IsDynamic.
        /// </summary>
        [SymDataField("IsDynamic", "IsDynamic", "SID_DYNAMIC", true, 4, DisplayTypes.Bool, DisplayEditTypes.Readwrite)]
        public bool IsDynamic
        {
            get { return _isDynamic; }
            set
            {

                MarkForUpdation("IsDynamic", "IsDynamic", DateTime.Now.Ticks, _isDynamic);
                _isDynamic = value;
                SetDirtyFlag("IsDynamic");

            }
        }


		/// <summary>
		/// Starts as an empty string. It is filled from the UID column by CopyRecord and is not
		/// written by SetData.
		/// </summary>
		private string _userID = "";
		/// <summary>
		/// User id
		/// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0 , DisplayTypes.Default, DisplayEditTypes.Readonly )]
		[SymUserField("UID")]
		public string UserID
		{
			get{ return _userID;}
			set{ _userID = value;}
		}

		private string _timeID = "";
		/// <summary>
		/// Time ID
		/// </summary>
		[SymDataField("TID", "TimeID", "Time ID", false, 0 , DisplayTypes.Default, DisplayEditTypes.Readonly )]
		[SymTimeField("TID")]
		public string TimeID
		{
			get{ return _timeID;}
			set{ _timeID = value;}
		}

        #endregion

		#region Constructor

		/// <summary>
        /// Base Constructor.
		/// </summary>
         public LRRUCF()
		{
			ID =Guid.NewGuid().ToString() ;
            // Assigned to the field directly, bypassing the setter, so ConversionFormula stays
            // null and no dirty flag is set for the new formula object.
            _conversionFormulaObj = new BELLATORFormula();
            // The -= before += keeps a single subscription. The handler keeps ConversionFormula
            // equal to this object's ID whenever the object raises FormulaChanged.
            ConversionFormulaObj.FormulaChanged -= new EventHandler(ConversionFormulaObj_FormulaChanged);
            ConversionFormulaObj.FormulaChanged += new EventHandler(ConversionFormulaObj_FormulaChanged);
        }
		
		#endregion
		
		#region Methods

        /// <summary>
        /// It sets the properties of the LRRUCF.
        /// </summary>
        /// <param name="drec"></param>
        public override void CopyRecord(IDataRecord drec)
        {
        if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
        if (drec["FromUnit"] != DBNull.Value) FromUnit = (string)drec["FromUnit"];
        if (drec["ToUnit"] != DBNull.Value) ToUnit = (string)drec["ToUnit"];
        // Loading sets only the ConversionFormula ID string; ConversionFormulaObj keeps the object
        // created by the constructor.
        if (drec["ConversionFormula"] != DBNull.Value) ConversionFormula = (string)drec["ConversionFormula"];
        // Bool columns are cast directly and must hold booleans. Each setter call here also
        // reaches MarkForUpdation and SetDirtyFlag.
        if (drec["Base"] != DBNull.Value) Base = (bool)drec["Base"];
        if (drec["FormulaName"] != DBNull.Value ) FormulaName = (string)drec["FormulaName"];
        if (drec["FormulaDesc"] != DBNull.Value) FormulaDesc = (string)drec["FormulaDesc"];
        if (drec["IsDynamic"] != DBNull.Value) IsDynamic = (bool)drec["IsDynamic"];
		if (drec["UID"] != DBNull.Value ) UserID = (string)drec["UID"];
		if (drec["TID"] != DBNull.Value ) TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// It sets the LRRUCF property values to the database parameters.
        /// </summary>
        /// <param name="IParams"></param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter iParam in IParams)
            {
                switch (iParam.ParameterName.Replace(Constants.IPARAM,""))
                {

				case "ID": iParam.Value = ID; break;
				case "FromUnit": iParam.Value = FromUnit; break;
				case "ToUnit": iParam.Value = ToUnit;break;
				case "ConversionFormula": iParam.Value = ConversionFormula; break;
				case "Base": iParam.Value = Base; break;
				case "FormulaName": iParam.Value = FormulaName; break;
				case "FormulaDesc": iParam.Value = FormulaDesc; break;
				case "IsDynamic": iParam.Value = IsDynamic; break;
                // TID receives the current local time formatted with
                // Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC instead of TimeID. Parameters
                // matching no case keep their existing value.
                case "TID": DateTime dt = DateTime.Now; String s = dt.ToString(Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC); iParam.Value = s; break;

                }
				// Null property values, such as a ConversionFormula that was never set, are sent
				// as DBNull.Value.
				if(iParam.Value == null) iParam.Value = DBNull.Value;
			
            }
        }
		#endregion


        /// <summary>
        /// Runs when a subscribed formula raises FormulaChanged. The sender is taken as the
        /// formula, and its ID is copied through the ConversionFormula setter, which ignores a null
        /// ID and otherwise marks ConversionFormula dirty.
        /// </summary>
        private void ConversionFormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formula = sender as BELLATORFormula;
            ConversionFormula = formula.ID;
        }
   }
}
