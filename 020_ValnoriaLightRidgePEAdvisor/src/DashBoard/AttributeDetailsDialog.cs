/*
 * Shows the property grid for the site component that owns a selected attribute value, and
 * rebuilds its panels each time UpdatePropertyDetailsPanel receives a new selection. An update
 * releases the previous grid controller and clears the old controls. It then resolves the value to
 * its component and passes a freshly loaded controller's panels to SetPanel. The controller is
 * kept in GridView so mode changes, the next update and closing can reach it. Closing only hides
 * the form, so one instance is reused.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.LightRidge.DashBoardControlsLibrary;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
	/// <summary>
	/// Summary description for AttributeDetailsDialog.
	/// </summary>
	public class AttributeDetailsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblInitMsg;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The current grid controller, or null before the first successful update; the update and
		/// close paths treat it as an IGridFactory.
		/// </summary>
		private object _gridView = null;

		public AttributeDetailsDialog()
		{
			InitializeComponent();

			InternationalizationUtils.GetControlText(this, null);

			// The mode collection is static, so this subscription keeps the form reachable until
			// Dispose removes it.
			Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes.ModesChanged +=new EventHandler(ProjectModes_ModesChanged);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeDetailsDialog));
			this.lblInitMsg = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblInitMsg
			// 
			this.lblInitMsg.Location = new System.Drawing.Point(40, 104);
			this.lblInitMsg.Name = "lblInitMsg";
			this.lblInitMsg.Size = new System.Drawing.Size(216, 24);
			this.lblInitMsg.TabIndex = 0;
			this.lblInitMsg.Tag = "SID_SELECT_OBJ";
			// 
			// AttributeDetailsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.lblInitMsg);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "AttributeDetailsDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Tag = "SID_ATT_DETL";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttributeDetailsDialog_FormClosing);
			this.ResumeLayout(false);

		}

		public object GridView
		{
			get{return _gridView;}
			set{_gridView = value;}
		}
		/// <summary>
		/// Disposes every removed control except the placeholder label, which is kept so the close
		/// handler can add it back.
		/// </summary>
		public void ClearControls()
		{
			if(this.Controls.Count>0)
			{
				Control[] oldControls = new Control[this.Controls.Count];
				this.Controls.CopyTo(oldControls, 0);
				this.Controls.Clear();
				foreach(Control oldControl in oldControls)
				{
					if(oldControl != lblInitMsg)
						oldControl.Dispose();
				}
			}
		}
		public void UpdatePropertyDetailsPanel(AttributeDetailsEventArgs e)
		{ 
			this.SuspendLayout();

			// Releases the previous controller's bindings and reconnect subscription before its
			// panels are disposed.
			if (GridView != null)
			{
				IGridFactory _gridFactory = GridView as IGridFactory;
				_gridFactory.ClearAllBindings();
				_gridFactory.UnSubscribeReconnectCompleted();
			}
			ClearControls();

			string strSelectionID = e.SiteCompPropValID;
			//Get the Attribute for the ID
			BELLATORSiteComponentPropertyValue objComponentSelected = Valnoria.LightRidge.BusinessObjects.BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(strSelectionID);
			// If any lookup below returns null, the form is left with no controls at all, because
			// ClearControls has already removed the placeholder.
			if(objComponentSelected !=null)
			{
				//Get the parent Component fro the Attribute
				BELLATORSiteComponentProperty objComponentPropSelected = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(objComponentSelected.SiteComponentPropertyID);
				if(objComponentPropSelected!=null)
				{
					BELLATORSiteComponent _myComponent = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentsObj.GetSiteComponentByID(objComponentPropSelected.ComponentID);
					if(_myComponent != null)
					{
						// Loads every property of the component, not just the selected one.
						BELLATORSiteComponentProperties _myComponentProperties = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(_myComponent.SiteComponentID);
						_myComponent.Properties = _myComponentProperties;
						BELLATORSiteComponents _myComponents = new BELLATORSiteComponents();
						_myComponents.Add(_myComponent);
						ArrayList arrPanelList = new ArrayList();
						arrPanelList.Add(new BELLATORAggregates());
						arrPanelList.Add(_myComponents);
						
						GridSimpleViewController myController = new GridSimpleViewController();
						myController.LoadPanel(arrPanelList,null);
	
						SetPanel(myController.GetPanelCollection());
						// Stored only after the panels are placed, so ModesChanged and the next
						// update reach this controller.
						_gridView = myController;
						myController.HideModes();
						}
				}
			}
				this.ResumeLayout(true);
				Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Gives each panel an equal share of the form height, for example 150 each for two panels
		/// and a height of 300. Panels are added in reverse order, with a splitter after each one
		/// except the last added. Two panels therefore give panel 1, a splitter, panel 0.
		/// </summary>
		private void SetPanel(ArrayList pnlCollection)
		{
			int height = this.Height/pnlCollection.Count;
			int count = 0;
			for(int i = (pnlCollection.Count -1); i>= 0; i--)
			{
				Panel pnl = pnlCollection[i] as Panel;
				pnl.Height = height;
				this.Controls.Add(pnl);
				if(count<pnlCollection.Count - 1)
				{
				Splitter spl = new Splitter();
				spl.Dock = DockStyle.Top;
				this.Controls.Add(spl);
				count++;
				}
			}
			// Controls[0] is the first control added, which is the last panel in the collection.
			if(this.Controls.Count>0)
			this.Controls[0].Dock = DockStyle.Fill;
		}

		/// <summary>
		/// With no controller, or one implementing neither factory interface, a mode change does
		/// nothing.
		/// </summary>
		void ProjectModes_ModesChanged(object sender, EventArgs e)
		{
			IGridFactory _gridFactory = GridView as IGridFactory;
			if( _gridFactory != null ) _gridFactory.HideModes();
			else
			{
				IGroupGridFactory _groupGridFactory = GridView as IGroupGridFactory;
				if(_groupGridFactory!=null ) _groupGridFactory.HideModes();
			}
		}

		//Unsubscribing grid handlers after closing the dialog window
		private void AttributeDetailsDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing by the user is cancelled and the dialog only hides, so the instance and its
			// ModesChanged subscription survive for reuse.
			if(e.CloseReason == CloseReason.UserClosing)
				e.Cancel=true;
			if (GridView != null)
			{
				IGridFactory _gridFactory = GridView as IGridFactory;
				_gridFactory.ClearAllBindings() ;
				_gridFactory.UnSubscribeReconnectCompleted();
			}
			// The panels are removed without being disposed, and the placeholder label is shown
			// again for the next use.
			this.Controls.Clear();
			this.Controls.Add(lblInitMsg);
			this.Hide();
		}
	}
}
