/*
 * Wraps an instrumentation-library indicator widget as a dashboard thermometer gauge whose slider,
 * scale range and caption label are driven by string properties. Setting TargetValue, MaxValue or
 * MinValue parses the string and writes it into the instrument elements named "Slider1" and
 * "Scale1", while Attribute writes the caption into "Label3" or falls back to a not-bound text
 * fetched by reflection during construction. Both constructors build the widget, load that text
 * and attach a context menu whose items raise AddBindingCalled or AttributeDetailsCalled for the
 * host; only the parameterless one offers Add Binding. The binding fields round-trip through
 * ISerializable, and SetPropertyTable lists the browsable properties in the shared PropertyTable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Diagnostics;

using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.DashBoardControlsLibrary.TypeConverters;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
    /// <summary>
    /// Thermometer gauge control for the dashboard.
    /// </summary>
    [Serializable()]
    public class ThermometerControl : UserControl, IDashBoardControl, ISerializable
    {
        /// <summary>
        /// ThermometerControl_Resize pins the zoom to 0.9 at either of these two widths;
        /// DefaultTMeterControlNode is also the designer width of both the control and the widget.
        /// </summary>
        private const int DefaultTMeter = 21;
        private const int DefaultTMeterControlNode = 165;
        /// <summary>
        /// These three are kept as strings and parsed only when pushed into the instrument, so a
        /// string that fails to parse leaves the instrument's previous value in place.
        /// </summary>
        private string _targetValue = "0.0";
        private string _maxValue = "100.0";
        private string _minValue = "0.0";
        /// <summary>
        /// These fields are persisted under the stream keys SiteComponent, SiteComponentProperty,
        /// ModeName, SourceObjectID, SourceObjectName and SourceProperty; the first two are exposed
        /// as SourceItem and Attribute.
        /// </summary>
        private string _siteComponent = "";
        private string _siteComponentProperty = "";
        private string _modeName = "";
        private string _sourceObjectID = "";
        private string _sourceObjectName = "";
        private string _sourceProperty = "";
        private DashboardLink _link = new DashboardLink();
        /// <summary>
        /// _type and _miHeaderInfo hold the reflected text-lookup type and its GetHeaderString
        /// method, resolved again in each constructor.
        /// </summary>
        private System.Type _type;
        private System.Reflection.MethodInfo _miHeaderInfo;

        private int _labelHeight = 23;

        /// <summary>
        /// Set after InitializeComponent, so _originalWidth is the designer width of 165 that the
        /// resize zoom formula divides by.
        /// </summary>
        private double _originalHeight = 0;
        private double _originalWidth = 0;

        private System.Reflection.Assembly _assembly = null;
        /// <summary>
        /// Caption shown while Attribute is empty or whitespace; it stays empty if GetHeaderString
        /// is not found or returns null.
        /// </summary>
        private string _strNotBound = "";
        /// <summary>
        /// False until the first Resize has run: that first pass only recenters the caption, and
        /// later passes also rescale the instrument.
        /// </summary>
        private bool _bFlag = false;

        /// <summary>
        /// Filled by SetPropertyTable; assigning a new table through PT does not refill it.
        /// </summary>
        private PropertyTable _pt = new PropertyTable();

        private System.ComponentModel.IContainer components = null;
        public PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget indicatorWidget1;

        public ThermometerControl()
        {
            // Must run first, because every following step reads indicatorWidget1 or its
            // instrument.
            InitializeComponent();
            _originalHeight = indicatorWidget1.Size.Height;
            _originalWidth = indicatorWidget1.Size.Width;
            // Pushes the default "0.0" to the slider; MaxValue and MinValue are not pushed here,
            // so the scale keeps the range stored in the widget's instrumentation resource until
            // those setters run.
            SetTargetValue();
            SetPropertyTable();

            // The Popup handler rebuilds the items each time the menu opens.
            ContextMenu cm = new ContextMenu();
            this.ContextMenu = cm;
            cm.Popup += new EventHandler(contMenu_Popup);

            // Assembly.Load throws if the assembly cannot be found, which ends construction before
            // the caption text is read.
            _assembly = System.Reflection.Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");

            if (_miHeaderInfo != null)
            {
                object[] args = new object[1];
                args[0] = "SID_NOT_BOUND";
                // Passes the key "SID_NOT_BOUND" as the single argument; a null result becomes an
                // empty caption.
                object header = _miHeaderInfo.Invoke("", args);

                _strNotBound = ((header != null) ? header.ToString() : "");

                PerpetuumSoft.Instrumentation.Model.Label lblName = (indicatorWidget1.Instrument.GetObject("Label3")) as PerpetuumSoft.Instrumentation.Model.Label; 
                lblName.Text = _strNotBound;
            }
        }

        /// <summary>
        /// Deserialization constructor: repeats the widget and caption setup of the parameterless
        /// constructor, then restores the saved instrumentation and binding fields; its menu offers
        /// only Show Attribute Details.
        /// </summary>
        public ThermometerControl(SerializationInfo info, StreamingContext context)
        {
            InitializeComponent();
            _originalHeight = indicatorWidget1.Size.Height;
            _originalWidth  = indicatorWidget1.Size.Width;
            
            ContextMenu cm = new ContextMenu();
            this.ContextMenu = cm;
            cm.Popup += new EventHandler(contMenu1_Popup);

            _assembly       = System.Reflection.Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type           = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo   = _type.GetMethod("GetHeaderString");

            if (_miHeaderInfo != null)
            {
                object[] args = new object[1];
                args[0] = "SID_NOT_BOUND";
                object header = _miHeaderInfo.Invoke("", args);

                _strNotBound = ((header != null) ? header.ToString() : "");

                PerpetuumSoft.Instrumentation.Model.Label lblName = (indicatorWidget1.Instrument.GetObject("Label3")) as PerpetuumSoft.Instrumentation.Model.Label; 
                lblName.Text = _strNotBound;
            }

            // Applied before Attribute, whose setter looks up Label3 in the widget's instrument,
            // so the saved caption is written after the saved instrumentation is in place.
            indicatorWidget1.InstrumentationStream = info.GetString("InstruStream");
            // A saved non-empty Attribute replaces the not-bound caption set above, and an empty
            // one keeps it.
            SourceItem = info.GetString("SiteComponent");
            Attribute = info.GetString("SiteComponentProperty");
            ModeName = info.GetString("ModeName");
            SourceObjectID = info.GetString("SourceObjectID");
            SourceObjectName = info.GetString("SourceObjectName");
            SourceProperty = info.GetString("SourceProperty");
            Link = info.GetValue("Link", typeof(DashboardLink)) as DashboardLink;
            // Runs after every property the table lists has been restored.
            SetPropertyTable();
        }

        /// <summary>
        /// Controls current setting
        /// </summary>
        [Browsable(false)]
        public string TargetValue
        {
            // Browsable(false) keeps TargetValue out of SetPropertyTable; the setter moves the
            // slider at once.
            get { return _targetValue; }
            set
            {
                _targetValue = value;
                // "37.5" moves Slider1 to 37.5, an empty, whitespace or null value moves it to 0,
                // and "abc" leaves it where it was.
                SetTargetValue();
            }
        }

        /// <summary>
        /// Maximum range for Thermometer
        /// </summary>
        public string MaxValue
        {
            get { return _maxValue; }
            set
            {
                // Parsed with double.Parse under the current culture's number format, so the
                // decimal separator must match that culture.
                _maxValue = value;
                SetMaxValue();
            }
        }

        /// <summary>
        /// Minimum range for Thermometer
        /// </summary>
        public string MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                SetMinValue();
            }
        }

        /// <summary>
        /// Site Component
        /// </summary>
        public string SourceItem
        {
            // Plain storage with no effect on the display; serialized under the key SiteComponent.
            get { return _siteComponent; }
            set { _siteComponent = value; }
        }

        /// <summary>
        /// Attribute
        /// </summary>
        public string Attribute
        {
            get { return _siteComponentProperty; }
            set {
                // Widens Label3 to the full instrument width while keeping its height; both
                // numbers go through Convert.ToInt16, which rounds them and throws
                // OverflowException if they fall outside the 16-bit range.
                _siteComponentProperty = value;

                PerpetuumSoft.Instrumentation.Model.Label lblName = (indicatorWidget1.Instrument.GetObject("Label3")) as PerpetuumSoft.Instrumentation.Model.Label; 
                lblName.Size = new PerpetuumSoft.Framework.Drawing.Vector(new Size((int)Convert.ToInt16(lblName.Parent.Instrument.Size.Width), (int)Convert.ToInt16(lblName.Size.Height)));

                // Whitespace counts as unbound: "  " shows the not-bound text, and "Flow" shows
                // "Flow".
                if (_siteComponentProperty == null || _siteComponentProperty.Trim() == "")
                    lblName.Text = _strNotBound;
                else
                    lblName.Text = _siteComponentProperty;
            }
        }

        /// <summary>
        /// Mode Name
        /// </summary>
        public string ModeName
        {
            get { return _modeName; }
            set { _modeName = value; }
        }

        /// <summary>
        /// Source Object ID
        /// </summary>
        [Browsable(false)]
        public string SourceObjectID
        {
            // Hidden from the property table; attributeDetails_Click sends it to listeners as
            // SiteCompPropValID.
            get { return _sourceObjectID; }
            set { _sourceObjectID = value; }
        }

        /// <summary>
        /// Source Object Name
        /// </summary>
        [Browsable(false)]
        public string SourceObjectName
        {
            get { return _sourceObjectName; }
            set { _sourceObjectName = value; }
        }

        /// <summary>
        /// Source Property
        /// </summary>
        [Browsable(false)]
        public string SourceProperty
        {
            get { return _sourceProperty; }
            set { _sourceProperty = value; }
        }

        /// <summary>
        /// Dashboard Link
        /// </summary>
        public DashboardLink Link
        {
            // SetPropertyTable gives Link its own "Link" category and attaches LinkTypeConverter
            // to it.
            get { return _link; }
            set { _link = value; }
        }

        /// <summary>
        /// Sets the Control's current setting
        /// </summary>
        private void SetTargetValue()
        {
            // If Slider1 is missing or is not a Slider, slLoad is null and the assignment inside
            // the try fails silently, leaving nothing changed.
            PerpetuumSoft.Instrumentation.Model.Slider slLoad = (indicatorWidget1.Instrument.GetObject("Slider1")) as PerpetuumSoft.Instrumentation.Model.Slider;

            try
            {
                double targetValue = 0; // SET TO DEFAULT VALUE

                if (_targetValue != null && _targetValue.Trim() != "")
                {
                    targetValue = double.Parse(_targetValue);
                }
                slLoad.Value = targetValue;
            }
            catch { }
        }

        /// <summary>
        /// Sets the Control's maximum value
        /// </summary>
        private void SetMaxValue()
        {
            // Scale1 is fetched again on each call and is shared with SetMinValue.
            PerpetuumSoft.Instrumentation.Model.Scale scale1 = (indicatorWidget1.Instrument.GetObject("Scale1")) as PerpetuumSoft.Instrumentation.Model.Scale;

            try
            {
                // A parse failure or a missing Scale1 is swallowed, so Maximum keeps its previous
                // value.
                scale1.Maximum = double.Parse(_maxValue);
            }
            catch { }
        }

        /// <summary>
        /// Sets the Control's minimum value
        /// </summary>
        private void SetMinValue()
        {
            PerpetuumSoft.Instrumentation.Model.Scale scale1 = (indicatorWidget1.Instrument.GetObject("Scale1")) as PerpetuumSoft.Instrumentation.Model.Scale;

            try
            {
                // A parse failure or a missing Scale1 is swallowed, so Minimum keeps its previous
                // value.
                scale1.Minimum = double.Parse(_minValue);
            }
            catch { }
        }


        /// <summary>
        /// Raised when the AddBinding context menu item is clicked
        /// </summary>
        public event System.EventHandler AddBindingCalled;
        
        /// <summary>
        /// Raised when the Attribute Details context menu item is clicked
        /// </summary>
        public event AttributeDetailsDel AttributeDetailsCalled;

        #region ISerializable Members

        /// <summary>
        /// Writes exactly the keys that the deserialization constructor reads; the target, minimum
        /// and maximum strings have no keys of their own. An exception partway through leaves info
        /// holding only the keys added before it.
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
                info.AddValue("Link", this.Link);
            }
            catch { }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThermometerControl));
            this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
            this.SuspendLayout();

            // 
            // indicatorWidget1
            // 
            this.indicatorWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
            this.indicatorWidget1.Dock = DockStyle.Fill;
            this.indicatorWidget1.Enabled = false;
            this.indicatorWidget1.HideFocusRectangle = true;
            this.indicatorWidget1.InstrumentationStream = resources.GetString("indicatorWidget1.InstrumentationStream");
            this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
            this.indicatorWidget1.Maximum = 0;
            this.indicatorWidget1.Minimum = 0;
            this.indicatorWidget1.Name = "indicatorWidget1";
            this.indicatorWidget1.Size = new System.Drawing.Size(DefaultTMeterControlNode, 183);
            this.indicatorWidget1.StringRegKey = "{INSTRUMENTATION-LICENSE-KEY-PLACEHOLDER}";
            this.indicatorWidget1.TabIndex = 17;
            this.indicatorWidget1.DoubleClick += new System.EventHandler(this.indicatorWidget1_DoubleClick);
            this.indicatorWidget1.Click += new System.EventHandler(this.indicatorWidget1_Click);

            // 
            // ThermometerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.indicatorWidget1);
            this.Name = "ThermometerControl";
            this.Size = new System.Drawing.Size(DefaultTMeterControlNode, 183);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ThermometerControl_Layout);
            this.Resize += new System.EventHandler(this.ThermometerControl_Resize);
            this.ResumeLayout(false);
        }
        #endregion

        #region User Controls Events
        private void ThermometerControl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the control square and scales the instrument to it; the handler is attached only
        /// to this control's Resize, so sender is this control.
        /// </summary>
        private void ThermometerControl_Resize(object sender, System.EventArgs e)
        {
            Control resizedControl = (Control)sender;
            ThermometerControl thermometer = sender as ThermometerControl;
            
            // Instrument, Label3 and Guide1 are looked up by name on each resize.
            PerpetuumSoft.Instrumentation.Model.Instrument instrument = thermometer.indicatorWidget1.Instrument.GetObject("Instrument") as PerpetuumSoft.Instrumentation.Model.Instrument;
            PerpetuumSoft.Instrumentation.Model.Label lblName = (thermometer.indicatorWidget1.Instrument.GetObject("Label3")) as PerpetuumSoft.Instrumentation.Model.Label;
            PerpetuumSoft.Instrumentation.Model.Guide guide = (thermometer.indicatorWidget1.Instrument.GetObject("Guide1")) as PerpetuumSoft.Instrumentation.Model.Guide;

            // A 200×150 control becomes 150×150; setting Size raises Resize again, and that nested
            // call runs this whole handler before the outer call continues.
            if (resizedControl.Size.Height != resizedControl.Size.Width)
            {
                resizedControl.Size = new Size(resizedControl.Size.Height, resizedControl.Size.Height);
                // Centers the caption horizontally on Guide1's start point and keeps its vertical
                // position.
                lblName.Center = new Size((int)guide.StartPoint.X, (int)lblName.Center.Y);
            }

            if (_bFlag == false)
            {
                _bFlag = true;
                lblName.Center = new Size((int)guide.StartPoint.X, (int)lblName.Center.Y);
            }

            else
            {
                // The instrument is made 200 larger than the control in each direction, e.g.
                // 350×350 for a 150×150 control.
                instrument.Size = new Size(thermometer.Size.Width + 200, thermometer.Size.Height + 200);

                if ((resizedControl.Size.Width == DefaultTMeter) || (resizedControl.Size.Width == DefaultTMeterControlNode))
                {
                    // At width 21 or 165 the zoom is fixed at 0.9.
                    thermometer.indicatorWidget1.ZoomScale = 0.9;
                }

                else
                {
                    // Width is divided by the double _originalWidth, so the division is not
                    // truncated: a width of 330 gives 0.9 + 330/165 × 0.25 = 1.4, and 200 gives
                    // about 1.203.
                    thermometer.indicatorWidget1.ZoomScale = 0.9 + (resizedControl.Size.Width / thermometer._originalWidth * 0.25);
                }
            }
        }

        /// <summary>
        /// Re-raises the widget's click as this control's Click, so host handlers attached to the
        /// control receive it.
        /// </summary>
        private void indicatorWidget1_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Clears the menu before adding items, so repeated popups never duplicate them.
        /// </summary>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            cm.MenuItems.Clear();

            MenuItem miAddBinding = new MenuItem("Add Binding", new EventHandler(addBinding_Click));
            cm.MenuItems.Add(miAddBinding);

            MenuItem miAttertibuteDetails = new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
            cm.MenuItems.Add(miAttertibuteDetails);
        }
        
        private void contMenu1_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            cm.MenuItems.Clear();

            MenuItem miAttertibuteDetails = new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
            cm.MenuItems.Add(miAttertibuteDetails);
        }

        private void addBinding_Click(object sender, EventArgs e)
        {
            // With no subscribers, clicking Add Binding does nothing.
            if (AddBindingCalled != null)
                AddBindingCalled(this, new EventArgs());
        }

        private void attributeDetails_Click(object sender, EventArgs e)
        {
            // Listeners receive SourceObjectID as SiteCompPropValID; with no subscribers nothing
            // happens.
            AttributeDetailsEventArgs args = new AttributeDetailsEventArgs();
            args.SiteCompPropValID = this.SourceObjectID;

            if (AttributeDetailsCalled != null)
                AttributeDetailsCalled(this, args);
        }
        private void indicatorWidget1_DoubleClick(object sender, System.EventArgs e)
        {
            // Re-raises the widget's double click as this control's DoubleClick.
            this.OnDoubleClick(e);
        }
        #endregion




        /// <summary>
        /// Rebuilds PT from scratch with one PropertySpec for each public instance property
        /// declared on the runtime type, skipping inherited UserControl properties and any marked
        /// Browsable(false). For ThermometerControl this lists MaxValue, MinValue, SourceItem,
        /// Attribute, ModeName and Link.
        /// </summary>
        public void SetPropertyTable()
        {
            try
            {
                PT.Properties.Clear();

                PropertyInfo[] pi = this.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);

                foreach (PropertyInfo piTemp in pi)
                {
                    BrowsableAttribute[] arrBrowsable = piTemp.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false) as BrowsableAttribute[];
                    // A property without a Browsable attribute is listed.
                    if (arrBrowsable.Length > 0)
                    {
                        if (!arrBrowsable[0].Browsable)
                            continue;
                    }

                    if (piTemp.Name == "Link")
                    {
                        PT.Properties.Add(
                            new PropertySpec(piTemp.Name, piTemp.PropertyType, "Link",
                            "Select the Link for the Symbol", null,
                            "", typeof(LinkTypeConverter), this));
                    }

                    else
                    {
                        // Every property except Link goes into the category string given here with
                        // no type converter.
                        PT.Properties.Add(
                            new PropertySpec(piTemp.Name, piTemp.PropertyType, "General\tProperties",
                            "General Properties", null,
                            "", "", this));
                    }
                }
            }
            catch (Exception innerException)
            {
                // Debug.Assert exists only in DEBUG builds; elsewhere an exception just stops the
                // loop and leaves PT partly filled.
                Debug.Assert(false, innerException.Message);
            }
        }

        /// <summary>
        /// Browsable(false) keeps PT out of its own table.
        /// </summary>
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
                    Debug.Assert(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns 0 whatever the control's real size; GetControlHeight does the same.
        /// </summary>
        public float GetControlWidth()
        {
            return 0;
        }

        /// <summary>
        /// Height of the Control
        /// </summary>
        public float GetControlHeight()
        {
            return 0;
        }

    }

    /// <summary>
    /// Delegate used to catch the attribute details event of the Gauge Control
    /// </summary>
    public delegate void AttributeDetailsDel(object sender, AttributeDetailsEventArgs e); 
}
