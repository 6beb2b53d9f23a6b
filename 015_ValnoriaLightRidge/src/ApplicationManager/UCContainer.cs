using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// The right-hand side of MainWindow: one pane (Controls[0]) that holds the screen of the tree
	/// node last selected. ActivateControl takes the node's key (its Tag) and puts that screen in
	/// the pane, docked to fill it; a key without a screen leaves the pane empty.
	/// </summary>
	public class UCContainer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel pnlPane;
		private Control _activePane;

		public UCContainer()
		{
			this.pnlPane = new System.Windows.Forms.Panel();
			this.pnlPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPane.Name = "pnlPane";
			this.Controls.Add(this.pnlPane);
		}

		/// <summary>
		/// The screen now shown in the pane, or null.
		/// </summary>
		public Control ActivePane
		{
			get
			{
				return _activePane;
			}
			set
			{
				pnlPane.Controls.Clear();
				if(_activePane != null && _activePane != value)
					_activePane.Dispose();
				_activePane = value;
				if(_activePane != null)
				{
					_activePane.Dock = DockStyle.Fill;
					pnlPane.Controls.Add(_activePane);
				}
			}
		}

		/// <summary>
		/// Shows the screen for a tree key: "10" users, "20" roles, "60" user role mappings, "70"
		/// screens assigned to roles, "80" DB tables assigned to roles, "90" directions and
		/// derivations, "120" update, "170" web users, "180" the report server (datasource configuration).
		/// </summary>
		public void ActivateControl(string key, object parameter)
		{
			ActivePane = CreateScreen(key);
		}

		private Control CreateScreen(string key)
		{
			switch(key)
			{
				case "10":
					return new UsersUC();
				case "20":
					return new RolesUC();
				case "60":
					return new UserRoleMappingsUC();
				case "70":
					return new AssignScreensUC();
				case "80":
					return new AssignDBTablesUC();
				case "90":
					return new SimpleGrpedPptiesUC();
				case "120":
					return new UpdateUC();
				case "170":
					return new WebUsersUC();
				case "180":
					return new DatasourceConfigurationUC();
				default:
					return null;
			}
		}
	}
}
