/*
 * A Windows Forms dashboard control that wraps a chart viewer and plots a short rolling line of
 * numeric values. Each assignment of TargetValue parses the text and appends a point to an
 * in-memory list, which is bound to the chart series under the name "Points1". The chart title
 * follows the bound source item, attribute and mode. When nothing is bound, the title shows a "not
 * bound" caption that is fetched by reflection from another assembly. Settings are saved through
 * GetObjectData and restored by the serialization constructor, which rebuilds the chart, the
 * binding and the title in a fixed order. A property table built by reflection feeds a property
 * grid, and a context menu raises events for binding and attribute details.
 */
#define DEBUG

using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using PerpetuumSoft.Framework.Drawing;
using PerpetuumSoft.Framework.Data;
using PerpetuumSoft.Charts.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Charts;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.DashBoardControlsLibrary.TypeConverters;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
	/// <summary>
	/// Together with ISerializable, the formatter calls GetObjectData to save and the
	/// (SerializationInfo, StreamingContext) constructor to restore, so the keys used in both
	/// places must match.
	/// </summary>
	[Serializable]
	public class LineChartControl : System.Windows.Forms.UserControl,IDashBoardControl, ISerializable
	{
		/// <summary>
		/// _type and _miHeaderInfo hold the reflected header-text type and its GetHeaderString
		/// method, which the constructors use to fetch the not-bound caption.
		/// </summary>
		private System.Type _type;
		private System.Reflection.MethodInfo _miHeaderInfo;

		/// <summary>
		/// Raised only by the "Add Binding" menu item, which only the default constructor's popup
		/// handler offers.
		/// </summary>
		public event System.EventHandler AddBindingCalled;
		public event AttributeDetailsDel AttributeDetailsCalled;

		public PerpetuumSoft.Charts.Windows.Forms.ChartViewer chartViewer1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Kept as text and parsed with double.Parse in SetTargetValue, so it follows the current
		/// culture's number format.
		/// </summary>
		private string		_targetValue			= "0.0";
		private string		_maxValue				= "100.0";
		private string		_minValue				= "0.0";
		private string		_siteComponent			= "";
		private string		_siteComponentProperty	= "";
		private string		_modeName				= "";
		private string		_sourceObjectID			= "";
		private string		_sourceObjectName		= "";
		private string		_sourceProperty			= "";
		private DashboardLink _link					= new DashboardLink();
		
		private int			_labelHeight			= 23;
		private double		_originalHeight			= 0.0;
		private double		_originalWidth			= 0.0;
		private System.Reflection.Assembly		_assembly = null;
		/// <summary>
		/// Caption shown when the title has nothing bound; it stays empty if the header lookup
		/// returns null.
		/// </summary>
		private System.String	_strNotBound = "";

		private ArrayList _arrListDataSource = new ArrayList();
		/// <summary>
		/// X coordinate for the next point. It rises after each successful append and is never
		/// reset, so X keeps growing while the window slides.
		/// </summary>
		private int _pointIndex = 0;

		private PropertyTable _pt = new PropertyTable();

		public LineChartControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();		
			
			// Runs before the Points1 list is registered below, so no point can be added yet and
			// SetTargetValue's catch absorbs the failure.
			SetTargetValue();
			SetPropertyTable();

			ContextMenu cm = new ContextMenu();
			this.ContextMenu = cm;
			// This popup offers Add Binding and Show Attribute Details, while the deserialization
			// constructor wires contMenu1_Popup, which offers only the details item.
			cm.Popup += new EventHandler(contMenu_Popup);

			// Assembly.Load throws if the assembly cannot be found, which aborts construction of
			// the control.
			_assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
			_type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
			// Getting the method info of the function which this class will invoke
			_miHeaderInfo	= _type.GetMethod("GetHeaderString");

			if(_miHeaderInfo!=null)
			{
				Object[] args1 = new Object[1];
				args1[0] = "SID_NOT_BOUND"; 
				Object res = _miHeaderInfo.Invoke("",args1);
				_strNotBound = (res == null)? "":res.ToString();	
			
				// "Title1" and "Series1" must exist in the chart definition loaded in
				// InitializeComponent, because the as casts give null otherwise.
				Title title = (chartViewer1.Chart.GetObject("Title1") as Title);
				title.Text = _strNotBound;
			}

			ArrayList localList = new ArrayList();
			Series series1 = (chartViewer1.Chart.GetObject("Series1") as Series);
			series1.DataSource = "Points1";
			
			// The series is bound by name to an empty list, and SetTargetValue later finds this
			// same list through GetByName and appends to it.
			chartViewer1.DataSources.Add(
				new ChartDataSource(localList, "Points1"));
			chartViewer1.Reload();

			
		}

		public LineChartControl(SerializationInfo info, StreamingContext context)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			SetTargetValue();

			SetPropertyTable();
			 
			ContextMenu cm = new ContextMenu();
			this.ContextMenu = cm;
			cm.Popup += new EventHandler(contMenu1_Popup);

			_assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
			_type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
			// Getting the method info of the function which this class will invoke
			_miHeaderInfo	= _type.GetMethod("GetHeaderString");

			if(_miHeaderInfo!=null)
			{
				Object[] args1 = new Object[1];
				args1[0] = "SID_NOT_BOUND"; 
				Object res = _miHeaderInfo.Invoke("",args1);
				_strNotBound = (res == null)? "":res.ToString();
				Title title = (chartViewer1.Chart.GetObject("Title1") as Title);
				title.Text = _strNotBound;
			}
			// Restored before the title and series are touched again, so the SourceItem setter and
			// the Points1 binding below act on the chart loaded from the saved stream.
			chartViewer1.ChartStream		= info.GetString("ChartStream");
			// Order matters: SourceItem resets the title, then Attribute and ModeName rebuild it
			// with "/" and their values, giving for example "Pump/Speed/Auto".
			this.SourceItem					= info.GetString("SiteComponent");
			this.Attribute					= info.GetString("SiteComponentProperty");
			this.ModeName					= info.GetString("ModeName");
			this.SourceObjectID				= info.GetString("SourceObjectID");
			this.SourceObjectName			= info.GetString("SourceObjectName");
			this.SourceProperty				= info.GetString("SourceProperty");
			// A null saved value leaves Link null instead of the default instance created by the
			// field initializer.
			this.Link						= info.GetValue("Link", typeof(DashboardLink)) as DashboardLink;

			// The list starts empty, so a restored control shows no points until TargetValue is
			// set again.
			ArrayList localList = new ArrayList();
			Series series1 = (chartViewer1.Chart.GetObject("Series1") as Series);
			series1.DataSource = "Points1";
			chartViewer1.DataSources.Add(
				new ChartDataSource(localList, "Points1"));
			chartViewer1.Reload();

		}
		#region Properties
		[Browsable(false)]
		public string TargetValue
		{
			get{
				return _targetValue;
			}
			set{
				_targetValue=value;
				SetTargetValue();
			}
		}

		public string MaxValue
		{
			get{
				return _maxValue;
			}
			set{
				_maxValue=value;
				SetMaxValue();
			}
		}


		public string MinValue
		{
			get{
				return _minValue;
			}
			set{
				_minValue=value;
				SetMinValue();
			}
		}
	
		/// <summary>
		/// On its own this shows just the item name; setting Attribute or ModeName afterwards
		/// replaces it with the combined text.
		/// </summary>
		public string SourceItem
		{
			get{
				return _siteComponent;
			}
			set{
				_siteComponent = value;
                Title title = (chartViewer1.Chart.GetObject("Title1") as Title);

				if(_siteComponent== null || _siteComponent.Trim()=="")
				{
					title.Text = _strNotBound;
				}
				else
				{
					title.Text = _siteComponent;
				}
			}
		}
		public string Attribute
		{
			get{
				return _siteComponentProperty;
			}
			set{
				_siteComponentProperty = value;
				Title title = (chartViewer1.Chart.GetObject("Title1") as Title);
				if(_siteComponentProperty== null || _siteComponentProperty.Trim()=="")
				{
					title.Text = _strNotBound;
				}
				else
				{
					// Rebuilds the title from the source item, attribute and mode.
					title.Text = BuildTitleText();
				}
			}
		}
		public string ModeName
		{
			get{
				return _modeName;
			}
			set{
				_modeName = value;
				Title title = (chartViewer1.Chart.GetObject("Title1") as Title);
				// Clearing the mode shows the not-bound caption, while a non-empty mode rebuilds
				// the full title.
				if(_modeName== null || _modeName.Trim()=="")
				{
					title.Text = _strNotBound;
				}
				else
				{
					title.Text = BuildTitleText();
				}
			}
		}

		/// <summary>
		/// Example: item "Pump", attribute "Speed" and no mode give "Pump/Speed". An empty item
		/// with attribute "Speed" gives the not-bound caption followed by "/Speed".
		/// </summary>
		private string BuildTitleText()
		{
			if(_siteComponentProperty == null || _siteComponentProperty.Trim()=="")
				return _strNotBound;
			string text = (_siteComponent == null || _siteComponent.Trim()=="") ? _strNotBound : _siteComponent;
			text = text + "/" + _siteComponentProperty;
			if(_modeName != null && _modeName.Trim()!="")
				text = text + "/" + _modeName;
			return text;
		}
		[Browsable(false)]
		public string SourceObjectID
		{
			get{
				return _sourceObjectID;
			}
			set{
				_sourceObjectID = value;
			}
		}
		[Browsable(false)]
		public string SourceObjectName
		{
			get{
				return _sourceObjectName;
			}
			set{
				_sourceObjectName = value;
			}
		}
		[Browsable(false)]
		public string SourceProperty
		{
			get{
				return _sourceProperty;
			}
			set{
				_sourceProperty = value;
			}
		}
		
		public DashboardLink Link
		{
			get
			{
				return _link;
			}
			set
			{
				_link = value;
			}
		}
		#endregion
		
		#region SetProperties
		private void SetTargetValue()
		{
			try
			{
				// A missing or non-ArrayList source, or unparsable text, throws before the append,
				// so the list and _pointIndex stay unchanged.
				ChartDataSource cds = chartViewer1.DataSources.GetByName("Points1");
				ArrayList arrList = cds.DataSource as ArrayList;
				
				double iVal			= double.Parse(_targetValue);
				// Keeps a sliding window of at most four points. With four present, the oldest is
				// dropped first, so after values at X 0 to 4 the list holds X 1 to 4.
				if(arrList.Count > 3)
				{
					arrList.RemoveAt(0);
				}

				// Each value is plotted at its place in the order the values came (X) with the value
				// itself (Y), so 42.9 after two earlier values plots as (2, 42.9).
				arrList.Add(new PointF(_pointIndex++,(float)iVal));
		
				this.chartViewer1.Reload();
			}
			catch
			{
			}

		}

		private void SetMaxValue()
		{
			//setMaxValue in case of line chart does not make any sense so there is no need to handle this.
		}

		private void SetMinValue()
		{
			//setMinValue in case of line chart does not make any sense so there is no need to handle this.
		}
		#endregion
		

		#region PropertyGrid
		/// <summary>
		/// Lists only public instance properties declared on this class and skips those marked
		/// Browsable(false). The grid therefore shows MaxValue, MinValue, SourceItem, Attribute,
		/// ModeName and Link.
		/// </summary>
		public void SetPropertyTable()
		{
			try
			{
				// Cleared first so that repeated calls do not duplicate entries.
				this.PT.Properties.Clear();

				PropertyInfo[] pInfo = this.GetType().GetProperties(BindingFlags.DeclaredOnly|BindingFlags.Instance|BindingFlags.Public);

				foreach(PropertyInfo p in pInfo)
				{

					BrowsableAttribute[] bAttr = 
						p.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false) as BrowsableAttribute[];
					if(bAttr.Length>0)
					{
						if(!bAttr[0].Browsable)
							continue;
					}
					if(p.Name=="Link")
					{
						// Link gets its own category and LinkTypeConverter, which offers a fixed
						// list of links and maps a chosen name back to the DashboardLink with that
						// name, or to null if none matches.
						this.PT.Properties.Add(new PropertySpec(p.Name, p.PropertyType, "Link", "Select the Link for the Symbol", null, "", typeof(LinkTypeConverter),this));
					}
					else
					{
						this.PT.Properties.Add(new PropertySpec(p.Name, p.PropertyType, "General\tProperties", "General Properties", null, "","",this));
	
					}
				}
			}
			catch (Exception ex)
			{
			
				// Reports the failure through Debug.Assert, which is compiled in because of the
				// DEBUG define at the top of the file.
				Debug.Assert(false,ex.Message);
			}
	
		}
		
		[Browsable(false)]
		public PropertyTable PT
		{
			get 
			{
				return _pt;
			}
			set 
			{
				try
				{
				_pt = value;
				}
				catch (Exception ex)
				{
					Debug.Assert(false,ex.Message);
				}
			}
		}
		#endregion

		/// <summary>
		/// Both size hooks return 0 for width and height.
		/// </summary>
		public float GetControlWidth()
		{
			// For Manual Control Resize
			return 0;
		}

		public float GetControlHeight()
		{
			// For Manual Control Resize
				return 0;
		
		}

		# region IDashBoardControl Members

		// Methods
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keys match those read by the deserialization constructor. An exception is swallowed,
			// so the values added before it are kept and the later ones are missing.
			try
			{
				info.AddValue("ChartStream",	chartViewer1.ChartStream);
				info.AddValue("SiteComponent",	this.SourceItem);
				info.AddValue("SiteComponentProperty",	this.Attribute);
				info.AddValue("ModeName",	this.ModeName);
				info.AddValue("SourceObjectID",	this.SourceObjectID);
				info.AddValue("SourceObjectName",	this.SourceObjectName);
				info.AddValue("SourceProperty",	this.SourceProperty);
				info.AddValue("Link",	this.Link);
			}
			catch
			{}
		}
		#endregion

		private void chartViewer1_Click(object sender, System.EventArgs e)
		{
			// The chart viewer fills the control and receives the clicks, so forwarding raises the
			// control's own Click for its subscribers.
			this.OnClick(e);
		}
		private void contMenu_Popup(object sender , EventArgs e)
		{
			ContextMenu menu	= sender as ContextMenu;
			// Items are rebuilt on every popup so they do not pile up across openings.
			menu.MenuItems.Clear();
				MenuItem opt	= new MenuItem("Add Binding", new EventHandler(addBinding_Click));
				menu.MenuItems.Add(opt);
				MenuItem opt1	= new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
				menu.MenuItems.Add(opt1);
		}

		private void contMenu1_Popup(object sender , EventArgs e)
		{
			ContextMenu menu	= sender as ContextMenu;
			menu.MenuItems.Clear();
				MenuItem opt1	= new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
				menu.MenuItems.Add(opt1);

		}

		private void addBinding_Click(Object sender, EventArgs e)
		{
			if (AddBindingCalled != null) AddBindingCalled(this, new EventArgs());
		}

		private void attributeDetails_Click(Object sender, EventArgs e)
		{
			AttributeDetailsEventArgs aDetails   = new AttributeDetailsEventArgs();
			// Subscribers identify the attribute through SourceObjectID, which is passed as
			// SiteCompPropValID.
			aDetails.SiteCompPropValID						= this.SourceObjectID;
			if (AttributeDetailsCalled != null) AttributeDetailsCalled(this, aDetails);
		}

		private void LineChartControl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
		}

		private void LineChartControl_Resize(object sender, System.EventArgs e)
		{
			Control c = (Control)sender;
			// Forces a square by matching height to width, so 174x94 becomes 174x174. The nested
			// Resize this triggers sees equal sides and stops.
			if(c.Size.Height != c.Size.Width)
				c.Size = new Size(c.Size.Width, c.Size.Width);
		}

		private void chartViewer1_DoubleClick(object sender, System.EventArgs e)
		{
			this.OnDoubleClick(e);
		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Loads the chart definition from resources, and the Title1 and Series1 objects looked up
		/// elsewhere come from it.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LineChartControl));
			this.chartViewer1 = new PerpetuumSoft.Charts.Windows.Forms.ChartViewer();
			this.SuspendLayout();
			// 
			// chartViewer1
			// 
			this.chartViewer1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.chartViewer1.ChartStream = ((string)(resources.GetObject("chartViewer1.ChartStream")));
			this.chartViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartViewer1.Location = new System.Drawing.Point(0, 0);
			this.chartViewer1.Name = "chartViewer1";
			this.chartViewer1.Size = new System.Drawing.Size(174, 94);
			this.chartViewer1.StringRegKey = "{REGISTRATION-KEY-PLACEHOLDER}";
			this.chartViewer1.TabIndex = 0;
			this.chartViewer1.ToolBarVisible = false;
			this.chartViewer1.DoubleClick += new System.EventHandler(this.chartViewer1_DoubleClick);
			this.chartViewer1.Click += new System.EventHandler(this.chartViewer1_Click);
			// 
			// LineChartControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Controls.Add(this.chartViewer1);
			this.Name = "LineChartControl";
			this.Size = new System.Drawing.Size(174, 94);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.LineChartControl_Layout);
			this.Resize += new System.EventHandler(this.LineChartControl_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
