/*
 * Builds a Syncfusion data-bound grid whose columns come from attributes on a business type's
 * properties. The constructor fixes the grid's look and behaviour. InitializeGridColumns then
 * reads the SymDataFieldAttribute and SymForeignKeyFieldAttribute marks on the type's own public
 * instance properties. It orders the visible ones and adds one bound column per attribute, and
 * list columns take their choices from a copy fetched from BELLATORDataStore.
 */
using System;
using System.Reflection;
using System.Collections;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.Globals.Enums;
using System.ComponentModel;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.Utils.MessageLogger;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Provides Grid funtionality
	/// </summary>
	public class BELLATORGridControl:GridDataBoundGrid
	{
		#region Public Methods

		#region InitializeGridColumns()
		//This function is used to set up column styles for the BELLATORGridControl,
		//irespective of the type of object.
		//The meta data is provided and used to setup the columns
		public void InitializeGridColumns(Type type)
		{
			try
			{
				PropertyInfo[] properties;

				ArrayList mandatoryProperties;
				Hashtable foreignKeys;
				
                // DeclaredOnly skips inherited properties, so attributes placed on a base class's
                // properties produce no columns.
                properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

				//Create an empty ArrayList to store the visible properties.
				mandatoryProperties = new ArrayList();
				// Foreign-key attributes are keyed by the property's own name, while the lookup
				// below uses the data attribute's PropName; the two must match for a list column
				// to get its data source.
				foreignKeys = new Hashtable();
				//Loop through all the properties associated with this object.
				foreach(PropertyInfo property in properties)
				{
					SymDataFieldAttribute[] attributes;
					//Get the custom attributes associated with this property field
					attributes = (SymDataFieldAttribute[])property.GetCustomAttributes(typeof(
						SymDataFieldAttribute),false);
					//For visible columns.. add them to the mandatory 
					//list
					if(attributes.Length > 0)
					{
						// Only the first SymDataFieldAttribute on a property counts, and
						// attributes whose IsVisible is false are dropped here.
						SymDataFieldAttribute attr = attributes[0];
						if(attr.IsVisible)
							mandatoryProperties.Add(attr);
					}
					SymForeignKeyFieldAttribute[] foreignKeyAttributes;
					foreignKeyAttributes = (SymForeignKeyFieldAttribute[])property.GetCustomAttributes(typeof(
						SymForeignKeyFieldAttribute),false);
					if(foreignKeyAttributes.Length > 0)
					{
						SymForeignKeyFieldAttribute fkattr = foreignKeyAttributes[0];
						foreignKeys.Add(property.Name,fkattr);
					}
				}
				// ArrayList.Sort uses the default comparer, so the attribute type must implement
				// IComparable, and its comparison decides the left-to-right column order; if
				// sorting throws, the outer catch logs it and no column is added.
				mandatoryProperties.Sort();
				for(int i=0;i < mandatoryProperties.Count;i++)
				{
					SymDataFieldAttribute userAttsInfo = mandatoryProperties[i] as SymDataFieldAttribute;
					GridBoundColumn column = new GridBoundColumn();
					GridStyleInfo gridStyleInfo = new GridStyleInfo();
					gridStyleInfo.BaseStyle = "Standard";
					gridStyleInfo.AutoSize = true;
					
					// View-only columns are locked and grayed; any other DisplayEdit value leaves
					// the cell editable.
					if(userAttsInfo.DisplayEdit == DisplayEditTypes.View)
					{
						gridStyleInfo.ReadOnly = true;
						gridStyleInfo.BackColor = System.Drawing.Color.LightGray;
					}
					if(userAttsInfo.DisplayType == DisplayTypes.List)
					{
						gridStyleInfo.CellType = "GridListControl";
						gridStyleInfo.VerticalScrollbar = true;
						if(foreignKeys.ContainsKey(userAttsInfo.PropName))
						{
							SymForeignKeyFieldAttribute fk = (SymForeignKeyFieldAttribute)foreignKeys[userAttsInfo.PropName];
							try
							{
								// A failure while fetching the collection is logged here and the
								// column is still added, only without its choice list.
								object collection = BELLATORDataStore.GetDataStoreObjectCopy(fk.CollectionType);
								gridStyleInfo.DisplayMember = fk.DisplayMemeber;
								gridStyleInfo.ValueMember = fk.ValueMemeber;
								gridStyleInfo.DataSource = collection;
								gridStyleInfo.ExclusiveChoiceList = true;
							}
							catch(Exception ex)
							{
								Logger.LogMessage(typeof(SyncGridUtilities),"InitializeGridColumns :" + ex.Message,
									Logger.Level.PROD);
							}
						}
					}
					else if(userAttsInfo.DisplayType == DisplayTypes.Text)
					{
						// With a declared PropType the grid holds cell values as that type;
						// without one the cell falls back to a plain text box.
						if(userAttsInfo.PropType != null)
							gridStyleInfo.CellValueType = userAttsInfo.PropType;
						else
						{
							gridStyleInfo.CellType = "TextBox";
						}
					}
					else if(userAttsInfo.DisplayType == DisplayTypes.Check)
					{
						// Check columns are centred both ways and hold Boolean values.
						gridStyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
						gridStyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
						gridStyleInfo.CellValueType = typeof(Boolean);
					}
					else if(userAttsInfo.DisplayType == DisplayTypes.Date)
					{
						gridStyleInfo.CellType = "MonthCalendar";
						gridStyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
						gridStyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;
						gridStyleInfo.Format = "HH:m , dd MM yyyy";
					}
					
				
					
					// The header shows DisplayName while MappingName binds the column to the data
					// source property named by PropName.
					column.HeaderText = userAttsInfo.DisplayName;
					column.MappingName = userAttsInfo.PropName;
					column.StyleInfo = gridStyleInfo;	
					// Columns are appended to GridBoundColumns, so calling this again for a type
					// adds a second set; an exception partway leaves the columns already added in
					// place.
					this.GridBoundColumns.Add(column);

				}
			}
			catch(Exception ex)
			{
				// Any other exception ends the whole setup; it is logged and not rethrown, so the
				// caller gets no signal that columns are missing.
				Logger.LogMessage(typeof(SyncGridUtilities),"InitializeGridColumns :" + ex.Message,
					Logger.Level.PROD);
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Applies fixed appearance and behaviour settings; Dock Fill makes the grid fill its
		/// parent, so the Location and Size set here hold only until the parent lays it out.
		/// </summary>
		public BELLATORGridControl()
		{
			this.AllowDragSelectedCols = true;

			this.AllowResizeToFit = false;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HScrollPixel = true;
			
			this.Location = new System.Drawing.Point(0, 31);
			this.MinResizeColSize = 20;
			this.MinResizeRowSize = 10;
			this.Name = "";
			this.OptimizeInsertRemoveCells = true;
				
			base.Properties.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.Persistent |
				Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus ;
			this.Size = new System.Drawing.Size(879, 310);
			this.SmartSizeBox = false;
			// Clicking a column header sorts by that single column.
			this.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.ClickHeaderSortSingleColumn;
			this.TabIndex = 18;
			this.Text = "gridDataBoundGrid2";
			this.UseListChangedEvent = true;
			this.VScrollPixel = true;
		
		}
	}
}
