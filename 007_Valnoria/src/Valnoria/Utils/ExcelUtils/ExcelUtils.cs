using System;
using System.Data;
using System.Data.OleDb;
using Valnoria.Utils.MessageDispatcher;
using System.Windows.Forms;
namespace Valnoria.Utils.ExcelUtils
{
    /// <summary>
    /// Summary description for ExcelUtils
    /// </summary>
    public class ExcelUtils
    {
        /// <summary>
        /// ExcelUtils
        /// </summary>
        public ExcelUtils()
        {
        }

        /// <summary>
        /// Reads the Excel sheet and returns System.Data.DataTable. 
        /// </summary>
        /// <param name="strFilePath">full path name of the excel file</param>
        /// <returns></returns>
        public static DataTable getDataFromXLS(string strFilePath)
        {
            // Any failure, including a missing file or no sheet named Sheet1, returns null without
            // a message.
            try           
            {
                // Stores the path for later GetTable calls, which read from strPath.
                strPath = strFilePath;
                string ConnectionString = String.Empty;
                // HDR=Yes takes the first row as column names; Imex=1 reads mixed-type columns as
                // text.
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFilePath + ";Extended Properties=\"Excel 8.0;HDR=Yes;Imex=1\"";
                cnCSV = new OleDbConnection(ConnectionString);
             
                  cnCSV.Open();
                // Always reads the sheet named Sheet1; other sheets need GetTable.
                OleDbCommand cmdSelect = new OleDbCommand("SELECT * FROM [Sheet1$]", cnCSV);

                OleDbDataAdapter odda = new OleDbDataAdapter();
                odda.SelectCommand = cmdSelect;

                DataTable dt = new DataTable();
                odda.Fill(dt);

                // The connection is closed on success here and on failure in the catch.
                cnCSV.Close();
                odda = null;
                return dt;
            }
            catch (System.Exception)
            {
                if (cnCSV != null)
                    cnCSV.Close();
                return null;
            }
        }

        /// <summary>
        /// Returns all Sheet Names in an excel file
        /// </summary>
        /// <param name="strFilePath">Full path name of the excel file</param>
        /// <returns>Returns list of all sheets in an excel file</returns>
        public static string[] GetExcelSheetNames(string strFilePath)
        {
            DataTable dtExcelSheets = null;
            try
            {
                // Also sets strPath, so a later GetTable reads this file.
                strPath = strFilePath;
                string ConnectionString = String.Empty;
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFilePath + ";Extended Properties=\"Excel 8.0;HDR=Yes;Imex=1\"";
                cnCSV = new OleDbConnection(ConnectionString);
             
                  cnCSV.Open();
                // The schema table lists one row per table, each with a TABLE_NAME column.
                dtExcelSheets = cnCSV.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (dtExcelSheets == null)
                    return null;


                String[] excelSheets = new String[dtExcelSheets.Rows.Count];
                int i = 0;
                foreach (DataRow row in dtExcelSheets.Rows)
                {
                    string strSheetName = Convert.ToString(row["TABLE_NAME"]);
                    // Drops surrounding quotes and a trailing "$". For example, "Sheet1$" becomes
                    // "Sheet1", and a quoted name such as "'My Sheet$'" becomes "My Sheet".
                    string strName = strSheetName.Trim('\'');
                    excelSheets[i] = strName.EndsWith("$") ? strName.Substring(0, strName.Length - 1) : strName;
                    i++;
                }

                return excelSheets;
            }
            catch (System.Exception)
            {
                return null;
            }
            finally
            {
                // Runs on every path, including the early null return; if the connection
                // constructor threw, cnCSV is the previous connection or null.
                cnCSV.Close();
            }
        }



        /// <summary>
        /// Get the table form the given table name
        /// </summary>
        /// <param name="strTableName">Table name</param>
        /// <returns>Returns System.Data.DataTable</returns>
        public static DataTable GetTable(string strTableName)
        {
            try
            {

                string ConnectionString = String.Empty;
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strPath + ";Extended Properties=\"Excel 8.0;HDR=Yes;Imex=1\"";
                cnCSV = new OleDbConnection(ConnectionString);
             
                  cnCSV.Open();
                
                OleDbDataAdapter da = new OleDbDataAdapter();
                // Removes "]" so the name cannot close the bracket early; a null name becomes
                // empty. For example, "Data" becomes "SELECT * FROM [Data$]".
                string strCommand = "SELECT * FROM [" + (strTableName ?? string.Empty).Replace("]", string.Empty) + "$]";
                da.SelectCommand = new OleDbCommand(strCommand, cnCSV);

                // FillSchema first applies the source column types and keys, and Fill then loads
                // the rows into that schema.
                DataTable objSchemaTable = new DataTable(strTableName);
                da.FillSchema(objSchemaTable, SchemaType.Source);

                da.Fill(objSchemaTable); 
                return objSchemaTable;
            }
            catch (System.Exception)
            {
                // Unlike the other readers, this one shows a message box before returning null.
                BELLATORMessagBox.ShowMessage("SID_CANT_OPEN_EXCEL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            finally
            {
                cnCSV.Close();
            }
        }

        /// <summary>
        /// Shared static state, so concurrent callers overwrite each other's connection and path.
        /// </summary>
        public static OleDbConnection cnCSV;
        public static string strPath = "";

    }
}
