using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// This class contains some utilities that work in conjunction with a
	///  DataGrid.
	/// </summary>
	public class clsGridUtilities
	{
        private static BELLATORApp _bellatorApp;
        private static String selectTableQuery = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public clsGridUtilities()
		{

		}
		
		/// <summary>
		/// Applies the standard table style to the DataGrid
		/// </summary>		
		public static void SetGridTableStyle(DataGrid dGrid, string mappingName, DataGridTableStyle ts)
		{		
			// Clearing MappingName before setting it again keeps the reassignment taking effect
			// even when the style already carries the same name.
			ts.MappingName = null;
			ts.MappingName = mappingName;
			ts.AlternatingBackColor = System.Drawing.SystemColors.InactiveCaptionText;
			ts.PreferredRowHeight = 16;
			ts.BackColor = Color.White;
			ts.ForeColor = Color.Black;
			ts.GridLineColor = Color.Navy;
			ts.HeaderBackColor = Color.SteelBlue ;
			ts.HeaderFont = new System.Drawing.Font( "Arial", 9, FontStyle.Bold);
			ts.HeaderForeColor = Color.White;
			ts.LinkColor = Color.DarkSlateBlue;
			ts.ReadOnly = true;
			ts.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			ts.SelectionForeColor = Color.White;
			dGrid.TableStyles.Add(ts);
		}

		/// <summary>
		/// Function for moving Columns 
		/// </summary>
		public void MoveColumn(DataGrid _dataGrid, string _mappingName, int fromCol, int toCol)
		{
			// This rebuilds the style with fromCol moved to toCol. For example, with 4 columns and
			// from 0 to 2, the order becomes 1, 2, 0, 3.
			if(fromCol == toCol) return;
			DataGridTableStyle _ts = _dataGrid.TableStyles[_mappingName];
			DataGridTableStyle _rts = new DataGridTableStyle();
			_rts.MappingName = _mappingName;
			for(int n = 0 ; n < _ts.GridColumnStyles.Count ; n++)
			{
				if(n != fromCol && fromCol < toCol) _rts.GridColumnStyles.Add(_ts.GridColumnStyles[n]);
				if(n == toCol) _rts.GridColumnStyles.Add(_ts.GridColumnStyles[fromCol]);
				if(n != fromCol && fromCol > toCol) _rts.GridColumnStyles.Add(_ts.GridColumnStyles[n]);
			}
			_dataGrid.TableStyles.Remove(_ts);
			_dataGrid.TableStyles.Add(_rts);
			

		}

        /// <summary>
		/// To Check the TableName exist or not
		/// </summary>	
        public static bool CheckTableName(string tableName) {
            _bellatorApp = (BELLATORApp)AppDomain.CurrentDomain.GetData("AppObject");
            // Single quotes are doubled so that the name can sit inside the quoted SQL literal.
            string safeTableName = (tableName == null ? null : tableName.Replace("'", "''"));
            // The query is set only for ACCESS and MSSQL. For any other type the query from a
            // previous call is reused, or null on the first call.
            if (_bellatorApp.DataAdapterObj.CurrentDBType == Valnoria.Globals.Enums.DBType.ACCESSDB) {
                selectTableQuery = "SELECT MSysObjects.Name FROM MSysObjects where Name='" + safeTableName + "'";
            }
            if (_bellatorApp.DataAdapterObj.CurrentDBType == Valnoria.Globals.Enums.DBType.MSSQLDB) {
                selectTableQuery = " SELECT Name FROM SysObjects where Name='" + safeTableName + "'";
            }
            using (IDataReader objDR = _bellatorApp.DataAdapterObj.GetDataReader(selectTableQuery)) {
                // The table exists when at least one system object row matches the name. The reader is
                // closed when the check ends.
                if (objDR.Read() == true)
                    return true;
                else
                    return false;
            }
        }
	}
}
