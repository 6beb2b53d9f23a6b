/*
 * Reads the DBMapGroupedProps worksheet of a mapping workbook and either applies its directions to
 * SiteGroupPropertyQualifierValue rows or, when the validate box is ticked, writes corrective SQL
 * without running it. The click handler makes two passes over the sheet. The first merges every
 * row's direction into a table keyed by lookup qualifier, master property and mode, and the second
 * looks each row's key up in that table. In update mode each statement goes into a script in the
 * startup folder and is then committed, followed by two bulk Derivation updates. In validate mode
 * each row goes to ValidateForDBMapGroupedProps, which appends to a fix script, and
 * ValidateForDBMapDataArrays applies the same checks for a lookup property instead of a lookup
 * qualifier.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.ExcelUtils;
using Valnoria.Utils;

namespace Valnoria.LightRidge.ApplicationManager
{
    public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Grouped Properties Updater for New Properties/Mode[Direction/Derivation] mapping(from DBManager\SchemaDesign\DBMapping)
        /// DBMapGroupedProps Tab(worksheet) of Mapping file(DBMapping_LV)
        /// </summary>
        private void btnGPDirectionExcelMapper_Click(object sender, EventArgs e)
        {
            // filepath and sw stay null when the validate box is ticked and are set only on the
            // update path, so any code that writes to sw must stay behind the same checkbox test.
            string filepath = null;
            StreamWriter sw = null;
            // The button stays disabled for the whole run, and each exit enables it again: both
            // early returns and the end of the method set it back.
            btnGPDirectionExcelMapper.Enabled = false;
            // Only an exactly empty box stops here; a path of spaces falls through to the
            // File.Exists test and gets the invalid path warning.
            if (textBox2.Text == "")
            {
                MessageBox.Show("Mapper file information not provided", "Mapper file information not provided", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnGPDirectionExcelMapper.Enabled = true;
                return;
            }
            else
            {
                string fullpath = textBox2.Text;
                if (!File.Exists(fullpath))
                {
                    MessageBox.Show("Invalid file path", "Invalid file path", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnGPDirectionExcelMapper.Enabled = true;
                    return;
                }
                lblGroupedProgress.Text = "Opening DBMapGroupedProps Mapper File....";
                // Refresh repaints the label at once, because the long loops below run inside this
                // click handler and keep the UI thread busy.
                lblGroupedProgress.Refresh();
                string[] sheenames = ExcelUtils.GetExcelSheetNames(textBox2.Text);
                // GetTable receives only the sheet name and no path, and it comes after the call
                // that was given the workbook path.
                DataTable dbGroupPptiesAppl = ExcelUtils.GetTable("DBMapGroupedProps");
                string currentPath = System.Windows.Forms.Application.StartupPath;
                if (!cheBoxValidateGP2.Checked)
                {
                    // The script sits next to the executable and is overwritten on each run,
                    // because this StreamWriter constructor truncates an existing file.
                    filepath = currentPath + @"\SiteGroupPropertyQualifierValueUpdate.sql";
                    sw = new StreamWriter(filepath);
                }
                // The single-character placeholders stand for direction (#), group id (^), lookup
                // qualifier (*), mode ($) and master property (@). Each is filled by
                // string.Replace, which replaces every occurrence in the string.
                string updateqstrFormat = @"Update SiteGroupPropertyQualifierValue Set DirectionType = '#' where PropertyID = '^' and LookupQualifierID = '*' and ModeID = '$' and MasterPropID = '@'";
                int noofGporupedProperties = dbGroupPptiesAppl.Rows.Count;
                lblGroupedProgress.Text = "Fetching Settings from DBMapGroupedProps. Please wait ....";
                lblGroupedProgress.Refresh();

                // The bar's range comes from the sheet's full row count, header rows included, so
                // currentRow in the first pass always stays below it.
                progressBarInitialise(0, 0, noofGporupedProperties, "Grouped");
                _progressValue = 0;
                // dataContainer maps "qualifier|property|mode" to one merged direction. For
                // example, qualifier 12, property 7 and mode A give the key "12|7|A".
                Hashtable dataContainer = new Hashtable();
                // Rows 0 to 3 are never read; the data starts at row 4. The columns used are 0 for
                // the group id, 2 for the lookup qualifier, 4 for the master property id, 11 for
                // the direction and 13 for the mode.
                for (int currentRow = 4; currentRow < noofGporupedProperties; currentRow++)
                {
                    progressBarGrouped.Value = currentRow;
                    string lookUpQualifierID = dbGroupPptiesAppl.Rows[currentRow][2].ToString();
                    // Mode and direction are upper-cased so that "a" and "A", or "i" and "I", give
                    // the same key and the same value.
                    string modeID = dbGroupPptiesAppl.Rows[currentRow][13].ToString().ToUpper();
                    string direction = dbGroupPptiesAppl.Rows[currentRow][11].ToString().ToUpper();
                    string masterPropID = dbGroupPptiesAppl.Rows[currentRow][4].ToString().Trim();
                    // When the id reads as a number it is rewritten in the validator's double
                    // form, so "007" becomes "7", to match the stored master property ids. Any
                    // exception is swallowed, and masterPropID then keeps its trimmed sheet text.
                    try
                    {
                        object output = 0.00;
                        Valnoria.Utils.Validator.Validator.CanConvertToDouble(masterPropID, out output);
                        masterPropID = output.ToString();
                    }
                    catch { }
                    // The lookup qualifier id goes through the same conversion, so keys built from
                    // it match however the sheet formats the number.
                    try
                    {
                        object output = 0.00;
                        Valnoria.Utils.Validator.Validator.CanConvertToDouble(lookUpQualifierID, out output);
                        lookUpQualifierID = output.ToString();
                    }
                    catch { }
                    // Both objects come from the in-memory BELLATORModel, and a null result marks
                    // an id the model does not hold.
                    BELLATORMasterProperty masterPropertyObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID);
                    BELLATORLookUpQualifier lookUpQuaObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierID);
                    // Only "I" and "O" are translated. Any other text, such as "B", goes into the
                    // table upper-cased as it stands.
                    if (direction == "I")
                    {
                        direction = "1";//Input
                    }
                    else if (direction == "O")
                    {
                        direction = "2";//Output
                    }                    
                    // Rows with an unknown lookup qualifier, an unknown master property, or an empty
                    // mode or direction never enter the table. The second pass then skips them too.
                    if ((lookUpQuaObj != null) && (modeID != "") && (direction != "") && (masterPropertyObj != null))
                    {
                        if (dataContainer.ContainsKey(lookUpQualifierID + "|" + masterPropID + "|" + modeID))
                        {
                            // The stored value is read using the ids taken from the model objects,
                            // the same form that Add uses below.
                            string valConflict = (string)dataContainer[lookUpQuaObj.LookUpQualifierID + "|" + masterPropertyObj.PropID + "|" + modeID];
                            // When one key carries two different directions it is marked "3".
                            // Once a key is "3" it stays "3" whatever later rows hold.
                            if ((valConflict != direction) && (valConflict != "3"))
                            {
                                dataContainer[lookUpQuaObj.LookUpQualifierID + "|" + masterPropertyObj.PropID + "|" + modeID] = "3";//conflict
                            }
                        }
                        else
                        {
                            dataContainer.Add(lookUpQuaObj.LookUpQualifierID + "|" + masterPropertyObj.PropID + "|" + modeID, direction);
                        }
                    }
                }
                // The bar is reset before the second pass so that its progress starts again from
                // zero.
                progressBarInitialise(0, 0, noofGporupedProperties, "Grouped");
                _progressValue = 0;
                Hashtable validateSettingsHash = new Hashtable();
                // Only the label differs here. The per-row branch is chosen again inside the loop
                // by the same checkbox.
                if (!cheBoxValidateGP2.Checked)
                {
                    lblGroupedProgress.Text = "Updating Settings from DBMapGroupedProps. Please wait ....";
                    lblGroupedProgress.Refresh();
                }
                else
                {
                    lblGroupedProgress.Text = "Validating Settings from DBMapGroupedProps. Please wait ....";
                    lblGroupedProgress.Refresh();
                }
                for (int currentRow = 4; currentRow < noofGporupedProperties; currentRow++)
                {
                    // In this pass the bar counts handled rows from 1, so after the last row it
                    // stands at the row count minus four, not at the last row index.
                    _progressValue++;
                    progressBarGrouped.Value = _progressValue;
                    string direction = dbGroupPptiesAppl.Rows[currentRow][11].ToString().ToUpper();
                    // Column 0, the group id, is read only in this pass; the first pass does not
                    // need it because the key leaves it out.
                    string sgrpid = dbGroupPptiesAppl.Rows[currentRow][0].ToString();
                    string lookUpQualifierID = dbGroupPptiesAppl.Rows[currentRow][2].ToString();
                    string modeID = dbGroupPptiesAppl.Rows[currentRow][13].ToString().ToUpper();
                    string masterPropID = dbGroupPptiesAppl.Rows[currentRow][4].ToString().Trim();
                    try
                    {
                        object output = 0.00;
                        Valnoria.Utils.Validator.Validator.CanConvertToDouble(masterPropID, out output);
                        masterPropID = output.ToString();
                    }
                    catch { }
                    // In this pass the lookup qualifier id is normalised the same way as the master
                    // id before the lookup.
                    try
                    {
                        object output = 0.00;
                        Valnoria.Utils.Validator.Validator.CanConvertToDouble(lookUpQualifierID, out output);
                        lookUpQualifierID = output.ToString();
                    }
                    catch { }
                    BELLATORMasterProperty masterPropertyObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID);
                    BELLATORLookUpQualifier lookUpQuaObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierID);
                    // Only rows with a group id, a known lookup qualifier, a known master property,
                    // a mode and a direction are applied or validated.
                    if ((direction != null) && (direction != "") && (sgrpid != null)
                        && (sgrpid != "") && (lookUpQuaObj != null) && (masterPropertyObj != null)
                        && (modeID != "") && (modeID != null))
                    {
                        // The row's own direction is replaced by the merged value for its key.
                        // Every row that shares a lookup qualifier, property and mode therefore gets
                        // the same value, including "3" when the rows conflicted.
                        direction = (string)dataContainer[lookUpQuaObj.LookUpQualifierID + "|" + masterPropertyObj.PropID + "|" + modeID];
                        // The group id is looked up as a property type id. The result goes both to
                        // the derivation routine and to the validator.
                        BELLATORPropertyType ptObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(sgrpid);
                        if (!cheBoxValidateGP2.Checked)
                        {
                            // The template is copied for each row so each Replace works on a fresh
                            // string. Each value passes through EscapeSqlValue before it is
                            // substituted.
                            string qstr = updateqstrFormat;
                            qstr = qstr.Replace("#", EscapeSqlValue(direction));
                            qstr = qstr.Replace("^", EscapeSqlValue(sgrpid));
                            qstr = qstr.Replace("*", EscapeSqlValue(lookUpQuaObj.LookUpQualifierID));
                            qstr = qstr.Replace("$", EscapeSqlValue(modeID));
                            qstr = qstr.Replace("@", EscapeSqlValue(masterPropertyObj.PropID));
                            // The statement is written to the script before it is committed, so
                            // the file holds every statement tried. Each failed statement is
                            // followed by an ERROR line.
                            sw.WriteLine(qstr);
                            try
                            {
                                // A failure is recorded only in the script, and the loop goes on
                                // to the next row.
                                _app.DBManagerObj.CommitSQL(qstr);
                            }
                            catch (Exception ex)
                            {
                                sw.WriteLine("ERROR in - " + qstr);
                            }
                            // The derivation routine runs for the row whether or not its update
                            // committed.
                            RunDerivationRoutineForDBMapGroupedProps(masterPropertyObj, lookUpQuaObj, ptObj, modeID);
                        }
                        else
                        {
                            // Validation writes SQL to a separate file and commits nothing. Each
                            // call opens that file and closes it again.
                            ValidateForDBMapGroupedProps(masterPropertyObj, lookUpQuaObj, ptObj, modeID, direction);
                        }
                    }
                }
                // The two bulk updates run once, after all rows are processed, because they select
                // rows by the DirectionType and Formula values in the table.
                if (!cheBoxValidateGP2.Checked)
                {
                    // Each bulk statement is written to the script first and then committed, the
                    // same way as the per-row updates.
                    sw.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2' and LookupQualifierID is not NULL");//Bidirectional qualified priorities
                    string qstr = "Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2' and LookupQualifierID is not NULL";//Bidirectional qualified priorities
                    try
                    {
                        _app.DBManagerObj.CommitSQL(qstr);
                    }
                    catch (Exception ex)
                    {
                        sw.WriteLine("ERROR in - " + qstr);
                    }
                    // This runs after the Derivation '7' update. A row with DirectionType '2', a
                    // qualifier and a non-empty Formula therefore ends with Derivation '5' when
                    // both commits succeed.
                    sw.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '5' where (Formula <> '' and Formula is not NULL) and ( LookupQualifierID is not NULL)");//Formula Driven qualified priorities
                    qstr = "Update SiteGroupPropertyQualifierValue set Derivation = '5' where (Formula <> '' and Formula is not NULL) and ( LookupQualifierID is not NULL)";//Formula Driven qualified priorities
                    try
                    {
                        _app.DBManagerObj.CommitSQL(qstr);
                    }
                    catch (Exception ex)
                    {
                        sw.WriteLine("ERROR in - " + qstr);
                    }
                    // msg holds the script path and a line break for the completion message.
                    string msg = filepath + "\r\n";
                    MessageBox.Show("Done Saved Files " + msg);
                    string[] savedfiles = { msg };
                    // Closing the writer flushes the buffered script to disk.
                    sw.Close();
                    lblGroupedProgress.Text = "Updating Settings from DBMapGroupedProps Completed";
                    lblGroupedProgress.Refresh();
                }
                else
                {
                    lblGroupedProgress.Text = "Validating Settings from DBMapGroupedProps Completed";
                    lblGroupedProgress.Refresh();
                    MessageBox.Show("Validation Completed");
                }                
            }
            // Reached after either mode finishes. The bar is set up again with 100 where the row
            // count was passed before.
            progressBarInitialise(0, 0, 100, "Grouped");
            btnGPDirectionExcelMapper.Enabled = true;
        }

        /// <summary>
        /// Checks the qualifier values of one master property and one lookup property in one mode,
        /// and appends the SQL that would correct them to the file at fvalidationfixDA1Path. It
        /// walks from the master property to its site component properties, then to their site
        /// group properties, then to the qualifier values for the lookup property on each group
        /// property. Nothing is committed.
        /// </summary>
        private void ValidateForDBMapDataArrays(BELLATORMasterProperty masterPropertyObj, BELLATORLookUpProperty lookUpPropObj, BELLATORPropertyType propertyTypeObj, string modeID, string direction)
        {
            // An empty result leaves the loops idle, and only the closing statement is written.
            BELLATORSiteComponentProperties sites = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterPropertyObj.PropID);
            // The file is opened in append mode with Unicode encoding, so each call adds to the
            // same file instead of replacing it.
            StreamWriter writer = new StreamWriter(fvalidationfixDA1Path, true, Encoding.Unicode);
            string bqstrFormatDirection = @"Update SiteGroupPropertyQualifierValue Set DirectionType ='#' where SiteGroupPropertyQualifierValueID = '^'";
            string bqstrFormatDerivation = @"Update SiteGroupPropertyQualifierValue Set Derivation = '%' where SiteGroupPropertyQualifierValueID = '^'";
            foreach (BELLATORSiteComponentProperty spobj in sites)
            {
                BELLATORSiteComponentGroupProperties sgpptiesObjs = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(spobj.ID);
                foreach (BELLATORSiteComponentGroupProperty sgpptyObj in sgpptiesObjs)
                {
                    BELLATORSiteGroupPropertyQualifierValues qualValObjs = BELLATORModel.SiteGroupPropertyQualifierValuesObj.
                        GetGroupQualifierValuesFromLkupPropIDAndGrpPropID(lookUpPropObj.LookUpPropertiesID, sgpptyObj.GroupPropertyID);
                    foreach (BELLATORSiteGroupPropertyQualifierValue qualValObj in qualValObjs)
                    {
                        // The mode test is an exact string comparison, so modeID must match the
                        // stored form, for example "2" rather than " 2".
                        if (qualValObj.ModeID == modeID)
                        {
                            BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(qualValObj.SiteComponentPropID);
                            // The site component is fetched only to print its name in the SQL
                            // comment lines.
                            BELLATORSiteComponent lSite = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                            string updateqstrDirection = bqstrFormatDirection;
                            string updateqstrDerivation = bqstrFormatDerivation;
                            // A direction statement is written only when the stored direction
                            // differs from the one passed in. The comment line before it records
                            // both values.
                            if (qualValObj.Direction != direction)
                            {
                                updateqstrDirection = updateqstrDirection.Replace("#", direction);
                                updateqstrDirection = updateqstrDirection.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                writer.WriteLine("/*Using DBMapDataArrays:  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Constituent : " + lookUpPropObj.Name + "(" + lookUpPropObj.LookUpPropertiesID + ") Set Direction " + qualValObj.Direction + " Connector Direction: " + direction + "*/");
                                writer.WriteLine(updateqstrDirection);
                            }
                            // The parent is the value for the same group property, lookup property
                            // and qualifier in mode "1". The mode "2" rules below depend on it.
                            BELLATORSiteGroupPropertyQualifierValue parentQualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(
                                qualValObj.GroupPropertyID, qualValObj.LookUpPropertiesID, qualValObj.QualifierID, "1");
                            // For mode "2", if the parent has a history mapping, a value with
                            // Direction "1" or "3" that is not already "11" gets Derivation "11",
                            // logged as MeasurementSupplied. These tests read the stored
                            // Direction, not the direction passed in.
                            if (qualValObj.ModeID == "2")
                            {
                                BELLATORHistPropCompPropMapping hObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(parentQualValObj.SiteGroupPropertyQualifierValueID);
                                if (hObj != null)
                                {
                                    if (((qualValObj.Direction == "1") || (qualValObj.Direction == "3")) && (qualValObj.Derivation != "11"))
                                    {
                                        updateqstrDerivation = updateqstrDerivation.Replace("%", "11");
                                        updateqstrDerivation = updateqstrDerivation.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                        writer.WriteLine("/*Using DBMapDataArrays|Parent Mapped :  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Constituent : " + lookUpPropObj.Name + "(" + lookUpPropObj.LookUpPropertiesID + ") Set Derivation " + qualValObj.Derivation + " Connector Derivation: MeasurementSupplied*/");
                                        writer.WriteLine(updateqstrDerivation);
                                    }
                                }
                                else
                                {
                                    // When there is no mapping, Derivation "4" (logged as
                                    // UserSupplied) is written only if the parent's Derivation is
                                    // "1" or "4". Otherwise nothing is written for this value.
                                    if (parentQualValObj.Derivation == "1" || parentQualValObj.Derivation == "4")
                                    {
                                        if (((qualValObj.Direction == "1") || (qualValObj.Direction == "3")) && (qualValObj.Derivation != "4"))
                                        {
                                            updateqstrDerivation = updateqstrDerivation.Replace("%", "4");
                                            updateqstrDerivation = updateqstrDerivation.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                            writer.WriteLine("/*Using DBMapDataArrays|Parent Not Mapped :  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Constituent : " + lookUpPropObj.Name + "(" + lookUpPropObj.LookUpPropertiesID + ") Set Derivation " + qualValObj.Derivation + " Connector Derivation: UserSupplied*/");
                                            writer.WriteLine(updateqstrDerivation);
                                        }
                                    }
                                }
                            }
                            // Mode "3" needs no parent test. Because the mode tests exclude each
                            // other, each value gets at most one Derivation statement.
                            if (qualValObj.ModeID == "3")
                            {
                                if (((qualValObj.Direction == "1") || (qualValObj.Direction == "3")) && (qualValObj.Derivation != "22"))
                                {
                                    updateqstrDerivation = updateqstrDerivation.Replace("%", "22");
                                    updateqstrDerivation = updateqstrDerivation.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                    writer.WriteLine("/*Using DBMapDataArrays|Parent Mapped :  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Constituent : " + lookUpPropObj.Name + "(" + lookUpPropObj.LookUpPropertiesID + ") Set Derivation " + qualValObj.Derivation + " Connector Derivation: SystemStatusSupplied*/");
                                    writer.WriteLine(updateqstrDerivation);
                                }
                            }
                        }
                    }
                }
            }
            // This statement is appended on every call, so the file collects one copy per call. It
            // sets Derivation '7' on every DirectionType '2' row, without the qualifier condition
            // that the update path uses.
            writer.WriteLine("Update SiteGroupPropertyQualifierValue Set Derivation = '7' Where DirectionType = '2'");
            writer.Close();
        }

        /// <summary>
        /// Applies the same direction and derivation checks as ValidateForDBMapDataArrays, but
        /// finds the qualifier values by lookup qualifier. For each site group property of the
        /// master property, the qualifier's values are narrowed to each lookup property of the
        /// given property type. Statements and their log lines are appended to
        /// fvalidationfixGP1Path, and nothing is committed.
        /// </summary>
        private void ValidateForDBMapGroupedProps(BELLATORMasterProperty masterPropertyObj, BELLATORLookUpQualifier lookUpQuaObj, BELLATORPropertyType propertyTypeObj, string modeID, string direction)
        {
            StreamWriter writer = new StreamWriter(fvalidationfixGP1Path,true,Encoding.Unicode);
                string bqstrFormatDirection = @"Update SiteGroupPropertyQualifierValue Set DirectionType ='#' where SiteGroupPropertyQualifierValueID = '^'";
                string bqstrFormatDerivation = @"Update SiteGroupPropertyQualifierValue Set Derivation = '%' where SiteGroupPropertyQualifierValueID = '^'";
                BELLATORSiteComponentProperties sites = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterPropertyObj.PropID);
                BELLATORGroupProperties gpptyObjs = BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertiesForPropTypeAndPropertyID(propertyTypeObj.ID,masterPropertyObj.PropID);
                // Each site group property is searched once for each of these lookup properties,
                // so the work grows with site properties times group properties times lookup
                // properties.
                BELLATORLookUpProperties lpptyObjs = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propertyTypeObj.ID);
                

                foreach (BELLATORSiteComponentProperty spobj in sites)
                {
                    BELLATORSiteComponentGroupProperties sgpptiesObjs = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(spobj.ID);
                    foreach (BELLATORSiteComponentGroupProperty sgpptyObj in sgpptiesObjs)
                    {
                        foreach (BELLATORLookUpProperty lpptyobj in lpptyObjs)
                        {
                            // The filter runs in two steps: first all values for the lookup
                            // qualifier, then the ones for this lookup property and group
                            // property.
                            BELLATORSiteGroupPropertyQualifierValues qualValObjs = BELLATORModel.SiteGroupPropertyQualifierValuesObj.
                                GetGroupQualifierValuesFromLkupQualID(lookUpQuaObj.LookUpQualifierID).GetGroupQualifierValuesFromLkupPropIDAndGrpPropID(
                                lpptyobj.LookUpPropertiesID,
                                sgpptyObj.GroupPropertyID);
                            foreach (BELLATORSiteGroupPropertyQualifierValue qualValObj in qualValObjs)
                            {
                                if (qualValObj.ModeID == modeID)
                                {
                                    BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(qualValObj.SiteComponentPropID);
                                    BELLATORSiteComponent lSite = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                                    // The qualifier is fetched only to print its name in the log
                                    // lines.
                                    BELLATORQualifier lQual = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualValObj.QualifierID);
                                    string updateqstrDirection = bqstrFormatDirection;
                                    string updateqstrDerivation = bqstrFormatDerivation;
                                    // The stored direction is compared with the merged direction,
                                    // which can be "3" when the sheet rows for the key conflicted.
                                    if (qualValObj.Direction != direction)
                                    {
                                        updateqstrDirection = updateqstrDirection.Replace("#", direction);
                                        updateqstrDirection = updateqstrDirection.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                        writer.WriteLine("/*Using DBMapGroupedProps:  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Qualifier " + lQual.Name + " Constituent : " + lpptyobj.Name + " Set Direction " + qualValObj.Direction + " Connector Direction: " + direction + "*/");
                                        writer.WriteLine(updateqstrDirection);
                                    }
                                    // The mode "1" parent is found from the value's own group
                                    // property, lookup property and qualifier.
                                    BELLATORSiteGroupPropertyQualifierValue parentQualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(
                                        qualValObj.GroupPropertyID, qualValObj.LookUpPropertiesID, qualValObj.QualifierID, "1");
                                    // The derivation tests read the stored Direction, so a value
                                    // whose direction the statement above changes is still judged
                                    // by its old direction.
                                    if (qualValObj.ModeID == "2")
                                    {
                                        BELLATORHistPropCompPropMapping hObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(parentQualValObj.SiteGroupPropertyQualifierValueID);
                                        if (hObj != null)
                                        {
                                            if (((qualValObj.Direction == "1") || (qualValObj.Direction == "3")) && (qualValObj.Derivation != "11"))
                                            {
                                                updateqstrDerivation = updateqstrDerivation.Replace("%", "11");
                                                updateqstrDerivation = updateqstrDerivation.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                                writer.WriteLine("/*Using DBMapGroupedProps|Parent Mapped :  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Qualifier " + lQual.Name + " Constituent : " + lpptyobj.Name + " Set Derivation " + qualValObj.Derivation + " Connector Derivation: MeasurementSupplied*/");
                                                writer.WriteLine(updateqstrDerivation);
                                            }
                                        }
                                        else
                                        {
                                            // When there is no history mapping, Derivation "4" is
                                            // written only if the parent's Derivation is already
                                            // "1" or "4".
                                            if (parentQualValObj.Derivation == "1" || parentQualValObj.Derivation == "4")
                                            {
                                                if (((qualValObj.Direction == "1") || (qualValObj.Direction == "3")) && (qualValObj.Derivation != "4"))
                                                {
                                                    updateqstrDerivation = updateqstrDerivation.Replace("%", "4");
                                                    updateqstrDerivation = updateqstrDerivation.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                                    writer.WriteLine("/*Using DBMapGroupedProps|Parent Not Mapped :  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Qualifier " + lQual.Name + " Constituent : " + lpptyobj.Name + " Set Derivation " + qualValObj.Derivation + " Connector Derivation: UserSupplied*/");
                                                    writer.WriteLine(updateqstrDerivation);
                                                }
                                            }
                                        }                                        
                                    }
                                    if (qualValObj.ModeID == "3")
                                    {
                                        // Mode "3" values with Direction "1" or "3" get Derivation
                                        // "22" unless they already hold it. The log labels this
                                        // SystemStatusSupplied.
                                        if (((qualValObj.Direction == "1") || (qualValObj.Direction == "3")) && (qualValObj.Derivation != "22"))
                                        {
                                            updateqstrDerivation = updateqstrDerivation.Replace("%", "22");
                                            updateqstrDerivation = updateqstrDerivation.Replace("^", qualValObj.SiteGroupPropertyQualifierValueID);
                                            writer.WriteLine("/*Using DBMapGroupedProps|Parent Mapped :  Mode " + modeID + " SiteItem: " + lSite.Name + " MasterProperty: " + masterPropertyObj.PropID + "(" + masterPropertyObj.Name +
                                    ") PropertyType: " + propertyTypeObj.PropertyType + " Qualifier " + lQual.Name + " Constituent : " + lpptyobj.Name + " Set Derivation " + qualValObj.Derivation + " Connector Derivation: SystemStatusSupplied*/");
                                            writer.WriteLine(updateqstrDerivation);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This line is appended once per call, so the file ends up with one copy for every
                // row validated.
                writer.WriteLine("Update SiteGroupPropertyQualifierValue Set Derivation = '7' Where DirectionType = '2'");            
            writer.Close();
        }
    }
}
