/*
 * Declares what a group-properties grid view must offer: loading its panels from a collection with
 * group-property UOM criteria, saving the view, exporting and printing the grid, changing the unit
 * set, sorting, moving columns and hiding modes, properties and components. Its SearchQuery is
 * typed as GroupSearchCriteria, not the SearchCriteria used by the other two grid contracts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Grouping;
using Syncfusion.Drawing ;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    public interface IGroupGridFactory
    {
        void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs);

        ArrayList GetPanelCollection();

        void HideModes();

        /// <summary>
        /// The level is passed as a BELLATORSearchGroupLevel object together with a published flag,
        /// where the unified grid contract takes a string level ID.
        /// </summary>
        void Save(String name, String desc, BELLATORSearchGroupLevel srchGroupLevel, Boolean isPublished);

        void Save();

        GroupSearchCriteria SearchQuery
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the gridcontrol associated to the view.
        /// </summary>
        /// <returns>Returns a GridControl instance</returns>
        Syncfusion.Windows.Forms.Grid.GridControl Export();

        void Print();

        void PrintPreview();

        void ClearAllBindings();

        void ChangeUOMSet(string measSysID);

        void UnSubscribeReconnectCompleted();

        void ClearSort();

        void LeftColMovement();

        void RightColMovement();
        
        void HideProperties(ArrayList arrUnSelectedRecords);

        void HideComponents(ArrayList arrUnSelectedRecords);
    }
}
