using System;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
using System.Collections;
namespace Valnoria.LightRidge.PEAdvisor
{
    public class LookUpPropertiesUtility
    {
        private BELLATORApp _app;

        public LookUpPropertiesUtility()
        {
            // The application object must be stored in the AppDomain under "AppObject" as an
            // BELLATORApp before this is constructed. Otherwise the cast yields null and every database
            // write below throws.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }

        #region private data members
        
        /// <summary>
        /// This class never clears these buffers. They collect entries across every call on one
        /// instance, and each batch call sends everything collected so far.
        /// </summary>
        private BELLATORGroupProperties groupPropsInserted = new BELLATORGroupProperties();
        private BELLATORGroupProperties groupPropsDeleted = new BELLATORGroupProperties();
        private BELLATORSiteComponentGroupProperties siteCompGroupPropsInserted = new BELLATORSiteComponentGroupProperties();
        private BELLATORSiteComponentGroupProperties siteCompGroupPropsDeleted = new BELLATORSiteComponentGroupProperties();
        private BELLATORSiteGroupPropertyQualifierValues createdQValues = new BELLATORSiteGroupPropertyQualifierValues();
        private System.Collections.ArrayList createdMasterGroupProps = new System.Collections.ArrayList();
        private System.Collections.ArrayList deletedMasterGroupProps = new System.Collections.ArrayList();
        private System.Collections.ArrayList createdSiteGroupProps = new System.Collections.ArrayList();
        private System.Collections.ArrayList deletedSiteGroupProps = new System.Collections.ArrayList();
        private System.Collections.ArrayList arrQValues = new System.Collections.ArrayList();
        /// <summary>
        /// These two hold the model collections that exist when the instance is created.
        /// Reassigning the model objects later does not update them.
        /// </summary>
        private BELLATORSiteComponentGroupProperties lscgp = BELLATORModel.SiteComponentGroupPropertiesObj;
        private BELLATORSiteGroupPropertyQualifierValues qualiferValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;

        #endregion

        #region public methods

        //A. Update Site ComponentGroupProperties
        //1. InsertProperty @ Master Level -> Get the Qualifier Values @ Site level
        //2. Add the <lscgpInserted> entry to lscgp
        //3. Find the <lscgpInserted.PropertyID> in BELLATORSiteComponent.Properties 
        //4. for each entry, do BELLATORSiteComponentProperty.GroupPpties.Add(lscgpinserted). 
        //                   do BELLATORSiteComponentProperty.GroupPpties.Add(SiteGroupPropertyQualifierValue inserted)
        //5. Insert into Datbase
        public void UpdateSiteComponentsLookUpProperties()
        {
            BELLATORModel.UpdateSiteComponentsLookUpProperties(out createdSiteGroupProps, out deletedSiteGroupProps, out arrQValues);
            int k = 0;
            for (k = 0; k < createdSiteGroupProps.Count; k++)
            {
                //Add to the model - siteGroupProperties
                BELLATORSiteComponentGroupProperty siteGroupProp = createdSiteGroupProps[k] as BELLATORSiteComponentGroupProperty;
                siteCompGroupPropsInserted.Add(siteGroupProp);
                lscgp.Add(siteGroupProp);
                // Each created entry is attached to the components filtered by its own property ID.
                BELLATORSiteComponents filteredComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyType(siteGroupProp.PropertyID);
                // Each created group property is added to the one property of the filtered
                // components that it belongs to.
                foreach (BELLATORSiteComponent comp in filteredComponents)
                {
                    foreach (BELLATORSiteComponentProperty compProperty in comp.Properties)
                    {
                        if (compProperty.ID == siteGroupProp.SiteComponentPropID)
                            compProperty.GroupPpties.Add(siteGroupProp);
                    }
                }
            }
            for (k = 0; k < deletedSiteGroupProps.Count; k++)
            {
                BELLATORSiteComponentGroupProperty siteGroupProp = deletedSiteGroupProps[k] as BELLATORSiteComponentGroupProperty;
                siteCompGroupPropsDeleted.Add(siteGroupProp);

                //Remove from the model
                lscgp.Remove(siteGroupProp);
            }

            // The model has already attached each qualifier value to its own group property, so
            // the values go only into the insert buffer and the model collection.
            for (k = 0; k < arrQValues.Count; k++)
            {
                BELLATORSiteGroupPropertyQualifierValue qvalSvalue = arrQValues[k] as BELLATORSiteGroupPropertyQualifierValue;
                createdQValues.Add(qvalSvalue);
                qualiferValues.Add(qvalSvalue);
            }
            // The database is written only after the in-memory model has been changed. If a batch
            // call throws, the model keeps the changes without the matching rows.
            _app.DBManagerObj.ExecuteBatchInsert(siteCompGroupPropsInserted);
            _app.DBManagerObj.ExecuteBatchDelete(siteCompGroupPropsDeleted);
            //Batch Insert the Qualifier Values
            _app.DBManagerObj.ExecuteBatchInsert(createdQValues);
        }

        //B. Update master group properties
        //   (a) Insert entry in master group property
        //   (b) repeat step A from 2 onwards 
        public void UpdateMasterLookUpProperties()
        {
           
            // The model fills both lists through out parameters. This replaces the lists left in
            // these fields by any earlier call.
            BELLATORModel.UpdateMasterLookUpProperties(out createdMasterGroupProps,out deletedMasterGroupProps);
            int i = 0;
            for (i = 0; i < createdMasterGroupProps.Count; i++)
            {
                BELLATORGroupProperty grDelProp = createdMasterGroupProps[i] as BELLATORGroupProperty;
                
                groupPropsInserted.Add(grDelProp);
                BELLATORModel.MasterGroupPropertiesObj.Add(grDelProp);
            }
            for (i = 0; i < deletedMasterGroupProps.Count; i++)
            {
                BELLATORGroupProperty grDelProp = deletedMasterGroupProps[i] as BELLATORGroupProperty;
                groupPropsDeleted.Add(grDelProp);
                BELLATORModel.MasterGroupPropertiesObj.Remove(grDelProp);
            }

           // Method to add the created MasterGroupProperty
            _app.DBManagerObj.ExecuteBatchInsert(groupPropsInserted);

            //Method to delete the deleted MasterGroupProperty
             _app.DBManagerObj.ExecuteBatchDelete(groupPropsDeleted);
            // The collection is refreshed only after both batch calls succeed, so an exception
            // from either leaves it unrefreshed.
            BELLATORModel.MasterGroupPropertiesObj.RefreshCollection();
        }

        /// <summary>
        /// This works like the parameterless overload but passes the property ID to the model,
        /// which limits the changes to that property.
        /// </summary>
        public void UpdateMasterLookUpProperties(string propertyID)
        {
            // The out parameters replace the lists kept from earlier calls. The insert and delete
            // buffers are not replaced, because they are filled separately.
            BELLATORModel.UpdateMasterLookUpProperties(propertyID,out createdMasterGroupProps,out deletedMasterGroupProps);
            int i = 0;
            for (i = 0; i < createdMasterGroupProps.Count; i++)
            {
                BELLATORGroupProperty grDelProp = createdMasterGroupProps[i] as BELLATORGroupProperty;

                groupPropsInserted.Add(grDelProp);
                BELLATORModel.MasterGroupPropertiesObj.Add(grDelProp);
            }
            for (i = 0; i < deletedMasterGroupProps.Count; i++)
            {
                BELLATORGroupProperty grDelProp = deletedMasterGroupProps[i] as BELLATORGroupProperty;
                groupPropsDeleted.Add(grDelProp);
                BELLATORModel.MasterGroupPropertiesObj.Remove(grDelProp);
            }

            // Method to add the created MasterGroupProperty
            _app.DBManagerObj.ExecuteBatchInsert(groupPropsInserted);

            //Method to delete the deleted MasterGroupProperty
            _app.DBManagerObj.ExecuteBatchDelete(groupPropsDeleted);
            BELLATORModel.MasterGroupPropertiesObj.RefreshCollection() ;
        }

        /// <summary>
        /// Unlike the parameterless overload, components are filtered by the given ID rather than
        /// by each created entry's own ID. This path does not read an element of the created list
        /// directly, so an empty result does not throw here.
        /// </summary>
        public void UpdateSiteComponentsLookUpProperties(string propertyID)
        {
            BELLATORModel.UpdateSiteComponentsLookUpProperties(propertyID,out createdSiteGroupProps,out deletedSiteGroupProps,out arrQValues);
            //Determine the filtered Components from the SiteComponents
            BELLATORSiteComponents filteredComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyType(propertyID);
            int k = 0;
            for (k = 0; k < createdSiteGroupProps.Count; k++)
            {
                //Add to the model - siteGroupProperties
                BELLATORSiteComponentGroupProperty siteGroupProp = createdSiteGroupProps[k] as BELLATORSiteComponentGroupProperty;
                siteCompGroupPropsInserted.Add(siteGroupProp);
                lscgp.Add(siteGroupProp);
                foreach (BELLATORSiteComponent comp in filteredComponents)
                {
                    foreach (BELLATORSiteComponentProperty compProperty in comp.Properties)
                    {
                        if (compProperty.ID == siteGroupProp.SiteComponentPropID)
                            compProperty.GroupPpties.Add(siteGroupProp);
                    }
                }
            }
            for (k = 0; k < deletedSiteGroupProps.Count; k++)
            {
                BELLATORSiteComponentGroupProperty siteGroupProp = deletedSiteGroupProps[k] as BELLATORSiteComponentGroupProperty;
                siteCompGroupPropsDeleted.Add(siteGroupProp);

                //Remove from the model
                lscgp.Remove(siteGroupProp);


            }

            // In this overload, qualifier values go only into the insert buffer and the model
            // collection. They are not attached to any component's group properties.
            for (k = 0; k < arrQValues.Count; k++)
            {
                BELLATORSiteGroupPropertyQualifierValue qvalSvalue = arrQValues[k] as BELLATORSiteGroupPropertyQualifierValue;
                createdQValues.Add(qvalSvalue);
                qualiferValues.Add(qvalSvalue);
            }
            // The order of these calls is inserts, then deletes, then qualifier values, matching
            // the parameterless overload.
            _app.DBManagerObj.ExecuteBatchInsert(siteCompGroupPropsInserted);
            _app.DBManagerObj.ExecuteBatchDelete(siteCompGroupPropsDeleted);
            //Batch Insert the Qualifier Values
            _app.DBManagerObj.ExecuteBatchInsert(createdQValues);
        }
        
      #endregion
    }
}
