/*
 * Checks whether the site component properties selected in the grid can be deleted, opens the
 * grid's column editor, and builds per-mode property values when a property is added. Both delete
 * checks gather the selected rows the same way, from the selected ranges of the table holding the
 * current element. They then query BELLATORModel for each property: one check looks for history
 * tag mappings, the other for aggregate membership. Each check reports through a ref error string
 * and stops at the first property that blocks deletion. The item-added handler reads mode
 * definitions from the application's data store and direction text from
 * bellatorMasterPropertyDirections.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.ComponentModel;
using Syncfusion.Windows.Forms.Grid ;
using System.Reflection;
using System.Data;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class SiteComponentEntry :System.Windows.Forms.Form, ILRRUIContainer
	{
		/// <summary>
		/// Returns false as soon as one selected property has history tag mappings, after appending
		/// one line per mapping to error, and returns true when none do. The text is appended, so
		/// anything the caller passed in is kept.
		/// </summary>
		private bool CheckForDelete(ref string error)
		{
			Element currentelement =gridSiteComponent.Table.GetInnerMostCurrentElement(); 
			GridTable gridTable = currentelement.ParentTable as GridTable; 
			BELLATORSiteComponentProperties toBeDeletedSCProperties=new BELLATORSiteComponentProperties();
			if (gridTable != null) 
			{ 
				// Each range spans rows Top to Bottom inclusive, so a range with Top 3 and Bottom
				// 5 collects display rows 3, 4 and 5; rows whose data is not a site component
				// property are skipped.
				GridRangeInfoList shortRowsAsList = gridTable.TableModel.SelectedRanges; 
				if (shortRowsAsList.Count > 0)
				{ 
					for (int i = 0; i < shortRowsAsList.Count; i++) 
					{ 
						GridRangeInfo rangeInfo = shortRowsAsList[i]; 
						int start = rangeInfo.Top; 
						int end = rangeInfo.Bottom; 
						for (int k = start; k <= end; k++) 
						{
							// A row that cannot be read is logged and skipped, so the remaining
							// rows are still collected.
							try
							{
								BELLATORSiteComponentProperty scp=gridTable.TableModel.GetDisplayElementAt(k).GetData() as BELLATORSiteComponentProperty;
								if(scp!=null)
									toBeDeletedSCProperties.Add(scp); 
							}
							catch(Exception e)
							{
								Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(SiteComponentEntry),"Delete Record :" +e.Message,Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
							}
						}//end of for
					}
				}
			}
			foreach(BELLATORSiteComponentProperty scp in toBeDeletedSCProperties)
			{
				ArrayList hist=null;
				// Type "1" properties are checked with the simple property mapping lookup, and any
				// other type uses the general mapping lookup.
				if(scp.Type=="1")
				{
					hist=BELLATORModel.CheckForSimplePropertyMapping(scp);

				}
				else
				{
					hist = BELLATORModel.CheckForMapping(scp);
				}
				if(hist!=null && hist.Count!=0)
				{
					int count=0;
					for(count=0;count<hist.Count;count++)
					{
						BELLATORHistPropCompPropMapping I=hist[count]as BELLATORHistPropCompPropMapping;
						error+=I.ComponentPropertyName+ "  Mapped With HistTag  "+I.HistTag+"\n";
						Logger.LogMessage(I.ComponentPropertyName+ "  Mapped With HistTag  "+I.HistTag,Logger.Level.INFO);
					
					}
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns true and names the first selected property whose PropertyID is the master
		/// property of some aggregate. Unlike CheckForDelete, this overwrites error instead of
		/// appending to it.
		/// </summary>
		private bool IsAggregatePropExists(ref string error)
		{
			Element currentelement =gridSiteComponent.Table.GetInnerMostCurrentElement(); 
			GridTable gridTable = currentelement.ParentTable as GridTable; 
			BELLATORSiteComponentProperties DeletedSCProperties=new BELLATORSiteComponentProperties();
			if (gridTable != null) 
			{ 
				GridRangeInfoList shortRowsAsList = gridTable.TableModel.SelectedRanges; 
				if (shortRowsAsList.Count > 0)
				{ 
					for (int i = 0; i < shortRowsAsList.Count; i++) 
					{ 
						GridRangeInfo rangeInfo = shortRowsAsList[i]; 
						int start = rangeInfo.Top; 
						int end = rangeInfo.Bottom; 
						for (int k = start; k <= end; k++) 
						{
							try
							{
								BELLATORSiteComponentProperty scp=gridTable.TableModel.GetDisplayElementAt(k).GetData() as BELLATORSiteComponentProperty;
								if(scp!=null)
									DeletedSCProperties.Add(scp); 
							}
							catch(Exception e)
							{
								Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(SiteComponentEntry),"Delete Record :" +e.Message,Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
							}
						}//end of for
					}
				}
			}
			bool result=true;
			foreach(BELLATORSiteComponentProperty scp in DeletedSCProperties)
			{
				BELLATORAggregateProperties Aggregateprops=BELLATORModel.AggregatePropertiesObj.FilterPropertiesByMasterProperty(scp.PropertyID);
				if(Aggregateprops.Count >0)
				{
					error=scp.Name+"  is a part of aggregate(s)";
					Logger.LogMessage(error,Logger.Level.INFO);
					return true;
				}
				else
				{
					result=false;
				}
			}
			return result;
		}
		#region "Grid Control Events"		
		private void barShowProperties_Click(object sender, System.EventArgs e)
		{
			
			// Passing the table descriptor with "Columns" lets the user edit the grid's column
			// descriptor collection; no parent service provider is given.
			_ShowGridColumnsDialog(gridSiteComponent.Engine.TableDescriptor, "Columns", null, typeof(GridColumnDescriptorCollection));			
			
		}
		/// <summary>
		/// Opens the grouping collection editor for the named property of instance as a modal
		/// dialog, then reads the dialog's result back from the editor service container.
		/// </summary>
		internal DialogResult _ShowGridColumnsDialog(Object instance, String propertyName, IServiceProvider provider, Type  type ) 
		{
			GroupingCollectionEditor g = new GroupingCollectionEditor(type);		
			// Create a service container that delegates to the parent container
			WindowsFormsEditorServiceContainer editorSite = new WindowsFormsEditorServiceContainer(provider);						

			// Get the PropertyDescriptor for the property specified.
			PropertyDescriptor prop = TypeDescriptor.GetProperties(instance)[propertyName];

			// Create a new custom context that delegates to the old one.
			TypeDescriptorContext context = new TypeDescriptorContext(instance,prop);
			// The editor finds its dialog service through this context, so the container must be
			// set before EditValue is called.
			context.ServiceProvider = editorSite;
	
			// Launch the dialog.
			g.EditValue(context, editorSite, prop.GetValue(instance));
			
			return editorSite.DialogResult;
		}			

		#endregion

		/// <summary>
		/// Creates one property value per mode definition for the added property, linked by the
		/// property's ID, then refreshes the grid.
		/// </summary>
		private void _siteCompProperties_ItemAdded(object sender, System.EventArgs e)
		{
				BELLATORSiteComponentProperty scp = sender as BELLATORSiteComponentProperty;
				string type="";
				// A null Type is treated as an empty string.
				if(scp.Type==null)
					type="";
				else
					type=scp.Type.ToString(SymConverter.Culture);
				if(type=="1" && type =="2")
				{
					if(scp.ModeID==true)
					{
						BELLATORModeSetDefinitions modedefinitions=(BELLATORModeSetDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORModeSetDefinitions));
						foreach(BELLATORModeSetDefinition modedefinitionobj in modedefinitions)
						{
							BELLATORSiteComponentPropertyValue scpv=new BELLATORSiteComponentPropertyValue();
							scpv.ModeID=modedefinitionobj.ModeID;
							scpv.SiteComponentPropertyID=scp.ID;
							if(scp.PropertyID!=null)
							{
								// Direction is looked up by the PropertyID text; when the table
								// has no entry, Direction is left unset here.
								if(bellatorMasterPropertyDirections[scp.PropertyID.ToString(SymConverter.Culture)]!=null)
								{
									string direction=bellatorMasterPropertyDirections[scp.PropertyID.ToString(SymConverter.Culture)].ToString();
									scpv.Direction=direction;
									// For an input/output property, the value for mode "1" gets
									// direction "1". For example, direction "3" becomes "1" in
									// mode "1" but stays "3" in other modes.
									if(direction=="Input/Output" || direction=="3")
									{
										if(modedefinitionobj.ModeID=="1")
											scpv.Direction="1";
									}
								}
							}
							_siteComponentPropertyValues.Add(scpv);
						}
						gridSiteComponent.Refresh();
					}
				}
		}
	}
}
