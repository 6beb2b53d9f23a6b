/*
 * Declares what an IO-screen grid view must offer: loading panels from a collection with
 * BELLATORSearchCriteriaItemProperties, saving, exporting and printing the grid, sorting, moving
 * columns, changing the unit set and hiding modes, properties and components. It also declares
 * ResetRecordingTrendingDisplayFlag, which neither of the other grid contracts has.
 */
using System;
using System.Collections;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public interface IGridFactory
    {
        void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties);

        void ClearSort();

        ArrayList GetPanelCollection();

        void HideProperties(ArrayList arrUnSelectedRecords);

        void HideComponents(ArrayList arrUnSelectedRecords);
       

        void HideModes();

        void Save(String name, String desc, BELLATORSearchGroupLevel srchGroupLevel, Boolean isPublished);

        void Save();

        /// <summary>
        /// Returns the gridcontrol associated to the view.
        /// </summary>
        /// <returns>Returns a GridControl instance</returns>
        Syncfusion.Windows.Forms.Grid.GridControl Export();

        void Print();

        void PrintPreview();

        /// <summary>
        /// Typed as SearchCriteria, the same type the unified grid contract uses, unlike the group
        /// grid's GroupSearchCriteria.
        /// </summary>
        SearchCriteria SearchQuery
        {
            get;
            set;
        }

        void ClearAllBindings();

        void LeftColMovement();

        void RightColMovement();

        void ChangeUOMSet(string measID);

        void UnSubscribeReconnectCompleted();

        void ResetRecordingTrendingDisplayFlag(Boolean displayFlag);
    }
}
