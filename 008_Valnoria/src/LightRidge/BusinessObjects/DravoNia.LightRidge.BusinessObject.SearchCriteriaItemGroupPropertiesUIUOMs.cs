using System.Collections;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// This is the collection class for search criteria group property UI units of measure.
    /// </summary>
	public class BELLATORSearchCriteriaItemGroupPropertiesUIUOMs :  CustomCollection
	{
	
		/// Standard code for constructors for "BELLATORSearchCriteriaItemGroupPropertiesUIUOMs"
		public BELLATORSearchCriteriaItemGroupPropertiesUIUOMs()
        {
          // ItemType tells the base collection what element type this collection holds.
          ItemType = typeof(BELLATORSearchCriteriaItemGroupPropertiesUIUOM);
        }

		/// <summary>
		/// The hiding indexer returns the typed element. The cast throws if a different type was
		/// stored through the base.
		/// </summary>
		public new BELLATORSearchCriteriaItemGroupPropertiesUIUOM this [int index]
        {
            get {  return (BELLATORSearchCriteriaItemGroupPropertiesUIUOM) base[index]; }
            set {  base[index] = value; }
        }
		
		public new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs  GetChanges ()
        {
            // The base result is cast back to this type, so it depends on the base creating an
            // instance of the derived collection.
            return (BELLATORSearchCriteriaItemGroupPropertiesUIUOMs)base.GetChanges();
        }
        /// <summary>
        /// This method is used to get the UI UOM id based on the item id ,qualfier id and property type
        /// </summary>
        /// <param name="itemID">Item id</param>
        /// <param name="qualifierID">qualifier id</param>
        /// <param name="propertyType">Property type</param>
        /// <returns>UI UOM id</returns>
        public string GetUIUOMID(string itemID, string qualifierID, string propertyType)
        {
            // This is a linear scan that returns the first match in collection order, so when keys
            // are duplicated the earlier entry wins. Null arguments match only entries whose
            // fields are null.
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaItemGroupPropertiesUIUOM ui = myEnumerator.Current as BELLATORSearchCriteriaItemGroupPropertiesUIUOM;
                if (ui.ItemID == itemID && ui.QualifierID == qualifierID && ui.PropertyType == propertyType)
                {
                    // A match can still return null when the matching entry has no UIUomID.
                    // Callers cannot tell that apart from "not found".
                    return ui.UIUomID;
                }
            }
            // Reached for an empty collection or when no entry matches all three keys.
            return null;            
        }

        /// <summary>
        /// This method is used to get the UI UOM object based on the item id ,qualfier id and property type
        /// </summary>
        /// <param name="itemID">Item id</param>
        /// <param name="qualifierID">qualifier id</param>
        /// <param name="propertyType">Property type</param>
        /// <returns>UI UOM object</returns>
        public BELLATORSearchCriteriaItemGroupPropertiesUIUOM GetUIUOMObject(string itemID, string qualifierID, string propertyType)
        {
            // The same first-match rule applies as in GetUIUOMID. The object itself is returned,
            // not a copy, so changes to it affect this collection.
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaItemGroupPropertiesUIUOM ui = myEnumerator.Current as BELLATORSearchCriteriaItemGroupPropertiesUIUOM;
                if (ui.ItemID == itemID && ui.QualifierID == qualifierID && ui.PropertyType == propertyType)
                {
                    return ui;
                }
            }
            return null;
        }
	}
}
