/*
 * Links diagram symbols on a Syncfusion canvas to the application's property-value model and
 * renders them. LoadSavedView uses GetCanvasData to fetch a stored view blob and deserializes it
 * into a canvas. BindSymbols then walks the canvas nodes, deletes loose symbols, locks editing for
 * operators, and binds symbols and grid cells to model values through the manager's binding
 * manager, with UpdateGridCell and ChangeUOM showing each value in the chosen unit. The remaining
 * helpers handle unit changes, deviation thresholds, data-confidence changes and hover tooltips,
 * working from labels that share a ParentID. Every member relies on the application object and
 * options cached by the static constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.IO;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.Lightridge.LRRUI;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using syUtils = Valnoria.Utils ;
using Valnoria.BusinessObjects; 
using Valnoria.Globals;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Label = Syncfusion.Windows.Forms.Diagram.Label;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;

namespace Valnoria.LightRidge.PEAdvisor

{
	/// <summary>
	/// Stateless apart from the two cached statics below, so every member is static and may be
	/// called from any canvas or manager.
	/// </summary>
	public class GraphicsUtilities
	{
		/// <summary>
		/// Application object looked up once from the AppDomain slot "AppObject"; later calls reach
		/// the database manager, main frame, UI manager and locale through it.
		/// </summary>
		static BELLATORApp _app;
		/// <summary>
		/// Options snapshot taken in the static constructor; ApplyDevationRule reads ShowLabels
		/// from this cached object, while ActivateToolTip asks the application for options on each
		/// call.
		/// </summary>
		private static BELLATOROptions _bellatorOptionsObj;
		/// <summary>
		/// Runs before the first use of any member, so the "AppObject" slot must already hold an
		/// application instance, otherwise reading its options fails and the type cannot
		/// initialize.
		/// </summary>
		static GraphicsUtilities()
		{
			_app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorOptionsObj = _app.GetOptions();
		}
		/// <summary>
		/// Builds a WHERE clause on ID, doubling any single quote so a value such as O'Neil becomes
		/// O''Neil inside the literal, and lets the database manager fill a saved-view collection.
		/// The first row is returned. Any exception raised while querying or indexing is logged and
		/// turned into a null result, which LoadSavedView treats as "nothing to load".
		/// </summary>
		public static BELLATORSavedViewData GetCanvasData(string fileID)
		{
			try 
			{
				string strWhere = " WHERE ID = '" + (fileID == null ? null : fileID.Replace("'", "''")) + "'";
				BELLATORSavedViewDatas bellatorData = new BELLATORSavedViewDatas();
				_app.DBManagerObj.PopulateCollection(bellatorData,strWhere);
				return bellatorData[0];
			}
			catch(Exception ex)
			{
				syUtils.MessageLogger.Logger.LogMessage(typeof(GraphicsUtilities), "GetCanvasData :" + ex.Message, syUtils.MessageLogger.Logger.Level.ERROR);
				return null;
			}
		}      

		/*
		* The following method iterates through symbols/controls in Cavnas and binds them to database object  imported from DB.
		*/
		public static void BindSymbols(GraphicsManager gm, BELLATORModes selectedModes,GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode)
		{
			// Two passes over canvas.Model.Nodes. The first, with layout suspended, marks loose
			// symbols for deletion. The second sets edit permissions and binds every plant-item
			// group and every grid-container cell to model values. Binding must come after
			// deletion so that removed symbols get no bindings. Each binding is registered on
			// gm.BELLATORBindingManagerObj, so gm must be the manager that owns this canvas.
			Canvas canvas = gm.CanvasObj;
			Group symbol = null;
			canvas.SuspendLayout();
			System.Collections.ArrayList groupSymbols = new System.Collections.ArrayList();
			System.Collections.ArrayList toBeDeletedSymbols = new System.Collections.ArrayList();
			// Only nodes whose exact type is Group are gathered, and only nodes whose direct base
			// type is Symbol are tested as loose; a deeper subclass of Symbol is never considered
			// here.
			foreach(INode  node in canvas.Model.Nodes)
			{
				if (node.GetType() == typeof(Group))
				{
					groupSymbols.Add(node);
				}
				//to delete loose symbols in the canvas
				if (node.GetType().BaseType == typeof(Symbol))
				{
					PathNode patnode = node as PathNode;
					// A symbol counts as loose when both its pin point and the top-left of its
					// bounding rectangle sit at the origin (0,0); a symbol placed at (0,5) is
					// kept.
					if (patnode.PinPoint.Y == 0 && patnode.PinPoint.X == 0 && patnode.BoundingRectangle.X == 0 && patnode.BoundingRectangle.Y == 0)
					{
						//delete this symbol
						toBeDeletedSymbols.Add(patnode);
					}
				}
			}
			//deleting the toBeDeletedSymbols
			foreach(INode trash in toBeDeletedSymbols)
			{
				gm.CanvasObj.Controller.SelectionList.Clear();
				gm.CanvasObj.Controller.Delete();
			}
			toBeDeletedSymbols.Clear();
			groupSymbols.Clear();
			groupSymbols = null;
            canvas.ResumeLayout();
			// Second pass runs after ResumeLayout, so the nodes reflect the deletions above.
			foreach(INode node in canvas.Model.Nodes)
			{
				// EditStyle is read by reflection, so every node type on the canvas must expose a
				// public EditStyle property; a missing one makes GetProperty return null and the
				// call throws.
				EditStyle editStyle = (EditStyle)node.GetType().GetProperty("EditStyle").GetValue(node, null);
				if (editStyle != null) 
				{
					// Only an operator opening a view gets a locked canvas; in every other
					// combination of user mode and mapping mode, edit handles stay as they were
					// loaded.
					if (userMode == GraphicsManagers.UserMode.OPERATOR && propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
					{
						canvas.FullControl = false;
						editStyle.DefaultHandleEditMode = HandleEditMode.None;
						editStyle.Enabled = false;
					}
				}
				symbol = node as Group;
				// Groups carrying a "PlantItem" container are bound symbols; the MasterPlantItem
				// check further narrows which of them get property-map binding.
				if (symbol != null && symbol.GetPropertyContainerByName("PlantItem") != null)
				{
					SiteItem plantItem = symbol.GetPropertyContainerByName("PlantItem") as SiteItem;
					if (symbol.GetPropertyContainerByName("MasterPlantItem") != null)
					{
						Valnoria.Lightridge.LRRUI.PropertyTable pTable = GetPropertyTableForsymbol(symbol);
						CustomCollection binPropColl; 
						// Binding path is chosen by the runtime type name. "Aggregates" uses only
						// the aggregate helpers and skips binding when they return null.
						// "DashBoardControlProperties" tries aggregate properties first and falls
						// back to site-component properties when those come back null. Any other
						// group goes straight to site-component properties. Each call gets a fresh
						// Graphics from the canvas.
						if (symbol.GetType().Name == "Aggregates")
						{
							binPropColl = GraphicsAggregatesUtilities.GetSelectedAggregateProperties(pTable, symbol);
							if (binPropColl != null)
								GraphicsAggregatesUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
						}
						else if (symbol.GetType().Name == "DashBoardControlProperties")
						{
							binPropColl = GraphicsAggregatesUtilities.GetSelectedAggregateProperties(pTable, symbol);
							if (binPropColl != null)
							{
								GraphicsAggregatesUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
							}
							else
							{
								binPropColl = GraphicsSiteComponentUtilities.GetSelectedSiteComponentProperties(pTable, symbol);
								GraphicsSiteComponentUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
							}
						}
						else
						{
							binPropColl = GraphicsSiteComponentUtilities.GetSelectedSiteComponentProperties(pTable, symbol);
							GraphicsSiteComponentUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
						}
					}
					//---in case of special symbol that will be bound to the customformat 
					string customFormatID = symbol.GetPropertyContainerByName("CustomFormatID") as string;
					if (customFormatID != null)
					{
						// Lookup first tries the format ID as a site-component property ID. When
						// that finds nothing, it falls back to the SCP and ModeID containers, and
						// only when both are present; otherwise the symbol stays unbound.
						BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(customFormatID);
						if (scpv != null)
						{
							symbol.LineStyle.LineColor = scpv.GetForeColor();
							gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", symbol, "ID");
						}
						else
						{
							string strSC = symbol.GetPropertyContainerByName("SCP") as string;
							string strModeID = symbol.GetPropertyContainerByName("ModeID") as string;
							if (strSC != null && strModeID != null)
							{
								scpv = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(strSC, strModeID);
								if (scpv != null)
								{
									symbol.LineStyle.LineColor = scpv.GetForeColor();
									gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", symbol, "ID");
								}
							}
						}
					}
				}
					///GridContainer stuff
				else if(symbol!=null && symbol.GetType()==typeof(DynamicGridcontainer))
				{
					foreach(Label myLabel in symbol.Labels)
					{
						if(myLabel.GetType()==typeof(GridHeaderCell))
						{
							//ignore binding header cell
						}
						else
						{
							GridCell label=myLabel as  GridCell;
							if(!label.IsBinded)
								continue;
							// The switch keys on the simple name of the cell's recorded value
							// type; any name other than these three leaves the cell untouched.
							switch(label.Type.Name)
							{
								case "BELLATORSiteComponentPropertyValue":
									// When the referenced site-component property no longer exists
									// in the model, the cell is reset to an empty, transparent,
									// unbound state instead of being bound.
									BELLATORSiteComponentProperty scp=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(label.PropertyID);
									if(scp!=null)
									{
										// Value is found by property ID plus the cell's mode ID;
										// both its value and its error code are bound, so the text
										// and the colour code follow the model.
										IPropertyValue scpv=BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(label.PropertyID,label.ModeID);
										label.Tag = scpv;
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", label, "Text");
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "ErrCode", label, "LabelColorCode");
										if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
										{
											label.IsBinded = true;
										}
										// Called after Tag is set, because UpdateGridCell reads
										// the value from Tag and converts it into the cell's
										// display unit.
										GraphicsUtilities.UpdateGridCell(label);
									}
									else
									{
										label.IsBinded=false;
										label.UIUOMID=null;
										label.Tag=null;
										label.UOMTypeID=null;
										label.ModeID=null;
										label.Type=null;
										label.PropertyID=null;
				
										label.BackgroundStyle.Color=Color.Transparent;

										label.Text="";
										label.Description="";
										label.FontStyle.Style= FontStyle.Regular;
									}
									break;
								case "BELLATORSiteGroupPropertyQualifierValue":
									// For qualifier cells the cell ID holds the lookup-qualifier
									// ID and PropertyID holds the group property ID.
									string lookupQValueID=label.ID;
									string groupPropID=label.PropertyID;
									BELLATORSiteComponentGroupProperty scp2=BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);
									BELLATORLookUpQualifier lkupq=BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookupQValueID);
									if(scp2!=null)
									{

										IPropertyValue scpv=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(groupPropID,lookupQValueID,label.ModeID);
										// Fallback: when no value matches group property,
										// qualifier and mode, the cell ID is treated as the
										// value's own ID. The cell's ID and PropertyID are then
										// rewritten to that value's qualifier and group property,
										// so a later pass finds the value by the first lookup.
										if(scpv==null)
										{
											scpv=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(label.ID);
											BELLATORSiteGroupPropertyQualifierValue scpv1 = scpv as BELLATORSiteGroupPropertyQualifierValue;
											label.ID=scpv1.LookUpQualifierID;
											label.PropertyID=scpv1.GroupPropertyID;
										}
										label.Tag = scpv;
										// These two bindings pass an extra true argument that the
										// site-component case does not pass.
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", label, "Text",true);
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "ErrCode", label, "LabelColorCode",true);
										if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
										{
											label.IsBinded = true;
										}
										GraphicsUtilities.UpdateGridCell(label);
									}
									else
									{
										label.IsBinded=false;
										label.UIUOMID=null;
										label.Tag=null;
										label.UOMTypeID=null;
										label.ModeID=null;
										label.Type=null;
										label.PropertyID=null;
				
										label.BackgroundStyle.Color=Color.Transparent;

										label.Text="";
										label.Description="";
										label.FontStyle.Style= FontStyle.Regular;
									}
									break;
								case "BELLATORAggregatePropertyValue":
									// Aggregate cells are found by mode and property; when nothing
									// matches, Tag becomes null and the cell is neither bound nor
									// reset.
									IPropertyValue targetScpv=BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(label.ModeID,label.PropertyID);
									label.Tag = targetScpv;
									if(targetScpv!=null)
									{
										gm.BELLATORBindingManagerObj.AddBinding(targetScpv, "PropertyValue", label, "Text");
										if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
										{
											label.IsBinded = true;
										}
										GraphicsUtilities.UpdateGridCell(label);
									}
									break;
							}								
						}
					}
				}
			}
		}
		/*
		* The following method iterates through symbols/controls in Cavnas and binds them to database object  imported from DB.
		*/
		public static void BindSymbols(GraphicsManager gm, BELLATORModes selectedModes,GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode, string firstTime)
		{
			// Same two-pass flow and binding rules as the four-argument overload. The difference
			// is that a loose symbol is detected by its pin point alone, with the bounding
			// rectangle ignored, and the selection is cleared again after each Delete call.
			Canvas canvas = gm.CanvasObj;
			Group symbol = null;
			canvas.SuspendLayout();
			System.Collections.ArrayList groupSymbols = new System.Collections.ArrayList();
			System.Collections.ArrayList toBeDeletedSymbols = new System.Collections.ArrayList();
			foreach(INode  node in canvas.Model.Nodes)
			{
				if (node.GetType() == typeof(Group))
				{
					groupSymbols.Add(node);
				}
				//to delete loose symbols in the canvas
				if (node.GetType().BaseType == typeof(Symbol))
				{
					Symbol patnode = node as Symbol;
					// Loose test looks only at the pin point: a Symbol whose pin point is (0,0) is
					// queued for deletion whatever its bounding rectangle.
					if (patnode.PinPoint.Y == 0 && patnode.PinPoint.X == 0 && patnode.PinPoint.X == 0 && patnode.PinPoint.Y == 0)
					{
						//delete this symbol
						toBeDeletedSymbols.Add(patnode);
					}
				}
			}
			//deleting the toBeDeletedSymbols
			foreach(INode trash in toBeDeletedSymbols)
			{
				canvas.Controller.SelectionList.Clear();
				canvas.Controller.Delete();
				canvas.Controller.SelectionList.Clear();
			}
			toBeDeletedSymbols.Clear();
			groupSymbols.Clear();
			groupSymbols = null;
			canvas.ResumeLayout();
			// From here on the binding pass matches the other overload step for step; any change
			// to the binding rules needs to be made in both.
			foreach(INode node in canvas.Model.Nodes)
			{
				EditStyle editStyle = (EditStyle)node.GetType().GetProperty("EditStyle").GetValue(node, null);
				if (editStyle != null) 
				{
					if (userMode == GraphicsManagers.UserMode.OPERATOR && propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
					{
						canvas.FullControl = false;
						editStyle.DefaultHandleEditMode = HandleEditMode.None;
						editStyle.Enabled = false;
					}
				}
				symbol = node as Group;
				if (symbol != null && symbol.GetPropertyContainerByName("PlantItem") != null)
				{
					SiteItem plantItem = symbol.GetPropertyContainerByName("PlantItem") as SiteItem;
					if (symbol.GetPropertyContainerByName("MasterPlantItem") != null)
					{
						Valnoria.Lightridge.LRRUI.PropertyTable pTable = GetPropertyTableForsymbol(symbol);
						CustomCollection binPropColl; 
						// Type-name dispatch is the same as in the other overload: aggregates,
						// dashboard controls with their fallback, then site components.
						if (symbol.GetType().Name == "Aggregates")
						{
							binPropColl = GraphicsAggregatesUtilities.GetSelectedAggregateProperties(pTable, symbol);
							if (binPropColl != null)
								GraphicsAggregatesUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
						}
						else if (symbol.GetType().Name == "DashBoardControlProperties")
						{
							binPropColl = GraphicsAggregatesUtilities.GetSelectedAggregateProperties(pTable, symbol);
							if (binPropColl != null)
							{
								GraphicsAggregatesUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
							}
							else
							{
								binPropColl = GraphicsSiteComponentUtilities.GetSelectedSiteComponentProperties(pTable, symbol);
								GraphicsSiteComponentUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
							}
						}
						else
						{
							binPropColl = GraphicsSiteComponentUtilities.GetSelectedSiteComponentProperties(pTable, symbol);
							GraphicsSiteComponentUtilities.UpdateSymbolPropertiesMap(symbol, selectedModes, binPropColl, gm, propertiesMappingMode, userMode,canvas.CreateGraphics());
						}
					}
					//---in case of special symbol that will be bound to the customformat 
					string customFormatID = symbol.GetPropertyContainerByName("CustomFormatID") as string;
					if (customFormatID != null)
					{
						BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(customFormatID);
						if (scpv != null)
						{
							symbol.LineStyle.LineColor = scpv.GetForeColor();
							gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", symbol, "ID");
						}
						else
						{
							string strSC = symbol.GetPropertyContainerByName("SCP") as string;
							string strModeID = symbol.GetPropertyContainerByName("ModeID") as string;
							if (strSC != null && strModeID != null)
							{
								scpv = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(strSC, strModeID);
								if (scpv != null)
								{
									symbol.LineStyle.LineColor = scpv.GetForeColor();
									gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", symbol, "ID");
								}
							}
						}
					}
				}
					///GridContainer stuff
				else if(symbol!=null && symbol.GetType()==typeof(DynamicGridcontainer))
				{
					foreach(Label myLabel in symbol.Labels)
					{
						if(myLabel.GetType()==typeof(GridHeaderCell))
						{
							//ignore binding header cell
						}
						else
						{
							GridCell label=myLabel as  GridCell;
							if(!label.IsBinded)
								continue;
							switch(label.Type.Name)
							{
								case "BELLATORSiteComponentPropertyValue":
									BELLATORSiteComponentProperty scp=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(label.PropertyID);
									if(scp!=null)
									{
										IPropertyValue scpv=BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(label.PropertyID,label.ModeID);
										label.Tag = scpv;
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", label, "Text");
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "ErrCode", label, "LabelColorCode");
										if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
										{
											label.IsBinded = true;
										}
										GraphicsUtilities.UpdateGridCell(label);
									}
									else
									{
										label.IsBinded=false;
										label.UIUOMID=null;
										label.Tag=null;
										label.UOMTypeID=null;
										label.ModeID=null;
										label.Type=null;
										label.PropertyID=null;
				
										label.BackgroundStyle.Color=Color.Transparent;

										label.Text="";
										label.Description="";
										label.FontStyle.Style= FontStyle.Regular;
									}
									break;
								case "BELLATORSiteGroupPropertyQualifierValue":
									string lookupQValueID=label.ID;
									string groupPropID=label.PropertyID;
									BELLATORSiteComponentGroupProperty scp2=BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);
									BELLATORLookUpQualifier lkupq=BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookupQValueID);
									if(scp2!=null)
									{

										IPropertyValue scpv=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(groupPropID,lookupQValueID,label.ModeID);
										// Same fallback as above; the value found by the cell's
										// own ID supplies the qualifier and group property IDs
										// written back into the cell.
										if(scpv==null)
										{
											scpv=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(label.ID);
											BELLATORSiteGroupPropertyQualifierValue scpv1 = scpv as BELLATORSiteGroupPropertyQualifierValue;
											label.ID=scpv1.LookUpQualifierID;
											label.PropertyID=scpv1.GroupPropertyID;
										}
										label.Tag = scpv;
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "PropertyValue", label, "Text",true);
										gm.BELLATORBindingManagerObj.AddBinding(scpv, "ErrCode", label, "LabelColorCode",true);
										if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
										{
											label.IsBinded = true;
										}
										GraphicsUtilities.UpdateGridCell(label);
									}
									else
									{
										label.IsBinded=false;
										label.UIUOMID=null;
										label.Tag=null;
										label.UOMTypeID=null;
										label.ModeID=null;
										label.Type=null;
										label.PropertyID=null;
				
										label.BackgroundStyle.Color=Color.Transparent;

										label.Text="";
										label.Description="";
										label.FontStyle.Style= FontStyle.Regular;
									}
									break;
								case "BELLATORAggregatePropertyValue":
									IPropertyValue targetScpv=BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(label.ModeID,label.PropertyID);
									label.Tag = targetScpv;
									if(targetScpv!=null)
									{
										gm.BELLATORBindingManagerObj.AddBinding(targetScpv, "PropertyValue", label, "Text");
										if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
										{
											label.IsBinded = true;
										}
										GraphicsUtilities.UpdateGridCell(label);
									}
									break;
							}								
						}
					}
				}
			}
		}

		/// <summary>
		/// Each bound symbol stores its property table under the container name "PT"; null is
		/// returned when it is absent or of another type.
		/// </summary>
		private static Valnoria.Lightridge.LRRUI.PropertyTable GetPropertyTableForsymbol(Group symbol)
		{
			return symbol.GetPropertyContainerByName("PT") as Valnoria.Lightridge.LRRUI.PropertyTable;
		}

		/// <summary>
		/// Returns quietly when the view record or its blob is missing. Otherwise the bytes are
		/// wrapped in a MemoryStream and the canvas deserializes itself from it. The stream is
		/// closed on both the success path and the error path, and a load failure is logged, not
		/// thrown, so the caller cannot tell an empty view from a failed one.
		/// </summary>
		public static void LoadSavedView(string fID, Valnoria.Lightridge.LRRUI.Controls.Canvas canvas)
		{
			BELLATORSavedViewData viewData = GraphicsUtilities.GetCanvasData(fID);
			if (viewData == null)
				return;
			byte[] data = viewData.ViewBlob;
			if (data == null)
				return;
			MemoryStream ms=null;
            try
            {
                ms = new MemoryStream(data);
                if (ms != null)
				{
					canvas.LoadBinary(ms);
					ms.Close();
                    data = null;
				}
            }
            catch (Exception ex) 
            {
				if(ms!=null)
				{

					ms.Close();
				}
                syUtils.MessageLogger.Logger.LogMessage(typeof(GraphicsUtilities), "LoadSavedView :" + ex.Message, syUtils.MessageLogger.Logger.Level.ERROR);
			}
		}
		#region conversions
		/// <summary>
		/// Result rules: an empty or null value gives "". Equal unit IDs return the value
		/// unchanged, e.g. ("m","m","5") gives "5". Different units are converted only when both
		/// IDs are non-empty; if either is empty the result is "". The data type is passed on so
		/// the converter can treat the value by its type.
		/// </summary>
		public static string ChangeUOM(string oldUOMValue, string newUOMValue, string propVal, string bellatorDataType)
		{
			string returnVal = "";
				if (propVal != null && propVal != "")
				{
				if (oldUOMValue == newUOMValue)
				{
					returnVal = propVal;
				}
				else
				{
						
						if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
						returnVal = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, bellatorDataType);
				}
			}

			return returnVal;
		}
		#endregion

		#region DeviationRule
		/// <summary>
		/// Does nothing while ShowLabels is on. Otherwise it shows compare labels only when their
		/// values leave a band around the reference value. With reference 100 and tolerance 0.05
		/// the band is 95 to 105, so a compare value of 110 or 95 is shown and 100 is hidden. Only
		/// labels sharing currentLabel's ParentID take part, and any exception is logged.
		/// </summary>
		public static void ApplyDevationRule(Valnoria.LightRidge.BusinessObjects.BELLATORModes myModes, PathNode mySymbol,BELLATORLabel currentLabel)
		{
			if (!_bellatorOptionsObj.ShowLabels)
			{
				try
				{
					BELLATORLabel reference = null;
					BELLATORLabel compare1 = null;
					BELLATORLabel compare2 = null;
					BELLATORLabel uomLabel = null;
					LRRUOM selectedUOM = null;
					LRRUOMType uomType = null;
					string selectedUOMId = null;
					foreach (BELLATORLabel lbl in mySymbol.Labels)
					{
						if (lbl.ParentID == currentLabel.ParentID)
						{
							// Which labels count depends on the mode count: compare 1 needs at
							// least one mode, the reference at least two and compare 2 at least
							// three. A label flagged for a role it is not allowed falls through to
							// the UOM test.
							if (lbl.IsCompare1 && myModes.Count > 0)
								compare1 = lbl;
							else if (lbl.IsCompare2 && myModes.Count > 2)
								compare2 = lbl;
							else if (lbl.IsRefrence && myModes.Count > 1)
								reference = lbl;
							else if (lbl.Tag != null && lbl.IsUOM)
								uomLabel = lbl;

						}

					}
					// A matching UOM label must exist; when none is found this dereference throws
					// and the catch logs it, leaving visibility unchanged.
					if (uomLabel.Tag != null)
					{
						uomType = uomLabel.Tag as LRRUOMType;
					}
					BELLATORMode compare1Mode = null;
					BELLATORMode refMode = null;
					BELLATORMode compare2Mode = null;

					// The modes found here gate which label texts are parsed; a label whose mode
					// type is missing keeps a value of 0.
					SetModes(myModes, out compare1Mode, out refMode, out compare2Mode);

					double tolValue = 0;
					double refValue = 0;
					double compare1Value = 0;
					double compare2Value = 0;
					double thresholdMin = 0;
					double thresholdMax = 0;
					
					if (compare1Mode != null)
					{
						if (compare1 != null)
						{
							// Values are parsed only for non-EVV unit types with non-blank text;
							// EVV values are enumerated, not numeric, so no band applies to them.
							if (compare1.Text != null && compare1.Text.Trim() != "" && uomType != null && !uomType.IsEVV)
							{
								compare1Value = (double)SymExcelConverter.Convert(typeof(string), compare1.Text, typeof(double));
							}
						}
					}
					if (refMode != null)
					{
						if (reference != null)
						{
							if (reference.Text != null && reference.Text.Trim() != "" && uomType != null && !uomType.IsEVV)
							{
								refValue = (double)SymExcelConverter.Convert(typeof(string), reference.Text, typeof(double));
							}
						}
					}
					if (compare2Mode != null)
					{
						if (compare2 != null)
						{
							if (compare2.Text != null && compare2.Text.Trim() != "" && uomType != null && !uomType.IsEVV)
							{
								compare2Value = (double)SymExcelConverter.Convert(typeof(string), compare2.Text, typeof(double));
							}
						}
					}
					// Tolerance is a fraction of the reference value. Without a tolerance, both
					// thresholds stay 0.
					if (uomType != null && uomType.Tolerance != null && !uomType.IsEVV)
					{
						tolValue = (double)SymExcelConverter.Convert(typeof(string), uomType.Tolerance, typeof(double));
						thresholdMin = refValue - refValue * tolValue;
						thresholdMax = refValue + refValue * tolValue;
					}
					// The deviation band can be negative.
					double tempMin = 0;
					// For a negative reference such as -100 with tolerance 0.05 the raw bounds are
					// -95 and -105, so they are swapped to keep thresholdMin as the smaller value.
					tempMin = System.Math.Min(thresholdMin, thresholdMax);
					thresholdMax=System.Math.Max(thresholdMin, thresholdMax);
					thresholdMin = tempMin;
					//shows the compare lables only when they go out of threshold

					if (uomType != null && !uomType.IsEVV)
					{

						if (compare1 != null)
						{
							// An empty band (min equals max) hides the label unless the reference
							// is 0. With reference 0 both thresholds are 0, and every value is
							// either at least 0 or at most 0, so the label is always shown. Values
							// exactly on a threshold count as outside.
							if ((thresholdMin != thresholdMax || refValue == 0)
								&& (compare1Value >= thresholdMax
								|| compare1Value <= thresholdMin))
							{
								compare1.Visible = true;
							}
							else
							{
								compare1.Visible = false;
							}
						}
						if (compare2 != null)
						{
							if ((thresholdMin != thresholdMax || refValue == 0)
								&& (compare2Value >= thresholdMax
								|| compare2Value <= thresholdMin))
							{
								compare2.Visible = true;
							}
							else
							{
								compare2.Visible = false;
							}
						}
					}

				}
				catch (Exception e)
				{
					syUtils.MessageLogger.Logger.LogMessage(typeof(GraphicsUtilities), "ApplyDevationRule :" + e.Message, syUtils.MessageLogger.Logger.Level.ERROR);
				}
			}
			#endregion
		}
		
		/// <summary>
		/// Scans the modes and assigns each out parameter by ModeTypeID: "1" is compare 1, "2" the
		/// reference, "3" compare 2. When several modes share a type the last one wins, and a type
		/// that never occurs leaves its parameter null. Null entries and other type IDs are
		/// ignored.
		/// </summary>
		public static void SetModes(BELLATORModes myModes, out BELLATORMode compare1Mode,out BELLATORMode refMode,out BELLATORMode compare2Mode)
		{
			compare1Mode = null;
			refMode = null;
			compare2Mode = null;
			foreach(BELLATORMode myMode in myModes)
			{
				if(myMode!=null)
				{
					if (myMode.ModeTypeID == "1")
					{
						compare1Mode = myMode;
					}
					else if (myMode.ModeTypeID == "2")
					{
						if (myMode != null)
						{
							refMode = myMode;
						}
					}
					else if (myMode.ModeTypeID == "3")
					{
						if (myMode != null)
						{
							compare2Mode = myMode;
						}
					}
				}

			}
		}
		#region colors 
		/// <summary>
		/// Event handler whose sender must be an IPropertyValue. The value's confidence level is
		/// copied onto the override for the same property and mode, if one exists. The
		/// application's override points are refreshed in every case, even when no override
		/// matched.
		/// </summary>
		public static void OnDataConfidenceValueChanged(object sender, System.EventArgs e)
		{
			IPropertyValue scpv = sender as IPropertyValue;
			string modeId = scpv.GetModeID();
			string propertyId = scpv.GetPropertyID();
			BELLATOROverride myOverride = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyId, modeId);
			if(myOverride!=null)
				myOverride.DataConfidenceLevelID = scpv.GetDataConfidenceLevelID();
			_app.UpdateOverridePoints();
		}
		#region setting the label DataConfidence Colors.
		//IN use for plots and trends
		public static void SetColor(Label lbl, IPropertyValue lrrscpv)
		{
			// Background colour comes from the EVV table when the property's unit type is EVV and
			// an entry's value equals the current value with a non-zero colour; a later matching
			// entry overrides an earlier one. Otherwise the value's own graphics back colour is
			// used. Foreground and underline always come from the value.
			bool isEVVColor = false;
			string spropID = lrrscpv.GetPropertyID();
			BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(spropID);
			if (scp != null)
			{
				string uomTypeID = scp.UOMTypeID;
				if (uomTypeID != null && uomTypeID.Trim() != "")
				{
					LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
					if (uomType != null && uomType.IsEVV == true)
					{
						// The EVV dictionary is keyed by unit type ID and holds EVVsObject entries
						// whose IDs lead to the EVV record that carries the colour.
						ArrayList evvtable = BELLATORModel.ChildModel.EvvDictionary.Get(uomType.UOMTypeID);
						if (evvtable != null)
						{
							for (int i = 0; i < evvtable.Count; i++)
							{
								EVVsObject tmpEvvObj = evvtable[i] as EVVsObject;
								if (tmpEvvObj.EVVValue == lrrscpv.GetPropertyValue())
								{
									LRREVV bellatorEvvObj = BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(tmpEvvObj.EVVID);
									int tmpcolor = bellatorEvvObj.Color;
									if (tmpcolor != 0)
									{
										// The stored integer is used as a packed 32-bit ARGB
										// value; 0 means "no colour set" and is skipped.
										Color bkgcolor = Color.FromArgb(tmpcolor);
										lbl.BackgroundStyle.Color = bkgcolor;
										isEVVColor = true;
									}

								}
							}
						}

					}
				}
			}
			if (!isEVVColor)
				lbl.BackgroundStyle.Color = lrrscpv.GetGraphicsBackColor();
			lbl.FontStyle.Color = lrrscpv.GetForeColor(); ;
			Color border = lrrscpv.GetBorderColor();
			int borderthickness = lrrscpv.GetBorderThickness();
			lbl.FontStyle.Underline = lrrscpv.GetUnderLine();
		}
		#endregion
		#endregion
		#region UOMMenu
		//change the UOm with a new one
		public static void ChangeUOMClick(BELLATORLabel lbl, string uomTypeId)
		{
			// lbl.ID holds the label's current unit ID and uomTypeId is the unit type, both passed
			// to the dialog. The caption is the site item name plus the part of the label name
			// after its last '-', so "Pump-Flow" gives "Flow"; a name without '-' is used whole,
			// because LastIndexOf returns -1. Only an OK result applies the chosen unit.
			string uomTypeid = lbl.ID;
			Group symbol = lbl.Container.Parent;
			string labelHeader = GetSiteItemNameForSymbol(symbol);
			labelHeader = labelHeader + ":  " + lbl.Name.Substring(lbl.Name.LastIndexOf("-") + 1);
			UOMChangeDialog myDiag = new UOMChangeDialog(uomTypeId, uomTypeid, labelHeader);
			if (myDiag.ShowDialog(_app.MainFrame) == DialogResult.OK)
			{
				OnUOMChanged(lbl, myDiag.SelectedUOMID);
			}

		}
		#endregion

		#region  GetLabels.
		/// <summary>
		/// Looks in the label's own container for the first label that shares its ParentID and is
		/// flagged IsParent. That label's Tag holds the IProperty used by unit changes, trends and
		/// tooltips. Returns null for a null label or when no such label exists.
		/// </summary>
		public static BELLATORLabel GetParentLabel(BELLATORLabel lbl)
		{
			if (lbl != null)
			{
				PathNode mySymbol = lbl.Container.Parent as PathNode;
				foreach (BELLATORLabel myLabel in mySymbol.Labels)
				{
					if (myLabel.ParentID == lbl.ParentID && myLabel.IsParent)
					{
						return myLabel;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Finds the UOM label of the same property group. Unlike GetParentLabel it ignores labels
		/// with a blank ParentID, so a label without a group never matches. Callers read the
		/// current unit ID from the result's ID and its display name from Text.
		/// </summary>
		public static BELLATORLabel GetUOMLabel(BELLATORLabel lbl)
		{
			if (lbl != null)
			{
				PathNode mySymbol = lbl.Container.Parent as PathNode;
				foreach (BELLATORLabel myLabel in mySymbol.Labels)
				{
					if (myLabel.ParentID != null && myLabel.ParentID.Trim() != "" && myLabel.ParentID == lbl.ParentID && myLabel.IsUOM)
					{
						return myLabel;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Uses the first label with the given ParentID only as a starting point for GetUOMLabel.
		/// The answer therefore depends on that label's container, and the search stops at the
		/// first match even when it yields null.
		/// </summary>
		public static BELLATORLabel GetUOMLabelFromParentID(Group symbol, string parentID)
		{
			foreach (BELLATORLabel myLabel in symbol.Labels)
			{
				if (myLabel.ParentID == parentID)
				{
					return GetUOMLabel(myLabel);
				}
			}

			return null;
		}
		/// <summary>
		/// Null or empty IDs give "" without touching the model.
		/// </summary>
		public static string GetUomName(string uomID)
		{
			string uomName = "";
			if (uomID != null && uomID != "")
				uomName = BELLATORModel.ChildModel.GetUOMNameFromID(uomID);
			return uomName;
		}

		#endregion
		#region tree repalted methods
		/// <summary>
		/// Reads the ID of the symbol's "PlantItem" container; the symbol must carry one, since its
		/// absence is not checked.
		/// </summary>
		public static string GetSiteItemIdForSymbol(Group sm)
		{
			string SiteItemId = null;
			SiteItem siteitemprop = sm.GetPropertyContainerByName("PlantItem") as SiteItem;
			SiteItemId = siteitemprop.ID;
			return SiteItemId;
		}
		/// <summary>
		/// Never returns null: a missing plant item or a missing name both yield "", which callers
		/// test for.
		/// </summary>
		public static string GetSiteItemNameForSymbol(Group sm)
		{
			string SiteItemName = null;
			SiteItem siteitemprop = sm.GetPropertyContainerByName("PlantItem") as SiteItem;
			if (siteitemprop != null)
				SiteItemName = siteitemprop.Name;
			if (SiteItemName == null)
				SiteItemName = "";

			return SiteItemName;

		}
		#endregion

		#region UOMEvents and stuff
		/// <summary>
		/// When The UOMgets changed by the user at some smybol 
		/// we gotta reflect the changes on the appropriate gridcell.
		/// the underlyoing propeties field has been changed.
		/// saved.
		/// </summary>
		/// <param name="smblLabel"></param>
		/// <param name="propertyName"></param>
		public static void OnUOMChanged(BELLATORLabel smblLabel, string propertyName)
		{
			// propertyName carries the new unit ID, as passed from ChangeUOMClick. Every sibling
			// label holding an IPropertyValue is converted from the value's stored unit to the new
			// one, the matching bound entries in the property table are refreshed from the new
			// label texts, and finally the UOM label itself takes the new ID and name. Errors are
			// logged and stop the update part-way.
			try
			{
				Group mySymbol = smblLabel.Container.Parent;
				BELLATORLabel parentLabel = GetParentLabel(smblLabel);
				IProperty prop = parentLabel.Tag as IProperty;
				foreach(BELLATORLabel myLabel in mySymbol.Labels)
				{

					if(myLabel.ParentID==smblLabel.ParentID)
					{
						// Only tags that implement IPropertyValue are converted; the parent and
						// UOM labels hold other objects and are skipped.
						if (myLabel.Tag != null && myLabel.Tag.GetType().GetInterface("IPropertyValue") == typeof(IPropertyValue))
						{
							IPropertyValue bellatorScpv = myLabel.Tag as IPropertyValue;
							string oldUOM = bellatorScpv.GetUOMID();
							string newValue = ChangeUOM(oldUOM, propertyName, bellatorScpv.GetPropertyValue(), bellatorScpv.GetDataType());
							string bellatorDataType = bellatorScpv.GetDataType();
							// A blank data type is treated as numeric and the converted text is
							// run through the application's number formatting.
							if (bellatorDataType == null || (bellatorDataType = bellatorDataType.Trim()) == "")
							{
								newValue = Utilities.FormatNumber(newValue, _app);
							}

							myLabel.Text = newValue;
							_app.LRRUIManagerObj.CheckTrendUOMChanged(prop, bellatorScpv.GetModeID(), propertyName);
							if (mySymbol.GetType() == typeof(DashBoardControlProperties))
							{
								// Dashboard control groups host a WinForms control in their last
								// node; its TargetValue property is set by reflection, so that
								// control must expose a writable TargetValue that accepts a
								// string.
								ControlNode ctrlNode = mySymbol.Nodes.Last as ControlNode;
								Control control = ctrlNode.HostingControl;
								control.GetType().GetProperty("TargetValue").SetValue(control, newValue, null);
							}
						}
					}
				}
				PropertyTable pt = GetPropertyTableForsymbol(mySymbol);
				// Bound entries are matched to this label group by ObjectRef equal to the
				// ParentID, and take the text of the label with the same name as the entry, so
				// each such entry needs a same-named label on the symbol.
				for (int i = pt.Properties.Count; i > 0; i--)
				{
					PropertySpec ps = pt.Properties[i - 1];
					if (ps.Category == "Bound Properties")
					{
						if (ps.ObjectRef.ToString() == smblLabel.ParentID)
						{
							ps.DefaultValue = mySymbol.Labels[ps.Name].Text;
						}
					}
				}

				string newuomname = BELLATORModel.ChildModel.GetUOMNameFromID(propertyName);
				smblLabel.ID = propertyName;
				smblLabel.Name.Replace(smblLabel.Text, newuomname);
				smblLabel.Text = newuomname;

			}
			catch (Exception e)
			{
				syUtils.MessageLogger.Logger.LogMessage(typeof(GraphicsSiteComponentUtilities), "smblLbl_UOMChanged :" + e.Message, syUtils.MessageLogger.Logger.Level.ERROR);
			}
		}
		/// <summary>
		/// Cell must already hold an IPropertyValue in Tag. The value is converted from its stored
		/// unit to the cell's UIUOMID, so a cell whose UIUOMID is empty shows "" for a unit
		/// mismatch. The last "Bound Properties" entry in the cell's property table receives the
		/// same text and is hidden from the property browser.
		/// </summary>
		public static void UpdateGridCell(GridCell gCell)
		{
			string uiUOMID = gCell.UIUOMID;
			IPropertyValue scpv = gCell.Tag as IPropertyValue;
			string newValue = ChangeUOM(scpv.GetUOMID(), uiUOMID, scpv.GetPropertyValue(), scpv.GetDataType());
			gCell.Text = newValue;
			//now to the cell bar
			//first get the property table
			PropertyTable pt = gCell.PT;
			// Walks from the end and breaks on the first match, so only the last bound entry in
			// list order is updated and hidden.
			for (int i = pt.Properties.Count; i > 0; i--)
			{
				PropertySpec ps = pt.Properties[i - 1];
				if (ps.Category == "Bound Properties")
				{
					ps.DefaultValue = gCell.Text;
					System.Attribute[] attribs = {
								 new System.ComponentModel.BrowsableAttribute(false)
					};
					ps.AttributesNew = attribs;
					break;
				}
			}
			string uomName = BELLATORModel.ChildModel.GetUOMNameFromID(uiUOMID);
			gCell.UIUOMID = uiUOMID;
		}

		#endregion
		#region TrendStuff
		/// <summary>
		/// Needs three things: a mode ID from the selected label's value, the IProperty on the
		/// parent label, and the unit ID from the group's UOM label. If any is missing, no trend is
		/// shown and nothing is reported.
		/// </summary>
		public static void OnVeiwTrend(string trendScheme, BELLATORLabel selectedLbl)
		{
			/// views the trends for the value and all its coompare values
			/// the first thing to check if there are compare lay..
			///for this the parent lbl
			IProperty bellatorProp = null;
			string modeId = null;
			string uomTypeID = null;
			if (selectedLbl != null && selectedLbl.Tag != null)
			{
				IPropertyValue lrrscpv = selectedLbl.Tag as IPropertyValue;
				if (lrrscpv != null)
					modeId = lrrscpv.GetModeID();
				BELLATORLabel parentLbl = GetParentLabel(selectedLbl);
				BELLATORLabel uomLbl = GetUOMLabel(selectedLbl);
				if (parentLbl != null && parentLbl.Tag != null)
				{
					bellatorProp = parentLbl.Tag as IProperty;
				}
				if (uomLbl != null)
				{
					uomTypeID = uomLbl.ID;
				}
			}
			if (bellatorProp != null && modeId != null && uomTypeID != null)
			{
				_app.LRRUIManagerObj.ShowTrend(trendScheme, bellatorProp, modeId, uomTypeID);
			}
		}
		#endregion
		/// <summary>
		/// Picks the property's unit type in one of three ways. Type "1" or a null type uses the
		/// property's own unit type. Otherwise the plant-item property's lookup qualifier is used
		/// when set, and failing that the user-defined property type. When a unit type is found,
		/// both ref outputs are set, the display unit being the locale's unit for that type; when
		/// none is found, both keep their incoming values.
		/// </summary>
		public static void GetUIUOMIDForProperty(IProperty myProp, BELLATORPlantItemProperty plProp, ref string uiUOMIDID, ref string _bellatorUOMType)
		{
			LRRUOMType uomType = null;
			if (myProp.GetPropertyType() == "1" || myProp.GetPropertyType() == null)
			{
				if (myProp.GetUOMType() != null)
				{   
					uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(myProp.GetUOMType());
				}
			}
			else
			{
				if (plProp.LookupQualifierID != null && plProp.LookupQualifierID.Trim() != "")// for preset property types
				{
					BELLATORLookUpQualifier lkupQObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(plProp.LookupQualifierID);
					if (lkupQObj != null)
						uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(lkupQObj.UOMTypeID);
				}
				else // for user defined property types
				{
					BELLATORPropertyType myPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(myProp.GetPropertyType());
					if (myPropType != null)
						uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(myPropType.UOMTypeID);
				}
			}
			if (uomType != null)
			{
				//this is one of the places we apply locale UOM for Input
				string uomID = BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID;
				string localeid = _app.AppLocaleID;
				_bellatorUOMType = uomType.UOMTypeID;
				uiUOMIDID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(localeid, uomType.UOMTypeID);
			}
		}
		/// <summary>
		/// A setting of none clears all tooltips. Otherwise the node is dispatched by type, labels
		/// first: exact BELLATORLabel, any direct subclass of Symbol, then exact GridCell, each to
		/// a detail or summary builder. Other node types, or other option values, leave the tooltip
		/// as it is.
		/// </summary>
		public static void ActivateToolTip(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.none)
			{
				_toolTip.RemoveAll();
			}
			else if (evtArgs.Node.GetType() == typeof(BELLATORLabel))
			{
				if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.detail)
				{
					SetDetailToolTipForLabel(evtArgs, _toolTip, gms);
				}
				else if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.summary)
				{
					SetSummaryToolTipForLabel(evtArgs, _toolTip, gms);
				}
			}
			else if (evtArgs.Node.GetType().BaseType == typeof(Symbol))
			{
				if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.detail)
				{
					SetDetailToolTipForSymbol(evtArgs, _toolTip, gms);
				}
				else if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.summary)
				{
					SetSummaryToolTipForSymbol(evtArgs, _toolTip, gms);
				}
			}
			else if (evtArgs.Node.GetType() == typeof(GridCell))
			{
				if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.detail)
				{
					SetDetailToolTipForGridCell(evtArgs, _toolTip, gms);
				}
				else if (_app.GetOptions().ToolTipOptions == Valnoria.Globals.Enums.ToolTipOptions.summary)
				{
					SetSummaryToolTipForGridCell(evtArgs, _toolTip, gms);
				}
			}


		}
		/// <summary>
		/// Default text is "Not Bound". Plain symbols list the master item, the site component and
		/// then their bound properties grouped by heading. Aggregates and grid containers instead
		/// list the master item, the site item and the aggregate's equipment sorted by EquipmentID
		/// before the properties. The tooltip is disabled while the text is built and re-enabled on
		/// the canvas afterwards.
		/// </summary>
		private static void SetDetailToolTipForSymbol(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			_toolTip.Active = false;
			Group symbol = evtArgs.Node as Group;
			GridCell firstLabel=((PathNode)evtArgs.Node).Labels[0] as GridCell;
			Type symbolType = symbol.GetType();
			string mstrName = "Not Bound";
			//It is important that the text has the UOM embedded as all other actions were planned with reagrds to the same
			if (symbolType != typeof(Aggregates) && symbolType != typeof(DynamicGridcontainer))
			{
				if (symbol.GetPropertyContainerByName("MasterPlantItem") != null)
				{

					Valnoria.LightRidge.BusinessObjects.MasterPlantItem masterItem = symbol.GetPropertyContainerByName("MasterPlantItem") as Valnoria.LightRidge.BusinessObjects.MasterPlantItem;
					if (masterItem != null)
					{
						mstrName = masterItem.Name;
						if (symbol.GetPropertyContainerByName("PlantItem") != null)
						{
							// The component ID is taken from the first label's plant item when
							// that label is a GridCell, otherwise from the symbol's own plant
							// item.
							string strSiteItemID = firstLabel != null ? firstLabel.PlantItem.ID : GetSiteItemIdForSymbol(symbol);
							BELLATORSiteComponent mySiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(strSiteItemID);
							string siteItemName = GetSiteItemNameForSymbol(symbol);
							string siteComponentname = mySiteComponent.Name;
							mstrName = mstrName + ": " + siteComponentname;
							mstrName += "\n";
						}
						Valnoria.Lightridge.LRRUI.PropertyTable pt = symbol.GetPropertyContainerByName("PT") as Valnoria.Lightridge.LRRUI.PropertyTable;
						
						string theNewLevelHead = "";
						foreach (Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec pSpec in pt.Properties)
						{
							if (pSpec.Category == "Bound Properties")
							{
								// Bound entry names have the form "Heading(Property)":
								// "Flow(Design)" splits into heading "Flow" and property "Design".
								// A name without '(' has no second part and indexing it throws.
								string[] strParts = pSpec.Name.Split(new char[] { '(' });
								string propName = strParts[1].TrimEnd(new char[] { ')' });
								// A new heading starts a section. Appending a newline, removing
								// that character again and appending one more leaves exactly one
								// extra newline before the heading, which is then followed by its
								// unit in brackets when a UOM label matches the entry's ObjectRef.
								if (strParts[0] != theNewLevelHead)
								{
									mstrName += "\n";
									mstrName = mstrName.Substring(0, mstrName.Length - 1);
									mstrName += "\n";
									theNewLevelHead = strParts[0];
									mstrName += theNewLevelHead;
									if (pSpec.ObjectRef != null)
									{
										BELLATORLabel UomLabel = GetUOMLabelFromParentID(symbol, pSpec.ObjectRef.ToString());

										if (UomLabel != null)
										{
											mstrName = mstrName + "[" + UomLabel.Text + "]\n";
										}
									}
								}

								mstrName = mstrName + propName + ":" + pSpec.DefaultValue + "\n";


							}
						}


					}

				}
			}
			else
			{
				if (symbol.GetPropertyContainerByName("MasterPlantItem") != null)
				{

					Valnoria.LightRidge.BusinessObjects.MasterPlantItem masterItem = symbol.GetPropertyContainerByName("MasterPlantItem") as Valnoria.LightRidge.BusinessObjects.MasterPlantItem;
					if (masterItem != null)
					{
						mstrName = masterItem.Name;
						mstrName += ": \n";
						string siteItemName = GetSiteItemNameForSymbol(symbol);
						if (siteItemName != "")
						{
							mstrName += siteItemName;
							mstrName += ": \n";
							// Site item name is used as the aggregate's name for lookup, and the
							// aggregate's equipment list is sorted in place before it is listed.
							BELLATORAggregate myAggregate = BELLATORModel.AggregatesObj.GetAggregateFromName(siteItemName);
							myAggregate.AggregateEquipments.SortColumn = "EquipmentID";
							myAggregate.AggregateEquipments.Sort();
							foreach (BELLATORAggregateEquipment eqp in myAggregate.AggregateEquipments)
							{
								BELLATORSiteComponent scp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(eqp.EquipmentID);
								mstrName += scp.Name;
								mstrName += " \n";
							}
							Valnoria.Lightridge.LRRUI.PropertyTable pt = symbol.GetPropertyContainerByName("PT") as Valnoria.Lightridge.LRRUI.PropertyTable;
							
							string theNewLevelHead = "";
							foreach (Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec pSpec in pt.Properties)
							{
								if (pSpec.Category == "Bound Properties")
								{
									// Same "Heading(Property)" parsing and per-heading unit line
									// as in the plain-symbol branch.
									string[] strParts = pSpec.Name.Split(new char[] { '(' });
									string propName = strParts[1].TrimEnd(new char[] { ')' });
									if (strParts[0] != theNewLevelHead)
									{
										mstrName += "\n";
										mstrName = mstrName.Substring(0, mstrName.Length - 1);
										mstrName += "\n";
										theNewLevelHead = strParts[0];
										mstrName += theNewLevelHead;
										if (pSpec.ObjectRef != null)
										{
											BELLATORLabel UomLabel = GetUOMLabelFromParentID(symbol, pSpec.ObjectRef.ToString());
											if (UomLabel != null)
											{
												mstrName = mstrName + "[" + UomLabel.Text + "]\n";
											}
										}
									}
									mstrName = mstrName + propName + ":" + pSpec.DefaultValue + "\n";
								}
							}
						}
	

					}

				}
			}
			_toolTip.SetToolTip(gms.ActiveManager.CanvasObj, mstrName);
			_toolTip.Active = true;
		}
		/// <summary>
		/// Shows "Not Bound", or "master name: site item name" for bound symbols; grid containers
		/// always show "Not Bound".
		/// </summary>
		private static void SetSummaryToolTipForSymbol(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			_toolTip.Active = false;
			Group symbol = evtArgs.Node as Group;
			Type symbolType = symbol.GetType();
			System.Text.StringBuilder sbldr = new System.Text.StringBuilder();
			sbldr.Append("Not Bound");
			if (symbolType != typeof(DynamicGridcontainer))
			{
				if (symbol.GetPropertyContainerByName("MasterPlantItem") != null)
				{

					Valnoria.LightRidge.BusinessObjects.MasterPlantItem masterItem = symbol.GetPropertyContainerByName("MasterPlantItem") as Valnoria.LightRidge.BusinessObjects.MasterPlantItem;
					if (masterItem != null)
					{
						sbldr.Remove(0, sbldr.Length);
						sbldr.Append(masterItem.Name);
						if (symbol.GetPropertyContainerByName("PlantItem") != null)
						{
							string siteItemName = GetSiteItemNameForSymbol(symbol);
							sbldr.Append(": ");
							sbldr.Append(siteItemName);
						}
					}
				}
            }
			_toolTip.SetToolTip(gms.ActiveManager.CanvasObj, sbldr.ToString());
			_toolTip.Active = true;
		}
		/// <summary>
		/// Works on the first label of the hovered node. Unbound cells show only their text. Bound
		/// cells show the master item and site component, the aggregate's members when the plant
		/// item is an aggregate, then description and value with the display unit name, plus the
		/// historian tag for mode "1" when a mapping exists.
		/// </summary>
		private static void SetDetailToolTipForGridCell(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			GridCell gCell = ((PathNode)evtArgs.Node).Labels[0] as GridCell ;
			System.Text.StringBuilder sbldr = new System.Text.StringBuilder();
			sbldr.Append(gCell.Text);

			_toolTip.RemoveAll();

			MasterPlantItem masterPlant = gCell.MasterPlantItem;//this will return null if the cell is not binded
			string bellatorItemId = gCell.PlantItem.ID;
			// MasterPlantItem returns null for an unbound cell, so both this and IsBinded must
			// hold before the detail text replaces the cell text.
			if (masterPlant != null && gCell.IsBinded)
			{
				sbldr.Remove(0, sbldr.Length);
				sbldr.Append(masterPlant.Name);
				if (gCell.GetPropertyContainerByName("PlantItem") != null)
				{
					string str = null;
					SiteItem siteitemprop = gCell.GetPropertyContainerByName("PlantItem") as SiteItem;
					BELLATORSiteComponent mySiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(bellatorItemId);
					if (mySiteComponent != null)
						str = mySiteComponent.Name;
					if (str == null)
						str = "";
					sbldr.Append(": ");
					sbldr.Append(str);
					sbldr.Append("\n");
					if (siteitemprop.SiteItemType == Valnoria.Globals.Enums.PlantItemType.Aggregate)
					{
						BELLATORAggregate agg = BELLATORModel.AggregatesObj.GetAggregateFromName(siteitemprop.Name);
						agg.AggregateEquipments.SortColumn = "EquipmentID";
						agg.AggregateEquipments.Sort();
						sbldr.Append("AGGREGATE OF:");
						sbldr.Append("\n");
						foreach (BELLATORAggregateEquipment aggeqp in agg.AggregateEquipments)
						{
							BELLATORSiteComponent lrrscp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(aggeqp.EquipmentID);
							sbldr.Append(lrrscp.Name);
							sbldr.Append("\n");
						}
					}
				}
				sbldr.Append("\n");
				sbldr.Append(gCell.Description + " : " + gCell.Text);
				if (gCell.ModeID=="1")
				{
					BELLATORHistPropCompPropMapping myhistprop = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(gCell.PropertyID);
					if (myhistprop != null)
					{
						sbldr.Append("\n");
						sbldr.Append("Historian Tag : " + myhistprop.HistTag);
					}
				}
				
				Valnoria.Lightridge.LRRUI.PropertyTable pt = gCell.PT;
				IPropertyValue scpv = gCell.Tag as IPropertyValue;
				string UOMID = scpv.GetUOMID();


				// The unit shown is the cell's display unit UIUOMID, the same unit UpdateGridCell
				// converted the text into, so the number and unit name agree.
				LRRUOM retUom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(gCell.UIUOMID);
                if (retUom != null) sbldr.Append(" " + retUom.Name);
			}

			_toolTip.SetToolTip(gms.ActiveManager.CanvasObj, sbldr.ToString());
			_toolTip.Active = true;
		}
		/// <summary>
		/// Same structure as the detailed grid-cell tooltip without the component, aggregate and
		/// historian lines; the site item name is appended directly after the master name with no
		/// separator.
		/// </summary>
		private static void SetSummaryToolTipForGridCell(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			GridCell gCell = ((PathNode)evtArgs.Node).Labels[0] as GridCell ;
			System.Text.StringBuilder sbldr = new System.Text.StringBuilder();
			sbldr.Append(gCell.Text);
			_toolTip.RemoveAll();

			MasterPlantItem masterPlant = gCell.MasterPlantItem;//this will return null if the cell is not binded
			if (masterPlant != null && gCell.IsBinded)
			{
				sbldr.Remove(0, sbldr.Length);
				sbldr.Append(masterPlant.Name);
				if (gCell.GetPropertyContainerByName("PlantItem") != null)
				{
					string str = null;
					SiteItem siteitemprop = gCell.GetPropertyContainerByName("PlantItem") as SiteItem;
					if (siteitemprop != null)
						str = siteitemprop.Name;
					if (str == null)
						str = "";
					sbldr.Append(str);
					sbldr.Append("\n");
				}
				sbldr.Append(gCell.Description + " : " + gCell.Text);
				Valnoria.Lightridge.LRRUI.PropertyTable pt = gCell.PT;
				IPropertyValue scpv = gCell.Tag as IPropertyValue;
				string UOMID = scpv.GetUOMID();


				LRRUOM retUom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(gCell.UIUOMID);
				if (retUom != null) sbldr.Append(" " + retUom.Name);

			}
			_toolTip.SetToolTip(gms.ActiveManager.CanvasObj, sbldr.ToString());
			_toolTip.Active = true;


		}
		/// <summary>
		/// Returns with the tooltip left inactive when the label has no parent label. Otherwise it
		/// writes the property name with its unit, then the compare and reference texts on one
		/// line, e.g. "Flow[m3/h]" followed by "C1:5\ Ref:6\ C2:7", the separators being a
		/// backslash and a space. The group must have a UOM label.
		/// </summary>
		private static void SetSummaryToolTipForLabel(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			_toolTip.Active = false;
			System.Text.StringBuilder sbldr = new System.Text.StringBuilder();
			BELLATORLabel lbl = ((PathNode)evtArgs.Node).Labels[0] as BELLATORLabel;
			BELLATORLabel parentLabel = GetParentLabel(lbl);
			BELLATORLabel UomLabel = GetUOMLabel(lbl);
			if (parentLabel == null)
				return;
			PathNode mySymbol = parentLabel.Container.Parent as PathNode;
			IProperty prop = parentLabel.Tag as IProperty;
			string probName = prop.GetName();
			sbldr.Append(probName);
			sbldr.Append("[" + UomLabel.Text + "]\n");
			foreach (BELLATORLabel myLabel in mySymbol.Labels)
			{
				if (myLabel.ParentID == parentLabel.ParentID)
				{
					if (myLabel.IsCompare1)
					{
						sbldr.Append("C1:" + myLabel.Text + "\\ ");
					}
					if (myLabel.IsRefrence)
					{
						sbldr.Append("Ref:" + myLabel.Text+ "\\ ");
					}
					if (myLabel.IsCompare2)
					{
						sbldr.Append("C2:" + myLabel.Text);
					}
				}
			}

			_toolTip.SetToolTip(gms.ActiveManager.CanvasObj, sbldr.ToString());

			_toolTip.Active = true;
		}
		/// <summary>
		/// Like the summary version but one line per compare or reference label, captioned by the
		/// text inside the label name's parentheses: "Flow(Design)" gives "Design: value". Each
		/// such label name must contain '('. Nothing is shown when the parent label is missing.
		/// </summary>
		private static void SetDetailToolTipForLabel(NodeMouseEventArgs evtArgs, ToolTip _toolTip, GraphicsManagers gms)
		{
			_toolTip.Active = false;
			BELLATORLabel lbl = ((PathNode)evtArgs.Node).Labels[0] as BELLATORLabel;
			System.Text.StringBuilder sbldr = new System.Text.StringBuilder();
			BELLATORLabel parentLabel = GetParentLabel(lbl);
			BELLATORLabel UomLabel = GetUOMLabel(lbl);
			if(parentLabel!=null)
			{
				PathNode mySymbol = parentLabel.Container.Parent as PathNode;
				IProperty prop = parentLabel.Tag as IProperty;
				if (prop != null)
				{
					string probName = prop.GetName();
					sbldr.Append(probName);
					sbldr.Append("[" + UomLabel.Text + "]\n");
				}
				foreach (BELLATORLabel myLabel in mySymbol.Labels)
				{
					if (myLabel.ParentID == parentLabel.ParentID)
					{
						if (myLabel.IsCompare1)
						{
							string strText = myLabel.Name.Substring(myLabel.Name.IndexOf('('));
							strText = strText.Replace("(", "");
							strText = strText.Replace(")", "");
							sbldr.Append(strText+": " + myLabel.Text + "\n");
						}
						if (myLabel.IsRefrence)
						{
							string strText = myLabel.Name.Substring(myLabel.Name.IndexOf('('));
							strText = strText.Replace("(", "");
							strText = strText.Replace(")", "");
							sbldr.Append(strText + ": " + myLabel.Text + "\n");
						}
						if (myLabel.IsCompare2)
						{
							string strText = myLabel.Name.Substring(myLabel.Name.IndexOf('('));
							strText = strText.Replace("(", "");
							strText = strText.Replace(")", "");
							sbldr.Append(strText + ": " + myLabel.Text);
						}
					}
				}
				_toolTip.SetToolTip(gms.ActiveManager.CanvasObj, sbldr.ToString());

				_toolTip.Active = true;
			}
		}

		#region MiscMethodsSymbolLevel.
		/// <summary>
		/// for unbound purposes: in a sense reseta tytle
		/// </summary>
		/// <param name="smbl"></param>
		public static void ResetLabels(Group smbl)
		{
			//removing the labels.
			for (int i = smbl.Labels.Count - 1; i >= 0; i--)
			{

				// Labels are removed from the end so that removal does not shift the indices still
				// to be visited; the Clear call then empties whatever remains.
				smbl.Labels.Remove(smbl.Labels[i]);
			}
			smbl.Labels.Clear();
			//adding fresh labels.
			SymbolsUtils.CreateLabels(smbl);
			//reseting the arry that holds the indices this is a very important point heard of dirty stuff?:-)
			ArrayList arrIndexes = smbl.GetPropertyContainerByName("ArryIndexedProps") as ArrayList;
			// Indexed-property slots are reset to the string "Null", not to a null reference, so
			// code reading this list must compare against that text.
			for (int i = 0; i < arrIndexes.Count; i++)
			{
				arrIndexes[i] = "Null";
			}
		}
		/// <summary>
		/// removes the not required bound proeprties.
		/// </summary>
		/// <param name="mySymbol"></param>
		public static void RemoveBoundProperties(Group mySymbol)
		{
			// Symbol must carry a PropertyTable under "PT"; the direct cast throws when it holds
			// another type.
			PropertyTable pTable = (PropertyTable)mySymbol.GetPropertyContainerByName("PT");
			RemoveBoundProperties(pTable);
		}
        /// <summary>
        /// Removes "Bound Properties" entries walking backward from the last index down to index 1,
        /// so removals never shift an entry not yet visited; the entry at index 0 is not examined.
        /// </summary>
        public static void RemoveBoundProperties(PropertyTable pt)
        {
            for (int i = pt.Properties.Count - 1; i > 0; i--)
            {
                PropertySpec prop = pt.Properties[i];
                if (prop.Category == "Bound Properties")
                {
                    pt.Properties.Remove(prop);
                }
            }
        }
		#endregion
	}
}
