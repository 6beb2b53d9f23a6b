using System;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using System.Windows.Forms; 

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{

	/// <summary>
	/// Provides Validations for duplicate values.
	/// </summary>
	public class DuplicateValidation
	{
		private GridGroupingControl _gridGrouping=null;
		//Parent filed to check for duplicacy
		private string chkDuplicateForParent=null;
		//Child filed to check for duplicacy
		private string chkDuplicateForChild=null;
		//Parent Key field
		private string parentKeyField=null;
		//Child Key filed
		private string childKeyField=null;
		//parentValue represent the parent PK/user selected fkid.
		private string parentValue = null;
		//_preValue represent the cell value before editing.
		private string _preValue = null;
		//If true the grid value is not updated to businessobject.
		private bool _isInvalidate = false;

		/// <summary>
		/// Default Constructor of DuplicateValidation class
		/// </summary>
		public DuplicateValidation()
		{
			
		}

		/// <summary>
		/// Each call adds another validating handler to the grid, and the fields stored here
		/// replace those of any earlier call.
		/// </summary>
		public void ChkDuplicate(GridGroupingControl grid,string pKID,string cKID,string parentFieldName,string childFieldName,string parentID)
		{
			_gridGrouping = grid;
			chkDuplicateForParent = parentFieldName;
			chkDuplicateForChild = childFieldName;
			parentKeyField = pKID;
			childKeyField = cKID;
			this.parentValue=parentID;
			_gridGrouping.TableControlCurrentCellValidating += new GridTableControlCancelEventHandler(_gridGrouping_TableControlCurrentCellValidating);
	
		}

		/// <summary>
		/// Handles the TableControlCurrentCellValidating event.
		/// Checks for any duplicate cell values and shows a
		/// message and cancels the edit if it finds one.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _gridGrouping_TableControlCurrentCellValidating(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventArgs e)
		{
			try
			{
				// A current record at the top level means a parent row is being edited; without
				// one, the edit is taken to be in a nested child table.
				if(_gridGrouping.TableControl.Table.CurrentRecord!=null)
				{
					// To Validate cell values of grid header
					int rowIndex = e.TableControl.CurrentCell.RowIndex;
					int colIndex=e.TableControl.CurrentCell.ColIndex;

					string headerName=e.TableControl.Table.TableModel.GetColumnDescriptorAt(rowIndex,colIndex).HeaderText;
					// The Columns indexer is used before the Contains check, so a missing parent
					// field fails here and lands in the catch.
					if(e.TableControl.TableDescriptor.Columns[chkDuplicateForParent].HeaderText == headerName)
					{
						if(e.TableControl.TableDescriptor.Columns.Contains(chkDuplicateForParent))
						{
							object fkid = e.TableControl.Table.CurrentRecord.GetData();
							// The edited row's key is read by reflection; a missing property or a
							// null key throws and is logged, and the edit goes through.
							string fkID = fkid.GetType().GetProperty(parentKeyField).GetValue(fkid, null).ToString();
							// Compares for any duplicate cell content
							foreach (Syncfusion.Grouping.Record r in _gridGrouping.Table.Records)
							{
								if (r.GetValue(chkDuplicateForParent) != null)
								{
									string name=r.GetValue(chkDuplicateForParent).ToString();
									string id=r.GetValue(parentKeyField).ToString();
									// The row being edited is skipped by key, so saving a name
									// unchanged is not flagged.
									if(fkID != id)
									{
										object newValue = e.TableControl.CurrentCell.Renderer.ControlText;
										// Names are matched after trimming and in upper case, so
										// "Pump A" and " pump a" count as duplicates.
										if ( name.Trim().ToUpper() == newValue.ToString().Trim().ToUpper())
										{
											// Show the error message
											string[] args = new string[1];
											args[0]=name;
											MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_VALUE", "SID_LABEL",args,MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); 
											// Cancelling keeps the cell in edit mode with the
											// rejected text.
											e.Inner.Cancel = true;
											break;
										}
									}
								}
							}
						}
					}
				}
				else 
				{
					//We need to consider the child level for duplicates so we check here.
					if(chkDuplicateForChild!=null)
					{
						//If the duplicate check fieldname matches….
						if(e.TableControl.TableDescriptor.Columns.Contains(chkDuplicateForChild))
						{
							// To Validate cell values of grid header
							int rowIndex = e.TableControl.CurrentCell.RowIndex;
							int colIndex=e.TableControl.CurrentCell.ColIndex;

							string headerName=e.TableControl.Table.TableModel.GetColumnDescriptorAt(rowIndex,colIndex).HeaderText;
							if(e.TableControl.TableDescriptor.Columns[chkDuplicateForChild].HeaderText == headerName)
							{
								//Get the innermost current element and the current element of the table control
								Element innerMostElement = _gridGrouping.Table.GetInnerMostCurrentElement();
								Element currentElement = _gridGrouping.TableControl.Table.CurrentElement;
								if(currentElement != null)
								{
									GridTable cTable = innerMostElement.ParentTable as GridTable; //this gets the current Table

									GridNestedTable thisTable = currentElement as GridNestedTable; //this gets the current Nested  Table

									//Initialize current GridNestedTable to the GridNested Table that
									//contains the current table Data.
									GridNestedTable nestedTableToUse = thisTable;
									GridNestedTable currentRecordNestedTable = nestedTableToUse;


									GridTableDescriptor parentOfCurrentGridNestedTable = null;

									//While the nested Table is not null
									//and while the nested Table contains a child Table,
									//step down to the next nested table in the hierarchy.
									//Once we are out of the loop, the previous nested table 
									//contains the data elements of interest.
									while (currentRecordNestedTable != null && currentRecordNestedTable.ChildTable != null)
									{
										nestedTableToUse = currentRecordNestedTable; 

										//This brings the next nested table in hierarchy.
										currentRecordNestedTable = nestedTableToUse.ChildTable.ParentTable.CurrentElement as GridNestedTable;

										parentOfCurrentGridNestedTable = nestedTableToUse.ParentTable.ParentTableDescriptor;               

									}

									//Therefor when out of the loop, we will use the variable
									//nestedTableToUse to retrieve the records we require.
									GridChildTable ctbl = nestedTableToUse.ChildTable;

									// The edited record's key is read from childKeyField, and is
									// compared against the sibling rows in ctbl.
									object pkid = cTable.CurrentRecord.GetData();
									string  pKID = pkid.GetType().GetProperty(childKeyField).GetValue(pkid, null).ToString();
									// Compares for any duplicate cell content
									foreach (Syncfusion.Grouping.Record r in ctbl.Records)
									{
										if (r.GetValue(chkDuplicateForChild) != null)
										{
											string name=r.GetValue(chkDuplicateForChild).ToString();
											string id=r.GetValue(childKeyField).ToString();
											if(pKID != id)
											{
												object newValue = e.TableControl.CurrentCell.Renderer.ControlText;
												if ( name.Trim().ToUpper() == newValue.ToString().Trim().ToUpper())
												{
													// Show the error message
													string[] args = new string[1];
													args[0]=name;
													MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_VALUE", "SID_LABEL",args,MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); 
													e.Inner.Cancel = true;
													break;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
            catch (Exception ex)
			{
                // Any exception is logged and swallowed, so the validation quietly lets the edit
                // through.
                Logger.LogMessage(typeof(DuplicateValidation), "TableControlCurrentCellValidating Event:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
			}
		}
	}
}
