/*
 * Rebuilds site component group properties and their qualifier values from master data, and adds
 * missing qualifier values after property-type or mode changes.
 * UpdateSiteComponentsLookUpProperties loads five collections filtered by a list of master
 * property IDs. It copies each master property's type onto its site component properties and swaps
 * the existing group properties for new ones built from the group property definitions. It then
 * deletes their old qualifier values and creates new ones per lookup qualifier, one per project
 * mode when the group property depends on mode. Each change set is committed through
 * DBManagerObj.CommitCollection using the collection's GetChanges. The other two methods work on
 * the collections held by BELLATORModel and only add qualifier values.
 */
using System;
using System.Collections;
using Valnoria.BusinessObjects;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
namespace Valnoria.LightRidge.PEAdvisor
{
		/// <summary>
		/// Reads its BELLATORApp from the AppDomain data under "AppObject" and uses it only for its
		/// DBManagerObj.
		/// </summary>
		public class GroupedPropertiesUtility
    {
        private BELLATORApp _app;
        public GroupedPropertiesUtility()
		{
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

        /// <summary>
        /// sMasterPropertyID is placed inside each IN (...) clause as given, so it must already be
        /// a list that the database accepts there. For example, "12,15" gives " WHERE PropertyID in
        /// (12,15)". The steps run in a set order: commit the types, remove and commit the old
        /// qualifier values, swap and commit the group properties, then build and commit the new
        /// qualifier values.
        /// </summary>
        public void UpdateSiteComponentsLookUpProperties(string sMasterPropertyID)
        {
            //reload the Master Properties to refresh any data that maybe
            //loaded into the collection
            BELLATORMasterProperties lookupProperties = new BELLATORMasterProperties();
            _app.DBManagerObj.PopulateCollection(lookupProperties,
                    " WHERE PropertyID in (" + sMasterPropertyID + ")", false);

            BELLATORSiteComponentProperties spSet = new BELLATORSiteComponentProperties();
            BELLATORSiteComponentProperties spPropertiesSet = new BELLATORSiteComponentProperties();
            _app.DBManagerObj.PopulateCollection(spSet,
                  " WHERE PropertyID in (" + sMasterPropertyID + ")", false);

            BELLATORGroupProperties gpSet = new BELLATORGroupProperties();
            _app.DBManagerObj.PopulateCollection(gpSet,
                  " WHERE MasterPropertyID  in (" + sMasterPropertyID + ")", false);

            BELLATORSiteComponentGroupProperties spgpSet = new BELLATORSiteComponentGroupProperties();
            _app.DBManagerObj.PopulateCollection(spgpSet,
                  " WHERE MasterPropID in (" + sMasterPropertyID + ")", false);

            BELLATORSiteGroupPropertyQualifierValues spgpqValues = new BELLATORSiteGroupPropertyQualifierValues();
            _app.DBManagerObj.PopulateCollection(spgpqValues,
                  " WHERE MasterPropID in (" + sMasterPropertyID + ")", false);

            // updatedSPGPs holds the new group properties, existingSPGPs the current ones to
            // delete, and updatedspQualifierValues the qualifier values built in the second pass.
            ArrayList updatedSPGPs = new ArrayList();
            ArrayList existingSPGPs = new ArrayList();
            ArrayList updatedspQualifierValues = new ArrayList();
            // Gathers the old qualifier values of the existing group properties; the removal loop
            // below takes them out of spgpqValues.
            ArrayList existingspQualifierValues = new ArrayList();

            foreach (BELLATORMasterProperty mp in lookupProperties)
            {
                // Selects the site component properties that belong to this master property.
                spPropertiesSet = spSet.FilterPropertiesByPropertyID(mp.PropID);
                foreach (BELLATORSiteComponentProperty sp in spPropertiesSet)
                {
                    //updating the type of the SiteComponentProperty
                    //with the type from the MasterProperty Set
                    sp.Type = mp.Type;
                    //Get the related site component group properties
                    var spid = sp.ID == null ? "" : sp.ID.ToString(SymConverter.Culture);
                    BELLATORSiteComponentGroupProperties spgSet = spgpSet.GetSiteCompGroupPropFromSiteCompPropID(spid);
                    foreach (BELLATORSiteComponentGroupProperty spg in spgSet)
                    {
                        // The Contains check keeps each existing group property, and the qualifier
                        // values read for it, only once in the removal lists.
                        if (!existingSPGPs.Contains(spg))
                        {
                            existingSPGPs.Add(spg);
                            List<IPropertyValue> oldValues = spgpqValues.GetGroupQualifierValuesFromGroupPropID(spg.GroupPropertyID);
                            if (oldValues != null)
                                existingspQualifierValues.AddRange(oldValues);
                        }
                    }
                    //Updating the site group properties
                    gpSet.ItemFilter = "MasterPropertyID = '" + mp.PropID + "'";
                    foreach (BELLATORGroupProperty gp in gpSet)
                    {
                        // Builds one new group property for each pair of a site component property
                        // and a group definition. For example, 2 site component properties and 3
                        // definitions give 6 new objects, which copy unit of measure, mode and
                        // master property from the site component property.
                        BELLATORSiteComponentGroupProperty spgp = new BELLATORSiteComponentGroupProperty();
                        spgp.SiteComponentPropID = sp.ID;
                        spgp.AttributeName = gp.AttributeName;
                        spgp.AttributeDescription = gp.AttributeDescription;
                        spgp.PropertyID = gp.PropertyID;
                        spgp.LookUpPropertiesID = gp.LookUpPropertiesID;
                        spgp.UOMTypeID = sp.UOMTypeID;
                        spgp.ModeID = sp.ModeID;
                        spgp.MasterPropID = sp.PropertyID;
                        if (!updatedSPGPs.Contains(spgp))
                            updatedSPGPs.Add(spgp);
                    }
                    gpSet.ItemFilter = "";
                }
                spSet.ItemFilter = "";
            }

            //Commit the updated SiteComponentProperties with the latest type
            //pulled from the master properties
            if (spSet.GetChanges().Count > 0)
            {
                BELLATORSiteComponentProperties spToCommit = spSet.GetChanges();
                _app.DBManagerObj.CommitCollection(spToCommit);
            }

            // Old qualifier values are removed and committed before the group properties they
            // point to through GroupPropertyID are removed.
            for (int i = 0; i < existingspQualifierValues.Count; i++)
            {
                BELLATORSiteGroupPropertyQualifierValue spq = existingspQualifierValues[i] as BELLATORSiteGroupPropertyQualifierValue;
                spgpqValues.Remove(spq);
            }

            if (spgpqValues.GetChanges().Count > 0)
            {
                BELLATORSiteGroupPropertyQualifierValues spgpqvToCommit = spgpqValues.GetChanges();
                _app.DBManagerObj.CommitCollection(spgpqvToCommit);
            }

            for (int i = 0; i < existingSPGPs.Count; i++)
            {
                BELLATORSiteComponentGroupProperty spdp = existingSPGPs[i] as BELLATORSiteComponentGroupProperty;
                spgpSet.Remove(spdp);
            }

            // Removing the old group properties and adding the new ones happen in the same
            // collection, so one GetChanges commit covers both.
            for (int i = 0; i < updatedSPGPs.Count; i++)
            {
                BELLATORSiteComponentGroupProperty spdp = updatedSPGPs[i] as BELLATORSiteComponentGroupProperty;
                spgpSet.Add(spdp);
            }

            if (spgpSet.GetChanges().Count > 0)
            {
                BELLATORSiteComponentGroupProperties spgpToCommit = spgpSet.GetChanges();
                _app.DBManagerObj.CommitCollection(spgpToCommit);
            }

            // Second pass: the group properties are read again from spgpSet after its commit, so
            // the lookup by site component property ID finds the newly added ones.
            foreach (BELLATORMasterProperty mp in lookupProperties)
            {
                spPropertiesSet = spSet.FilterPropertiesByPropertyID(mp.PropID);
                foreach (BELLATORSiteComponentProperty sp in spPropertiesSet)
                {
                    var spid = sp.ID == null ? "" : sp.ID.ToString(SymConverter.Culture);
                    BELLATORSiteComponentGroupProperties spgSet = spgpSet.GetSiteCompGroupPropFromSiteCompPropID(spid);

                    foreach (BELLATORSiteComponentGroupProperty spg in spgSet)
                    {
                        BELLATORLookUpQualifiers lqSet = new BELLATORLookUpQualifiers();
                        var propTypeID = sp.Type == null ? "" : sp.Type.ToString(SymConverter.Culture);
                        // Lookup qualifiers are loaded from the database for each group property,
                        // filtered by the site component property's type, with single quotes
                        // doubled inside the literal.
                        _app.DBManagerObj.PopulateCollection(lqSet, " WHERE PropertyID = '" + propTypeID.Replace("'", "''") + "'", false);

                        foreach (BELLATORLookUpQualifier lq in lqSet)
                        {
                            //Adding one Qualifier for each mode
                            if (spg.ModeID)
                            {
                                for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                                {
                                    BELLATORMode mode = BELLATORModel.ProjectModes[i];
                                    BELLATORSiteGroupPropertyQualifierValue nextEntry = new BELLATORSiteGroupPropertyQualifierValue();
                                    nextEntry.GroupPropertyID = spg.GroupPropertyID;
                                    nextEntry.LookUpQualifierID = lq.LookUpQualifierID;
                                    nextEntry.PropertyID = spg.PropertyID;
                                    nextEntry.LookUpPropertiesID = spg.LookUpPropertiesID;
                                    nextEntry.QualifierID = lq.QualifierID;
                                    nextEntry.ModeID = mode.ModeId;
                                    nextEntry.MasterPropID = spg.MasterPropID;
                                    updatedspQualifierValues.Add(nextEntry);
                                }
                            }
                            else
                            {
                                //Adding one 0 Qualifier for each group if its mode independent
                                BELLATORSiteGroupPropertyQualifierValue nextEntry = new BELLATORSiteGroupPropertyQualifierValue();
                                nextEntry.ModeID = "0";
                                nextEntry.GroupPropertyID = spg.GroupPropertyID;
                                nextEntry.LookUpQualifierID = lq.LookUpQualifierID;
                                nextEntry.PropertyID = spg.PropertyID;
                                nextEntry.LookUpPropertiesID = spg.LookUpPropertiesID;
                                nextEntry.QualifierID = lq.QualifierID;
                                nextEntry.MasterPropID = spg.MasterPropID;
                                updatedspQualifierValues.Add(nextEntry);
                            }
                        }
                    }
                }
                spSet.ItemFilter = "";
            }

            // The new values are committed as one change set after they are all added to the
            // collection.
            for (int i = 0; i < updatedspQualifierValues.Count; i++)
            {
                BELLATORSiteGroupPropertyQualifierValue spq = updatedspQualifierValues[i] as BELLATORSiteGroupPropertyQualifierValue;
                spgpqValues.Add(spq);
            }

            if (spgpqValues.GetChanges().Count > 0)
            {
                BELLATORSiteGroupPropertyQualifierValues spgpqvToCommit = spgpqValues.GetChanges();
                _app.DBManagerObj.CommitCollection(spgpqvToCommit);
            }
        }

        /// <summary>
        /// BELLATORModel.UpdateGroupPropsForQualifiers supplies the new values through its out
        /// list, which replaces the empty list created here. Each value goes into a batch set, into
        /// the model's global qualifier collection and into the qualifier list of every group
        /// property of every site component with this property type. The batch set is then inserted
        /// in one call, and the global collection is refreshed.
        /// </summary>
        public void UpdateGroupedPropertiesByPropertyType(string sPropertyTypeID)
        {
            ArrayList updatedspQualifierValues = new ArrayList();
            BELLATORSiteGroupPropertyQualifierValues updatedspqvSet = new BELLATORSiteGroupPropertyQualifierValues();

            BELLATORSiteComponents fsset = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyType(sPropertyTypeID);

            BELLATORModel.UpdateGroupPropsForQualifiers(sPropertyTypeID, out updatedspQualifierValues);

            for (int i = 0; i < updatedspQualifierValues.Count; i++)
            {
                BELLATORSiteGroupPropertyQualifierValue spq = updatedspQualifierValues[i] as BELLATORSiteGroupPropertyQualifierValue;
                updatedspqvSet.Add(spq);
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.Add(spq);

                foreach (BELLATORSiteComponent nextsiteComponent in fsset)
                {
                    BELLATORSiteComponentProperties prop = nextsiteComponent.Properties;

                    foreach (BELLATORSiteComponentProperty sp in prop)
                    {
                        BELLATORSiteComponentGroupProperties nextGrpPpties = sp.GroupPpties;
                        foreach (BELLATORSiteComponentGroupProperty nextgrpPptie in nextGrpPpties)
                        {
                            nextgrpPptie.GroupPptiesQualifierValues.Add(spq);
                        }
                    }
                }
            }
            _app.DBManagerObj.ExecuteBatchInsert(updatedspqvSet);

            BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
        }

        /// <summary>
        /// Adds qualifier values for modes that have none yet. It works on BELLATORModel's
        /// collections, so the new instances created before each assignment are replaced at once.
        /// Site component properties of type "1" or "0" are skipped. Values are added only to group
        /// properties that depend on mode, only for modes other than "0", and one for each lookup
        /// qualifier of the property's type.
        /// </summary>
        public void UpdateGroupedPropertiesByMode(BELLATORModes modeSet)
        {
            ArrayList updatedspQualifierValues = new ArrayList();

            BELLATORSiteComponentProperties sitecompPropertiesSet = new BELLATORSiteComponentProperties();
            sitecompPropertiesSet = BELLATORModel.SiteComponentPropertiesObj;

            BELLATORSiteComponentGroupProperties sitecompgrpPropertiesSet = new BELLATORSiteComponentGroupProperties();
            sitecompgrpPropertiesSet = BELLATORModel.SiteComponentGroupPropertiesObj;

            BELLATORSiteGroupPropertyQualifierValues spQSet = new BELLATORSiteGroupPropertyQualifierValues();
            spQSet = BELLATORModel.SiteGroupPropertyQualifierValuesObj;

            BELLATORLookUpQualifiers lqSet = new BELLATORLookUpQualifiers();
            // Loads every lookup qualifier once; getLookUpQualifiersForPropType then picks those
            // for each property type in memory.
            _app.DBManagerObj.PopulateCollection(lqSet, false);

            foreach (BELLATORSiteComponentProperty sp in sitecompPropertiesSet)
            {
                var typeofGroup = sp.Type == null ? "" : sp.Type.ToString(SymConverter.Culture);

                if (typeofGroup != "1" && typeofGroup != "0")
                {
                    var spid = sp.ID == null ? "" : sp.ID.ToString(SymConverter.Culture);
                    BELLATORSiteComponentGroupProperties spgSet = sitecompgrpPropertiesSet.GetSiteCompGroupPropFromSiteCompPropID(spid);

                    foreach (BELLATORSiteComponentGroupProperty spg in spgSet)
                    {
                        //Get the groupid
                        var spgId = spg.GroupPropertyID == null ? "" : spg.GroupPropertyID.ToString(SymConverter.Culture);

                        //Get the group qualifier values for this groupid
                        List<IPropertyValue> QualifierValues = spQSet.GetGroupQualifierValuesFromGroupPropID(spgId);

                        //Get the lookupqualifier for the property type
                        BELLATORLookUpQualifiers lookupQualifierSet = lqSet.getLookUpQualifiersForPropType(sp.Type);

                        foreach (BELLATORMode nextMode in modeSet)
                        {
                            //See whether the record for this modeid exists
                            var modeID = nextMode.ModeId == null ? "" : nextMode.ModeId.ToString(SymConverter.Culture);
                            bool recordExists = false;

                            // recordExists becomes true if any existing value of this group
                            // property has the same mode ID. For example, with modes "1" and "2"
                            // and a value only for "1", new values are created only for "2".
                            foreach (IPropertyValue ipv in QualifierValues)
                            {
                                BELLATORSiteGroupPropertyQualifierValue psq = ipv as BELLATORSiteGroupPropertyQualifierValue;

                                if (psq.ModeID == modeID)
                                {
                                    recordExists = true;
                                }
                            }

                            if (!recordExists)
                            {
                                if (spg.ModeID && modeID != "0")
                                {
                                    foreach (BELLATORLookUpQualifier nextQualifier in lookupQualifierSet)
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue nextEntry = new BELLATORSiteGroupPropertyQualifierValue();
                                        nextEntry.GroupPropertyID = spg.GroupPropertyID;
                                        nextEntry.LookUpQualifierID = nextQualifier.LookUpQualifierID;
                                        nextEntry.PropertyID = spg.PropertyID;
                                        nextEntry.LookUpPropertiesID = spg.LookUpPropertiesID;
                                        nextEntry.QualifierID = nextQualifier.QualifierID;
                                        nextEntry.ModeID = nextMode.ModeId;
                                        nextEntry.MasterPropID = spg.MasterPropID;
                                        updatedspQualifierValues.Add(nextEntry);
                                    }

                                }

                            }
                        }
                    }
                }
            }

            for (int i = 0; i < updatedspQualifierValues.Count; i++)
            {
                BELLATORSiteGroupPropertyQualifierValue spq = updatedspQualifierValues[i] as BELLATORSiteGroupPropertyQualifierValue;
                spQSet.Add(spq);
            }

            // Commits only when new values were added, and sends just the changed rows.
            if (spQSet.GetChanges().Count > 0)
            {
                BELLATORSiteGroupPropertyQualifierValues spgpqvToCommit = spQSet.GetChanges();
                _app.DBManagerObj.CommitCollection(spgpqvToCommit);
            }
        }
		}
}
