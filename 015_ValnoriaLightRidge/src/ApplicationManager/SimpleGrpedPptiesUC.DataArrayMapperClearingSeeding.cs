/*
 * Windows Forms handlers for one user control that maps direction settings from a spreadsheet,
 * clears stored values and reseeds direction settings. The mapper handler reads the
 * DBMapDataArrays sheet in two passes. The first pass merges every row's direction into one value
 * per lookup-property, component and mode key. The second pass either validates each matching
 * master property or writes and commits an UPDATE for it, logging each statement to a .sql file.
 * The clearing handlers null values or direction/derivation columns for the current user, choosing
 * tables from checkboxes. The MouseClick handlers keep button captions and enabled states in step
 * with those checkboxes, and the seeding handler maps each property's ModelInputImportance to a
 * Direction and saves the changes in batches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.ExcelUtils;
using Valnoria.Utils.Validator;

namespace Valnoria.LightRidge.ApplicationManager
{
    public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl
    {
        private void btnDADirectionExcelMapper_Click(object sender, System.EventArgs e)
        {
            // Created only in update mode, when the validate checkbox is clear. Every write to it
            // sits in a branch guarded by the same checkbox, so it is never touched while
            // validating.
            System.IO.StreamWriter stream = null;



            // Disabled for the whole run. Each early exit below and the normal end enable it
            // again.
            btnDADirectionExcelMapper.Enabled = false;



            // An empty path stops here with a warning, and no file or database work happens.
            if (txtDAexcelmapper.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("Mapper file information not provided", "Mapper file information not provided", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnDADirectionExcelMapper.Enabled = true;
            }
            else
            {
                String inFile = txtDAexcelmapper.Text;
                if (!File.Exists(inFile))
                {
                    System.Windows.Forms.MessageBox.Show("Invalid file path", "Invalid file path", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnDADirectionExcelMapper.Enabled = true;
                }
                else
                {
                    lblDataArrayProgress.Text = "Opening DBMapDataArrays Mapper File....";
                    lblDataArrayProgress.Refresh();
                    // The path from the text box reaches ExcelUtils only through this call.
                    // GetTable on the next line receives just the sheet name, so keep the two
                    // calls together and in this order.
                    string[] excelSheets = ExcelUtils.GetExcelSheetNames(txtDAexcelmapper.Text);
                    DataTable dt = ExcelUtils.GetTable("DBMapDataArrays");
                    String writePath = Application.StartupPath;

                    //write queries separately
                    String filepath = "";
                    // In update mode the statement log is opened in the application's startup
                    // folder. StreamWriter(string) creates the file, or overwrites it if it
                    // already exists.
                    if (!cheBoxValidateDA2.Checked)
                    {

                        filepath = writePath + @"\SiteGroupPropertyQualifierValueDataArrayUpdate.sql";
                        stream = new StreamWriter(filepath);
                    }
                    // A template with four placeholder characters: # for direction, ^ for lookup
                    // property ID, $ for mode and @ for master property ID. They are filled by
                    // plain string Replace calls in that order, so a value inserted earlier that
                    // contains a later placeholder character would be replaced again.
                    String UpdateSQL = " Update SiteGroupPropertyQualifierValue Set DirectionType = '#' where LookUpPropertiesID = '^'" +
                    " and ModeID = '$' and MasterPropID = '@'";
                    Hashtable lookupHash = new Hashtable();

                    int rowCount = dt.Rows.Count;
                    lblDataArrayProgress.Text = "Fetching Settings from DBMapDataArrays. Please wait ....";
                    lblDataArrayProgress.Refresh();
                    // The bar's maximum is rowCount, but the loop starts at row 30, so the value
                    // climbs only to rowCount minus 30.
                    progressBarInitialise(0, 0, rowCount, "DataArray");
                    _progressValue = 0;
                    // Table rows 0 to 29 are skipped. With 30 rows or fewer, neither pass runs and
                    // only the closing statements execute.
                    for (int row = 30; row < rowCount; row++)
                    {
                        _progressValue++;
                        progressBarDataArray.Value = _progressValue;
                        // Column 1 holds the lookup property ID, 12 the mode, 10 the direction and
                        // 0 the model ID. Mode and direction are upper-cased so "i" and "I"
                        // compare equal.
                        string LkupPropID = dt.Rows[row][1].ToString();
                        string mode = dt.Rows[row][12].ToString().ToUpper();
                        string direction = dt.Rows[row][10].ToString().ToUpper();
                        string ModelID = dt.Rows[row][0].ToString().Trim();

                        // Rows missing a lookup ID, direction or model ID are dropped. An empty
                        // mode still gets through here but is rejected at the null checks below.
                        if (LkupPropID != "" && LkupPropID != null && direction != "" && direction != null && ModelID != "" && ModelID != null)
                        {
                            try
                            {
                                // The 0.0 start value is always overwritten, because an out
                                // argument must be assigned by the callee. The cell text is
                                // replaced by the string form of whatever CanConvertToDouble
                                // returns through it.
                                object ModelID1 = 0.0;
                                Validator.CanConvertToDouble(ModelID, out ModelID1);
                                ModelID = ModelID1.ToString();
                            }
                            catch { }
                            try
                            {
                                object LkupPropID1 = 0.0;
                                Validator.CanConvertToDouble(LkupPropID, out LkupPropID1);
                                LkupPropID = LkupPropID1.ToString();
                            }
                            catch { }
                            // Either lookup can return null. Such a row adds nothing to the hash,
                            // and the same row is skipped again in the second pass.
                            BELLATORMasterComponent masterComponent = BELLATORModel.Model.GetMasterComponentByID(ModelID);
                            BELLATORLookUpProperty lookupProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(LkupPropID);

                            if (direction == "I")
                            {
                                direction = "1";
                            }
                            else if (direction == "O")
                            {
                                direction = "2";
                            }


                            // Only rows whose property and component both resolve and whose mode
                            // is non-empty contribute to the merged direction.
                            if (lookupProp != null && mode != "" && direction != "" && masterComponent != null)
                            {
                                if (lookupHash.ContainsKey(lookupProp.LookUpPropertiesID + "|" + masterComponent.ID + "|" + mode))
                                {
                                    string val = (string)lookupHash[lookupProp.LookUpPropertiesID + "|" + masterComponent.ID + "|" + mode];
                                    // A repeat of the same direction, or a key already marked as
                                    // conflicting, needs no change.
                                    if (val == direction || val == "3")
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        // Two different directions for one key collapse to "3".
                                        // Every row of that key in the second pass then writes
                                        // "3".
                                        lookupHash[lookupProp.LookUpPropertiesID + "|" + masterComponent.ID + "|" + mode] = "3";
                                    }

                                }
                                else
                                {
                                    // The first row seen for a key sets its direction.
                                    lookupHash.Add(lookupProp.LookUpPropertiesID + "|" + masterComponent.ID + "|" + mode, direction);
                                }
                            }

                        }
                    }
                    if (cheBoxValidateDA2.Checked)
                    {
                        lblDataArrayProgress.Text = "Validating Settings from DBMapDataArrays. Please wait ....";
                        lblDataArrayProgress.Refresh();
                    }
                    else
                    {
                        lblDataArrayProgress.Text = "Updating Settings from DBMapDataArrays. Please wait ....";
                        lblDataArrayProgress.Refresh();

                    }
                    // The second pass re-reads the same rows with the same normalization and
                    // lookups, so each row rebuilds exactly the key it produced in the first pass.
                    progressBarInitialise(0, 0, rowCount, "DataArray");
                    _progressValue = 0;
                    for (int row = 30; row < rowCount; row++)
                    {
                        _progressValue++;
                        progressBarDataArray.Value = _progressValue;
                        string direction = dt.Rows[row][10].ToString().ToUpper();
                        string LkupPropID = dt.Rows[row][1].ToString();
                        string ModelID = dt.Rows[row][0].ToString().Trim();
                        string mode = dt.Rows[row][12].ToString().ToUpper();
                        if (LkupPropID != "" && LkupPropID != null && direction != "" && direction != null && ModelID != "" && ModelID != null)
                        {
                            try
                            {
                                object ModelID1 = 0.0;
                                Validator.CanConvertToDouble(ModelID, out ModelID1);
                                ModelID = ModelID1.ToString();
                            }
                            catch { }
                            try
                            {
                                object LkupPropID1 = 0.0;
                                Validator.CanConvertToDouble(LkupPropID, out LkupPropID1);
                                LkupPropID = LkupPropID1.ToString();
                            }
                            catch { }
                            BELLATORMasterComponent masterComponent = BELLATORModel.Model.GetMasterComponentByID(ModelID);
                            BELLATORLookUpProperty lookupProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(LkupPropID);
                            // These checks match the first pass except that mode is trimmed here.
                            // A whitespace-only mode was hashed before but is skipped now, so
                            // every row reaching the lookup below has a key in the hash.
                            if (lookupProp != null && masterComponent != null)
                            {
                                if (direction != null && direction.Trim() != "" && mode != null && mode.Trim() != "")
                                {
                                    direction = (string)lookupHash[lookupProp.LookUpPropertiesID + "|" + masterComponent.ID + "|" + mode];
                                    // Gets the master properties of this component. The loop below
                                    // then keeps only those whose property type matches the lookup
                                    // property's PropertyID.
                                    BELLATORMasterProperties masterProperties = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByType(masterComponent.ID);
                                    if (masterProperties != null)
                                    {
                                        foreach (BELLATORMasterProperty masterProperty in masterProperties.GetMasterPropertiesByPropType(lookupProp.PropertyID))
                                        {
                                            // The resolved type is used only by the validation
                                            // branch.
                                            BELLATORPropertyType masterPropertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(masterProperty.Type);


                                            if (!cheBoxValidateDA2.Checked)
                                            {
                                                // Each master property starts from a fresh copy of
                                                // the template, because Replace returns a new string
                                                // and the template keeps its placeholders.
                                                String finalupdateSQL = UpdateSQL;

                                                string masterPropID = masterProperty.PropID;
                                                string lkupPropID = lookupProp.LookUpPropertiesID;
                                                String modeid = mode;


                                                // Each value goes through EscapeSqlValue before it
                                                // replaces its placeholder in the literal.
                                                finalupdateSQL = finalupdateSQL.Replace("#", EscapeSqlValue(direction));
                                                finalupdateSQL = finalupdateSQL.Replace("^", EscapeSqlValue(lkupPropID));
                                                finalupdateSQL = finalupdateSQL.Replace("$", EscapeSqlValue(modeid));
                                                finalupdateSQL = finalupdateSQL.Replace("@", EscapeSqlValue(masterPropID));
                                                // The statement and a blank line are logged before
                                                // execution. The file therefore lists every
                                                // attempted statement, with a further "ERROR in - "
                                                // line after any that fail.
                                                stream.WriteLine(finalupdateSQL);
                                                stream.WriteLine("");
                                                try
                                                {



                                                    // A failed commit is logged and the loop carries on.
                                                    // Earlier statements stay committed.
                                                    _app.DBManagerObj.CommitSQL(finalupdateSQL);



                                                }
                                                catch (Exception e1)
                                                {


                                                    stream.WriteLine("ERROR in - " + finalupdateSQL);
                                                }

                                                // Runs whether or not the commit above succeeded.
                                                RunDerivationRoutineForDBMapDataArrays(masterProperty, lookupProp, mode);

                                            }
                                            else
                                            {
                                                // Validation mode builds no SQL and never touches
                                                // the stream. It passes the merged direction and the
                                                // property type to the validator.
                                                ValidateForDBMapDataArrays(masterProperty, lookupProp, masterPropertyType, mode, direction);
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // Applies to the whole table, not only to rows from the sheet. Every row with
                    // DirectionType '2' and no lookup qualifier gets Derivation '7'.
                    String rawquery = "Update SiteGroupPropertyQualifierValue set Derivation = '7' " +

                                        "where DirectionType = '2' and (LookupQualifierID is NULL or LookupQualifierID = '')";
                    // Runs after the query above. A row with DirectionType '2', a formula and no
                    // lookup qualifier first gets '7' and then ends up with '5'.
                    String formulaquery = "Update SiteGroupPropertyQualifierValue set Derivation = '5' " +
                                            "where (Formula <> '' and Formula is not NULL) and ( LookupQualifierID is NULL or LookupQualifierID ='')";

                    // Both follow-up queries run only in update mode, and each failure is logged
                    // without stopping the other.
                    if (!cheBoxValidateDA2.Checked)
                    {

                        try
                        {
                            _app.DBManagerObj.CommitSQL(rawquery);
                        }
                        catch (Exception e1)
                        {


                            stream.WriteLine("ERROR in - " + rawquery);
                        }
                        try
                        {


                            _app.DBManagerObj.CommitSQL(formulaquery);



                        }
                        catch (Exception e1)
                        {


                            stream.WriteLine("ERROR in - " + formulaquery);
                        }

                        // Closed only in this branch, which is the one where it was opened.
                        stream.Close();

                        lblDataArrayProgress.Text = "Updating Settings from DBMapDataArrays Completed";
                        lblDataArrayProgress.Refresh();
                        // The message names the log file written in the startup folder.
                        string msg = filepath + "\r\n";
                        MessageBox.Show("Done Saved Files " + msg);



                    }
                    else
                    {

                        lblDataArrayProgress.Text = "Validating Settings from DBMapDataArrays Completed";
                        lblDataArrayProgress.Refresh();
                        MessageBox.Show("Validation Completed");


                    }
                    // Resets the bar to a 0..100 range before the button is enabled again.
                    progressBarInitialise(0, 0, 100, "DataArray");
                    btnDADirectionExcelMapper.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Nulls stored values, or direction and derivation columns, for rows whose UID matches the
        /// logged-in user. The PV and D&amp;D checkboxes choose the columns, and the five table
        /// checkboxes choose the tables. If both PV and D&amp;D are checked, the value block runs
        /// first and the D&amp;D block second.
        /// </summary>
        private void btnValueClear_Click(object sender, System.EventArgs e)
        {
            // The user ID is escaped once and then concatenated into every statement below.
            string userid = EscapeSqlValue(_app.DBManagerObj.AccessControlModel.UserID);
            string Upd_valuefrmQ = "Update SiteComponentPropertyValue " +
               " Set PropertyValue = NULL," +
               " ActualPropertyValue = NULL" +
               " where UID = '" + userid + "'";

            // Grouped rows are those with both a lookup qualifier and a qualifier. The statement
            // after this one covers the opposite set, where both are null or empty, which the
            // data-arrays checkbox selects.
            string GP_valuefrmQ = "Update SiteGroupPropertyQualifierValue " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
              " where LookupQualifierID is not null and LookupQualifierID <> '' and QualifierID is not NULL and QualifierID <> '' and UID = '" + userid + "'";

            string GP_valuewoutQ = "Update SiteGroupPropertyQualifierValue " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
              " where (LookupQualifierID is null or LookupQualifierID = '') and (QualifierID is NULL or QualifierID = '') and UID = '" + userid + "'";

            // Aggregate tables have no qualifier split, so every row for the user is cleared.
            string Agg_valueUpdt = "Update AggregatePropertyValue " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
              " where UID = '" + userid + "'";

            string AGP_valueUpdt = "Update AggregateGroupedPropertyValues " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
              " where UID = '" + userid + "'";

            // For D&D Clear

            string DD_valuefrmQ = "Update SiteComponentPropertyValue " +
               " Set " +
               " DirectionType = NULL," +
               " DerivationType = NULL " +
               " where UID = '" + userid + "'";

            // SiteComponentPropertyValue uses DerivationType, while these tables use Derivation.
            // AggregatePropertyValue names its direction column Direction rather than
            // DirectionType.
            string GP_DD_valuefrmQ = "Update SiteGroupPropertyQualifierValue " +
              " Set " +
              " DirectionType = NULL, " +
              " Derivation = NULL " +
              " where LookupQualifierID is not null and LookupQualifierID <> '' and QualifierID is not NULL and QualifierID <> '' and UID = '" + userid + "'";

            string GP_DD_valuewoutQ = "Update SiteGroupPropertyQualifierValue " +
              " Set " +
              " DirectionType = NULL, " +
              " Derivation = NULL " +
              " where (LookupQualifierID is null or LookupQualifierID = '') and (QualifierID is NULL or QualifierID = '') and UID = '" + userid + "'";

            string Agg_DD_valueUpdt = "Update AggregatePropertyValue " +
              " Set " +
              " Direction = NULL, " +
              " Derivation = NULL " +
              " where UID = '" + userid + "'";

            string AGP_DD_valueUpdt = "Update AggregateGroupedPropertyValues " +
              " Set " +
              " DirectionType = NULL, " +
              " Derivation = NULL " +
              " where UID = '" + userid + "'";



            // Each statement commits on its own. A failure returns at once, skipping the remaining
            // statements and the completion message, and leaves earlier ones committed.
            if (chkboxPV.Checked == true)
            {
                if (chkboxsimple.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(Upd_valuefrmQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxGrouped.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(GP_valuefrmQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxDataArrays.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(GP_valuewoutQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxAggValue.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(Agg_valueUpdt);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }


                }
                if (chkboxAggGropProp.Checked == true)
                {

                    // This commit has no try block, so an exception from it leaves the handler and
                    // skips the whole D&D block.
                    _app.DBManagerObj.CommitSQL(AGP_valueUpdt);


                }
            }
            //For D&D Clear
            if (chkboxDD.Checked == true)
            {
                if (chkboxsimple.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(DD_valuefrmQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxGrouped.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(GP_DD_valuefrmQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxDataArrays.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(GP_DD_valuewoutQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxAggValue.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(Agg_DD_valueUpdt);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }


                }
                if (chkboxAggGropProp.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(AGP_DD_valueUpdt);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
            }
            // Shown even when no checkbox was ticked and nothing ran.
            System.Windows.Forms.MessageBox.Show(" Clearing of values completed");
        }

        /// <summary>
        /// The handlers below run on mouse clicks only. A keyboard toggle raises Click but not
        /// MouseClick, so it does not update captions or enabled states.
        /// </summary>
        private void cheBoxValidateSimple1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxValidateSimple1.Checked)
            {
                btnOK_Simple.Text = "Validate";

            }
            else
            {
                btnOK_Simple.Text = "Update";
            }
        }

        private void cheBoxValidateSimple2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Validate and Update for the same row disable each other, so at most one of the pair
            // can be ticked by mouse. Both paths then recompute the shared Simple update button.
            if (cheBoxValidateSimple2.Checked)
            {
                cheBoxUpdateSimple2.Enabled = false;
                simpleUpdateButtonActivitae();

            }
            else
            {
                cheBoxUpdateSimple2.Enabled = true;
                simpleUpdateButtonActivitae();
            }
        }

        private void cheBoxValidateSimple3_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxValidateSimple3.Checked)
            {

                cheBoxUpdateSimple3.Enabled = false;
                simpleUpdateButtonActivitae();

            }
            else
            {
                cheBoxUpdateSimple3.Enabled = true;
                simpleUpdateButtonActivitae();
            }
        }

        /// <summary>
        /// The mirror of the validate handlers: ticking Update locks the matching Validate box.
        /// </summary>
        private void cheBoxUpdateSimple2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxUpdateSimple2.Checked)
            {
                cheBoxValidateSimple2.Enabled = false;
                simpleUpdateButtonActivitae();

            }
            else
            {
                cheBoxValidateSimple2.Enabled = true;
                simpleUpdateButtonActivitae();
            }
        }

        private void cheBoxUpdateSimple3_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxUpdateSimple3.Checked)
            {
                cheBoxValidateSimple3.Enabled = false;
                simpleUpdateButtonActivitae();

            }
            else
            {
                cheBoxValidateSimple3.Enabled = true;
                simpleUpdateButtonActivitae();
            }
        }

        private void cheBoxValidateGP1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxValidateGP1.Checked)
            {
                btnGPDerivations.Text = "Validate";
            }
            else
            {
                btnGPDerivations.Text = "Update";
            }
        }

        private void cheBoxValidateGP2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxValidateGP2.Checked)
            {
                btnGPDirectionExcelMapper.Text = "Validate";
            }
            else
            {
                btnGPDirectionExcelMapper.Text = "Update";
            }

        }

        private void groupBox4_Enter(object sender, System.EventArgs e)
        {

        }

        private void cheBoxValidateDA1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxValidateDA1.Checked)
            {
                btnDADerivations.Text = "Validate";
            }
            else
            {
                btnDADerivations.Text = "Update";
            }
        }

        private void cheBoxValidateDA2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (cheBoxValidateDA2.Checked)
            {
                btnDADirectionExcelMapper.Text = "Validate";
            }
            else
            {
                btnDADirectionExcelMapper.Text = "Update";
            }
        }

        /// <summary>
        /// All three clearing checkboxes share one routine, so their rules are set in a single
        /// place.
        /// </summary>
        private void chkboxOutputClear_MouseClick(object sender, MouseEventArgs e)
        {
            validateOutputClearing();
        }

        private void chkboxDD_MouseClick(object sender, MouseEventArgs e)
        {
            validateOutputClearing();
        }

        private void chkboxPV_MouseClick(object sender, MouseEventArgs e)
        {
            validateOutputClearing();
        }
        /// <summary>
        /// Keeps full clearing and output-only clearing apart. Ticking PV or D&amp;D disables the
        /// output-clear box and button, and ticking output-clear disables PV, D&amp;D and the
        /// full-clear button. Example: with PV ticked and output-clear clear, only btnValueClear
        /// stays usable.
        /// </summary>
        private void validateOutputClearing()
        {
            if (chkboxPV.Checked || chkboxDD.Checked)
            {
                chkboxOutputClear.Enabled = false;
                btnOutputValueClear.Enabled = false;

            }
            else
            {
                chkboxOutputClear.Enabled = true;
                btnOutputValueClear.Enabled = true;
            }

            if (chkboxOutputClear.Checked)
            {
                chkboxDD.Enabled = false;
                chkboxPV.Enabled = false;
                btnValueClear.Enabled = false;
            }
            else
            {
                chkboxDD.Enabled = true;
                chkboxPV.Enabled = true;
                btnValueClear.Enabled = true;

            }
        }

        /// <summary>
        /// Output-only clearing limits each of the same tables to rows where the direction column
        /// is '2', for the current user. It runs only while its checkbox is ticked.
        /// </summary>
        private void btnOutputValueClear_Click(object sender, EventArgs e)
        {
            string userid = EscapeSqlValue(_app.DBManagerObj.AccessControlModel.UserID);
            string Upd_valuefrmQ = "Update SiteComponentPropertyValue " +
               " Set PropertyValue = NULL," +
               " ActualPropertyValue = NULL" +
               " where UID = '" + userid + "' and DirectionType = '2'";

            string GP_valuefrmQ = "Update SiteGroupPropertyQualifierValue " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
               " where LookupQualifierID is not null and LookupQualifierID <> '' and QualifierID is not NULL and QualifierID <> '' and UID = '" + userid + "' and DirectionType = '2'";
            string GP_valuewoutQ = "Update SiteGroupPropertyQualifierValue " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
              " where (LookupQualifierID is null or LookupQualifierID = '') and (QualifierID is NULL or QualifierID = '') and UID = '" + userid + "' and DirectionType = '2'";
            // On this table only PropertyValue is nulled, and ActualPropertyValue is kept.
            string Agg_valueUpdt = "Update AggregatePropertyValue " +
              " Set PropertyValue = NULL" +
              " where UID = '" + userid + "' and Direction = '2'";

            string AGP_valueUpdt = "Update AggregateGroupedPropertyValues " +
              " Set PropertyValue = NULL," +
              " ActualPropertyValue = NULL" +
              " where UID = '" + userid + "' and DirectionType = '2'";


            // With the box clear, nothing runs and no message appears.
            if (chkboxOutputClear.Checked)
            {


                // As in the full clear, the first failing commit returns and skips the rest and
                // the message.
                if (chkboxsimple.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(Upd_valuefrmQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxGrouped.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(GP_valuefrmQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxDataArrays.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(GP_valuewoutQ);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                if (chkboxAggValue.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(Agg_valueUpdt);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }


                }
                if (chkboxAggGropProp.Checked == true)
                {
                    try
                    {
                        _app.DBManagerObj.CommitSQL(AGP_valueUpdt);
                    }
                    catch (Exception ep)
                    {
                        return;
                    }

                }
                System.Windows.Forms.MessageBox.Show(" Clearing of Output Values completed");

            }
        }

        /// <summary>
        /// Enables btnUpdate_Simple when any of the four boxes is ticked, and "Update" wins the
        /// caption over "Validate". Example: Validate2 with Update3 gives "Update", while Validate2
        /// alone gives "Validate". With nothing ticked, the button is disabled and its caption is
        /// left as it was.
        /// </summary>
        private void simpleUpdateButtonActivitae()
        {
            if (cheBoxUpdateSimple2.Checked || cheBoxUpdateSimple3.Checked || cheBoxValidateSimple2.Checked || cheBoxValidateSimple3.Checked)
            {
                btnUpdate_Simple.Enabled = true;
                if (cheBoxUpdateSimple2.Checked || cheBoxUpdateSimple3.Checked)
                {
                    btnUpdate_Simple.Text = "Update";
                }
                else
                {
                    btnUpdate_Simple.Text = "Validate";
                }

            }
            else
            {
                btnUpdate_Simple.Enabled = false;
            }
        }

        private void progressBarSimple1_Click(object sender, EventArgs e)
        {

        }

        private void label7_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void buttonSeeding_Click(object sender, EventArgs e)
        {
            // Two Yes answers are required. A No on either dialog returns without any change.
            if (MessageBox.Show("This action will destroy all current Direction and Derivation settings and reset your connections to project seed status. That will cause all models to fail. It is only supposed to be used at project seeding stage. Are you sure you want continue?", "Warning!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                if (MessageBox.Show("OK, so you really want to start all over. Please confirm the resetting of all D&D’s", "Warning!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    #region set master comp properties into direction

                    // Importance "0" and "1" map to Direction "1", "2" to "3" and "3" to "2".
                    // Null, empty and "4" are skipped. Any other value matches no case and leaves
                    // Direction as it was.
                    BELLATORMasterProperties masterProps = BELLATORModel.MasterComponentPropertiesObj;
                    foreach (BELLATORMasterProperty masterprop in masterProps)
                    {
                        if (masterprop.ModelInputImportance != null && masterprop.ModelInputImportance != "" && masterprop.ModelInputImportance != "4")
                        {
                            switch (masterprop.ModelInputImportance)
                            {
                                case "0":

                                    masterprop.Direction = "1";

                                    break;
                                case "1":

                                    masterprop.Direction = "1";

                                    break;

                                case "2":

                                    masterprop.Direction = "3";

                                    break;

                                case "3":

                                    masterprop.Direction = "2";

                                    break;
                            }

                            // The site loop runs for every master property that passed the filter
                            // above, including one whose importance matched no case. Each site
                            // value receives the same mapping as its master property.
                            BELLATORSiteComponentProperties sitemasterprops = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterprop.PropID);
                            foreach (BELLATORSiteComponentProperty sitemasterprop in sitemasterprops)
                            {
                                List<IPropertyValue> propertyValues = BELLATORModel.PropertyValuesObj.GetPropertyValuesFromPropID(sitemasterprop.ID);

                                // Site properties without property values are passed over.
                                if (propertyValues != null)
                                {
                                    // The foreach casts each IPropertyValue to
                                    // BELLATORSiteComponentPropertyValue. A list holding another
                                    // implementation would throw an InvalidCastException here.
                                    foreach (BELLATORSiteComponentPropertyValue sitemasterpropvalue in propertyValues)
                                    {
                                        // Repeats the master property's mapping so the site values
                                        // agree with it.
                                        switch (masterprop.ModelInputImportance)
                                        {
                                            case "0":

                                                sitemasterpropvalue.Direction = "1";

                                                break;
                                            case "1":

                                                sitemasterpropvalue.Direction = "1";

                                                break;

                                            case "2":

                                                sitemasterpropvalue.Direction = "3";

                                                break;

                                            case "3":

                                                sitemasterpropvalue.Direction = "2";

                                                break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region set group props qualifier into direction

                    // Group properties use the same mapping, with no site-value loop of their own.
                    BELLATORGroupProperties groupProps = BELLATORModel.MasterGroupPropertiesObj;
                    foreach (BELLATORGroupProperty groupProp in groupProps)
                    {
                        if (groupProp.ModelInputImportance != null && groupProp.ModelInputImportance != "" && groupProp.ModelInputImportance != "4")
                        {
                            switch (groupProp.ModelInputImportance)
                            {
                                case "0":
                                    groupProp.Direction = "1";
                                    break;
                                case "1":
                                    groupProp.Direction = "1";
                                    break;

                                case "2":
                                    groupProp.Direction = "3";
                                    break;

                                case "3":
                                    groupProp.Direction = "2";
                                    break;
                            }

                        }

                    }
                    #endregion

                    #region set site group props qualifier into direction

                    // Each site group property takes its importance from the group property
                    // matched by master property ID and lookup properties ID. Rows with no match,
                    // or with a skipped importance, keep their qualifier directions.
                    BELLATORSiteComponentGroupProperties sitegroupprops = BELLATORModel.SiteComponentGroupPropertiesObj;
                    if (sitegroupprops != null)
                    {
                        foreach (BELLATORSiteComponentGroupProperty sitegroupprop in sitegroupprops)
                        {
                            BELLATORGroupProperty groupProp = BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertyForMasterPropertyIDAndLookUpPropertiesID(sitegroupprop.MasterPropID, sitegroupprop.LookUpPropertiesID);
                            if (groupProp != null)
                            {
                                if (groupProp.ModelInputImportance != null && groupProp.ModelInputImportance != "" && groupProp.ModelInputImportance != "4")
                                {
                                    BELLATORSiteGroupPropertyQualifierValues qualProps = sitegroupprop.GroupPptiesQualifierValues;
                                    // A site group property without qualifier values is passed
                                    // over.
                                    if (qualProps != null)
                                    {
                                        foreach (BELLATORSiteGroupPropertyQualifierValue qualProp in qualProps)
                                        {
                                            switch (groupProp.ModelInputImportance)
                                            {
                                                case "0":
                                                    qualProp.Direction = "1";
                                                    break;
                                                case "1":
                                                    qualProp.Direction = "1";
                                                    break;

                                                case "2":
                                                    qualProp.Direction = "3";
                                                    break;

                                                case "3":
                                                    qualProp.Direction = "2";
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }

                    #endregion

                    // Until these calls, every change exists only in the in-memory objects. They
                    // are saved in order: master properties, group properties, property values,
                    // then qualifier values, each via its GetChanges batch.
                    if (masterProps != null) _app.DBManagerObj.ExecuteBatchUpdate(masterProps.GetChanges());
                    if (groupProps != null) _app.DBManagerObj.ExecuteBatchUpdate(groupProps.GetChanges());
                    if (BELLATORModel.PropertyValuesObj != null) _app.DBManagerObj.ExecuteBatchUpdate(BELLATORModel.PropertyValuesObj.GetChanges());
                    if (BELLATORModel.SiteGroupPropertyQualifierValuesObj != null) _app.DBManagerObj.ExecuteBatchUpdate(BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges());
                }
            }
        }
    }
}
