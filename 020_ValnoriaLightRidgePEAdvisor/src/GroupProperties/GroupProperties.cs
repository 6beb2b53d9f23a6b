/*
 * Holds plain data classes for the row and column header entries of a group-properties grid, and a
 * comparer that orders row entries by one chosen column. It also holds a helper that turns cells
 * of a data-bound grid into lookup lists filtered by another column's value in the same row, and a
 * form with a button bar and two captioned grids side by side. The helper serves one grid at a
 * time. WireGrid first reads attribute metadata from the bound item type, then maps column mapping
 * names to column indexes; QueryCellInfo then answers from those tables, and moving columns
 * rebuilds the index tables. The header classes and comparer share no state with the helper or the
 * form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;

using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Grouping;
using System.Collections.Generic;
using System.Resources;


#region GroupRowHeaderCell
namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{	
	/// <summary>
	/// Property holder with no validation: strings start as null and IsVisible as false; Comparer
	/// reads only Name, UOMName and GroupPropertyType.
	/// </summary>
	public class GroupRowHeaderCell 
	{
		public GroupRowHeaderCell()
		{
		}

		private string _lookUpQualifierID;
		private string _propertyID;               
		private string _propertyType; 
		private string _qualifierID;
		private string _uiUomID;
		private string _uomTypeID;		
		private bool	_isVisible;
		private string _name;
		private string _id;
		private string _uomName;
		private string _groupPropertyType;
		private string _lookUpPropertyID;
        
		#region Properties

		public string ID
		{
			get
			{
				return _id;
			}

			set
			{
				_id = value;
			}
		}
		
		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
			}
		}

		public string UOMName
		{ 
			get
			{
				return _uomName;
			}

			set
			{
				_uomName = value;
			}
		}

		public string GroupPropertyType
		{ 
			get
			{
				return _groupPropertyType;
			}

			set
			{
				_groupPropertyType = value;
			}
		}

		public string LookUpPropertyID
		{
			get
			{
				return _lookUpPropertyID;
			}

			set
			{
				_lookUpPropertyID = value;
			}
		}

		public string LookUpQualifierID
		{
			get
			{
				return _lookUpQualifierID;
			}

			set
			{
				_lookUpQualifierID = value;
			}
		}

		public string PropertyID
		{
			get
			{
				return _propertyID;
			}

			set
			{
				_propertyID = value;
			}
		}	
	
		public string PropertyType
		{
			get
			{
				return _propertyType;
			}

			set
			{
				_propertyType = value;
			}
		}
	
		public string QualifierID
		{
			get
			{
				return _qualifierID;
			}

			set
			{
				_qualifierID = value;
			}
		}

		public string UIUOMId
		{
			get
			{
				return _uiUomID ;
			}

			set
			{
				_uiUomID = value;
			}
		}

		public string UomTypeID
		{
			get
			{
				return _uomTypeID;
			}

			set
			{
				_uomTypeID = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}

			set
			{
				_isVisible = value;
			}
		}
		#endregion
	}
}
#endregion

#region Comparer
namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	// Comparer code for sorting the data in the row header
	public class Comparer:IComparer 
	{      
		/// <summary>
		/// Matched case-sensitively against "Name", "UOMName" and "GroupPropertyType"; any other
		/// value makes CheckSort return -2.
		/// </summary>
		public string	    sortcolumn="";
		/// <summary>
		/// 0 sorts ascending and 1 sorts descending by swapping the operands; any other value
		/// leaves the result at -2.
		/// </summary>
		public int	    sortingOrder=0;
          
		public string SortColumn
        {
	        get{return sortcolumn;}
	        set{sortcolumn=value;}
        }

		public int SortingOrder
        { 
	        get{return sortingOrder;} 
	        set{sortingOrder=value;} 
        }
          
		/// <summary>
		/// Always passes level 0, so only the level-0 branch of CheckSort runs here; both arguments
		/// must be GroupRowHeaderCell or the casts throw InvalidCastException.
		/// </summary>
		public int Compare(Object x, Object y) 
		{
			return CheckSort(x,y,0);
		}
            
		public int CheckSort(Object x, Object y, int sortLevel)
		{         
			GroupRowHeaderCell grow =(GroupRowHeaderCell)x;
			GroupRowHeaderCell grow2 =(GroupRowHeaderCell)y;

			// Stays -2 when no branch matches, which sorting callers read as x ordered before y.
			int returnCompare = -2;

			if(sortLevel == 0)
			{
				if(sortingOrder == 0 )
				{
					switch(sortcolumn)
					{
						case "Name" :
						{
							// Culture-aware string comparison: ascending "Flow" vs "Pressure" is
							// negative, so Flow sorts first; a null Name on x throws
							// NullReferenceException.
							returnCompare = grow.Name.CompareTo(grow2.Name);
							break;
						}
						case "UOMName" :
						{
							returnCompare = grow.UOMName.CompareTo(grow2.UOMName);
							break;
						}
						case "GroupPropertyType" :
						{
							returnCompare = grow.GroupPropertyType.CompareTo(grow2.GroupPropertyType);
							break;
						}
					}
				}
				if(sortingOrder == 1)
				{                   
					switch(sortcolumn)
					{
						case "Name" :
						{
							// Operands swapped, so "Flow" vs "Pressure" now gives a positive
							// result and Pressure sorts first.
							returnCompare = grow2.Name.CompareTo(grow.Name);
							break;
						}
						case "UOMName" :
						{
							returnCompare = grow2.UOMName.CompareTo(grow.UOMName);
							break;
						}
						case "GroupPropertyType" :
						{
							returnCompare = grow2.GroupPropertyType.CompareTo(grow.GroupPropertyType);
							break;
						}
					}
				}
			}
			return returnCompare;
		}
	}
}
#endregion

#region GroupColHeaderCell
namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{      
	/// <summary>
	/// Same shape as GroupRowHeaderCell plus ModeID; note the property is spelled GroupPropertytype
	/// here, so callers must use that exact casing.
	/// </summary>
	public class GroupColHeaderCell
	{
		public GroupColHeaderCell()
		{
		}

		private string _name;
		private string _lookUpPropertyID;
		private string _gpPropertyType;
		private bool	_isVisible;
		private string _id;
		private string _modeID;
		private string _propertyID;
		private string _qualifierID;
		private string _uiUOMID;
		private string _uomTypeID;
		private string _propertyType;
		private string _lookUpQualifierID;

		#region Properties

		public string ID
		{
			get	
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		
		public string ModeID
		{
			get	
			{
				return _modeID;
			}
			set
			{
				_modeID = value;
			}
		}
		
		public string PropertyID
		{
			get	
			{
				return _propertyID;
			}
			set
			{
				_propertyID = value;
			}
		}
		
		public string QualifierID
		{
			get	
			{
				return _qualifierID;
			}
			set
			{
				_qualifierID = value;
			}
		}
		
		public string UIUOMId
		{
			get	
			{
				return _uiUOMID ;
			}
			set
			{
				_uiUOMID = value;
			}
		}
		
		public string UOMTypeID
		{
			get	
			{
				return _uomTypeID;
			}
			set
			{
				_uomTypeID = value;
			}
		}
		
		public string PropertyType
		{
			get	
			{
				return _propertyType;
			}
			set
			{
				_propertyType = value;
			}
		}

		public string LookUpQualifierID
		{
			get
			{
				return _lookUpQualifierID;
			}

			set
			{
				_lookUpQualifierID = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
			}
		}

		public string LookUpPropertyID
		{ 
			get
			{
				return _lookUpPropertyID;
			}

			set
			{
				_lookUpPropertyID = value;
			}
		}
		public string GroupPropertytype
		{
			get
			{
				return _gpPropertyType;
			}

			set
			{
				_gpPropertyType = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}

			set
			{
				_isVisible = value;
			}
		}
		#endregion

	}
}
#endregion


namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	public class GridRelatedCellStyleHelper
	{
		/// <summary>
		/// The single grid currently wired; null when nothing is attached.
		/// </summary>
		Syncfusion.Windows.Forms.Grid.GridDataBoundGrid _grid=null;
		/// <summary>
		/// Property name of the bound type mapped to its SymRelativeDataAttribute, filled by
		/// StoreTypeInfoHash.
		/// </summary>
		Hashtable _relativeFieldInfo = new Hashtable();
		/// <summary>
		/// One-based column index mapped to mapping name, only for columns whose property carries
		/// the attribute.
		/// </summary>
		Hashtable _relativeFieldNamedIndex = new Hashtable();
		/// <summary>
		/// Mapping name mapped to one-based column index for every bound column.
		/// </summary>
		Hashtable _allColIndexInfo = new Hashtable();
		/// <summary>
		/// Row header count; QueryCellInfo handles only rows above it.
		/// </summary>
		int _startRowIndex =-1;

		public GridRelatedCellStyleHelper()
		{
		}

		/// <summary>
		/// Returns true only when a different grid gets attached; passing the already wired grid
		/// returns false without refreshing any tables.
		/// </summary>
		public bool WireGrid( Syncfusion.Windows.Forms.Grid.GridDataBoundGrid grid, Type type )
		{
			try
			{
				if(_grid!=grid)
				{
					if(_grid!=null)
						UnWireGrid();
					
					_grid = grid;
					_startRowIndex = _grid.Model.Rows.HeaderCount;
					// Type info must be stored first, because StoreColumnsInfo checks
					// _relativeFieldInfo to pick the attributed columns.
					StoreTypeInfoHash(type);
					StoreColumnsInfo();

					_grid.Model.QueryCellInfo +=new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
					_grid.Model.ColsMoved +=new GridRangeMovedEventHandler(Model_ColsMoved);
					return true;
				}
				return false;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(GridRelatedCellStyleHelper),"WireGrid:"+ex.Message,Logger.Level.DEBUG);
				// Detaches whatever was partly wired, so a failed call leaves no handlers behind.
				UnWireGrid();
				return false;
			}
		}

		/// <summary>
		/// With no grid wired, the access to _grid throws; the exception is logged and false is
		/// returned.
		/// </summary>
		public bool UnWireGrid()
		{
			try
			{
				// Removal with a new delegate works because delegates compare equal by target and
				// method.
				_grid.Model.QueryCellInfo -=new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
				_grid.Model.ColsMoved -=new GridRangeMovedEventHandler(Model_ColsMoved);
				_grid = null;
				return true ;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(GridRelatedCellStyleHelper),"UnWireGrid:"+ex.Message,Logger.Level.DEBUG);
				return false;	
			}
		}

		private void StoreColumnsInfo()
		{
			if(_grid == null)
				return;

			_allColIndexInfo.Clear();
			_relativeFieldNamedIndex.Clear();

			// Index i+1 skips the row header column, so the first bound column "Unit" at i=0 is
			// stored as 1; Hashtable.Add throws if two columns share a mapping name.
			for( int i=0; i<_grid.GridBoundColumns.Count; i++)
			{
				if(_relativeFieldInfo.ContainsKey(_grid.GridBoundColumns[i].MappingName))
				{
					_relativeFieldNamedIndex.Add(i+1,_grid.GridBoundColumns[i].MappingName);
				}
				_allColIndexInfo.Add(_grid.GridBoundColumns[i].MappingName,i+1);
			}
		}

		private void StoreTypeInfoHash(Type type)
		{
			_relativeFieldInfo.Clear();
			
			// Only the first SymRelativeDataAttribute of each property is kept, and inherited
			// attributes are ignored (inherit false).
			PropertyInfo []infos=type.GetProperties();
			foreach(PropertyInfo info in infos)
			{
				SymRelativeDataAttribute[] attributes = (SymRelativeDataAttribute[])info.GetCustomAttributes
					(typeof(SymRelativeDataAttribute),false);

				if( attributes.Length > 0 )
				{
					SymRelativeDataAttribute attib =attributes[0];
					_relativeFieldInfo.Add(info.Name, attib );
				}
			}
		}

		private void Model_QueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
		{
			if( e.RowIndex > _startRowIndex )
			{
				try
				{
					// Only attributed columns get a lookup list; all other cells keep their
					// default style.
					if(_relativeFieldNamedIndex.ContainsKey(e.ColIndex))
					{
						SymRelativeDataAttribute attribute = _relativeFieldInfo[_relativeFieldNamedIndex[e.ColIndex]] as SymRelativeDataAttribute;
						// The store result is cast with as; if it is not a CustomCollection, the
						// next line throws and the outer handler logs it.
						CustomCollection collection = BELLATORDataStore.GetDataStoreObjectCopy(attribute.TargetObjectType) as CustomCollection;
						// Cleared before use so no filter from an earlier cell carries over.
						collection.ItemFilter = "";
						try
						{
							// Reads the source column in the same row, e.g. SourcePropertyName
							// "UnitID" holding 12 gives the filter "UnitID = 12". An empty value
							// leaves the style untouched and e.Handled false. A source column
							// missing from the grid gives a null lookup whose ToString throws, and
							// the inner catch logs that.
							if(_grid[e.RowIndex,int.Parse(_allColIndexInfo[attribute.SourcePropertyName].ToString(),SymConverter.Culture)].CellValue.ToString()!="")
							{
								collection.ItemFilter = attribute.SourcePropertyName +" = "+ _grid[e.RowIndex,int.Parse(_allColIndexInfo[attribute.SourcePropertyName].ToString(),SymConverter.Culture)].CellValue.ToString();							
								e.Style.DataSource = collection;
								e.Style.DisplayMember = attribute.DisplayMemberName;
								e.Style.ValueMember = attribute.ValueMemberName;
								e.Handled = true;
							}
						}
						catch(Exception ex)
						{
							Logger.LogMessage(typeof(GridRelatedCellStyleHelper),"Model_QueryCellInfo:"+ex.Message,Logger.Level.DEBUG);
						}
					}
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(GridRelatedCellStyleHelper),"Model_QueryCellInfo:"+ex.Message,Logger.Level.DEBUG);
				}
			}


		}

		/// <summary>
		/// Moving columns changes their indexes, so both index tables are rebuilt from the new
		/// order.
		/// </summary>
		private void Model_ColsMoved(object sender, Syncfusion.Windows.Forms.Grid.GridRangeMovedEventArgs e)
		{
			StoreColumnsInfo();
		}

	}
}
#region GraphicsMap
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Form with a left component grid and a right image grid divided by a splitter, and Map,
	/// Filter, Save and Close buttons docked at the bottom.
	/// </summary>
	public class GraphicsMap : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlOperation;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button button2;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridImages;
		private System.Windows.Forms.Label lblGraphicsImage;
		private System.Windows.Forms.Button btnMap;
		private System.Windows.Forms.Label lblImages;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridgraphics;
		private System.Windows.Forms.Panel pnlComponent;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridComponent;
		private System.Windows.Forms.Label lblComponent;
		private System.Windows.Forms.Panel pnlGraphics;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridGraphics1;
		private System.Windows.Forms.Label lblGraphics;
		private System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.Container components = null;

		public GraphicsMap()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container only when called from Dispose, not from the finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GraphicsMap));
			this.pnlOperation = new System.Windows.Forms.Panel();
			this.btnMap = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.gridImages = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.lblGraphicsImage = new System.Windows.Forms.Label();
			this.lblImages = new System.Windows.Forms.Label();
			this.gridgraphics = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.pnlComponent = new System.Windows.Forms.Panel();
			this.gridComponent = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.lblComponent = new System.Windows.Forms.Label();
			this.pnlGraphics = new System.Windows.Forms.Panel();
			this.gridGraphics1 = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.lblGraphics = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlOperation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridImages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridgraphics)).BeginInit();
			this.pnlComponent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridComponent)).BeginInit();
			this.pnlGraphics.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridGraphics1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlOperation
			// 
			this.pnlOperation.Controls.Add(this.btnMap);
			this.pnlOperation.Controls.Add(this.button1);
			this.pnlOperation.Controls.Add(this.btnClose);
			this.pnlOperation.Controls.Add(this.button2);
			this.pnlOperation.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOperation.Location = new System.Drawing.Point(0, 398);
			this.pnlOperation.Name = "pnlOperation";
			this.pnlOperation.Size = new System.Drawing.Size(488, 40);
			this.pnlOperation.TabIndex = 20;
			// 
			// btnMap
			// 
			this.btnMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMap.Location = new System.Drawing.Point(160, 10);
			this.btnMap.Name = "btnMap";
			this.btnMap.Size = new System.Drawing.Size(72, 24);
			this.btnMap.TabIndex = 15;
			this.btnMap.Text = "&Map";
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(327, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 14;
			this.button1.Text = "&Save";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(407, 10);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 13;
			this.btnClose.Text = "&Close";
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.Location = new System.Drawing.Point(247, 10);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 12;
			this.button2.Text = "&Filter";
			// 
			// gridImages
			// 
			this.gridImages.AllowDragSelectedCols = true;
			this.gridImages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridImages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridImages.Location = new System.Drawing.Point(0, 24);
			this.gridImages.Name = "gridImages";
			this.gridImages.OptimizeInsertRemoveCells = true;
			this.gridImages.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridImages.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridImages.SmartSizeBox = false;
			this.gridImages.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.gridImages.Text = "gridDataBoundGrid1";
			this.gridImages.UseListChangedEvent = true;
			// 
			// lblGraphicsImage
			// 
			this.lblGraphicsImage.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblGraphicsImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGraphicsImage.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblGraphicsImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGraphicsImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblGraphicsImage.Location = new System.Drawing.Point(0, 0);
			this.lblGraphicsImage.Name = "lblGraphicsImage";
			this.lblGraphicsImage.Size = new System.Drawing.Size(205, 24);
			this.lblGraphicsImage.TabIndex = 33;
			this.lblGraphicsImage.Text = "Graphic Image";
			this.lblGraphicsImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblImages
			// 
			this.lblImages.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblImages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblImages.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblImages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblImages.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblImages.Location = new System.Drawing.Point(0, 0);
			this.lblImages.Name = "lblImages";
			this.lblImages.Size = new System.Drawing.Size(205, 24);
			this.lblImages.TabIndex = 33;
			this.lblImages.Text = "Graphics Images";
			this.lblImages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gridgraphics
			// 
			this.gridgraphics.AllowDragSelectedCols = true;
			this.gridgraphics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridgraphics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridgraphics.Location = new System.Drawing.Point(0, 24);
			this.gridgraphics.Name = "gridgraphics";
			this.gridgraphics.OptimizeInsertRemoveCells = true;
			this.gridgraphics.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridgraphics.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridgraphics.SmartSizeBox = false;
			this.gridgraphics.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.gridgraphics.Text = "gridDataBoundGrid1";
			this.gridgraphics.UseListChangedEvent = true;
			// 
			// pnlComponent
			// 
			this.pnlComponent.Controls.Add(this.gridComponent);
			this.pnlComponent.Controls.Add(this.lblComponent);
			this.pnlComponent.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlComponent.Location = new System.Drawing.Point(0, 0);
			this.pnlComponent.Name = "pnlComponent";
			this.pnlComponent.Size = new System.Drawing.Size(120, 398);
			this.pnlComponent.TabIndex = 22;
			// 
			// gridComponent
			// 
			this.gridComponent.AllowDragSelectedCols = true;
			this.gridComponent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridComponent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridComponent.Location = new System.Drawing.Point(0, 24);
			this.gridComponent.Name = "gridComponent";
			this.gridComponent.OptimizeInsertRemoveCells = true;
			this.gridComponent.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridComponent.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridComponent.Size = new System.Drawing.Size(120, 374);
			this.gridComponent.SmartSizeBox = false;
			this.gridComponent.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.gridComponent.TabIndex = 0;
			this.gridComponent.Text = "gridDataBoundGrid1";
			this.gridComponent.UseListChangedEvent = true;
			// 
			// lblComponent
			// 
			this.lblComponent.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblComponent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblComponent.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblComponent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComponent.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblComponent.Location = new System.Drawing.Point(0, 0);
			this.lblComponent.Name = "lblComponent";
			this.lblComponent.Size = new System.Drawing.Size(120, 24);
			this.lblComponent.TabIndex = 33;
			this.lblComponent.Text = "Components";
			this.lblComponent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlGraphics
			// 
			this.pnlGraphics.Controls.Add(this.gridGraphics1);
			this.pnlGraphics.Controls.Add(this.lblGraphics);
			this.pnlGraphics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGraphics.Location = new System.Drawing.Point(120, 0);
			this.pnlGraphics.Name = "pnlGraphics";
			this.pnlGraphics.Size = new System.Drawing.Size(368, 398);
			this.pnlGraphics.TabIndex = 23;
			// 
			// gridGraphics1
			// 
			this.gridGraphics1.AllowDragSelectedCols = true;
			this.gridGraphics1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridGraphics1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridGraphics1.Location = new System.Drawing.Point(0, 24);
			this.gridGraphics1.Name = "gridGraphics1";
			this.gridGraphics1.OptimizeInsertRemoveCells = true;
			this.gridGraphics1.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridGraphics1.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridGraphics1.Size = new System.Drawing.Size(368, 374);
			this.gridGraphics1.SmartSizeBox = false;
			this.gridGraphics1.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.gridGraphics1.TabIndex = 34;
			this.gridGraphics1.Text = "gridDataBoundGrid1";
			this.gridGraphics1.UseListChangedEvent = true;
			// 
			// lblGraphics
			// 
			this.lblGraphics.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblGraphics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblGraphics.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblGraphics.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblGraphics.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblGraphics.Location = new System.Drawing.Point(0, 0);
			this.lblGraphics.Name = "lblGraphics";
			this.lblGraphics.Size = new System.Drawing.Size(368, 24);
			this.lblGraphics.TabIndex = 35;
			this.lblGraphics.Text = "Images";
			this.lblGraphics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(120, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 398);
			this.splitter1.TabIndex = 24;
			this.splitter1.TabStop = false;
			// 
			// GraphicsMap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 438);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlGraphics);
			this.Controls.Add(this.pnlComponent);
			this.Controls.Add(this.pnlOperation);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GraphicsMap";
			this.Text = "Graphics Mapppings";
			this.Resize += new System.EventHandler(this.GraphicsMap_Resize);
			this.pnlOperation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridImages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridgraphics)).EndInit();
			this.pnlComponent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridComponent)).EndInit();
			this.pnlGraphics.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridGraphics1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Resize
		/// <summary>
		/// Convert.ToInt32 rounds half to even, so a width of 489 gives 244.5 and then 244.
		/// pnlGraphics is docked Fill, so layout sizes it to whatever space is left.
		/// </summary>
		private void GraphicsMap_Resize(object sender, System.EventArgs e)
		{ 
			pnlComponent.Width=Convert.ToInt32((this.Width*0.5),SymConverter.Culture);
			pnlGraphics.Width=Convert.ToInt32((this.Width*0.5),SymConverter.Culture);
		}
		#endregion
	}
}
#endregion
