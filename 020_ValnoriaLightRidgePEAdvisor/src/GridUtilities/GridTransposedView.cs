using System;
using System.Collections;
using System.Data;

using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;


using Syncfusion.Grouping;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using System.Resources;

using System.Collections.Generic;
using MessageLogger = Valnoria.Utils.MessageLogger;


namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Summary description for GridTransposedView.
	/// </summary>
	public class GridTransposedView
	{
		//Variable to hold the Collection shown in the current grid.
		public  static IList sDataSource = null;
		/// <summary>
		/// Assigned only by the instance constructor; the static methods below never create an
		/// instance, so this stays null until one is constructed.
		/// </summary>
		private static  BELLATORApp _bellatorApp;
        /// <summary>
        /// Both fields are static, so they are shared by every grid and hold whatever the last
        /// GetDataSource call left in them.
        /// </summary>
        public static string relation = null;
        public static string parentID = null;
		#region Constructor and Destructor
		public GridTransposedView()
		{
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}
		#endregion	

		/// <summary>
		/// Method to diaplay a transposed View for the table records.
		/// </summary>
		/// <param name="gridInstance">The instance of the Grid Control to call the TransposedView form.</param> 
		/// <param name="bAddNewRecord">Whether the Grid RecordList has to be refreshed.</param>

		public static void ApplyTransposedView(Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridInstance,bool bAddNewRecord)
		{
			TransPosedView ff;
			CustomCollection customcoll;
			try
			{
                // The indicator is ended just before ShowDialog so it does not stay up behind the
                // modal form; the finally block ends it again on every path.
                BELLATORWaitWindowUtility.ShowPogressIndicator(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRANSPOSED_VIEW"));

				// With no current record, the collection comes from the shared sDataSource as last
				// assigned. GetDataSource only updates relation and parentID.
				if(gridInstance.TableControl.Table.CurrentRecord == null)
				{
					
					GetDataSource(gridInstance);
					// The "as" cast yields null when the list is not a CustomCollection, and the
					// form is then given null.
					customcoll = sDataSource as CustomCollection ;
					ff = new TransPosedView(customcoll,gridInstance,bAddNewRecord);
					
					if(ff.ShowForm)
					{
						ff.WindowState=System.Windows.Forms.FormWindowState.Normal;
                        BELLATORWaitWindowUtility.EndProgressIndicator();
						ff.ShowDialog();
					}
					return;
				}
                // Throws if the engine table is not a Syncfusion.Grouping.Table; the exception is
                // caught and logged below.
                IList templist = (gridInstance.Engine.Table as Syncfusion.Grouping.Table).SourceList;

				customcoll = templist as CustomCollection;
				object currentRecord = gridInstance.TableControl.Table.CurrentRecord.GetData();
				
				ff = new TransPosedView(customcoll,gridInstance,bAddNewRecord);
				if(ff.ShowForm)
				{
					ff.WindowState=System.Windows.Forms.FormWindowState.Normal;
                    BELLATORWaitWindowUtility.EndProgressIndicator();
					ff.ShowDialog();
				}
				return;
			}
			catch(Exception err)
			{
				// Errors are logged and not rethrown, so the caller cannot tell that the view
				// failed to open.
				MessageLogger.Logger.LogMessage(typeof(GridTransposedView),"ApplyTransposedView: "+err,MessageLogger.Logger.Level.ERROR);
			}
            finally
            {
                BELLATORWaitWindowUtility.EndProgressIndicator();
            }
		}

		/// <summary>
		/// Sets relation and parentID from the current nested-table element. If there is no current
		/// element, both keep their previous values.
		/// </summary>
		public static void GetDataSource(Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridGroupControl)
		{
		  	Syncfusion.Grouping.Element nestedElement = gridGroupControl.TableControl.Table.CurrentElement;
			if (nestedElement!=null)
			{
                string keyName = null;

				// Check if it is a nested table, else walk up the tree until you find a nested table

				Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable gridNesteTableDes = nestedElement as Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable;
				// Expects the current element to be a GridNestedTable. Otherwise the loop is
				// skipped, gridTableDescriptor stays null, and relation and parentID are left as they are.
				Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable prevParent = gridNesteTableDes;
				Syncfusion.Windows.Forms.Grid.Grouping.GridTableDescriptor gridTableDescriptor = null;
				// Follows the chain of current nested tables and keeps the last one that still has
				// a child table.
				while (prevParent != null && prevParent.ChildTable != null)
				{

					gridNesteTableDes = prevParent;
					prevParent = prevParent.ChildTable.ParentTable.CurrentElement as Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable;
					gridTableDescriptor = gridNesteTableDes.ParentTable.ParentTableDescriptor;
				}
				if (gridTableDescriptor == null)
					return;

				string relationName = gridNesteTableDes.ChildTable.ParentTableDescriptor.Name;
				// Only the first relation key is read. For a relation keyed on (A, B), relation
				// gets A's child field and B is ignored.
				relation=gridTableDescriptor.Relations[relationName].RelationKeys[0].ChildKeyFieldName;
				keyName =  gridTableDescriptor.Relations[relationName].RelationKeys[0].ParentKeyFieldName;

				// Throws if the parent record has no value for the key field.
				parentID = gridNesteTableDes.ParentRecord.GetValue(keyName).ToString();

				string childTable =gridTableDescriptor.Relations[relationName].ChildTableName;	
			}
		}
	}
}
