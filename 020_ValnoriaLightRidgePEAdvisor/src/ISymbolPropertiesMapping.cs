using System;
using System.Collections;
using System.Xml.XPath;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Lightridge.LRRUI;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// This interface manages persisting properties and components in an xml file. It helps the caller from the
    /// tedium in manually maintaining the state for properties on the screen.
    /// </summary>
    public interface ISymbolPropertiesMapping
    {
        /// <summary>
        /// Looks up the plant item properties that act as the data source for the named property.
        /// </summary>
        BELLATORPlantItemProperties GetDataSource(string propName);

        /// <summary>
        /// Builds a hashtable of the selected entries from the property table and collection.
        /// </summary>
        Hashtable GetSelectedProperties(PropertyTable pt, CustomCollection customCollection);

        /// <summary>
        /// arryPropIndex holds the indices of the properties to add.
        /// </summary>
        void AddSelection(object collection, ArrayList arryPropIndex);

        /// <summary>
        /// Read-only; change the selection through AddSelection or UpdateSelection.
        /// </summary>
        CustomCollection SelectedProperties
        {
            get;
        }

        /// <summary>
        /// Allows the user to change the current properties.
        /// </summary>
        /// <param name="obj">A generic object. Use a Propertytable instance for ProcessPE and IO screen.
        /// Use a GroupPropertyTable instance for GroupProps screen.
        /// </param>
        /// <param name="arryPropIndex">the list of properties</param>
        void UpdateSelection(Object obj, ArrayList arryPropIndex);

        /// <summary>
        /// The index refers to the current selection order.
        /// </summary>
        string GetSelectedPropertyNameByIndex(int index);
    }
}
