using System;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Grouping;
using Syncfusion.Drawing ;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Lightridge.LRRUI;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.ColorSchemes;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    /// <summary>
    /// Contract for a unified grid view; callers work through this interface, so adding a member
    /// forces every implementation to change.
    /// </summary>
    public interface IUnifiedGridFactory
    {
        string SearchQueryID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the built Panel, unlike the group and IO factories, whose LoadPanel returns
        /// nothing.
        /// </summary>
        Panel LoadPanel(ArrayList arrXCollection, ArrayList arrYCollection);

        ArrayList GetPanelCollection();

        void HideModes();

        /// <summary>
        /// This overload takes a string level ID, while the group and IO factories take an
        /// BELLATORSearchGroupLevel and a published flag.
        /// </summary>
        void Save(String name, String desc, String levelID);

        void Save();

        SearchCriteria SearchQuery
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

        /// <summary>
        /// Call before discarding the view so the reconnect handler no longer keeps it alive.
        /// </summary>
        void UnSubscribeReconnectCompleted();

        void ClearSort();

        void LeftColMovement();


        void RightColMovement();

        /// <summary>
        /// The list holds the records the user left unselected, which are the ones to hide.
        /// </summary>
        void HideComponents(ArrayList arrayUnSelectedRecords);

        void HideProperties(ArrayList arrayUnSelectedRecords);
    }
}
