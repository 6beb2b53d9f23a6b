/*
 * A Windows Forms user control that wraps one indicator widget drawing a small gauge, and finds
 * the gauge's parts (slider, scale, needle, circles, labels) by name in the widget's instrument.
 * Target, maximum and minimum are held as text and parsed into the slider and scale; the needle
 * switches between the "HotValue" and "Needle" styles by comparing the slider value with HotValue.
 * Both constructors fetch a not-bound caption through reflection and then build the property table
 * from the gauge parts and the control's own browsable properties. Resizes rescale the gauge by
 * the ratio of new to previous height. Binding data and the instrument stream round-trip through
 * ISerializable, and the restoring constructor offers a smaller context menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Framework.Drawing;
using Label = PerpetuumSoft.Instrumentation.Model.Label;
using System.Runtime.Serialization;
using Valnoria.LightRidge.DashBoardControlsLibrary.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using System.Reflection;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
	/// <summary>
	/// Control for Panel Meter.
	/// </summary>
	[Serializable()]
	public class SmallMeterControl : System.Windows.Forms.UserControl,IDashBoardControl,ISerializable
	{
		#region Interface Implementation

		// To suppress defualt values for properties in object inspector
		private const int DefaultSMeter = 12;
		/// <summary>
		/// Used by InitializeComponent as the starting width of both the widget and the control,
		/// with a height of 126.
		/// </summary>
		private const int DefaultSMeterControlNode = 97;
		#endregion

		/// <summary>
		/// These three values are kept as text and parsed only when pushed into the instrument.
		/// Unparsable text leaves the instrument as it was, while the field and its property still
		/// return the new text.
		/// </summary>
		private string _targetValue = "0.0";
		private string _maxValue = "100.0";
		private string _minValue = "0.0";
		private string _siteComponent = "";
		private string _siteComponentProperty = "";
		private string _modeName = "";
		private string _sourceObjectID = "";
		private string _sourceObjectName = "";
		private string _sourceProperty = "";
		/// <summary>
		/// Threshold for the needle style: a slider value at or above it selects "HotValue". It
		/// starts at 0, so any value of 0 or more counts as hot until it is set.
		/// </summary>
		private double _hotValue;
		private DashboardLink _link = new DashboardLink();
		// For Binding After Handler raise
		private bool _bFlag = false;
		// For PropertyTable confiburation
		private PropertyTable _pt = new PropertyTable();

		// Original Height and Width of indicator
		private double _originalHeight = 0d;
		private double _originalWidth = 0d;
	
		// Header Dispatcher declaration
		Assembly _assembly = null;
		Type _type = null;
		MethodInfo _miHeaderInfo = null;

		// Text shown when not bound to an attribute
		private string _strNotBound = "";
		/// <summary>
		/// Baseline for the Resize handler. Only the height drives scaling; a height of 0 means no
		/// baseline has been taken yet.
		/// </summary>
		private float _oldWidth;
		private float _oldHeight;

		/// <summary>
		/// Every gauge part is looked up by name from this widget's instrument. Lookups outside try
		/// blocks assume the loaded stream contains those names.
		/// </summary>
		public PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget indicatorWidget1;
		private System.ComponentModel.IContainer components = null;

		#region Constructor
		/// <summary>
		/// InitializeComponent must run first because it creates indicatorWidget1, which every
		/// later step reads.
		/// </summary>
		public SmallMeterControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			_originalHeight = indicatorWidget1.Size.Height;
			_originalWidth = indicatorWidget1.Size.Width;
			// Pushes "0.0" onto the slider. HotValue is still 0, so the needle starts in the
			// "HotValue" style because 0 >= 0.
			SetTargetValue();
		
			// We Say to use Reflection while showing properties in Object Inspector
			SetPropertyTable();
			// The menu items are rebuilt on each popup, so this menu starts empty.
			ContextMenu ctx = new ContextMenu();
			ContextMenu = ctx;
			ctx.Popup += new EventHandler(contMenu_Popup);
			// To Get "Header Text"
			_assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
			_type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
			_miHeaderInfo = _type.GetMethod("GetHeaderString");
			if (_miHeaderInfo != null)
			{
				object[] args = new object[1];
				args[0] = "SID_NOT_BOUND";
				// A single key argument is passed. A null result becomes an empty string, so
				// Label2 never gets null text.
				object header = _miHeaderInfo.Invoke("", args);
				_strNotBound = ((header) == null ? "" : header.ToString());
				// Label2 shows the bound attribute name or the not-bound text. The Attribute
				// setter rewrites it later.
				Label lbl = (Label)indicatorWidget1.Instrument.GetObject("Label2");
				lbl.Text = _strNotBound; 
			}
			// Seeds the height baseline from the designer height of 126, so a later resize to 252
			// scales the gauge by 2. _oldWidth stays 0 until the first scaling resize.
			_oldHeight = this.Size.Height;
			Ticks ticks = (Ticks)indicatorWidget1.Instrument.GetObject("Ticks1");
			ticks.RecalculateAll = true;
		}
		#endregion
		
		#region Constructor Called on deserialization
		/// <summary>
		/// Restored meters use contMenu1_Popup, so they offer "Show Attribute Details" but not "Add
		/// Binding". SetTargetValue is not called here; the slider keeps whatever the restored
		/// stream holds.
		/// </summary>
		public SmallMeterControl(SerializationInfo info,StreamingContext context)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			_originalHeight = indicatorWidget1.Size.Height;
			_originalWidth = indicatorWidget1.Size.Width;
			ContextMenu ctx  = new ContextMenu();
			ContextMenu = ctx;
			ctx.Popup += new EventHandler(contMenu1_Popup);
			// To Get "Header Text"
			_assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
			_type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
			_miHeaderInfo = _type.GetMethod("GetHeaderString");
			if (_miHeaderInfo != null)
			{
				object[] args = new object[1];
				args[0] = "SID_NOT_BOUND";
				object header = _miHeaderInfo.Invoke("", args);
				_strNotBound = ((header) == null ? "" : header.ToString());
				Label lbl = (Label)indicatorWidget1.Instrument.GetObject("Label2");
				lbl.Text = _strNotBound; 
			}
			// The stream is loaded before the property setters. That way Attribute writes Label2
			// in the restored instrument, and HotValue compares against the restored slider value.
			indicatorWidget1.InstrumentationStream = info.GetString("InstruStream");
			SourceItem = info.GetString("SiteComponent");
			Attribute = info.GetString("SiteComponentProperty");
			ModeName = info.GetString("ModeName");
			SourceObjectID = info.GetString("SourceObjectID");
			SourceObjectName = info.GetString("SourceObjectName");
			SourceProperty = info.GetString("SourceProperty");
			HotValue = info.GetDouble("HotValue");
			// Because of `as`, Link becomes null if the stored value is not a DashboardLink.
			Link = info.GetValue("Link",typeof(DashboardLink)) as DashboardLink;
			// No resize baseline yet: the saved stream is already scaled to the size this meter is
			// next given.
			_oldHeight = 0;
			// Runs after the stream is loaded, so the property table captures the restored parts'
			// current values.
			SetPropertyTable();
		}
		#endregion

		#region set get properties definition


		//To set slider
		[Browsable(false)]
		public string TargetValue
		{
			set 
			{
				// The field is stored first so that SetTargetValue parses the new text. For
				// example, "" puts 0 on the slider, "42.5" puts 42.5, and "abc" leaves the slider
				// unchanged.
				_targetValue = value;
				SetTargetValue();
			}
			get{ return _targetValue;}
		}
		
		//To set Maximum
		public string MaxValue
		{
			set 
			{
				// If the text cannot be parsed, Scale1's maximum is left as it was.
				_maxValue = value;
				SetMaxValue();
			}
			get{ return _maxValue;}
		}

		//To set Minimum
		public string MinValue
		{
			set 
			{
				_minValue = value;
				SetMinValue();
			}
			get{ return _minValue;}
		}

		//To set Site Component
		public string SourceItem
		{
			// Only stored here. It is written to and read from the serialized data under the key
			// "SiteComponent".
			set	{ _siteComponent = value;	}
			get	{ return _siteComponent; }
		}

		//To set Site Component Property
		public string Attribute
		{
			set
			{
				_siteComponentProperty = value;
				Label lbl = (Label)indicatorWidget1.Instrument.GetObject("Label2");
				// Stretches Label2 to the full instrument width, keeping its height, before the
				// text changes. Both sizes pass through Convert.ToInt16, which rounds fractions.
				lbl.Size = new Vector(new Size((int)(Convert.ToInt16(lbl.Parent.Instrument.Size.Width)),(int)(Convert.ToInt16(lbl.Size.Height))));
				// Null, empty or whitespace-only text shows the not-bound caption instead of the
				// attribute name.
				if(_siteComponentProperty == null || _siteComponentProperty.Trim() == "")
				{
					lbl.Text = _strNotBound; 
				}
				else
				{
					lbl.Text =_siteComponentProperty;
				}
			}
			get	{ return _siteComponentProperty; }
		}

		//To set  ModeName
		public string ModeName
		{
			set	{ _modeName = value;	}
			get	{ return _modeName; }
		}

		//To set  SourceObjectID
		[Browsable(false)]
		public string SourceObjectID
		{
			set	{ _sourceObjectID = value;	}
			get	{ return _sourceObjectID; }
		}

		//To set  Source Object Name
		[Browsable(false)]
		public string SourceObjectName
		{
			set	{ _sourceObjectName = value;	}
			get	{ return _sourceObjectName; }
		}

		//To set  Source Property
		[Browsable(false)]
		public string SourceProperty
		{
			set	{ _sourceProperty = value;	}
			get	{ return _sourceProperty; }
		}

		//Hot Value
		public double  HotValue
		{
			set	
			{
				// The new threshold is checked against the current slider value. With the slider
				// at 80, a HotValue of 75 gives "HotValue" and a HotValue of 90 gives "Needle".
				// Errors while styling the needle are swallowed.
				_hotValue = value;
				Slider slider = (Slider)indicatorWidget1.Instrument.GetObject("Slider1");
				try
				{
					Needle needle = (Needle)indicatorWidget1.Instrument.GetObject("Needle1");
					if(slider.Value >= HotValue) 
						needle.Style = "HotValue";
					else
						needle.Style = "Needle";

				}
				catch
				{
				}

			}
			get	{ return _hotValue; }
		}

		/// <summary>
		/// A plain property. SetPropertyTable gives it its own category and LinkTypeConverter.
		/// </summary>
		public DashboardLink Link
		{
			get{return _link;}
			set{ _link = value; }
		}

		#endregion
	
		#region methods to set Values
		/// <summary>
		/// Empty or whitespace text counts as 0. Otherwise double.Parse uses the current culture.
		/// If parsing fails, the exception skips both the slider update and the needle restyle.
		/// </summary>
		private void SetTargetValue()
		{
			Slider slider = (Slider)indicatorWidget1.Instrument.GetObject("Slider1");
			try
			{
				double val = 0;
				if(_targetValue != null && _targetValue.Trim() != "")
				{
					val = double.Parse(_targetValue);
				}
				slider.Value =  val;
				Needle needle = (Needle)indicatorWidget1.Instrument.GetObject("Needle1");
				if(val >= HotValue) 
					needle.Style = "HotValue";
				else
					needle.Style = "Needle";
			}
			catch
			{
			}
		}
		
		private void SetMaxValue()
		{
			Scale scale = (Scale)indicatorWidget1.Instrument.GetObject("Scale1");
			try
			{
				scale.Maximum = double.Parse(_maxValue);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Mirrors SetMaxValue for Scale1's minimum.
		/// </summary>
		private void SetMinValue()
		{
			Scale scale = (Scale)indicatorWidget1.Instrument.GetObject("Scale1");
			try
			{
				scale.Minimum= double.Parse(_minValue);
			}
			catch
			{
			}
		}
		#endregion

		#region Attach Properties to Object Inspector
		/// <summary>
		/// Clears and rebuilds the table. For Circle1, Circle2, Circle3 and Needle1, each property
		/// whose type is serializable is added with its current value, in a category named after
		/// the part. The control's own properties follow. Any exception stops the rebuild partway,
		/// leaving a partial table, and asserts in debug builds.
		/// </summary>
		public void SetPropertyTable()
		{
			try
			{
			
				// Clear the Property Inspector
				PT.Properties.Clear();
				// Get OilCircle Object
				Circle circle = (Circle)indicatorWidget1.Instrument.GetObject("Circle1");
				// Get all the Properties of OilCircle object
				PropertyInfo[] arrProps = (circle.GetType()).GetProperties();
				foreach(PropertyInfo pInfo in arrProps)
				{
					if(pInfo.PropertyType.IsSerializable)
						PT.Properties.Add(new PropertySpec(pInfo.Name,pInfo.PropertyType,"Circle1","Circle1 Properties",pInfo.GetValue(circle,null),"","",pInfo.Name));
				}

				// Do the same process for all object 


				circle = (Circle)indicatorWidget1.Instrument.GetObject("Circle2");
				arrProps = circle.GetType().GetProperties();
				foreach(PropertyInfo pInfo in arrProps)
				{
					if(pInfo.PropertyType.IsSerializable)
						PT.Properties.Add(new PropertySpec(pInfo.Name,pInfo.PropertyType,"Circle2","Circle2 Properties",pInfo.GetValue(circle,null),"","",pInfo.Name));
				}


				circle = (Circle)indicatorWidget1.Instrument.GetObject("Circle3");
				arrProps = circle.GetType().GetProperties();
				foreach(PropertyInfo pInfo in arrProps)
				{
					if(pInfo.PropertyType.IsSerializable)
						PT.Properties.Add(new PropertySpec(pInfo.Name,pInfo.PropertyType,"Circle3","Circle3 Properties",pInfo.GetValue(circle,null),"","",pInfo.Name));
				}



				Needle needle = (Needle)indicatorWidget1.Instrument.GetObject("Needle1");
				arrProps = needle.GetType().GetProperties();
				foreach(PropertyInfo pInfo in arrProps)
				{
					if(pInfo.PropertyType.IsSerializable)
						PT.Properties.Add(new PropertySpec(pInfo.Name,pInfo.PropertyType,"Needle1","Needle1 Properties",pInfo.GetValue(needle,null),"","",pInfo.Name));
				}

				// DeclaredOnly keeps inherited UserControl properties out. The Browsable(false)
				// ones are then skipped, so TargetValue, SourceObjectID, SourceObjectName,
				// SourceProperty and PT are hidden.
				arrProps = this.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);

				foreach(PropertyInfo pInfo in arrProps)
				{
					// Only the first Browsable attribute is checked. A property without the
					// attribute is listed.
					BrowsableAttribute[] arrbrowsableProp = pInfo.GetCustomAttributes(typeof(BrowsableAttribute),false) as BrowsableAttribute[];
					if(arrbrowsableProp.Length>0)
					{
						if(!arrbrowsableProp[0].Browsable)
							continue;
					}

					// Link gets its own category and type converter. Every other listed property
					// goes under General Properties, with this control as its target object.
					if(pInfo.Name == "Link")
						PT.Properties.Add(new PropertySpec(pInfo.Name,pInfo.PropertyType,"Link","Select the Link for the Symbol",null,"",typeof(LinkTypeConverter),this));
					else
						PT.Properties.Add(new PropertySpec(pInfo.Name,pInfo.PropertyType,"General	Properties","General Properties",null,"","",this));
				}

			}
			catch(Exception e)
			{
				Debug.Assert(false,e.Message);
			}
		}

		#endregion

		#region Attribute Information Dialg 
		// To show Attribute Dialog
		[Browsable(false)]
		public PropertyTable PT
		{
			get { return _pt; }
			set 
			{
				try
				{
					_pt = value;
				}
				catch(Exception e)
				{
					Debug.Assert(false,e.Message);
				}
			}
		}

		
		#endregion 

		#region Control Specific Functions
		/// <summary>
		/// Both size queries return 0, whatever the control's actual size.
		/// </summary>
		public float GetControlWidth()
		{
			return 0f;
		}
		
		public float GetControlHeight()
		{
			return 0f;
		}

		private void SmallMeterControl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{

		}

		private void SmallMeterControl_Resize(object sender, System.EventArgs e)
		{

			// The handler is attached only to this control's Resize event, so sender is this
			// control.
			SmallMeterControl meter = sender as SmallMeterControl;

			Instrument ins = (Instrument) meter.indicatorWidget1.Instrument.GetObject("Instrument");
			// A restored meter has no baseline yet; the size it is first given is taken as it is.
			if(_oldHeight == 0)
			{
				_oldHeight = this.Size.Height;
				_oldWidth = this.Size.Width;
			}
			// A stored height of 1 is not used as a base, and an unchanged height causes no
			// rescale. A width-only resize never scales the instrument.
			else if(_oldHeight != 1 && this.Size.Height != _oldHeight)
			{
				// Ratio of new to previous height. For example, 126 to 189 gives 1.5, which
				// multiplies the radii, the tick and label distances and Circle3's center by 1.5.
				// Scaling compounds because each pass multiplies the current values.
				double ratio = this.Size.Height/_oldHeight;
				Circle circle1 = (Circle)meter.indicatorWidget1.Instrument.GetObject("Circle1");
				Circle circle2 = (Circle)meter.indicatorWidget1.Instrument.GetObject("Circle2");
				Circle circle3 = (Circle)meter.indicatorWidget1.Instrument.GetObject("Circle3");

				Ticks tick = (Ticks)indicatorWidget1.Instrument.GetObject("Ticks1");
				ScaleLabels labels = (ScaleLabels)indicatorWidget1.Instrument.GetObject("NumericLabels1");
				Label lblNoN = (Label)indicatorWidget1.Instrument.GetObject("Label2");
				Label lblVPT = (Label)indicatorWidget1.Instrument.GetObject("Label1");
				Needle needle = (Needle)indicatorWidget1.Instrument.GetObject("Needle1");
				// A height of 0 gives a ratio of 0, so nothing is scaled. The baseline still
				// becomes 0, so the next resize is handled like a restored meter's first.
				if(ratio != 0)
				{
					circle1.Radius = circle1.Radius * ratio;
					circle2.Radius = circle2.Radius * ratio;
					circle3.Radius = circle3.Radius * ratio;
					tick.Distance = tick.Distance * ratio;
					labels.Distance = labels.Distance * ratio;
					circle3.Center = new Vector(new SizeF((float)circle3.Center.X *(float)ratio,(float)circle3.Center.Y * (float)ratio));
					// Label1 is centered on Circle1 and Label2 is placed at Circle1's x, with its
					// own height as y. Circle1's center itself is not scaled.
					lblVPT.Center = new Size((int)(circle1.Center.X),(int)(circle1.Center.Y));
					lblNoN.Center = new Size((int)(circle1.Center.X),(int)(lblNoN.Size.Height));

				}
				
				// The baseline moves only after a scaling pass, so the next ratio is taken against
				// the height just applied.
				_oldHeight = this.Size.Height;
				_oldWidth = this.Size.Width;
			}
		}
		#endregion 	
		
		
		#region  Removed Header Dispatcher
		/// <summary>
		/// The widget fills the control, so its clicks are re-raised as the control's own Click.
		/// </summary>
		private void indicatorWidget1_Click(object sender, System.EventArgs e)
		{
			OnClick(e);
		}
		
		#endregion

		#region Right Click to toggle AttributeInformation Dialog
		private void contMenu_Popup(object sender, EventArgs e)
		{
			ContextMenu ct = (ContextMenu)sender;
			// Clearing first keeps repeated popups from piling up duplicate items.
			ct.MenuItems.Clear();
			MenuItem mnuAddBinding = new MenuItem("Add Binding",new System.EventHandler(addBinding_Click));
			ct.MenuItems.Add(mnuAddBinding);
			MenuItem item = new MenuItem("Show Attribute Details",new EventHandler(attributeDetails_Click));
			ct.MenuItems.Add(item);
		}

		private void contMenu1_Popup(object sender, EventArgs e)
		{
			ContextMenu ct = (ContextMenu)sender;
			ct.MenuItems.Clear();
			MenuItem item = new MenuItem("Show Attribute Details",new EventHandler(attributeDetails_Click));
			ct.MenuItems.Add(item);
		}
		/// <summary>
		/// Raised only when there are subscribers. The handler must bind the control itself.
		/// </summary>
		private void addBinding_Click(object sender, EventArgs e)
		{
			if(AddBindingCalled != null)
				AddBindingCalled(this,new EventArgs());
		}

		// Toggle the Info Dialog 
		private void attributeDetails_Click(object sender, EventArgs e)
		{
			// The event args carry only SourceObjectID. Subscribers identify the meter through
			// sender.
			AttributeDetailsEventArgs ae = new AttributeDetailsEventArgs();
			ae.SiteCompPropValID = SourceObjectID;
			if(AttributeDetailsCalled != null)
				AttributeDetailsCalled(this,ae);
		}
		#endregion		
		
		#region Events for AddBind and Attribute Details
		
		private void indicatorWidget1_DoubleClick(object sender, System.EventArgs e)
		{
			OnDoubleClick(e);
		}

		// Event Declarartions
		
		//BindInformationDlg
		public event EventHandler AddBindingCalled;
		//AttributeDetailsDlg
		public event AttributeDetailsDel AttributeDetailsCalled;

		#endregion 

		#region ISerializable Members

		/// <summary>
		/// The keys must match those read by the deserializing constructor. An exception here is
		/// swallowed and can leave some keys unwritten, and GetString then throws on the missing
		/// key when restoring.
		/// </summary>
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			try
			{
				//add value
				info.AddValue("InstruStream", indicatorWidget1.InstrumentationStream);
				info.AddValue("SiteComponent",SourceItem);
				info.AddValue("SiteComponentProperty",Attribute);
				info.AddValue("ModeName",ModeName);
				info.AddValue("SourceObjectID",SourceObjectID);
				info.AddValue("SourceObjectName",SourceObjectName);
				info.AddValue("SourceProperty",SourceProperty);
				info.AddValue("HotValue",HotValue);
				info.AddValue("Link",Link);
			}
			catch
			{
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here. The widget goes with the child
			// controls through base.Dispose.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmallMeterControl));
			this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
			this.SuspendLayout();
			// 
			// indicatorWidget1
			// 
			this.indicatorWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
			this.indicatorWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.indicatorWidget1.HideFocusRectangle = true;
			this.indicatorWidget1.InstrumentationStream = resources.GetString("indicatorWidget1.InstrumentationStream");
			this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
			this.indicatorWidget1.Maximum = 0;
			this.indicatorWidget1.Minimum = 0;
			this.indicatorWidget1.Name = "indicatorWidget1";
			this.indicatorWidget1.Size = new System.Drawing.Size(DefaultSMeterControlNode, 126);
			this.indicatorWidget1.StringRegKey = "{CKAACZAADBAAC3AADHAAC6AACXAACDAADGAAC7AADHAAC6AADCAACZAADBAADDAADDAADGAADIAAC6AADNAAAKAACLAAB9AACMAAB4AACEAACKAACFAAB6AACOAABNAABPAABMAABMAABPAABTAA}";
			this.indicatorWidget1.TabIndex = 15;
			this.indicatorWidget1.DoubleClick += new System.EventHandler(this.indicatorWidget1_DoubleClick);
			this.indicatorWidget1.Click += new System.EventHandler(this.indicatorWidget1_Click);
			// 
			// SmallMeterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Controls.Add(this.indicatorWidget1);
			this.Name = "SmallMeterControl";
			this.Size = new System.Drawing.Size(DefaultSMeterControlNode, 126);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SmallMeterControl_Layout);
			this.Resize += new System.EventHandler(this.SmallMeterControl_Resize);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
