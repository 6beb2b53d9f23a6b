/*
 * Shows a stored multi-attribute trend as a form. It reads the TemplateRows XML of a
 * BELLATORMultiAttributeTrendInfo record, builds a settings panel with one editable row per
 * TrendSetting, and places chart controls above that panel. There are three layouts: one XY chart
 * with X and Y unit combos, one combined graph, or one chart per setting, chosen by a property
 * lookup and the log flag. The same index links the three collections: setting i, row key i+1 and
 * trend key i. Refresh and Save copy the row editors back into the settings and rebuild the charts
 * through LoadTrends, and Save also writes the XML back to the database.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Valnoria.Globals;
	using Valnoria.BusinessObjects;
	using Valnoria.LightRidge.BusinessObjects;
	using Syncfusion.Windows.Forms;
	using Syncfusion.Windows.Forms.Grid.Grouping;
	using Syncfusion.Grouping;
	using Syncfusion.Windows.Forms.Tools;
	using System.Xml.Serialization;
	using Valnoria.LightRidge.PEAdvisor.UserControls;

	/// <summary>
	/// Summary description for MultiTrend.
	/// </summary>
	public class MultiTrend :System.Windows.Forms.Form, ILRRUIContainer
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared application object read from the AppDomain data slot "AppObject". It supplies
		/// DBManagerObj for loading and saving and MainFrame for marshalling refreshes.
		/// </summary>
		private BELLATORApp _bellatorApp = null;
		/// <summary>
		/// The deserialized template. Its TrendSettings array, in order, drives both the settings
		/// rows and the charts, and Refresh and Save write the UI state back into it.
		/// </summary>
		private Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows _templateRows = null;
		/// <summary>
		/// Holds the header control plus one row control per setting. Each LoadTrends call places
		/// it at index 0 of panelMultiTrend, and Refresh and Save use its Controls.Count minus one
		/// as the row count.
		/// </summary>
		private Panel _pnlSettings = new Panel();
		/// <summary>
		/// Maps 1-based int keys to the row editor controls. Hashtable compares boxed ints by
		/// value, so lookups with a plain int work. Add throws on a duplicate key, which is why
		/// LoadPanelSettings clears the table first.
		/// </summary>
		private Hashtable _htTemplatesRows = new Hashtable();
		/// <summary>
		/// Maps 0-based int keys to chart controls. The XY and single-graph layouts use only key 0.
		/// </summary>
		private Hashtable _htTrends = new Hashtable();
		private System.Windows.Forms.Panel panelMultiTrend;
		/// <summary>
		/// Database record whose TrendInfo bytes Save replaces with the serialized template.
		/// </summary>
		private BELLATORMultiAttributeTrendInfo _trendInfo = null;
		private TabPage _tabPage;
		private TabControl _parentTabControl;

		/// <summary>
		/// Units chosen in the XY chart's combos. They are kept on the form so that a chart rebuilt
		/// by LoadTrends shows the same choice and writes it back into the first TrendSetting.
		/// </summary>
		private string _xUOM = null;
		private string _yUOM = null;
		
		public MultiTrend(string trendName)
		{
			// The as-cast yields null when the slot holds no BELLATORApp.
			if (_bellatorApp == null)
				_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			BELLATORMultiAttributeTrendInfo trendInfo = new BELLATORMultiAttributeTrendInfo();
			// Doubling each apostrophe keeps the name inside the SQL string literal, so "Pump's A"
			// becomes 'Pump''s A'. A null name becomes an empty literal.
			_bellatorApp.DBManagerObj.PopulateObject(trendInfo,typeof(BELLATORMultiAttributeTrendInfo)," where Name='"+(trendName ?? "").Replace("'", "''")+"'");
			
			if (trendInfo != null)
			{
				// TrendInfo holds the TemplateRows XML bytes, in the same form that Save produces.
				System.IO.MemoryStream stream = new System.IO.MemoryStream(trendInfo.TrendInfo);
				XmlSerializer s = new XmlSerializer(typeof(Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows));
				Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows templateRows = s.Deserialize(stream) as Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows;
				stream.Close();
				InitForm(templateRows,trendInfo);
			}
		}

		/// <summary>
		/// Used when the caller already holds the template and the record, so no database read or
		/// XML parsing happens here.
		/// </summary>
		public MultiTrend(Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows templateRows, BELLATORMultiAttributeTrendInfo trendInfo)
		{
			InitForm(templateRows, trendInfo);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support. Do not change the 
		/// contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiTrend));
			this.panelMultiTrend = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelMultiTrend
			// 
			this.panelMultiTrend.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMultiTrend.Location = new System.Drawing.Point(0, 0);
			this.panelMultiTrend.Name = "panelMultiTrend";
			this.panelMultiTrend.Size = new System.Drawing.Size(743, 466);
			this.panelMultiTrend.TabIndex = 0;
			// 
			// MultiTrend
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(743, 466);
			this.Controls.Add(this.panelMultiTrend);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MultiTrend";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SID_TREND";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.MultiTrend_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Order matters here. InitializeComponent must run first because LoadTrends reads
		/// panelMultiTrend.Height and adds controls to it. LoadPanelSettings must run before
		/// LoadTrends because the charts take their row's UOM combo from _htTemplatesRows and the
		/// layout embeds _pnlSettings.
		/// </summary>
		private void InitForm(Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows templateRows, BELLATORMultiAttributeTrendInfo trendInfo)
		{
			InitializeComponent();
			if (_bellatorApp == null)
				_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			_templateRows = templateRows;
			_trendInfo = trendInfo;
			LoadPanelSettings();
			LoadTrends();
			this.Text = trendInfo.Name;
			// Subscribed only after the first layout, which LoadTrends has already sized by
			// calling MultiTrend_Resize directly.
			Resize += new EventHandler(MultiTrend_Resize);
		}

		/// <summary>
		/// Builds one row editor per TrendSetting with 1-based keys, fills it from the setting, and
		/// stacks the rows under a header in _pnlSettings. The panel's height is the sum of the row
		/// heights plus the header height; for example, three 25-pixel rows and a 20-pixel header
		/// give 95.
		/// </summary>
		private void LoadPanelSettings()
		{
			int rows = _templateRows.TrendSettings.Length;
			int height = 0;
			_htTemplatesRows.Clear();

			// XY templates use rows without a unit combo. The other layouts use the WithUOM
			// variant, whose comboBoxUOM LoadTrends later hands to each chart.
			if (_templateRows.IsXYGraph)
			{
				for(int i = 1; i <= rows; i++)
				{
					TrendSetting setting = _templateRows.TrendSettings[i-1];
					
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows templateRow = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows();
					_htTemplatesRows.Add(i, templateRow);
					templateRow.Dock = System.Windows.Forms.DockStyle.Top;

					templateRow.labelID.Text = "Row " + i.ToString() + ":";
					templateRow.checkBoxLog.Checked = setting.IsXLog;
					// Every row gets this handler, but it acts only in the per-setting chart
					// layout.
					templateRow.checkBoxLog.CheckedChanged += new EventHandler(checkBoxLog_CheckedChanged);

					try
					{
						// Colors are stored as ARGB integer strings, which Refresh and Save write
						// with ToArgb, so those are tried first; for example, "-65536" is
						// 0xFFFF0000, which is opaque red. A KnownColor name such as "Red" is
						// tried next. If both fail, the label keeps its default BackColor.
						templateRow.labelSeriesColor.BackColor = Color.FromArgb(int.Parse(setting.SeriesInteriorColor));
					}
					catch
					{
						try
						{
							templateRow.labelSeriesColor.BackColor = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),setting.SeriesInteriorColor));
						}
						catch{}
					}
						
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplates.SelectItem(templateRow.comboBoxSeriesStyle, setting.SeriesType.ToString());

					try
					{
						templateRow.labelSymbolColor.BackColor = Color.FromArgb(int.Parse(setting.SymbolColor));
					}
					catch
					{
						try
						{
							templateRow.labelSymbolColor.BackColor = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),setting.SymbolColor));
						}
						catch{}
					}
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplates.SelectItem(templateRow.comboBoxSymbolShape, setting.SymbolShape.ToString());
					
					height += templateRow.Height;
				}
			}
			else
			{
				for(int i = 1; i <= rows; i++)
				{
					TrendSetting setting = _templateRows.TrendSettings[i-1];
					
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM templateRow = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM();
					_htTemplatesRows.Add(i, templateRow);
					templateRow.Dock = System.Windows.Forms.DockStyle.Top;

					templateRow.labelID.Text = "Row " + i.ToString() + ":";
					templateRow.checkBoxLog.Checked = setting.IsXLog;
					templateRow.checkBoxLog.CheckedChanged += new EventHandler(checkBoxLog_CheckedChanged);

					try
					{
						templateRow.labelSeriesColor.BackColor = Color.FromArgb(int.Parse(setting.SeriesInteriorColor));
					}
					catch
					{
						try
						{
							templateRow.labelSeriesColor.BackColor = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),setting.SeriesInteriorColor));
						}
						catch{}
					}
						
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplates.SelectItem(templateRow.comboBoxSeriesStyle, setting.SeriesType.ToString());

					try
					{
						templateRow.labelSymbolColor.BackColor = Color.FromArgb(int.Parse(setting.SymbolColor));
					}
					catch
					{
						try
						{
							templateRow.labelSymbolColor.BackColor = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),setting.SymbolColor));
						}
						catch{}
					}
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplates.SelectItem(templateRow.comboBoxSymbolShape, setting.SymbolShape.ToString());
					
					height += templateRow.Height;
				}
			}

			// Rebuilt from scratch so that repeated calls do not pile up rows.
			_pnlSettings.Controls.Clear();
			_pnlSettings.Dock = System.Windows.Forms.DockStyle.Top;

			// Top-docked controls are laid out from the end of the Controls collection backwards.
			// Adding the rows in reverse therefore shows row 1 at the top and row n at the bottom.
			for(int i = rows; i >= 1; i--)
			{
				_pnlSettings.Controls.Add(_htTemplatesRows[i] as Control);
			}

			// The header is added last, so it docks first and sits above row 1.
			if (_templateRows.IsXYGraph)
			{
				Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptionsRowsHeaders settingsHeader = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptionsRowsHeaders();
				settingsHeader.Dock = System.Windows.Forms.DockStyle.Top;
				height += settingsHeader.Height;
				_pnlSettings.Controls.Add(settingsHeader);
			}
			else
			{
				Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptionsRowsHeadersWithUOM settingsHeader = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptionsRowsHeadersWithUOM();
				settingsHeader.Dock = System.Windows.Forms.DockStyle.Top;
				height += settingsHeader.Height;
				_pnlSettings.Controls.Add(settingsHeader);
			}

			_pnlSettings.Height = height;
		}

		/// <summary>
		/// Rebuilds every chart from the current settings and re-lays out panelMultiTrend. Refresh
		/// and Save call it again after editing, and each call creates new chart controls. It
		/// replaces _htTrends but reuses the existing row editors.
		/// </summary>
		private void LoadTrends()
		{
			int rows = _templateRows.TrendSettings.Length;
			if (_templateRows.IsXYGraph)
			{
				_htTrends.Clear();
				// Only one chart exists in this layout, so the array and layout loops below handle
				// a single control.
				rows = 1;
				Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendXY xyTrend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendXY();
				xyTrend.InitTrend(_templateRows);
				// Initial heights here and below are placeholders; the MultiTrend_Resize call at
				// the end sets the final heights.
				xyTrend.Height = panelMultiTrend.Height / 2;
				xyTrend.Dock = System.Windows.Forms.DockStyle.Top;
				xyTrend.Tag = _templateRows;

				_htTrends.Add(0, xyTrend);
				TrendSetting trendSetting = _templateRows.TrendSettings[0];
				try
				{
					// A unit the user already picked wins over the stored one. The chained
					// assignment writes it both into the setting and into the new combo. Failures
					// here are swallowed, and the combo keeps its default.
					if (_xUOM != null)
					{
						try
						{
							xyTrend.comboBoxXUOM.SelectedValue = trendSetting.UOM = _xUOM;
						}
						catch{}
					}
					else if (trendSetting.UOM != null)
					{
						try
						{
							xyTrend.comboBoxXUOM.SelectedValue = trendSetting.UOM;
							_xUOM = trendSetting.UOM;
						}
						catch{}
					}
					if (_yUOM != null)
					{
						try
						{
							xyTrend.comboBoxYUOM.SelectedValue = trendSetting.YUOM = _yUOM;
						}
						catch{}
					}
					else if (trendSetting.YUOM != null)
					{
						try
						{
							xyTrend.comboBoxYUOM.SelectedValue = trendSetting.YUOM;
							_yUOM = trendSetting.YUOM;
						}
						catch{}
					}
				}
				catch
				{
				}
				// Attached after the initial selection, so setting SelectedValue above does not
				// run these handlers.
				xyTrend.comboBoxXUOM.SelectedIndexChanged += new EventHandler(comboBoxXUOM_SelectedIndexChanged);
				xyTrend.comboBoxYUOM.SelectedIndexChanged += new EventHandler(comboBoxYUOM_SelectedIndexChanged);
			}
			else if (_templateRows.SingleGraph)
			{
				_htTrends.Clear();
				rows = 1;
				Valnoria.LightRidge.PEAdvisor.UserControls.UserControlMultiTrendSingleGraph grpTrend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlMultiTrendSingleGraph();
				// The combined graph also receives the row editors.
				grpTrend.InitTrend(_templateRows, _htTemplatesRows);
				grpTrend.Height = panelMultiTrend.Height / 2;
				grpTrend.Dock = System.Windows.Forms.DockStyle.Top;
				grpTrend.Tag = _templateRows;

				_htTrends.Add(0, grpTrend);
			}
			else
			{
				_htTrends.Clear();
				// Each setting gets exactly one chart under key i, so keys 0 to rows-1 are all
				// filled for the array built below.
				for (int i = rows - 1;i >= 0;i--)
				{
					string schemeName = _templateRows.TrendSettings[i].SchemeName;
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM templateRow = _htTemplatesRows[i+1] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM;
				
					// Settings found as a configurable property get the plain trend controls.
					// Others get the grouped controls, which are initialized through
					// IGroupedTrend. IsXLog then picks the linear or log variant.
					if (BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(schemeName) != null) //if template is of a configurable property
					{
						if (!_templateRows.TrendSettings[i].IsXLog)
						{
							Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend();
							trend.InitTrend(_templateRows.TrendSettings[i],templateRow.comboBoxUOM);
							// rows+1 leaves one slot for the settings panel; for example, a
							// 466-pixel panel with 3 charts gives 116 each until the resize pass.
							trend.Height = panelMultiTrend.Height / (rows + 1);
							trend.Dock = System.Windows.Forms.DockStyle.Top;
							trend.Tag = _templateRows.TrendSettings[i];
							_htTrends.Add(i, trend);
							if (_templateRows.TrendSettings[i].UOM != null)
							{
								try
								{
									templateRow.comboBoxUOM.SelectedValue = _templateRows.TrendSettings[i].UOM;
								}
								catch{}
							}
							// One handler serves every row. It finds the row by comparing the
							// sender with each row's combo.
							templateRow.comboBoxUOM.SelectedIndexChanged +=new EventHandler(comboBoxUOM_SelectedIndexChanged);
						}
						else
						{
							Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog();
							trend.InitTrend(_templateRows.TrendSettings[i],templateRow.comboBoxUOM);
							trend.Height = panelMultiTrend.Height / (rows + 1);
							trend.Dock = System.Windows.Forms.DockStyle.Top;
							trend.Tag = _templateRows.TrendSettings[i];
							_htTrends.Add(i, trend);							
							if (_templateRows.TrendSettings[i].UOM != null)
							{
								try
								{
									templateRow.comboBoxUOM.SelectedValue = _templateRows.TrendSettings[i].UOM;
								}
								catch{}
							}
							templateRow.comboBoxUOM.SelectedIndexChanged +=new EventHandler(comboBoxUOM_SelectedIndexChanged);
						}
					}
					else
					{
						if (!_templateRows.TrendSettings[i].IsXLog)
						{
							Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend();
							((Valnoria.LightRidge.PEAdvisor.UserControls.IGroupedTrend)trend).InitTrend(_templateRows.TrendSettings[i],templateRow.comboBoxUOM);
							trend.Height = panelMultiTrend.Height / (rows + 1);
							trend.Dock = System.Windows.Forms.DockStyle.Top;
							trend.Tag = _templateRows.TrendSettings[i];
							_htTrends.Add(i, trend);
							if (_templateRows.TrendSettings[i].UOM != null)
							{
								try
								{
									templateRow.comboBoxUOM.SelectedValue = _templateRows.TrendSettings[i].UOM;
								}
								catch{}
							}
							templateRow.comboBoxUOM.SelectedIndexChanged +=new EventHandler(comboBoxUOM_SelectedIndexChanged);
						}
						else
						{
							Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog();
							((Valnoria.LightRidge.PEAdvisor.UserControls.IGroupedTrend)trend).InitTrend(_templateRows.TrendSettings[i],templateRow.comboBoxUOM);
							trend.Height = panelMultiTrend.Height / (rows + 1);
							trend.Dock = System.Windows.Forms.DockStyle.Top;
							trend.Tag = _templateRows.TrendSettings[i];
							_htTrends.Add(i, trend);
							if (_templateRows.TrendSettings[i].UOM != null)
							{
								try
								{
									templateRow.comboBoxUOM.SelectedValue = _templateRows.TrendSettings[i].UOM;
								}
								catch{}
							}
							templateRow.comboBoxUOM.SelectedIndexChanged +=new EventHandler(comboBoxUOM_SelectedIndexChanged);
						}
					}
				}
			}

			// Collects the charts in key order 0 to rows-1.
			Control[] ctls = new Control[rows];
			for(int i = 0; i < rows; i++)
			{
				ctls[i] = _htTrends[i] as Control;
			}

			// Suspending layout lets the clear and the re-adds cost one layout pass instead of one
			// per control.
			panelMultiTrend.SuspendLayout();

			panelMultiTrend.Controls.Clear();
			// Index 0 holds the settings panel. Because it docks last, it sits below the charts.
			// MultiTrend_Resize skips index 0 on that basis.
			panelMultiTrend.Controls.Add(_pnlSettings);
			// Reverse order puts chart 0 last, so it docks at the top. Chart k ends up at Controls
			// index rows - k, the position ReplaceControl computes.
			for(int i = rows - 1; i >= 0; i--)
			{
				panelMultiTrend.Controls.Add(ctls[i]);
			}

			panelMultiTrend.ResumeLayout();

			// Called directly because the form size has not changed, so no Resize event would size
			// the new charts.
			MultiTrend_Resize(null, null);
		}

		/// <summary>
		/// Swaps the chart for 1-based row index, keeping every other control in place. With count
		/// = rows + 1 controls, row r's chart sits at count - r; for example, with 3 rows count is
		/// 4, and row 1 maps to index 3, which holds chart 0. Re-adding the full list in its
		/// original order keeps the docking layout. The replaced control is dropped from the panel.
		/// </summary>
		private void ReplaceControl(Control ctl, int index)
		{
			int count = panelMultiTrend.Controls.Count;
			Control[] ctls = new Control[count];
			for(int i = 0; i < count; i++)
			{
				ctls[i] = panelMultiTrend.Controls[i];
			}
			ctls[count - index] = ctl;

			panelMultiTrend.Controls.Clear();

			for(int i = 0; i < count; i++)
			{
				panelMultiTrend.Controls.Add(ctls[i]);
			}
		}

		/// <summary>
		/// Stores the chosen Y unit in the first setting and in _yUOM, so it survives the next
		/// rebuild. Any exception, such as a null SelectedValue, is swallowed.
		/// </summary>
		private void comboBoxYUOM_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ComboBox cmbBox = sender as ComboBox;

				TrendSetting setting = _templateRows.TrendSettings[0];
				setting.YUOM = _yUOM = cmbBox.SelectedValue.ToString();
			}
			catch{}
		}

		/// <summary>
		/// Row keys are 1-based while settings are 0-based, so the key i+1 matches setting i.
		/// </summary>
		private void comboBoxUOM_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cmbBox = sender as ComboBox;

			//find which row it is to obtain the corresponding templaterow
			for(int i = 0; i < _htTemplatesRows.Count; i++)
			{
				Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM templateRow = _htTemplatesRows[i+1] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM;
				ComboBox cmbBoxTemplateRow = templateRow.comboBoxUOM;

				if (cmbBox == cmbBoxTemplateRow)
				{
					TrendSetting setting = _templateRows.TrendSettings[i];
					setting.UOM = cmbBox.SelectedValue.ToString();
					break;
				}
			}
		}

		/// <summary>
		/// Stores the chosen X unit in the first setting's UOM and in _xUOM, mirroring the Y
		/// handler.
		/// </summary>
		private void comboBoxXUOM_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ComboBox cmbBox = sender as ComboBox;

				TrendSetting setting = _templateRows.TrendSettings[0];
				setting.UOM = _xUOM = cmbBox.SelectedValue.ToString();
			}
			catch{}
		}

		/// <summary>
		/// Splits the client height left after the settings panel evenly among the charts at
		/// indexes 1 onward. Integer division drops the remainder; for example, (466 - 95) / 3 =
		/// 123. With only the settings panel present, the loop does not run, so there is no
		/// division by zero.
		/// </summary>
		private void MultiTrend_Resize(object sender, EventArgs e)
		{
			int ctlCount = panelMultiTrend.Controls.Count;
			for (int i = ctlCount - 1; i >= 1; i--)
			{
				Control ctl = panelMultiTrend.Controls[i];
				ctl.Height = (this.ClientSize.Height - _pnlSettings.Height) / (ctlCount - 1);
			}
		}

		/// <summary>
		/// Swaps a chart between its linear and log form when its row's log box changes. Only the
		/// per-setting chart layout is handled.
		/// </summary>
		private void checkBoxLog_CheckedChanged(object sender, EventArgs e)
		{
			if (!_templateRows.SingleGraph && !_templateRows.IsXYGraph)
			{
				CheckBox chkBox = sender as CheckBox;

				int rows = _htTemplatesRows.Count;
			
				//find which row it is to obtain the corresponding templaterow
				if (_templateRows.IsXYGraph)
				{
					for(int i = 1; i < rows + 1; i++)
					{
						Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows templateRow = _htTemplatesRows[i] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows;
						if (templateRow.checkBoxLog == chkBox)
						{
							Control ctl = _htTrends[i-1] as Control;

							TrendSetting setting = ctl.Tag as TrendSetting;
							

							if (chkBox.Checked)
							{
								if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog();
									trend.InitTrend(setting,null);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
								else if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog();
									((Valnoria.LightRidge.PEAdvisor.UserControls.IGroupedTrend)trend).InitTrend(setting,null);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
							}
							else
							{
								if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend();
									trend.InitTrend(setting,null);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
								else if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend();
									((Valnoria.LightRidge.PEAdvisor.UserControls.IGroupedTrend)trend).InitTrend(setting,null);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
							}
						}
					}
				}
				else
				{
					// Finds the row whose checkbox raised the event. Row i's chart is stored under
					// key i-1.
					for(int i = 1; i < rows + 1; i++)
					{
						Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM templateRow = _htTemplatesRows[i] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM;
						if (templateRow.checkBoxLog == chkBox)
						{
							Control ctl = _htTrends[i-1] as Control;

							// The chart's Tag holds its TrendSetting, set in LoadTrends or by an
							// earlier swap.
							TrendSetting setting = ctl.Tag as TrendSetting;
							

							// A swap happens only when the current chart type differs from the
							// requested one; for example, checking the box on a row that already
							// shows a log chart changes nothing. setting.IsXLog is not touched
							// here, because Refresh and Save copy it from the checkbox.
							if (chkBox.Checked)
							{
								if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog();
									trend.InitTrend(setting,templateRow.comboBoxUOM);
									// The new chart keeps this height until the next Resize event
									// or LoadTrends call.
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									// Passes the 1-based row number, which ReplaceControl maps to
									// the panel index.
									ReplaceControl(trend, i );
									trend.Tag = setting;
									// Keeps _htTrends in step with the panel, so the next toggle
									// sees the current chart type.
									_htTrends[i - 1] = trend;
								}
								else if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog();
									((Valnoria.LightRidge.PEAdvisor.UserControls.IGroupedTrend)trend).InitTrend(setting,templateRow.comboBoxUOM);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
							}
							else
							{
								if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrend();
									trend.InitTrend(setting,templateRow.comboBoxUOM);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
								else if (ctl is Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrendLog)
								{
									Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend trend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlGroupedTrend();
									((Valnoria.LightRidge.PEAdvisor.UserControls.IGroupedTrend)trend).InitTrend(setting,templateRow.comboBoxUOM);
									trend.Height = panelMultiTrend.Height / (rows + 1);
									trend.Dock = System.Windows.Forms.DockStyle.Top;
									ReplaceControl(trend, i );
									trend.Tag = setting;
									_htTrends[i - 1] = trend;
								}
							}
						}
					}
				}
			}
		}

		private void MultiTrend_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Parameterless delegate used to marshal Refresh through Control.Invoke.
		/// </summary>
		private delegate void RefreshTrend();

		/// <summary>
		/// this.Refresh resolves to the class's own Refresh, which hides Control.Refresh, so the
		/// delegate rebuilds the charts instead of only repainting. Invoke runs it on the thread
		/// that owns MainFrame's handle and blocks until it finishes.
		/// </summary>
		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
			RefreshTrend d = new RefreshTrend(this.Refresh);
			_bellatorApp.MainFrame.Invoke(d);
		}


		#region ILRRUIContainer Members

		/// <summary>
		/// Most ILRRUIContainer members are empty or return false. Only SupportsRefresh and
		/// SupportsSave return true, matching Refresh and Save, which are the members with real
		/// bodies.
		/// </summary>
		public void LeftColMovement()
		{
		}

		public void ClearSort()
		{
		}

		public void RightLevel()
		{
		}

		public void UpLevel()
		{
		}

		public bool SupportsImportToExcel()
		{
			return false;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public bool PerformDirtyChk
		{
			get
			{
				return false;
			}
		}

		public bool SupportsRefresh()
		{
			return true;
		}

		public void Undo()
		{
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public void SelectionPaste()
		{
		}

		/// <summary>
		/// Stored for the container; the form itself only holds the value.
		/// </summary>
		public TabPage ParentTabPage
		{
			get
			{
				return _tabPage;
			}
			set
			{
				_tabPage = value;
			}
		}

		public void PageSetup()
		{
		}

		public void OpenQuery()
		{
		}

		public void Copy()
		{
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsPageSetup()
		{
			return false;
		}

		public void ShowPropertyList()
		{
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool SupportsClearSort()
		{
			return false;
		}

		public void RightColMovement()
		{
		}

		public void LeftLevel()
		{
		}

		public bool SupportsClearFilter()
		{
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public void PrintPreview()
		{
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return false;
		}

		public void Print()
		{
		}

		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return false;
		}

		public void OpenView()
		{
		}

		public void TransposeView()
		{
		}

		public void ArrangeColumns()
		{
		}

		public void Export()
		{
		}

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public void ShowComponentList()
		{
		}

		public void ClearFilter()
		{
		}

		public void OpenCompositeView()
		{
		}

		public void Delete()
		{
		}

		public bool SupportsUndo()
		{
			return false;
		}

		public bool SupportsExport()
		{
			return false;
		}

		public void CopyUOMTypes()
		{
		}

		public void ImportToExcel()
		{
		}

		/// <summary>
		/// Copies each row editor's colors, styles and log flag back into its TrendSetting, then
		/// rebuilds the charts. The row editors themselves are kept.
		/// </summary>
		public void Refresh()
		{
			BELLATORMultiAttributeTrendInfo trendInfo = _trendInfo;
			
			// The header is one of the panel's controls, so subtracting it gives the row count;
			// for example, 4 controls mean settings 0 to 2.
			int count = _pnlSettings.Controls.Count - 1;//don't count in the headers control
			for(int i = 0; i < count; i++)
			{
				TrendSetting setting = _templateRows.TrendSettings[i];
				
				if (_templateRows.IsXYGraph)
				{
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows templateRow = _htTemplatesRows[i + 1] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows;

					// Colors are written as ARGB integer strings, which the int.Parse path in
					// LoadPanelSettings reads back unchanged.
					setting.SeriesInteriorColor = templateRow.labelSeriesColor.BackColor.ToArgb().ToString();
					setting.SeriesType = templateRow.comboBoxSeriesStyle.SelectedItem.ToString();
					setting.SymbolColor = templateRow.labelSymbolColor.BackColor.ToArgb().ToString();
					setting.SymbolShape = templateRow.comboBoxSymbolShape.SelectedItem.ToString();
					setting.IsXLog = templateRow.checkBoxLog.Checked;
				}
				else
				{
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM templateRow = _htTemplatesRows[i + 1] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM;

					setting.SeriesInteriorColor = templateRow.labelSeriesColor.BackColor.ToArgb().ToString();
					setting.SeriesType = templateRow.comboBoxSeriesStyle.SelectedItem.ToString();
					setting.SymbolColor = templateRow.labelSymbolColor.BackColor.ToArgb().ToString();
					setting.SymbolShape = templateRow.comboBoxSymbolShape.SelectedItem.ToString();
					setting.IsXLog = templateRow.checkBoxLog.Checked;
				}
			}

			LoadTrends();
		}

		public bool SupportsSelectionPaste()
		{
			return false;
		}

		public void DownLevel()
		{
		}

		public void Paste()
		{
		}

		public bool SupportsSave()
		{
			return true;
		}

		public void InsertNewRows()
		{
		}

		public void CopyMasterProperties()
		{
		}

		/// <summary>
		/// Copies the row editor state into the settings exactly as Refresh does, stores the
		/// serialized template in the record, commits it, and rebuilds the charts.
		/// </summary>
		public void Save()
		{
			BELLATORMultiAttributeTrendInfo trendInfo = _trendInfo;

			int count = _pnlSettings.Controls.Count - 1;//don't count in the headers control
			for(int i = 0; i < count; i++)
			{
				TrendSetting setting = _templateRows.TrendSettings[i];

				if (_templateRows.IsXYGraph)
				{
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows templateRow = _htTemplatesRows[i + 1] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRows;

					setting.SeriesInteriorColor = templateRow.labelSeriesColor.BackColor.ToArgb().ToString();
					setting.SeriesType = templateRow.comboBoxSeriesStyle.SelectedItem.ToString();
					setting.SymbolColor = templateRow.labelSymbolColor.BackColor.ToArgb().ToString();
					setting.SymbolShape = templateRow.comboBoxSymbolShape.SelectedItem.ToString();
					setting.IsXLog = templateRow.checkBoxLog.Checked;
				}
				else
				{
					Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM templateRow = _htTemplatesRows[i + 1] as Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendTemplateRowsWithUOM;

					setting.SeriesInteriorColor = templateRow.labelSeriesColor.BackColor.ToArgb().ToString();
					setting.SeriesType = templateRow.comboBoxSeriesStyle.SelectedItem.ToString();
					setting.SymbolColor = templateRow.labelSymbolColor.BackColor.ToArgb().ToString();
					setting.SymbolShape = templateRow.comboBoxSymbolShape.SelectedItem.ToString();
					setting.IsXLog = templateRow.checkBoxLog.Checked;
				}
			}
		
			// The XML produced here is the byte format the name-based constructor deserializes.
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			XmlSerializer s = new XmlSerializer(typeof(Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows));

			System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stream,System.Text.Encoding.UTF8);
			s.Serialize(writer,_templateRows);
			// BaseStream is the MemoryStream passed to the writer. ToArray copies all of its
			// written bytes, whatever the current position.
			stream = (System.IO.MemoryStream)writer.BaseStream;
			byte[] trendInformation = stream.ToArray();
				
			trendInfo.TrendInfo = trendInformation;

			// ObjectState tells CommitObject which operation to run for this record.
			trendInfo.ObjectState = Valnoria.Globals.Enums.DBOperation.update;
			_bellatorApp.DBManagerObj.CommitObject(trendInfo);
			
			// The state is set back to none and committed again before the charts are rebuilt.
			trendInfo.ObjectState = Valnoria.Globals.Enums.DBOperation.none;
			_bellatorApp.DBManagerObj.CommitObject(trendInfo);

			LoadTrends();
		}

		/// <summary>
		/// Stored for the container, like ParentTabPage.
		/// </summary>
		public TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl;
			}
			set
			{
				_parentTabControl = value;
			}
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		#endregion Interface methods
	}
}
