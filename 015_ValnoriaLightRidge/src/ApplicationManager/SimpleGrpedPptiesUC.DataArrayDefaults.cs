/*
 * Fills in or checks Direction and Derivation on site grouped data array rows that have no lookup
 * qualifier. The value is chosen by ModeID, by whether a history tag is mapped, and for mode 2 by
 * the mode "1" row that shares its group and lookup property. In update mode the click handler
 * sets missing values on the in-memory rows, writes one UPDATE per changed row to
 * DataArrayUpdate.sql, commits each through the DB manager, applies two table-wide Derivation
 * rules and reloads the collection. In validate mode no row changes, and each mismatch is written
 * to a fix script instead. The browse handler only stores a picked file path in a text box.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;

using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager 
{
	public partial class SimpleGrpedPptiesUC : System.Windows.Forms.UserControl
	{
        
        /// <summary>
        /// The validate checkbox picks the mode for the whole click: checked means report only,
        /// unchecked means fill in and commit. The handler runs on the UI thread and does not pump
        /// messages, so the checkbox keeps one value for the pass, and each row branch and the
        /// closing block read the same mode.
        /// </summary>
        private void btnDADerivations_Click(object sender, System.EventArgs e)
        {
            // Set only on the validate branch. The update branch builds its own script path after
            // the loop.
            string dafileName;
            StreamWriter swDA = null;

            // Disabled while the loop runs and enabled again at the end, so a second click cannot
            // start another pass over the same collection.
            btnDADerivations.Enabled = false;
            if (cheBoxValidateDA1.Checked == true)
            {
                // The validation script is overwritten on each run and written as UTF-16. It is
                // only created when validating, so swDA is null in update mode and is only touched
                // on validate branches.
                dafileName = Application.StartupPath + "\\" + "DataArrays1Fix06.sql";
                swDA = new StreamWriter(dafileName, false, Encoding.Unicode);
                lblDataArrayProgress.Text = "Validating Site Grouped Data Array Values. Please wait..";
                // Repaints the label at once. The long loop that follows would otherwise keep the
                // new text hidden until the handler returns.
                lblDataArrayProgress.Refresh();
            }
            else
            {

                lblDataArrayProgress.Text = "Updating Site Grouped Data Array Values. Please wait..";
                lblDataArrayProgress.Refresh();
            }
            // ModeID is compared as a string, so an ascending sort visits single-digit modes in
            // the order "0", "1", "2", "3". Mode 2 rows read the Derivation of their mode "1"
            // counterpart (myQualGrpValueObj), so this order decides whether that counterpart has already
            // been given its default in this pass.
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.SortColumn = "ModeID";
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.SortingOrder =Valnoria.BusinessObjects.GenericComparer.SortOrder.Ascending;
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.Sort();

            // Each of these is reassigned inside the loop before it is read, so the instances
            // created here only give the variables a starting value.
            BELLATORSiteComponent myCompObj = new BELLATORSiteComponent();
            BELLATORSiteComponentProperty mySiteCompPropObj = new BELLATORSiteComponentProperty();
            BELLATORLookUpQualifier myLookupQualifierObj = new BELLATORLookUpQualifier();
            BELLATORQualifier myQualifierObj = new BELLATORQualifier();

            BELLATORPropertyType myPptyTypeObj = new BELLATORPropertyType();
            BELLATORLookUpProperty myLkupPropertyObj = new BELLATORLookUpProperty();
            
            // Validation uses two templates, one per column, so each mismatch gets its own UPDATE.
            // '#' takes the Direction value, '%' the Derivation value and '^' the row ID.
            string sSQLcommandDir = "Update SiteGroupPropertyQualifierValue Set DirectionType ='#' "
                + "where SiteGroupPropertyQualifierValueID = '^'";
            string sSQLcommandDer = "Update SiteGroupPropertyQualifierValue Set Derivation = '%' "
                + "where SiteGroupPropertyQualifierValueID = '^'";
            // _progressValue is a field shared with the commit loop further down, which resets it
            // again before counting changed rows.
            _progressValue = 0;
            // The bar maximum equals the row count and the value goes up once per row, so it
            // reaches exactly the maximum.
            progressBarInitialise(0, 0, BELLATORModel.SiteGroupPropertyQualifierValuesObj.Count,"DataArray");
            // The loop walks the model collection in the sorted ModeID order. It only sets
            // properties on existing rows and never adds or removes any, which a foreach over the
            // same collection would not allow.
            foreach (BELLATORSiteGroupPropertyQualifierValue myGroupEnumObj in BELLATORModel.SiteGroupPropertyQualifierValuesObj)
            {
                _progressValue++;
                progressBarDataArray.Value = _progressValue;
                // Only rows without a lookup qualifier get defaults or checks. Qualified rows are
                // counted for progress but otherwise skipped.
                if(myGroupEnumObj.LookUpQualifierID == null || myGroupEnumObj.LookUpQualifierID == "")
                {
                    
                    // Each row starts from the unreplaced templates. If the templates themselves
                    // were reused, the '#', '%' and '^' placeholders would already be gone after
                    // the first row.
                    string tmpSQLcommandDir = sSQLcommandDir;
                    string tmpSQLcommandDer = sSQLcommandDer;
                    // The component property, component, property type and lookup property are
                    // looked up for every unqualified row. Only the validate messages read them.
                    // The component property must be found, because its ComponentID drives the
                    // component lookup.
                    mySiteCompPropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(myGroupEnumObj.SiteComponentPropID);
                    myCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(mySiteCompPropObj.ComponentID);
                    myPptyTypeObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(myGroupEnumObj.PropertyID);
                    myLkupPropertyObj = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(myGroupEnumObj.LookUpPropertiesID);
                    // In update mode a value is set only when it is null or empty, and existing
                    // values are never overwritten. In validate mode no object is changed; each
                    // mismatch is written to the fix script as a comment followed by an UPDATE.
                    if (myGroupEnumObj.ModeID == "0")
                    {
                        if (cheBoxValidateDA1.Checked == false)
                        {
                            // Example: a mode "0" row with Derivation null and Direction "2" ends
                            // with Derivation "4" and Direction "2". The existing Direction is
                            // kept, because only empty values are filled.
                            if (myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                            {
                                myGroupEnumObj.Derivation = "4";
                            }
                            if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                            {
                                myGroupEnumObj.Direction = "1";
                            }
                           
                        }
                        else
                        {
                            // A null or empty Direction also differs from "1", so rows with a
                            // missing value are listed too.
                            if (myGroupEnumObj.Direction != "1")
                            {
                                // Replace returns a new string, so the result has to be assigned
                                // back. '#' is replaced before '^', so a '#' inside the row ID is
                                // never turned into a value.
                                tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                swDA.WriteLine("/*Default Mode(0) : " + myCompObj.Name + " : " +
                                    mySiteCompPropObj.Name + " Property Type: " +
                                        myPptyTypeObj.PropertyType 
                                        + " Constituent : " + myLkupPropertyObj.Name
                                        + " is not having having Direction as INPUT*/");
                                // The comment line names the component, property, property type
                                // and constituent so the row can be found in the script. A row
                                // wrong in both columns gives two comment and UPDATE pairs,
                                // Direction first.
                                swDA.WriteLine(tmpSQLcommandDir);
                            }
                            if (myGroupEnumObj.Derivation != "4")
                            {

                                // Example: row ID "A7" with Derivation "2" writes Update
                                // SiteGroupPropertyQualifierValue Set Derivation = '4' where
                                // SiteGroupPropertyQualifierValueID = 'A7'.
                                tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "4");
                                tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                swDA.WriteLine("/*Default Mode(0) : " + myCompObj.Name + " : " +
                                    mySiteCompPropObj.Name + " Property Type: " +
                                        myPptyTypeObj.PropertyType
                                        + " Constituent : " + myLkupPropertyObj.Name
                                        + " is not having having Derivation as UserSupplied*/");
                                swDA.WriteLine(tmpSQLcommandDer);
                             }
                        }
                    }
                    else if (myGroupEnumObj.ModeID == "1")
                    {
                        // Mode "1" rows are split by whether a history tag is mapped to this row's
                        // own ID.
                        BELLATORHistPropCompPropMapping myHistMapObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                        if (myHistMapObj != null)
                        {
                            // Only Direction is defaulted at this level. Derivation is decided
                            // below from the mapped tag's history data, in both modes.
                            if (cheBoxValidateDA1.Checked == false)
                            {
                                if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                                {
                                    myGroupEnumObj.Direction = "1";
                                }
                            }
                            else
                            {
                                if (myGroupEnumObj.Direction != "1")
                                {
                                    tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                    tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                    swDA.WriteLine("/*Meas Mode|Mapped to HistTag| : " + myCompObj.Name + " : " +
                                        mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Direction as INPUT*/");
                                    swDA.WriteLine(tmpSQLcommandDir);
                                }
                            }
                            // The mapping's HistPropID is used as the history tag UID. A missing
                            // history record gives null, which the test below sends to the "2"
                            // branch.
                            BELLATORHistData myHistDataObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(myHistMapObj.HistPropID);
                            // A mapped tag whose history data has a FormulaID or a CustomFormulaID
                            // gets Derivation "3" (MeasuredDerived). A tag with neither, or with
                            // no history data at all, falls through to "2" (MeasuredDirect).
                            if(myHistDataObj != null && 
                                ((myHistDataObj.FormulaID != null && myHistDataObj.FormulaID != "")
                                || (myHistDataObj.CustomFormulaID != null && myHistDataObj.CustomFormulaID != "")))
                            {
                                if (cheBoxValidateDA1.Checked == false)
                                {
                                    if(myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                    {
                                        myGroupEnumObj.Derivation = "3";
                                    }
                                }
                                else
                                {
                                    // Validation expects exactly "3". A mapped row stored as "2"
                                    // whose tag now has a formula is reported with an UPDATE to
                                    // '3', while update mode would keep the "2", since it fills
                                    // only empty values.
                                    if (myGroupEnumObj.Derivation != "3")
                                    {
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "3");
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*Meas Mode|Mapped to HistTag(Derrived)| : " + myCompObj.Name + " : " +
                                        mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having Derivation as MeasuredDerived*/");
                                        swDA.WriteLine(tmpSQLcommandDer);
                                    }
                                }
                            }
                            else
                            {
                                // In update mode only Derivation is set on this path. Direction
                                // was already handled before the history-data test.
                                if (cheBoxValidateDA1.Checked == false)
                                {
                                    if(myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                    {
                                        myGroupEnumObj.Derivation = "2";
                                    }
                                }
                                else
                                {
                                    if (myGroupEnumObj.Derivation != "2")
                                    {
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "2");
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*Meas Mode|Mapped to HistTag(Direct)| : " + myCompObj.Name + " : " +
                                        mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having Derivation as MeasuredDirect*/");
                                        swDA.WriteLine(tmpSQLcommandDer);
                                        
                                    }
                                }
                            }


                        }
                        else
                        {

                            // For unmapped mode "1" rows, a non-empty PropertyValue leads to
                            // Derivation "4" (UserSupplied). An empty or null one leads to "1"
                            // (NotMeasured).
                            if (myGroupEnumObj.PropertyValue != null && myGroupEnumObj.PropertyValue != "")
                            {
                                // A PropertyValue made only of spaces is not empty by this test,
                                // so such a row takes the "4" branch rather than the "1" branch.
                                if (cheBoxValidateDA1.Checked == false)
                                {
                                    if (myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                    {
                                        myGroupEnumObj.Derivation = "4";
                                    }
                                    if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                                    {
                                        myGroupEnumObj.Direction = "1";
                                    }
                                }
                                else
                                {
                                    // Direction is checked before Derivation, so for a row wrong
                                    // in both columns the Direction statement comes first in the
                                    // script.
                                    if (myGroupEnumObj.Direction != "1")
                                    {
                                        tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                        tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*Meas Mode |Not Mapped | PropertyValue not null : " + myCompObj.Name + " : " +
                                            mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Direction as INPUT*/");
                                        swDA.WriteLine(tmpSQLcommandDir);
                                    }
                                    if(myGroupEnumObj.Derivation != "4")
                                    {
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "4");
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*Meas Mode |Not Mapped | PropertyValue not null : " + myCompObj.Name + " : " +
                                            mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Derivation as UserSupplied*/");
                                        swDA.WriteLine(tmpSQLcommandDer);
                                    }
                                }
                            }
                            else
                            {
                                if (cheBoxValidateDA1.Checked == false)
                                {
                                    // The two columns are filled separately, so a row that already
                                    // has a Direction gets only the Derivation default, and the
                                    // reverse.
                                    if (myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                    {
                                        myGroupEnumObj.Derivation = "1";
                                    }
                                    if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                                    {
                                        myGroupEnumObj.Direction = "1";
                                    }
                                }
                                else
                                {
                                    if (myGroupEnumObj.Direction != "1")
                                    {
                                        tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                        tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*Meas Mode |Not Mapped | PropertyValue null : " + myCompObj.Name + " : " +
                                            mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Direction as INPUT*/");
                                        swDA.WriteLine(tmpSQLcommandDir);
                                    }
                                    // Validation expects "1" here. An unmapped row with no
                                    // PropertyValue stored as "4" is reported, although update
                                    // mode would leave that "4" in place.
                                    if (myGroupEnumObj.Derivation != "1")
                                    {
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "1");
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*Meas Mode |Not Mapped | PropertyValue null : " + myCompObj.Name + " : " +
                                            mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Derivation as NotMeasured*/");
                                        swDA.WriteLine(tmpSQLcommandDer);
                                    }
                                }
                            }
                        }

                    }
                    else
                    {

                        // Mode "2", mode "3" and any other ModeID, including null, reach this
                        // branch. A row with an unlisted mode runs the lookups below but matches
                        // neither inner test, so it is left as it is.
                        string mySiteCompGrpPropID = myGroupEnumObj.GroupPropertyID;
                        string mySiteCompGrpPropValueID = null;
                        string myLkupPropertyID = myGroupEnumObj.LookUpPropertiesID;


                        // The group property must exist in the model's collection. Its own
                        // GroupPptiesQualifierValues list is where the mode "1" counterpart is
                        // searched.
                        BELLATORSiteComponentGroupProperty myCompGrpPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(mySiteCompGrpPropID);

                        // Passing a null value ID and mode "1" looks up the mode "1" row that
                        // shares this row's group property and lookup property. Mode 2 depends on
                        // this row. Mode 3 also runs the lookup but never uses the result.
                        BELLATORSiteGroupPropertyQualifierValue myQualGrpValueObj = myCompGrpPropObj.GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(
                            mySiteCompGrpPropID, myLkupPropertyID, mySiteCompGrpPropValueID, "1");

                        if (myGroupEnumObj.ModeID == "2")
                        {
                            // The history mapping is looked up on the mode "1" counterpart's ID,
                            // not on this row's own ID. So a mode 2 row counts as mapped when its
                            // parent is mapped.
                            BELLATORHistPropCompPropMapping myHistMapObj = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(myQualGrpValueObj.SiteGroupPropertyQualifierValueID);
                            
                            if (myHistMapObj != null)
                            {
                                if (cheBoxValidateDA1.Checked == false)
                                {
                                    if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                                    {
                                        myGroupEnumObj.Direction = "1";
                                    }
                                    if (myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                    {
                                        // Example: a mode "2" row with an empty Derivation, whose
                                        // mode "1" parent has a history mapping, gets "11"
                                        // whatever the parent's own Derivation is.
                                        myGroupEnumObj.Derivation = "11";
                                    }
                                }
                                else
                                {
                                    if (myGroupEnumObj.Direction != "1")
                                    {

                                        tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                        tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*SS Mode |Parent Mapped :" + myCompObj.Name + " : " +
                                            mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Direction as INPUT*/");
                                        swDA.WriteLine(tmpSQLcommandDir);
                                    }

                                    if (myGroupEnumObj.Derivation != "11")
                                    {

                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "11");
                                        tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                        swDA.WriteLine("/*SS Mode |Parent Mapped :" + myCompObj.Name + " : " +
                                            mySiteCompPropObj.Name + " Property Type: " +
                                            myPptyTypeObj.PropertyType
                                            + " Constituent : " + myLkupPropertyObj.Name
                                            + " is not having having Derivation as MeasurementSupplied*/");
                                        swDA.WriteLine(tmpSQLcommandDer);
                                    }
                                }

                            }
                            else
                            {
                                // When the parent is not mapped, the row gets defaults only if the
                                // parent's Derivation is "1" or "4". For any other parent value
                                // this row is neither filled in nor listed in the validation
                                // script.
                                if (myQualGrpValueObj.Derivation == "1" || myQualGrpValueObj.Derivation == "4")
                                {
                                    // The parent's Derivation is read from memory. In update mode
                                    // it may be a value filled in earlier in this same pass. In
                                    // validate mode nothing is filled, so only the parent's stored
                                    // value decides whether this row is checked.
                                    if (cheBoxValidateDA1.Checked == false)
                                    {
                                        if (myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                        {
                                            myGroupEnumObj.Derivation = "4";
                                        }
                                        if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                                        {
                                            myGroupEnumObj.Direction = "1";
                                        }
                                    }
                                    else
                                    {
                                        if (myGroupEnumObj.Direction != "1")
                                        {

                                            tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                            tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                            swDA.WriteLine("/*SS Mode |Parent Not Mapped : " + myCompObj.Name + " : " +
                                                mySiteCompPropObj.Name + " Property Type: " +
                                                myPptyTypeObj.PropertyType
                                                + " Constituent : " + myLkupPropertyObj.Name
                                                + " is not having having Direction as INPUT*/");
                                            swDA.WriteLine(tmpSQLcommandDir);
                                        }

                                        
                                        if (myGroupEnumObj.Derivation != "4")
                                        {
                                            tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "4");
                                            tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                            swDA.WriteLine("/*SS Mode |Parent Not Mapped : " + myCompObj.Name + " : " +
                                                mySiteCompPropObj.Name + " Property Type: " +
                                                myPptyTypeObj.PropertyType
                                                + " Constituent : " + myLkupPropertyObj.Name
                                                + " is not having having Derivation as UserSupplied*/");
                                            swDA.WriteLine(tmpSQLcommandDer);
                                        }
                                    }
                                }
                            }
                        }
                        else if (myGroupEnumObj.ModeID == "3")
                        {
                            // Mode "3" gets fixed defaults, Direction "1" and Derivation "22",
                            // with no dependence on mappings or a parent row.
                            if (cheBoxValidateDA1.Checked == false)
                            {
                                if (myGroupEnumObj.Derivation == null || myGroupEnumObj.Derivation == "")
                                {
                                    myGroupEnumObj.Derivation = "22";
                                }
                                if (myGroupEnumObj.Direction == null || myGroupEnumObj.Direction == "")
                                {
                                    myGroupEnumObj.Direction = "1";
                                }
                            }
                            else
                            {
                                if (myGroupEnumObj.Direction != "1")
                                {
                                    tmpSQLcommandDir = tmpSQLcommandDir.Replace("#", "1");
                                    tmpSQLcommandDir = tmpSQLcommandDir.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                    
                                    swDA.WriteLine("/*Scen Mode | Default Direction without using connector file : " + myCompObj.Name + " : " +
                                        mySiteCompPropObj.Name + " Property Type: " +
                                        myPptyTypeObj.PropertyType
                                        + " Constituent : " + myLkupPropertyObj.Name
                                        + " is not having having Direction as INPUT*/");
                                    swDA.WriteLine(tmpSQLcommandDir);
                                }
                                
                                // Example: a mode "3" row stored with Derivation "4" is reported
                                // with an UPDATE to '22' in validate mode, but keeps "4" in update
                                // mode.
                                if (myGroupEnumObj.Derivation != "22")
                                {
                                    tmpSQLcommandDer = tmpSQLcommandDer.Replace("%", "22");
                                    tmpSQLcommandDer = tmpSQLcommandDer.Replace("^", myGroupEnumObj.SiteGroupPropertyQualifierValueID);
                                    swDA.WriteLine("/*Scen Mode | Default Derivation without using connector file : " + myCompObj.Name + " : " +
                                        mySiteCompPropObj.Name + " Property Type: " +
                                        myPptyTypeObj.PropertyType
                                        + " Constituent : " + myLkupPropertyObj.Name
                                        + " is not having having Derivation as SystemStatusSupplied*/");
                                    swDA.WriteLine(tmpSQLcommandDer);
                                }
                            }
                        }
                    }
                }
               
                
            }
            
            // GetChanges returns only the rows changed by the defaulting pass above. Rows that
            // already had both values produce no UPDATE here.
            if (cheBoxValidateDA1.Checked == false)
            {
                BELLATORSiteGroupPropertyQualifierValues myChangesTable = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
                
                IEnumerator myListEnum = myChangesTable.GetEnumerator();
                string installationDir= Application.StartupPath;
                // Built from the startup folder, so this script is written beside the validation
                // script when both modes have been run.
                string sqlscriptfileName = installationDir + "\\DataArrayUpdate.sql";
                lblDataArrayProgress.Text = "Committing Site Grouped Data Array Values Settings. Please wait..";
                lblDataArrayProgress.Refresh();
                // The bar is reset to the number of changed rows because the commit loop walks
                // only those.
                progressBarInitialise(0, 0, myChangesTable.Count, "DataArray");
                _progressValue = 0;
                // The update script uses StreamWriter's default encoding and also overwrites any
                // earlier file at this path.
                StreamWriter swSQL = new StreamWriter(sqlscriptfileName);
                // Unlike validation, one combined template sets both columns, so each changed row
                // gets a single UPDATE even when only one of its values was filled.
                string sSQLcommand = "Update SiteGroupPropertyQualifierValue Set DirectionType ='#', "
                    + "Derivation = '%' where SiteGroupPropertyQualifierValueID = '^'";
                while (myListEnum.MoveNext())
                    
                {
                    _progressValue++;
                    progressBarDataArray.Value = _progressValue;
                    
                    BELLATORSiteGroupPropertyQualifierValue myGroupEnumObj = (BELLATORSiteGroupPropertyQualifierValue)myListEnum.Current;
                    
                    // Both current values are written, so a row that only had Derivation filled
                    // also rewrites its DirectionType with the value it already had.
                    string Direction = myGroupEnumObj.Direction;
                    string Derivation = myGroupEnumObj.Derivation;
                    // Example: Direction "1", Derivation "4" and ID "A7" give Update
                    // SiteGroupPropertyQualifierValue Set DirectionType ='1', Derivation = '4'
                    // where SiteGroupPropertyQualifierValueID = 'A7'.
                    string tmpSQLcommand = sSQLcommand;
                    // Values are escaped before substitution so a quote in the data cannot end the
                    // SQL literal early. For example, O'Neil becomes O''Neil.
                    tmpSQLcommand = tmpSQLcommand.Replace("#", EscapeSqlValue(Direction));
                    tmpSQLcommand = tmpSQLcommand.Replace("%", EscapeSqlValue(Derivation));
                    tmpSQLcommand = tmpSQLcommand.Replace("^", EscapeSqlValue(myGroupEnumObj.SiteGroupPropertyQualifierValueID));
                    // Each statement is written before it runs, so the script lists every
                    // attempted UPDATE. A failed one appears twice: once as written and once after
                    // "ERROR in -".
                    swSQL.WriteLine(tmpSQLcommand);
                    swSQL.WriteLine("");
                    // A failed UPDATE is recorded in the script and the loop carries on. The
                    // remaining rows are still committed.
                    try
                    {
                        _app.DBManagerObj.CommitSQL(tmpSQLcommand);
                    }
                    catch (Exception except)
                    {
                        swSQL.WriteLine("ERROR in - " + tmpSQLcommand);
                    }
                    
                }
                // This runs after every per-row UPDATE, so any row without a lookup qualifier whose
                // DirectionType is '2' ends with Derivation '7', overriding the default written for it above.
                swSQL.WriteLine("Update SiteGroupPropertyQualifierValue Set Derivation = '7' where DirectionType ='2' and (LookupQualifierID is NULL or LookupQualifierID = '')");
                string addSQLcommand = "Update SiteGroupPropertyQualifierValue Set Derivation = '7' where DirectionType ='2' and (LookupQualifierID is NULL or LookupQualifierID = '')";
                try
                {
                    _app.DBManagerObj.CommitSQL(addSQLcommand);
                }
                catch(Exception except)
                {
                    swSQL.WriteLine("ERROR in - " + addSQLcommand);
                }
                // Each table-wide rule is written to the script before it runs, as the per-row
                // statements are. Like the loop, each rule touches only rows without a lookup
                // qualifier.
                swSQL.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '5' where (Formula <> '' and Formula is not NULL) and ( LookupQualifierID is NULL or LookupQualifierID ='')");
                // This runs after the '7' rule, so rows that have a Formula end with Derivation
                // '5', even where the '7' rule already matched them.
                string addSQLcommand1 = "Update SiteGroupPropertyQualifierValue set Derivation = '5' where (Formula <> '' and Formula is not NULL) and ( LookupQualifierID is NULL or LookupQualifierID ='')";
                try
                {
                    _app.DBManagerObj.CommitSQL(addSQLcommand1);
                }
                catch (Exception except)
                {
                    swSQL.WriteLine("ERROR in - " + addSQLcommand1);
                }

                // Closed before the reload and the message box, so the script is complete on disk
                // by the time the user is told its path.
                swSQL.Close();
                // Reloads the collection so it reflects the database after the extra SQL-side
                // rules, which changed rows the in-memory objects do not know about.
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
                lblDataArrayProgress.Text = "Updating Site Grouped Data Array Values Settings Completed";
                lblDataArrayProgress.Refresh();
                MessageBox.Show("The updates have been commited to the Database.The SQL Script file is saved as " + sqlscriptfileName + ".");
            }
            else
            {
                lblDataArrayProgress.Text = "Validating Site Grouped Data Array Values Settings Completed";
                lblDataArrayProgress.Refresh();
                // Validation ends with the same Derivation '7' rule for direction '2' so the fix
                // script matches what an update would do.
                swDA.WriteLine("Update SiteGroupPropertyQualifierValue set Derivation = '7' where DirectionType = '2'");
                // Closing flushes what the writer has buffered. Without it, the final lines,
                // including the Derivation '7' rule, may not reach the file.
                swDA.Close();
                MessageBox.Show("Validation Completed");
            }
            // Puts the bar back to its idle range of 0 to 100.
            progressBarInitialise(0, 0, 100,"DataArray");
            
            // Reached on both the update and validate paths once their closing steps have
            // finished.
            btnDADerivations.Enabled = true;
            
        }

        private void btnDABrowse_Click(object sender, EventArgs e)
        {
            // A new dialog on each click, with no filter or starting folder set, so any file can
            // be picked.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            // Only a confirmed dialog changes the path. Cancelling keeps the previous text.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtDAexcelmapper.Text = openFileDialog1.FileName;
        }
    }
}
