/*
 * Shows the filtered attributes of the plant items selected on the active canvas, in a window that
 * is hidden rather than closed so the same instance can be refilled. UpdatePropertyDetailsPanel
 * first releases the previous grid controller. It then walks the canvas selection and gathers
 * aggregates and cloned site components that keep only properties of type "1". Both lists go to a
 * new GridSimpleViewController, and SetPanel stacks the panels it returns. The controller is kept
 * in GridView so that closing, the next update and the ModesChanged handler can all reach it.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Lightridge.LRRUI;
using Valnoria.Lightridge.LRRUI.Controls;
using Syncfusion.Windows.Forms.Diagram;
using System.Data.SqlClient;
using Valnoria.Globals;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;

#endregion

namespace Valnoria.LightRidge.PEAdvisor
{
	public class PropertyDetailsDialog : System.Windows.Forms.Form
	{
		#region Declarations
		private System.Windows.Forms.Label lblInitMsg;
		/// <summary>
		/// Holds the grid controller from the last update as a plain object, because the mode
		/// handler tests it against both IGridFactory and IGroupGridFactory; it is null until a
		/// selection has produced a grid.
		/// </summary>
		private object _gridView = null;
		private System.ComponentModel.Container components = null;
		#endregion
		#region Private Methods
		public PropertyDetailsDialog()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText (this,null );//Internationalize
            // Subscribes to a model-wide event, so this form receives mode changes while the
            // subscription lasts; the handler does nothing while GridView is null.
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
        }
		#endregion
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing )
			{
				if (components != null)
				{
					components.Dispose();
				    BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
				}
			}
			base.Dispose(disposing);
		}
			#endregion

		#region VS GENERATED CODE
		/// <summary>
		/// Builds only the placeholder label; the grids are added at run time by
		/// UpdatePropertyDetailsPanel. The Tag strings set here are in place before the
		/// constructor's InternationalizationUtils call.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertyDetailsDialog)); 
			lblInitMsg = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblInitMsg
			// 
			lblInitMsg.Location = new System.Drawing.Point(40, 104);
			lblInitMsg.Name = "lblInitMsg";
			lblInitMsg.Size = new System.Drawing.Size(216, 24);
			lblInitMsg.TabIndex = 0;
			lblInitMsg.Tag = "SID_SELECT_OBJ";
			// 
			// PropertyDetailsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.lblInitMsg);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "PropertyDetailsDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Tag = "SID_ATT_DETL";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PropertyDetailsDialog_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form events
		/// <summary>
		/// Turns a close into a hide. The close is cancelled, the controller's bindings and
		/// reconnect subscription are released, and the form is reset to show only the placeholder
		/// label, so the instance can be shown and filled again.
		/// </summary>
		private void PropertyDetailsDialog_Closing(object sender,System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
          if (GridView != null)
          {
              IGridFactory gridFactory = GridView as IGridFactory;
              gridFactory.ClearAllBindings();
              gridFactory.UnSubscribeReconnectCompleted();
          }
			    this.Controls.Clear();
          this.Controls.Add (this.lblInitMsg);
          this.Hide();
		}
		/// <summary>
		/// Setting this does not release the previous controller, which is why
		/// UpdatePropertyDetailsPanel and the Closing handler release it themselves before
		/// replacing or discarding it.
		/// </summary>
		public object GridView
		{
			get
			{
				return _gridView;
			}
			set
			{
				_gridView = value;
			}
		}
		/// <summary>
		/// Removes every control, the placeholder label included; only the Closing handler puts the
		/// label back.
		/// </summary>
		public void ClearControls()
		{
			if (this.Controls.Count >0)
			{
				this.Controls.Clear();
			}
		}
		
		/// <summary>
		/// Rebuilds the attribute grids for the items selected on the active canvas.
		/// </summary>
		/// <param name="gms"></param>
		public void UpdatePropertyDetailsPanel(GraphicsManagers gms)
		{
            // Layout stays suspended while old controls are removed and new panels are added, and
            // is resumed with a forced layout at the end.
            this.SuspendLayout();
            // The old controller's bindings and reconnect subscription are dropped before its
            // panels are cleared and a new controller may replace it in GridView.
            if (GridView != null)
            {
                IGridFactory gridFactory = GridView as IGridFactory;
                gridFactory.ClearAllBindings();
                gridFactory.UnSubscribeReconnectCompleted();

            }
            ClearControls();

            // The active manager's canvas selection list is the only source of items for the grid.
            Valnoria.Lightridge.LRRUI.Controls.Canvas c = gms.ActiveManager.CanvasObj;
            BELLATORSiteComponents siteComponents = new BELLATORSiteComponents();
            BELLATORAggregates aggregates = new BELLATORAggregates();

            // First pass: keep only selected items whose immediate base type is Symbol. A
            // DynamicGridcontainer selection reads its SelectedCell but adds nothing, and every
            // other type is dropped.
            NodeCollection selNodes = new NodeCollection();
            for (int j = 0; j < c.Controller.SelectionList.Count; j++)
            {
                if (c.Controller.SelectionList[j].GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.DynamicGridcontainer))
                {
                    DynamicGridcontainer gridContainer = c.Controller.SelectionList[j] as DynamicGridcontainer;
                    GridCell cell = gridContainer.SelectedCell;
                }
                else if (c.Controller.SelectionList[j].GetType().BaseType == typeof(Syncfusion.Windows.Forms.Diagram.Symbol))
                {
                    selNodes.Add(c.Controller.SelectionList[j]);
                }
            }

            // Second pass: a kept node contributes an aggregate with its equipment, or a single
            // site component, only if it carries both a PlantItem and a MasterPlantItem property
            // container.
            foreach (INode node in selNodes)
            {
                if (node != null && node.GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
                {
                    Valnoria.Lightridge.LRRUI.Controls.GridCell cell = node as Valnoria.Lightridge.LRRUI.Controls.GridCell;
                    if (cell != null && cell.GetPropertyContainerByName("PlantItem") != null)
                    {
                        string siteCompID = null;
                        // For grid cells the ID comes straight from the SiteItem stored in the
                        // PlantItem container, and the ProdUnit item type decides whether that ID
                        // names an aggregate.
                        SiteItem siteItem = cell.GetPropertyContainerByName("PlantItem") as SiteItem;
                        siteCompID = siteItem.ID;
                        if (cell.GetPropertyContainerByName("MasterPlantItem") != null)
                        {
                            if (siteItem.SiteItemType == Valnoria.Globals.Enums.PlantItemType.ProdUnit)
                            {
                                BELLATORAggregates aggregateslist = BELLATORModel.AggregatesObj;
                                BELLATORAggregate aggregate = aggregateslist.GetAggregateFromID(siteCompID);
                                if(aggregate != null)
                                {
                                    // Each aggregate is listed once. Each of its equipment IDs is
                                    // looked up in the model's site components, and IDs with no
                                    // match are skipped.
                                    if (!aggregates.Contains(aggregate))
                                        aggregates.Add(aggregate);
                                    foreach (BELLATORAggregateEquipment equipment in aggregate.AggregateEquipments)
                                    {
                                        BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(equipment.EquipmentID);
                                        if (siteComp != null)
                                        {
                                            BELLATORSiteComponent newComponent = new BELLATORSiteComponent();
                                            // The clone receives the filtered property set, so the
                                            // component held by BELLATORModel keeps its own
                                            // Properties reference.
                                            newComponent = siteComp.Clone() as BELLATORSiteComponent;
                                            newComponent.Properties = siteComp.Properties.FilterPropertiesByPropertyType("1");
                                            //only props with prop type as 1 are included.
                                            if (newComponent != null)
                                            {
                                                // Duplicates here are checked with Contains, unlike
                                                // the single-component branch, which compares
                                                // SiteComponentID.
                                                if (!siteComponents.Contains(newComponent))
                                                    siteComponents.Add(newComponent);
                                            }
                                        }
                                    }
                                }                                
                            }
                            else
                            {
                                BELLATORSiteComponents siteComps = BELLATORModel.SiteComponentsObj;
                                BELLATORSiteComponent siteComp = siteComps.GetSiteComponentByID(siteCompID);
                                if (siteComp != null)
                                {
                                    BELLATORSiteComponent newComponent = new BELLATORSiteComponent();
                                    newComponent = siteComp.Clone() as BELLATORSiteComponent;
                                    newComponent.Properties = siteComp.Properties.FilterPropertiesByPropertyType("1");
                                    // isExists stays true only when no listed component has the
                                    // same SiteComponentID, and the clone is added only then; for
                                    // example, two selected cells for the same ID yield one entry.
                                    bool isExists = true;
                                    foreach (BELLATORSiteComponent existingSiteComponent in siteComponents)
                                    {
                                        if (existingSiteComponent.SiteComponentID == newComponent.SiteComponentID)
                                        {
                                            isExists = false;
                                        }
                                    }
                                    if (newComponent != null && isExists)
                                        siteComponents.Add(newComponent);
                                }
                            }
                        }
                    }
                }
                else if (node != null && node.GetType().BaseType == typeof(Syncfusion.Windows.Forms.Diagram.Symbol))
                {
                    Syncfusion.Windows.Forms.Diagram.Group symbol = node as Syncfusion.Windows.Forms.Diagram.Group;
                    if (symbol != null && symbol.GetPropertyContainerByName("PlantItem") != null)
                    {
                        string siteCompID = null;
                        // For symbols the ID comes from GraphicsUtilities.GetSiteItemIdForSymbol,
                        // and the symbol's runtime type name chooses the branch.
                        siteCompID = GraphicsUtilities.GetSiteItemIdForSymbol(symbol);
                        if (symbol.GetPropertyContainerByName("MasterPlantItem") != null)
                        {
                            // A symbol whose type is named Aggregates is handled only as an
                            // aggregate: if its ID matches no aggregate, it adds nothing.
                            if (symbol.GetType().Name == "Aggregates")
                            {
                                BELLATORAggregates aggregateslist = BELLATORModel.AggregatesObj;
                                BELLATORAggregate aggregate = aggregateslist.GetAggregateFromID(siteCompID);
                                if (aggregate != null)
                                {
                                    if (!aggregates.Contains(aggregate))
                                        aggregates.Add(aggregate);
                                    foreach (BELLATORAggregateEquipment equipment in aggregate.AggregateEquipments)
                                    {
                                        BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(equipment.EquipmentID);
                                        if (siteComp != null)
                                        {
                                            BELLATORSiteComponent newComponent = new BELLATORSiteComponent();
                                            newComponent = siteComp.Clone() as BELLATORSiteComponent;
                                            newComponent.Properties = siteComp.Properties.FilterPropertiesByPropertyType("1");
                                            //only props with prop type as 1 are included.
                                            if (newComponent != null)
                                            {
                                                if (!siteComponents.Contains(newComponent))
                                                    siteComponents.Add(newComponent);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (symbol.GetType().Name == "DashBoardControlProperties")
                            {
                                // A DashBoardControlProperties symbol is tried as an aggregate
                                // first. If no aggregate matches, it falls back to a single site
                                // component with the same ID.
                                BELLATORAggregates aggregateslist = BELLATORModel.AggregatesObj;
                                BELLATORAggregate aggregate = aggregateslist.GetAggregateFromID(siteCompID);
                                if (aggregate != null)
                                {
                                    if (!aggregates.Contains(aggregate))
                                        aggregates.Add(aggregate);
                                    foreach (BELLATORAggregateEquipment equipment in aggregate.AggregateEquipments)
                                    {
                                        BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(equipment.EquipmentID);
                                        if (siteComp != null)
                                        {
                                            BELLATORSiteComponent newComponent = new BELLATORSiteComponent();
                                            newComponent = siteComp.Clone() as BELLATORSiteComponent;
                                            newComponent.Properties = siteComp.Properties.FilterPropertiesByPropertyType("1");
                                            //only props with prop type as 1 are included.
                                            if (newComponent != null)
                                            {
                                                if (!siteComponents.Contains(newComponent))
                                                    siteComponents.Add(newComponent);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    BELLATORSiteComponents siteComps = BELLATORModel.SiteComponentsObj;
                                    BELLATORSiteComponent siteComp = siteComps.GetSiteComponentByID(siteCompID);
                                    if (siteComp != null)
                                    {
                                        BELLATORSiteComponent newComponent = new BELLATORSiteComponent();
                                        newComponent = siteComp.Clone() as BELLATORSiteComponent;
                                        newComponent.Properties = siteComp.Properties.FilterPropertiesByPropertyType("1");
                                        bool isExists = true;
                                        foreach (BELLATORSiteComponent existingSiteComponent in siteComponents)
                                        {
                                            if (existingSiteComponent.SiteComponentID == newComponent.SiteComponentID)
                                            {
                                                isExists = false;
                                            }
                                        }
                                        if (newComponent != null && isExists)
                                            siteComponents.Add(newComponent);
                                    }

                                }
                            }
                            else
                            {
                                // Any other symbol type is resolved as one site component, using
                                // the same ID-based duplicate check as the grid-cell branch.
                                BELLATORSiteComponents siteComps = BELLATORModel.SiteComponentsObj;
                                BELLATORSiteComponent siteComp = siteComps.GetSiteComponentByID(siteCompID);
                                if (siteComp != null)
                                {
                                    BELLATORSiteComponent newComponent = new BELLATORSiteComponent();
                                    newComponent = siteComp.Clone() as BELLATORSiteComponent;
                                    newComponent.Properties = siteComp.Properties.FilterPropertiesByPropertyType("1");
                                    bool isExists = true;
                                    foreach (BELLATORSiteComponent existingSiteComponent in siteComponents)
                                    {
                                        if (existingSiteComponent.SiteComponentID == newComponent.SiteComponentID)
                                        {
                                            isExists = false;
                                        }
                                    }
                                    if (newComponent != null && isExists)
                                        siteComponents.Add(newComponent);
                                }

                            }
                        }
                    }
                }
            }
			// With nothing gathered, no grid is built and the form is left with no controls, since
			// ClearControls also removed the placeholder label.
			if(siteComponents.Count > 0 || aggregates.Count > 0)
			{
                // Selected modes are sorted by ModeTypeID before the grid is loaded.
                gms.SelectedModes.SortColumn = "ModeTypeID";
                gms.SelectedModes.Sort();
			    // The controller receives one list that holds the aggregates first and the site
			    // components second.
			    ArrayList al = new ArrayList();
                al.Add(aggregates);
			    al.Add(siteComponents);
			    GridSimpleViewController gridView = new GridSimpleViewController();
                gridView.LoadPanel(al, null);
                SetPanel (gridView.GetPanelCollection());
                // Stored so that later closes, updates and mode changes reach this controller.
                this.GridView = gridView;
                gridView.HideModes();
			}	
            this.ResumeLayout(true);
            // Restores the default cursor whether or not a grid was built.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
        /// <summary>
        /// Stacks the controller's panels on the form, separated by top-docked splitters.
        /// </summary>
        private void SetPanel(ArrayList pnlCollection)
        {
            // Each panel gets an equal share of the form's height; for example, a 300-pixel form
            // with 3 panels gives 100 each. The collection must hold at least one panel, because
            // its count is the divisor.
            int ph = this.Height / pnlCollection.Count;
            int i = 0;
            // Panels are added from last to first, with a Splitter after every panel except the
            // final one added. For panels P0 and P1 the order is P1, splitter, P0, and i stops at
            // 1.
            for (int j = pnlCollection.Count - 1; j >= 0; j--)
            {
                Panel p = pnlCollection[j] as Panel;
                p.Height = ph;
                this.Controls.Add(p);
                if (i < pnlCollection.Count - 1)
                {
                    Splitter s = new Splitter();
                    s.Dock = DockStyle.Top;
                    this.Controls.Add(s);
                    i ++;
                }
            }
            // Controls[0] is the first control added, which is the last panel of the collection.
            // It is set to Fill so it takes whatever space the other docked controls leave.
            if (this.Controls.Count > 0)
            this.Controls[0].Dock = DockStyle.Fill;

        }

        /// <summary>
        /// Hides modes on the current controller, trying IGridFactory first and IGroupGridFactory
        /// second; with no controller neither cast succeeds and nothing happens.
        /// </summary>
        void ProjectModes_ModesChanged(object sender, EventArgs e)
        {
            IGridFactory gridFactory = GridView as IGridFactory;
            if (gridFactory != null)
                gridFactory.HideModes();
            else
            {
                IGroupGridFactory groupGridFactory = GridView as IGroupGridFactory;
                if (groupGridFactory != null)
                    groupGridFactory.HideModes();
            }
        }
		#endregion
	}
}
