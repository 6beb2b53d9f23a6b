/*
 * Enforces per-column maximum text lengths on a grouping grid through the current cell's key
 * events. The constructor stores a table of column names and limits and subscribes both handlers.
 * Ordinary characters are blocked once the editor text reaches a column's limit. For Ctrl+V, the
 * key-down handler first saves the editor text when Ctrl is pressed, and the key-press handler
 * puts that text back if the result is over the limit. Exceptions inside either handler are
 * logged, not thrown.
 */
using System;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.Utils.MessageDispatcher;
using System.Resources;
using Valnoria.Utils.MessageLogger;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    public class Validations
    {
        /// <summary>
        /// Editor text saved when Ctrl goes down; the two handlers share it, and it is the value
        /// restored after an over-long paste.
        /// </summary>
        string prevData;
        #region private members
        /// <summary>
        /// Each row pairs a grid column Name in [x,0] with its maximum length as a string in [x,1].
        /// The limit is parsed with SymConverter.Culture on every key press, so a non-numeric limit
        /// throws inside the handler and is logged.
        /// </summary>
        private string[,] ColDetailsArry = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of validations class
        /// </summary>
        /// <param name="gridInstance">Grid whose cell input is validated</param>
        /// <param name="colDetails">Column names with their maximum allowed lengths</param>
        public Validations(GridGroupingControl gridInstance, string[,] colDetails)
        {
            ColDetailsArry = colDetails;
            gridInstance.TableControlCurrentCellKeyPress += new GridTableControlKeyPressEventHandler(gridInstance_TableControlCurrentCellKeyPress);
            gridInstance.TableControlCurrentCellKeyDown += new GridTableControlKeyEventHandler(gridInstance_TableControlCurrentCellKeyDown);
        }

        /// <summary>
        /// Method for validating input entered into the cell against the 
        /// maximum length allowed
        /// </summary>
        private void gridInstance_TableControlCurrentCellKeyPress(object sender, GridTableControlKeyPressEventArgs e)
        {
            try
            {
                // Without a renderer there is no editor text to measure, so the key passes through
                // unchecked.
                if (e.TableControl.CurrentCell.Renderer != null)
                {
                    // Printable characters take the limit check below; control characters go to
                    // the else branch, where only Ctrl+V is checked.
                    if (!Char.IsControl(e.Inner.KeyChar))
                    {
                        GridTableCellStyleInfo style = e.TableControl.Model[e.TableControl.CurrentCell.RowIndex,
                        e.TableControl.CurrentCell.ColIndex];


                        if (style.TableCellIdentity != null)
                        {
                            if (style.TableCellIdentity != null)
                            {
                                // Matching uses Column.Name, exactly and case-sensitively;
                                // HeaderText is used only in the message.
                                string ColumnName = style.TableCellIdentity.Column.Name;
                                string DisplayText = style.TableCellIdentity.Column.HeaderText;
                                string ColEdit = e.TableControl.CurrentCell.Renderer.ControlText;

                                int rowLen = ColDetailsArry.GetLength(0);
                                int colLen = ColDetailsArry.Rank;

                                // The loop does not stop at the first match, so every row with
                                // this name is checked.
                                for (int x = 0; x < rowLen; x++)
                                {
                                    string gridcolName = ColDetailsArry[x, 0];
                                    int LengthAllowed = int.Parse(ColDetailsArry[x, 1], SymConverter.Culture);

                                    if (ColumnName == gridcolName)
                                    {
                                        // ControlText is the text before this key is applied, so
                                        // the check blocks once the text already holds the limit.
                                        // With a limit of 10, 9 characters still accept a key
                                        // (giving 10), while 10 characters reject it because 10 >
                                        // 9.
                                        if (ColEdit.Length > LengthAllowed - 1)
                                        {
                                            string[] arguments = new string[2];
                                            arguments[0] = DisplayText;
                                            arguments[1] = LengthAllowed.ToString(SymConverter.Culture);
                                            BELLATORMessagBox.ShowMessage("SID_FIELD_EXCEED", "SID_LABEL", arguments, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            // Handled keeps the character out of the editor, and
                                            // reassigning ControlText leaves the existing text as
                                            // it was.
                                            e.Inner.Handled = true;
                                            e.TableControl.CurrentCell.Renderer.ControlText = ColEdit;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        if (e.Inner.KeyChar == (char)22) //22 ctrl + v
                        {
                            GridTableCellStyleInfo style = e.TableControl.Model[e.TableControl.CurrentCell.RowIndex,
                             e.TableControl.CurrentCell.ColIndex];
                            if (style.TableCellIdentity != null)
                            {
                                if (style.TableCellIdentity.Column != null)
                                {
                                    string ColumnName = style.TableCellIdentity.Column.Name;
                                    string DisplayText = style.TableCellIdentity.Column.HeaderText;
                                    string ColEdit = e.TableControl.CurrentCell.Renderer.ControlText;

                                    int rowLen = ColDetailsArry.GetLength(0);
                                    int colLen = ColDetailsArry.Rank;

                                    for (int x = 0; x < rowLen; x++)
                                    {
                                        string gridcolName = ColDetailsArry[x, 0];
                                        int LengthAllowed = int.Parse(ColDetailsArry[x, 1], SymConverter.Culture);

                                        if (ColumnName == gridcolName)
                                        {
                                            // The pasted text is measured as it stands, so the
                                            // full limit is allowed: a limit of 10 accepts 10
                                            // characters and reacts at 11.
                                            if (ColEdit.Length > LengthAllowed)
                                            {
                                                string[] arguments = new string[2];
                                                arguments[0] = DisplayText;
                                                arguments[1] = LengthAllowed.ToString(SymConverter.Culture);
                                                // With an empty saved value, the cell's edit is
                                                // rejected outright; otherwise the text seen at Ctrl
                                                // key-down is put back before the message is shown.
                                                if (prevData == "")
                                                    e.TableControl.CurrentCell.RejectChanges();
                                                else
                                                    e.TableControl.CurrentCell.Renderer.ControlText = prevData;
                                                BELLATORMessagBox.ShowMessage("SID_FIELD_EXCEED", "SID_LABEL", arguments, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                e.Inner.Handled = true;
                                                // Re-activates the same row and column so that the
                                                // cell stays current after the message box closes.
                                                e.TableControl.CurrentCell.Activate(e.TableControl.CurrentCell.RowIndex,
                                                    e.TableControl.CurrentCell.ColIndex);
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
                // Any exception, including a failed limit parse, is logged at Major level.
                Logger.LogMessage(typeof(Validations), "TableControlCurrentCellKeyPress Event:" + ex.Message, Logger.Level.Major);
            }
        }


        private void gridInstance_TableControlCurrentCellKeyDown(object sender, GridTableControlKeyEventArgs e)
        {
            try
            {
                // Only the Ctrl key itself saves the text, so the saved value is whatever the
                // editor held when Ctrl went down, before a following V.
                if (e.Inner.KeyValue == 0x11) //ctrl key
                {
                    prevData = e.TableControl.CurrentCell.Renderer.ControlText;
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(Validations), "TableControlCurrentCellKeyPress Event:" + ex.Message, Logger.Level.Major);
            }

        }
        #endregion



    }
}
