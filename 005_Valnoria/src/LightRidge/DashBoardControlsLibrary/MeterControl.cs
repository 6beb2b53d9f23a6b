/*
 * A WinForms user control that wraps one gauge widget and drives named parts of its instrument
 * model: Slider1 and Needle1 take the target value, Scale1 takes the range, and Label2 shows the
 * bound attribute. String values are parsed and pushed into the instrument when their setters run.
 * HotValue is a threshold that switches the needle's style. Resizing scales the circles, ticks and
 * labels by the change in height against a stored baseline. SetPropertyTable copies the gauge
 * parts' properties and the control's own visible properties into PT. GetObjectData and the
 * SerializationInfo constructor save and restore the instrument stream and binding fields under
 * matching keys.
 */
#region NameSpaces

using System;
using System.Reflection;
using PerpetuumSoft.Framework.Drawing;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using System.Diagnostics;  
using System.Windows.Forms;
using System.ComponentModel;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.DashBoardControlsLibrary.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using System.Drawing;
using System.Runtime.Serialization;
using Label = PerpetuumSoft.Instrumentation.Model.Label;

#endregion


namespace  Valnoria.LightRidge.DashBoardControlsLibrary
{
    /// <summary>
    /// MeterControl 
    /// </summary>
    [Serializable]
    public partial class  MeterControl: UserControl,IDashBoardControl,ISerializable
    {
        #region Variables

        #region Static Variables

        private const int DefaultMeter = 12;
        /// <summary>
        /// The designer uses this as the width of both the widget and the control, with a height of
        /// 134, so a new meter starts at 94 by 134.
        /// </summary>
        private const int DefaultMeterControlNode = 94;

        #endregion Static Variables

        /// <summary>
        /// The value, maximum and minimum are kept as strings and only turned into numbers by
        /// SetTargetValue, SetMaxValue and SetMinValue. A string that fails to parse stays stored
        /// while the gauge keeps its previous number.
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
        private DashboardLink _link = new DashboardLink();
        private int _labelHeight = 23;
        /// <summary>
        /// The threshold at or above which the needle gets the "HotValue" style. Its default of 0
        /// means a new meter with target "0.0" shows that style, because 0 &gt;= 0.
        /// </summary>
        private double _hotValue;
        /// <summary>
        /// Taken from the widget right after InitializeComponent, so for a new meter these hold 134
        /// and 94.
        /// </summary>
        private double _originalHeight = 0;
        private double _originalWidth = 0;
        private Type _type;
        private Assembly _assembly = null;
        /// <summary>
        /// This points to GetHeaderString on a type loaded by name from another assembly. It is
        /// used only to fetch the text for an unbound meter.
        /// </summary>
        private MethodInfo _miHeaderInfo;
        private bool _bFlag = false;
        /// <summary>
        /// The text Label2 shows while Attribute is empty. It stays "" if the method returns null
        /// or is not found.
        /// </summary>
        private string _strNotBound = "";

        /// <summary>
        /// The baseline for MeterControl_Resize. Only the height drives scaling; the width is
        /// stored alongside it.
        /// </summary>
        private float _oldWidth;
        private float _oldHeight;

        #endregion
      

        #region Constructor
        /// <summary>
        /// Builds a fresh meter. InitializeComponent has to run first, because every later step
        /// looks up parts of indicatorWidget1's instrument.
        /// </summary>
        public MeterControl()
        {
            InitializeComponent();
            _originalHeight = this.indicatorWidget1.Size.Height;
            _originalWidth = this.indicatorWidget1.Size.Width;
            // With the default "0.0" target and a HotValue of 0, this sets Slider1 to 0 and
            // Needle1 to the "HotValue" style. MaxValue and MinValue are not applied here, so
            // Scale1 keeps the limits held in the designer stream.
            SetTargetValue();
            SetPropertyTable();


            // The menu starts empty. contMenu_Popup fills it each time it opens.
            ContextMenu conMenu = new ContextMenu();
                     
            this.ContextMenu = conMenu;
            this.ContextMenu.Popup += new EventHandler(contMenu_Popup);

            // Assembly.Load throws if the named assembly can't be resolved, so a failure here
            // stops the meter from being built.
            _assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");

            if (_miHeaderInfo != null)
            {
                // The empty string is passed as the target instance, which Invoke ignores when the
                // method is static. The argument is a single string key.
                object obMethodResult = _miHeaderInfo.Invoke("", new object[] { "SID_NOT_BOUND" });
                _strNotBound = (obMethodResult == null) ? "" : Convert.ToString(obMethodResult);

                Label lblMaxRange = this.indicatorWidget1.Instrument.GetObject("Label2") as Label;
                lblMaxRange.Text = _strNotBound;
            }            

            // Sets the resize baseline to the designer height of 134. A later resize to 268
            // therefore doubles the radii.
            _oldHeight = this.Size.Height;

            Circle cir1 = this.indicatorWidget1.Instrument.GetObject("Circle1") as Circle;
            cir1.RecalculateAll = true;
        }

        /// <summary>
        /// Restores a saved meter. The instrument stream is loaded first, so the Attribute and
        /// HotValue setters act on the restored Label2, Slider1 and Needle1 rather than the
        /// designer ones. _oldHeight is cleared (a resize while building may have set it), as the
        /// saved stream is already scaled to the size the meter is next given: the first resize
        /// takes that size as its baseline.
        /// </summary>
        public MeterControl(SerializationInfo info, StreamingContext context)
        {
            InitializeComponent();
            _originalHeight = this.indicatorWidget1.Size.Height;
            _originalWidth = this.indicatorWidget1.Size.Width;
            ContextMenu conMenu = new ContextMenu();

            this.ContextMenu = conMenu;
            // A restored meter's menu offers only Show Attribute Details; Add Binding appears only
            // on meters built with the parameterless constructor.
            this.ContextMenu.Popup += new EventHandler(contMenu1_Popup);

            _assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");

            if (_miHeaderInfo != null)
            {
                object obMethodResult = _miHeaderInfo.Invoke("", new object[] { "SID_NOT_BOUND" });
                _strNotBound = (obMethodResult == null) ? "" : Convert.ToString(obMethodResult);

                Label lblMaxRange = this.indicatorWidget1.Instrument.GetObject("Label2") as Label;
                lblMaxRange.Text = _strNotBound;
            }

            this.indicatorWidget1.InstrumentationStream = info.GetString("InstruStream");
            // The keys read here must match those written in GetObjectData. TargetValue, MaxValue
            // and MinValue are not read back, so the slider and scale show what the stream holds
            // while those properties return their field defaults.
            this.SourceItem= info.GetString("SiteComponent");
            this.Attribute = info.GetString("SiteComponentProperty");
            this.ModeName = info.GetString("ModeName");

            this.SourceObjectID = info.GetString("SourceObjectID");
            this.SourceObjectName = info.GetString("SourceObjectName");
            this.SourceProperty = info.GetString("SourceProperty");
            this.HotValue = info.GetDouble("HotValue");
            this.Link = info.GetValue("Link", typeof(DashboardLink)) as DashboardLink;

            _oldHeight = 0;
            // Runs after the stream and fields are restored, so PT takes its values from the
            // restored circles and needle.
            this.SetPropertyTable();
         
        }




        #endregion Constructor

        #region Property Members

        //For casting.
        [Browsable(false)]
        public string TargetValue
        {
            get
            {
                return _targetValue; 
            }
            set 
            { 
                // The string is stored before it is applied, so TargetValue returns exactly what
                // was set even when parsing it fails.
                _targetValue = value;
                SetTargetValue();
            }
        }


        public string MaxValue
        {
            get 
            {
                return _maxValue;
            }
            // Setting "250" makes Scale1.Maximum 250. Setting "abc" leaves the scale at its old
            // maximum while MaxValue returns "abc".
            set
            {
                _maxValue = value;
                SetMaxValue();
            }
        }

        public string MinValue
        {
            get 
            {
                return _minValue;  
            }
            // Works like MaxValue but for Scale1.Minimum. Neither setter checks that the minimum
            // stays below the maximum.
            set
            {
                _minValue = value;
                SetMinValue();
            }
        }

        public string SourceItem
        {
            get
            {
                return _siteComponent;
            }
            // Only stored. It is saved under the "SiteComponent" key and is not shown on the
            // gauge.
            set
            {
                _siteComponent = value;               
            }
        }

        public string Attribute
        {
            get
            {
                return _siteComponentProperty;
            }
            // Besides storing the value, this rewrites Label2 so the meter shows which attribute
            // it is bound to.
            set
            {
                _siteComponentProperty = value;
                Label lblCurrVal = this.indicatorWidget1.Instrument.GetObject("Label2") as Label;
                // Stretches Label2 across the whole instrument width and keeps its height.
                // Convert.ToInt16 throws for widths over 32767.
                lblCurrVal.Size = new Vector(new Size(Convert.ToInt16(lblCurrVal.Parent.Instrument.Size.Width), Convert.ToInt16(lblCurrVal.Size.Height)));
                // Null, empty or whitespace-only values such as "  " show the not-bound text;
                // anything else is shown as it is.
                if (_siteComponentProperty == null || !(_siteComponentProperty.Trim() != ""))
                {
                    lblCurrVal.Text = _strNotBound;
                }
                else
                {
                    lblCurrVal.Text = _siteComponentProperty;
                }
            }
        }

        public string ModeName
        {
            get
            {
                return _modeName;
            }
            set
            {
                _modeName = value;              
            }
        }

        [Browsable(false)]
        public string SourceObjectID
        {
            get
            {
                return _sourceObjectID;
            }
            set
            {
                _sourceObjectID = value;
            }
        }

        [Browsable(false)]
        public string SourceObjectName
        {
            get
            {
                return _sourceObjectName;
            }
            set
            {
                _sourceObjectName = value;
            }
        }

        [Browsable(false)]
        public string SourceProperty
        {
            get
            {
                return _sourceProperty;
            }
            set
            {
                _sourceProperty = value;
            }
        }

        public double HotValue
        {
            get
            {
                return _hotValue;
            }
            // The needle style is re-evaluated against the slider's current value. For example, a
            // slider at 75 gives "Needle" for a HotValue of 80 and "HotValue" for 70.
            set
            {
                _hotValue = value;

                Slider sld1 = this.indicatorWidget1.Instrument.GetObject("Slider1") as Slider;
                // Slider1 is looked up before the try but used inside it, so a missing Slider1 or
                // Needle1 is swallowed and the style stays unchanged.
                try
                {
                    Needle ne1 = this.indicatorWidget1.Instrument.GetObject("Needle1") as Needle;
                    if (sld1.Value >= this.HotValue)
                        ne1.Style = "HotValue";
                    else
                        ne1.Style = "Needle";

                }
                catch
                {
                }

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


        #endregion Property Members

        #region Private Methods


        /// <summary>
        /// Turns _targetValue into the slider position and then re-applies the HotValue style. Null
        /// or blank text counts as 0.
        /// </summary>
        private void SetTargetValue()
        {                        
            Slider sld1 = this.indicatorWidget1.Instrument.GetObject("Slider1") as Slider;
            try
            {
                double iValue = 0;
                if (_targetValue != null && _targetValue.Trim() != "")
                {
                    // double.Parse uses the current culture's number format. "42.5" gives 42.5
                    // where the decimal separator is a point; an unparseable string jumps to the
                    // empty catch and the slider does not move.
                    iValue = double.Parse(_targetValue);
                }
                sld1.Value = iValue;

                Needle ne1 = this.indicatorWidget1.Instrument.GetObject("Needle1") as Needle;
                // Uses the same rule as the HotValue setter, so the style depends only on the
                // latest target and threshold, whichever was set last.
                if (iValue >= this.HotValue)
                    ne1.Style = "HotValue";
                else
                    ne1.Style = "Needle";
            }
            catch 
            {
            }
            
            
        }


        private void SetMaxValue()
        {     
            // Scale1 is looked up outside the try, so only parse or assignment errors for the
            // maximum are swallowed.
            Scale scale1 = this.indicatorWidget1.Instrument.GetObject("Scale1") as Scale;
            try
            {
                scale1.Maximum = double.Parse(_maxValue);
            }
            catch 
            {
            }                      
        }

        private void SetMinValue()
        {                       
            Scale scale1 = this.indicatorWidget1.Instrument.GetObject("Scale1") as Scale;
            try 
            {
               scale1.Minimum = double.Parse(_minValue);
            }
            catch 
            {            
            }            
        }

        #endregion Private Methods

        /// <summary>
        /// Scales the gauge parts by new height divided by old height, then makes the new size the
        /// baseline. Changes in width alone leave the gauge as it is.
        /// </summary>
        private void MeterControl_Resize(object sender, EventArgs e)
        {
            // The handler is attached only to this control's own Resize event, so me refers to
            // this same meter.
            MeterControl me =  sender as MeterControl;
                    
           	// A restored meter has no baseline yet; the size it is first given is taken as it is.
           	if (_oldHeight == 0)
           	{
           		_oldHeight = this.Size.Height;
           		_oldWidth = this.Size.Width;
           	}
           	// Skips a one height baseline to avoid dividing by a meaningless size, and skips
           	// width-only resizes.
           	else if (_oldHeight != 1 && this.Size.Height != _oldHeight)
                {
                // Size.Height is an int and _oldHeight is a double, so this divides in floating
                // point. Going from 134 to 201 gives 1.5, and a radius of 40 becomes 60.
                double height_ratio = (double)(this.Size.Height / _oldHeight);                

                	Circle cir1 = me.indicatorWidget1.Instrument.GetObject("Circle1") as Circle;
					Circle cir2 = me.indicatorWidget1.Instrument.GetObject("Circle2") as Circle;
					Circle cir3 = me.indicatorWidget1.Instrument.GetObject("Circle3") as Circle;
					Ticks Ticks1 = this.indicatorWidget1.Instrument.GetObject("Ticks1") as Ticks;
					
					ScaleLabels scalelbl1 =   this.indicatorWidget1.Instrument.GetObject("NumericLabels1") as ScaleLabels;
					
					Label lblMaxRange = this.indicatorWidget1.Instrument.GetObject("Label2") as Label;
					Label lbl1 = this.indicatorWidget1.Instrument.GetObject("Label1") as Label;
				// A height of 0 gives a ratio of 0, which would shrink every radius to 0. Scaling
				// is skipped, and since the baseline then becomes 0, the next resize only takes a
				// new baseline.
				if (height_ratio != 0)
				{
					cir1.Radius *= height_ratio;
					cir2.Radius *= height_ratio;
					cir3.Radius *= height_ratio;
					Ticks1.Distance *= height_ratio;
					scalelbl1.Distance *=  height_ratio;
					// Circle3's centre is scaled on both axes by the height ratio, so it keeps its
					// place relative to the other circles.
					cir3.Center = new Vector(new SizeF((float)(cir3.Center.X * (float) height_ratio), (float)(cir3.Center.Y) *  (float)height_ratio));
					// Label1 is re-centred on Circle1's centre, with the coordinates truncated to
					// whole numbers.
					lbl1.Center = new Vector(new Size((int)cir1.Center.X, (int)cir1.Center.Y));
					// Label2 is kept level with Circle1's centre horizontally, with its vertical
					// position set equal to its own height.
					lblMaxRange.Center = new Vector(new Size((int)cir1.Center.X, (int)lblMaxRange.Size.Height));
				}
                this._oldHeight = this.Size.Height;
                this._oldWidth = this.Size.Width;
            }
            
        }
        #region Events

        #region Double Click has been Over-ridden.

        /// <summary>
        /// The widget fills the control, so clicks land on it; this raises them again as the
        /// meter's own Click. indicatorWidget1_DoubleClick does the same for double clicks.
        /// </summary>
        private void indicatorWidget1_Click(object sender, EventArgs e)
        {           
            OnClick(e);
        }

        #endregion Double Click has been Over-ridden.

        #region ContextMenu


        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            // The items are rebuilt on every popup, and clearing first stops them from piling up
            // over repeated opens.
            cm.MenuItems.Clear();
            MenuItem add_binding = new MenuItem("Add Binding", new EventHandler(addBinding_Click));
            cm.MenuItems.Add(add_binding);

            MenuItem attributeDetails = new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
            cm.MenuItems.Add(attributeDetails);
        }

        private void contMenu1_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            cm.MenuItems.Clear();
            MenuItem attributeDetails = new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
            cm.MenuItems.Add(attributeDetails);

        }

        public event EventHandler AddBindingCalled;
        
        /// <summary>
        /// The event carries no data; handlers get the meter itself as sender.
        /// </summary>
        private void addBinding_Click(object sender, EventArgs e)
        {
            if (AddBindingCalled != null)
                AddBindingCalled(this, new EventArgs());
        }

        public event AttributeDetailsDel AttributeDetailsCalled;

        private void attributeDetails_Click(object sender, EventArgs e)
        {
            // Only SourceObjectID is passed to handlers, as SiteCompPropValID.
            AttributeDetailsEventArgs args = new AttributeDetailsEventArgs();
            args.SiteCompPropValID = this.SourceObjectID;

            if (AttributeDetailsCalled != null)
                AttributeDetailsCalled(this, args);
        }

        #endregion ContextMenu


        #endregion Events  

        #region PropertyTable

        /// <summary>
        /// Rebuilds PT from scratch. Each public property of Circle1, Circle2, Circle3 and Needle1
        /// whose type is serializable becomes a PropertySpec holding its current value at this
        /// moment. After that, the control's own public properties are added.
        /// </summary>
        public void SetPropertyTable()
        {

            try
            {
                PT.Properties.Clear();

                //Populate Circle1-3's properties
                Circle cir1 = this.indicatorWidget1.Instrument.GetObject("Circle1") as Circle;

                PropertyInfo[] propInfos = cir1.GetType().GetProperties();
                foreach (PropertyInfo propInfo in propInfos)
                {
                    if (propInfo.PropertyType.IsSerializable == false)
                        continue;
					PT.Properties.Add(new PropertySpec(propInfo.Name, propInfo.PropertyType, "Circle1", "Circle1 Properties", propInfo.GetValue(cir1, null), "", "",propInfo.Name));
				}

                Circle cir2 = this.indicatorWidget1.Instrument.GetObject("Circle2") as Circle;

                propInfos = cir2.GetType().GetProperties();
                foreach (PropertyInfo propInfo in propInfos)
                {
                    if (propInfo.PropertyType.IsSerializable == false )
                        continue;
                    PT.Properties.Add(new PropertySpec(propInfo.Name, propInfo.PropertyType, "Circle2", "Circle2 Properties", propInfo.GetValue(cir2, null), "", "",propInfo.Name));
				}

                Circle cir3 = this.indicatorWidget1.Instrument.GetObject("Circle3") as Circle;

                propInfos = cir3.GetType().GetProperties();
                foreach (PropertyInfo propInfo in propInfos)
                {
                    if (propInfo.PropertyType.IsSerializable == false )
                        continue;
                    PT.Properties.Add(new PropertySpec(propInfo.Name, propInfo.PropertyType, "Circle3", "Circle3 Properties", propInfo.GetValue(cir3, null), "", "",propInfo.Name));
				}

                Needle ndle1 = this.indicatorWidget1.Instrument.GetObject("Needle1") as Needle;

                propInfos = ndle1.GetType().GetProperties();
                foreach (PropertyInfo propInfo in propInfos)
                {
                    if (propInfo.PropertyType.IsSerializable == false ) 
                        continue;
                    PT.Properties.Add(new PropertySpec(propInfo.Name, propInfo.PropertyType, "Needle1", "Needle1 Properties", propInfo.GetValue(ndle1, null), "", "", propInfo.Name));
				}

                // DeclaredOnly limits the list to properties declared on MeterControl itself.
                // Those marked Browsable(false), namely TargetValue, SourceObjectID,
                // SourceObjectName and SourceProperty, are skipped.
                PropertyInfo[] props = this.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo prop in props)
                {
                    BrowsableAttribute[] attrs = prop.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                    if (attrs.Length > 0)
                    {
                        if (!attrs[0].Browsable)
                            continue;
                    }
                    // Link is the only property given its own category and LinkTypeConverter;
                    // every other one goes into the shared general category, bound to this
                    // control.
                    if (prop.Name == "Link")
                        PT.Properties.Add(new PropertySpec(prop.Name, prop.PropertyType, "Link", "Select the Link for the Symbol", null, "", typeof(LinkTypeConverter), this));
                    else
                        PT.Properties.Add(new PropertySpec(prop.Name, prop.PropertyType, "General\tProperties", "General Properties", null, "", "", this));
                }
            }
            catch (Exception e)
            {
                // Debug.Assert reports only in debug builds. In other builds the error is dropped,
                // and PT keeps whatever specs were added before the failure.
                Debug.Assert(false, e.Message);
            }
        }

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
                catch( Exception e)
                {
                    Debug.Assert(false, e.Message);                
                }

            }
        }

        #endregion

        #region IDashBoardControl
       
        /// <summary>
        /// Both methods report 0 whatever size the control really has.
        /// </summary>
        public float GetControlWidth()
        {
            return 0;
        }

        public float GetControlHeight()
        {
            return 0;
        }

		#endregion
        #region ISerializable Members

        /// <summary>
        /// Writes the instrument stream and binding fields under the keys that the
        /// SerializationInfo constructor reads. Any exception is swallowed, which can leave info
        /// with only the values added before it.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                info.AddValue("InstruStream", this.indicatorWidget1.InstrumentationStream);
                info.AddValue("SiteComponent", this.SourceItem);
                info.AddValue("SiteComponentProperty", this.Attribute);

                info.AddValue("ModeName", this.ModeName);
                info.AddValue("SourceObjectID", this.SourceObjectID);
                info.AddValue("SourceObjectName", this.SourceObjectName);
                info.AddValue("SourceProperty", this.SourceProperty);
                info.AddValue("HotValue", this.HotValue);

                info.AddValue("Link", this.Link);
            }
            catch
            {
            }
        }


        #endregion

        private void indicatorWidget1_DoubleClick(object sender, EventArgs e)
        {           
            OnDoubleClick(e);
        } 

        #region Private Variables
        /// <summary>
        /// Field initialisers run before the constructor body, so PT already holds a table when
        /// either constructor calls SetPropertyTable.
        /// </summary>
        private PropertyTable _pt = new PropertyTable();
       
      
        #endregion
    }
}
