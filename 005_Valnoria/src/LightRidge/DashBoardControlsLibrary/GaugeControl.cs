/*
 * A dashboard gauge wraps one indicator widget and drives named objects inside its loaded
 * instrument. The slider shows the target value, the scale takes the min and max, the ring sector
 * switches between the "HotValue" and "Needle" styles, and Label2 shows the bound attribute or a
 * not-bound text fetched by reflection. The new-gauge constructor and the restoring constructor
 * both build the widget, fetch that text and fill the property table; the restoring one first
 * applies saved values read under the keys GetObjectData writes. Resizing scales tick and label
 * distances by the ratio of the new height to the last recorded one. Context-menu clicks are
 * passed out as events for the host.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.DashBoardControlsLibrary.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
    /// <summary>
    /// Serializable through ISerializable, so the restoring constructor and GetObjectData, which
    /// share string keys, define the saved form.
    /// </summary>
    [Serializable]
    public class GaugeControl : UserControl, IDashBoardControl, ISerializable
    {
        /// <summary>
        /// Builds a new gauge: the designer layout, then the slider and ring style from the default
        /// target "0.0", then the property table, then a context menu with both items and the
        /// not-bound label text.
        /// </summary>
        public GaugeControl()
        {
            InitializeComponent();
            // Widget size as laid out by the designer, 104 by 125.
            _originalHeight = this.indicatorWidget1.Size.Height;
            _originalWidth = this.indicatorWidget1.Size.Width;

            // With the defaults, target 0 and HotValue 0, the check 0 >= 0 gives the ring the
            // "HotValue" style.
            SetTargetValue();
            // Runs after SetTargetValue, so the ring-sector values it copies already carry that
            // style.
            SetPropertyTable();

            ContextMenu = new ContextMenu();
            // Items are rebuilt on each popup by contMenu_Popup, which offers both Add Binding and
            // Show Attribute Details.
            ContextMenu.Popup += new System.EventHandler(this.contMenu_Popup);

            // The not-bound text comes from GetHeaderString on a type loaded by name from another
            // assembly, asked for the key "SID_NOT_BOUND".
            _assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");
            if (_miHeaderInfo != null)
            {
                object objResult = _miHeaderInfo.Invoke("", new object[] { "SID_NOT_BOUND" });
                // A null result gives an empty string, which Attribute later shows for an unbound
                // gauge.
                _strNotBound = objResult == null ? "" : objResult.ToString();

                PerpetuumSoft.Instrumentation.Model.Label labelSource = this.indicatorWidget1.Instrument.GetObject("Label2") as PerpetuumSoft.Instrumentation.Model.Label; ;
                labelSource.Text = _strNotBound;

            }
            // Baseline for GaugeControl_Resize, so the first real resize scales relative to the
            // designed height.
            _oldHeight = this.Size.Height;
        }

        /// <summary>
        /// Restores a saved gauge. This path shows only the details menu item, so a reloaded gauge
        /// offers no "Add Binding". It also does not call SetTargetValue; its property table is built last.
        /// </summary>
        public GaugeControl(SerializationInfo info, StreamingContext context)
        {
            InitializeComponent();
            _originalHeight = this.indicatorWidget1.Size.Height;
            _originalWidth = this.indicatorWidget1.Size.Width;

            ContextMenu = new ContextMenu();
            ContextMenu.Popup += new System.EventHandler(this.contMenu1_Popup);

            _assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");
            if (_miHeaderInfo != null)
            {
                object objResult = _miHeaderInfo.Invoke("", new object[] { "SID_NOT_BOUND" });
                _strNotBound = objResult == null ? "" : objResult.ToString();

                PerpetuumSoft.Instrumentation.Model.Label labelSource = this.indicatorWidget1.Instrument.GetObject("Label2") as PerpetuumSoft.Instrumentation.Model.Label; ;
                labelSource.Text = _strNotBound;

            }

            // The setters below edit objects looked up in the instrument, so the saved instrument
            // stream is applied before them.
            indicatorWidget1.InstrumentationStream = info.GetString("InstruStream");
            SourceItem = info.GetString("SiteComponent");
            // Going through the setter relabels Label2 with the saved attribute, or with the
            // not-bound text if it is blank.
            Attribute = info.GetString("SiteComponentProperty");
            ModeName = info.GetString("ModeName");
            SourceObjectID = info.GetString("SourceObjectID");
            SourceObjectName = info.GetString("SourceObjectName");
            SourceProperty = info.GetString("SourceProperty");

            // The setter also restyles the ring by comparing against the slider value that came
            // with the restored stream.
            HotValue = info.GetDouble("HotValue");

            // The as-cast leaves Link null if the stored object is not a DashboardLink.
            Link = info.GetValue("Link", typeof(DashboardLink)) as DashboardLink;
            // No resize baseline yet (a resize while building may have set one): the saved stream
            // is already scaled to the size this gauge is next given.
            _oldHeight = 0;
            SetPropertyTable();
        }

        private const int DefaultGuage = 13;
        /// <summary>
        /// Used as the designed width of both the widget and the control in InitializeComponent.
        /// </summary>
        private const int DefaultGuageControlNode = 104;


        /// <summary>
        /// Min, max and target are kept as text and parsed when applied; each setter pushes its
        /// value into the instrument at once.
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
        private double _hotValue;
        private DashboardLink _link = new DashboardLink();
        private int _labelHeight = 23;
        private double _originalHeight = 0;
        private double _originalWidth = 0;
        private Type _type;
        private Assembly _assembly = null;
        private MethodInfo _miHeaderInfo;
        private string _strNotBound = "";
        private float _oldWidth;
        /// <summary>
        /// Last height and width seen by GaugeControl_Resize; a height of 0 means no baseline yet
        /// and 1 means scaling is skipped.
        /// </summary>
        private float _oldHeight;
        private bool _bFlag = false;
        /// <summary>
        /// Emptied and refilled by SetPropertyTable; the host reads it through PT.
        /// </summary>
        private PropertyTable _pt = new PropertyTable();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hidden from the property table. Blank or null text sets the needle to 0, and text that
        /// double.Parse rejects leaves the slider unchanged because SetTargetValue swallows the
        /// error.
        /// </summary>
        [Browsable(false)]
        public string TargetValue
        {
            get { return _targetValue; }
            set
            {
                _targetValue = value;
                SetTargetValue();
            }
        }

        /// <summary>
        /// Parsed with double.Parse under the current culture; unparsable text leaves the scale
        /// maximum as it was while MaxValue still returns the new text.
        /// </summary>
        public string MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                SetMaxValue();
            }
        }

        /// <summary>
        /// Same as MaxValue, applied to the scale minimum.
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
        /// Stored only; nothing in the gauge redraws from it.
        /// </summary>
        public string SourceItem
        {
            get
            {
                return _siteComponent;
            }
            set
            {
                _siteComponent = value;
            }
        }

        /// <summary>
        /// The setter stretches Label2 to the full instrument width, keeping its height, before
        /// setting its text, so a long attribute name gets the whole row.
        /// </summary>
        public string Attribute
        {
            get
            {
                return _siteComponentProperty;
            }
            set
            {
                _siteComponentProperty = value;
                PerpetuumSoft.Instrumentation.Model.Label labelSource = this.indicatorWidget1.Instrument.GetObject("Label2") as PerpetuumSoft.Instrumentation.Model.Label;
                labelSource.Size = new PerpetuumSoft.Framework.Drawing.Vector(new System.Drawing.Size(Convert.ToInt16(labelSource.Parent.Instrument.Size.Width), Convert.ToInt16(labelSource.Size.Height)));
                // Null, empty or whitespace-only names fall back to the not-bound text.
                if ((_siteComponentProperty == null) || (_siteComponentProperty.Trim() == ""))
                {
                    labelSource.Text = _strNotBound;
                }
                else
                {
                    labelSource.Text = _siteComponentProperty;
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
        /// <summary>
        /// Passed out as SiteCompPropValID when Show Attribute Details is clicked.
        /// </summary>
        [Browsable(false)]
        public string SourceObjectID
        {
            get { return _sourceObjectID; }
            set { _sourceObjectID = value; }
        }
        [Browsable(false)]
        public string SourceObjectName
        {
            get { return _sourceObjectName; }
            set { _sourceObjectName = value; }
        }

        [Browsable(false)]
        public string SourceProperty
        {
            get { return _sourceProperty; }
            set { _sourceProperty = value; }
        }

        /// <summary>
        /// The value at or above which our RingSector turns into "Hot" style..
        /// </summary>
        public double HotValue
        {
            get
            {
                return _hotValue;
            }
            set
            {
                _hotValue = value;
                // Compares against the slider's current value, not the TargetValue text: with the
                // slider at 75, HotValue 80 keeps "Needle" and HotValue 70 gives "HotValue".
                PerpetuumSoft.Instrumentation.Model.Slider sliderGaugeKnob = this.indicatorWidget1.Instrument.GetObject("Slider1") as PerpetuumSoft.Instrumentation.Model.Slider;
                // A missing slider or ring object throws inside the try and leaves the style
                // unchanged; the new value is stored either way.
                try
                {
                    PerpetuumSoft.Instrumentation.Model.RingSector gaugeSetSectorStyle = this.indicatorWidget1.Instrument.GetObject("RingSector1") as PerpetuumSoft.Instrumentation.Model.RingSector;

                    if (sliderGaugeKnob.Value >= HotValue)
                        gaugeSetSectorStyle.Style = "HotValue";
                    else
                        gaugeSetSectorStyle.Style = "Needle";
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Listed in the property table with LinkTypeConverter and saved under the key "Link".
        /// </summary>
        public DashboardLink Link
        {
            get { return _link; }

            set
            {
                _link = value;
            }

        }

        /// <summary>
        /// Pushes the parsed target onto Slider1 and picks the ring style: with HotValue 80, "85"
        /// moves the needle to 85 and gives "HotValue", while "79.9" gives "Needle".
        /// </summary>
        private void SetTargetValue()
        {
            PerpetuumSoft.Instrumentation.Model.Slider sliderSource = this.indicatorWidget1.Instrument.GetObject("Slider1") as PerpetuumSoft.Instrumentation.Model.Slider; ;

            try
            {
                double targetVal = 0;
                // Null or blank text counts as 0 rather than being passed to double.Parse.
                if (_targetValue != null)
                {
                    if (_targetValue.Trim() != "")
                    {
                        targetVal = double.Parse(_targetValue);
                    }
                }
                sliderSource.Value = targetVal;
                PerpetuumSoft.Instrumentation.Model.RingSector gaugeSetSectorStyle = this.indicatorWidget1.Instrument.GetObject("RingSector1") as PerpetuumSoft.Instrumentation.Model.RingSector;

                if (targetVal >= HotValue)
                    gaugeSetSectorStyle.Style = "HotValue";
                else
                    gaugeSetSectorStyle.Style = "Needle";
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Unparsable text or a missing Scale1 is dropped, and the scale keeps its previous
        /// maximum.
        /// </summary>
        private void SetMaxValue()
        {
            PerpetuumSoft.Instrumentation.Model.Scale targetValueScale = this.indicatorWidget1.Instrument.GetObject("Scale1") as PerpetuumSoft.Instrumentation.Model.Scale; ;
            try
            {
                targetValueScale.Maximum = double.Parse(_maxValue);
            }
            catch (Exception e)
            {
            }
        }

        private void SetMinValue()
        {
            PerpetuumSoft.Instrumentation.Model.Scale targetValueScale = this.indicatorWidget1.Instrument.GetObject("Scale1") as PerpetuumSoft.Instrumentation.Model.Scale; ;
            try
            {
                targetValueScale.Minimum = double.Parse(_minValue);
            }
            catch (Exception e)
            {
            }
        }

        private void GaugeControl_Layout(object sender, LayoutEventArgs e)
        {
        }

        /// <summary>
        /// Scales inner distances by the ratio of new height to previous height. Going from 125 to
        /// 250 gives 2.0, so both tick sets and the numeric labels move twice as far out. Label1 is
        /// then centred on the ring, and Label2 moves to the ring's horizontal centre at its own
        /// vertical position.
        /// </summary>
        private void GaugeControl_Resize(object sender, EventArgs e)
        {
            GaugeControl gc = sender as GaugeControl;
            // Without a previous height (a restored gauge) the size given is taken as it is. A
            // previous height of 1 is treated as not yet laid out and is skipped.
            if (_oldHeight == 0)
            {
                _oldHeight = this.Size.Height;
                _oldWidth = this.Size.Width;
            }
            else if (_oldHeight != 1)
            {
                // Width-only changes do nothing, and neither baseline is updated.
                if (this.Size.Height != _oldHeight)
                {
                    // An int height divided by a float keeps fractional ratios, so going from 125
                    // to 100 gives 0.8.
                    double GaugeHeight = this.Size.Height / _oldHeight;
                    PerpetuumSoft.Instrumentation.Model.Label labelUnitTemp = gc.indicatorWidget1.Instrument.GetObject("Label2") as PerpetuumSoft.Instrumentation.Model.Label;
                    PerpetuumSoft.Instrumentation.Model.Label labelValue = gc.indicatorWidget1.Instrument.GetObject("Label1") as PerpetuumSoft.Instrumentation.Model.Label;
                    PerpetuumSoft.Instrumentation.Model.Ticks majorTicks = gc.indicatorWidget1.Instrument.GetObject("Ticks1") as PerpetuumSoft.Instrumentation.Model.Ticks;
                    PerpetuumSoft.Instrumentation.Model.Ticks minorTicks = gc.indicatorWidget1.Instrument.GetObject("Ticks3") as PerpetuumSoft.Instrumentation.Model.Ticks;
                    PerpetuumSoft.Instrumentation.Model.ScaleLabels scaleTexts = gc.indicatorWidget1.Instrument.GetObject("NumericLabels1") as PerpetuumSoft.Instrumentation.Model.ScaleLabels;
                    PerpetuumSoft.Instrumentation.Model.RingSector ringsrc = gc.indicatorWidget1.Instrument.GetObject("RingSector1") as PerpetuumSoft.Instrumentation.Model.RingSector;


                    // A height of 0 gives a ratio of 0, which is skipped; the baseline then
                    // becomes 0, so the next resize only records the new size.
                    if (GaugeHeight != 0)
                    {
                        majorTicks.Distance = majorTicks.Distance * GaugeHeight;
                        minorTicks.Distance = minorTicks.Distance * GaugeHeight;
                        scaleTexts.Distance = scaleTexts.Distance * GaugeHeight;
                        labelUnitTemp.Center = new PerpetuumSoft.Framework.Drawing.Vector(new System.Drawing.Size((int)ringsrc.Center.X, (int)labelUnitTemp.Center.Height));
                        labelValue.Center = new PerpetuumSoft.Framework.Drawing.Vector(new System.Drawing.Size((int)ringsrc.Center.X, (int)ringsrc.Center.Y));
                    }

                    // The baseline is updated each time, so ratios chain: 125 to 250 and back to
                    // 125 multiplies by 2.0 and then by 0.5.
                    _oldHeight = this.Size.Height;
                    _oldWidth = this.Size.Width;
                }
            }
        }

        /// <summary>
        /// The widget fills the control, so clicks land on it; forwarding raises the control's own
        /// Click for the host.
        /// </summary>
        private void indicatorWidget1_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Clearing first stops items piling up, since this runs on every popup.
        /// </summary>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu contMenu = sender as ContextMenu;
            contMenu.MenuItems.Clear();
            MenuItem menuItem1 = new MenuItem("Add Binding", new System.EventHandler(this.addBinding_Click));
            contMenu.MenuItems.Add(menuItem1);
            MenuItem menuItem2 = new MenuItem("Show Attribute Details", new System.EventHandler(this.attributeDetails_Click));
            contMenu.MenuItems.Add(menuItem2);
        }
        /// <summary>
        /// Same rebuild as contMenu_Popup, with only the details item.
        /// </summary>
        private void contMenu1_Popup(object sender, EventArgs e)
        {
            ContextMenu contMenu = sender as ContextMenu;
            contMenu.MenuItems.Clear();
            MenuItem menuItem2 = new MenuItem("Show Attribute Details", new System.EventHandler(this.attributeDetails_Click));
            contMenu.MenuItems.Add(menuItem2);
        }

        /// <summary>
        /// Raised only when a handler is attached; the binding itself is left to the host.
        /// </summary>
        private void addBinding_Click(object sender, EventArgs e)
        {
            if (AddBindingCalled != null)
                AddBindingCalled(this, new System.EventArgs());
        }

        private void attributeDetails_Click(object sender, EventArgs e)
        {
            // Handlers receive SourceObjectID as SiteCompPropValID; the args are built even when
            // no handler is attached.
            AttributeDetailsEventArgs attDetArgs = new AttributeDetailsEventArgs();
            attDetArgs.SiteCompPropValID = SourceObjectID;
            if (AttributeDetailsCalled != null)
                AttributeDetailsCalled(this, attDetArgs);
        }

        /// <summary>
        /// Rebuilds PT from scratch. It first adds one entry per serializable property of
        /// RingSector1, in category "RingSector1" and holding its current value. It then adds one
        /// entry per public property declared on GaugeControl itself. DeclaredOnly leaves out
        /// inherited UserControl properties, and the Browsable(false) check drops the rest, which
        /// leaves MaxValue, MinValue, SourceItem, Attribute, ModeName, HotValue and Link.
        /// </summary>
        public void SetPropertyTable()
        {

            try
            {
                PT.Properties.Clear();

                // populate dynamic property with the properties present in the control..

                // Add Dashboard Properties to PropertyTable
                PerpetuumSoft.Instrumentation.Model.RingSector ringSource = this.indicatorWidget1.Instrument.GetObject("RingSector1") as PerpetuumSoft.Instrumentation.Model.RingSector; ;
                foreach (PropertyInfo testProperty in ringSource.GetType().GetProperties())
                {
                    // Properties of non-serializable types are left out.
                    if (testProperty.PropertyType.IsSerializable)
                    {
                        PT.Properties.Add(new PropertySpec(testProperty.Name, testProperty.PropertyType,
                                                                    "RingSector1",
                                                                        "RingSector1 Properties",
                                                                         testProperty.GetValue(ringSource, null),
                                                                        "", "",
                                                                         testProperty.Name));
                    }
                }


                foreach (PropertyInfo testProperty in this.GetType().GetProperties(BindingFlags.DeclaredOnly |
                         BindingFlags.Instance | BindingFlags.Public))
                {
                    BrowsableAttribute[] browsableAttr = testProperty.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];

                    if (browsableAttr.Length > 0)
                    {

                        if (!browsableAttr[0].Browsable)
                            continue;
                    }
                    // Only Link gets LinkTypeConverter. The others get no converter and no current
                    // value, and are passed this control.
                    if (testProperty.Name == "Link")
                    {
                        PT.Properties.Add(new PropertySpec(testProperty.Name, testProperty.PropertyType, "Link",
                                                     "Select the Link for the Symbol", null, "",
                                                     typeof(LinkTypeConverter), this));
                    }
                    else
                    {
                        PT.Properties.Add(new PropertySpec(testProperty.Name, testProperty.PropertyType, "General\tProperties",
                         "General Properties", null, "", "", this));
                    }
                }
            }
            catch (Exception e)
            {
                // Debug.Assert fires only in debug builds; otherwise the error is dropped, and PT
                // keeps whatever entries were added before it.
                Debug.Assert(false, e.Message);
            }



        }


        /// <summary>
        /// Marked Browsable(false), so SetPropertyTable does not list the table inside itself.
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
                catch (Exception e)
                {
                    Debug.Assert(false, e.Message);
                }
            }
        }

        public float GetControlWidth()
        {
            return 0;
        }
        public float GetControlHeight()
        {
            return 0;
        }


        public event EventHandler AddBindingCalled;
        public event AttributeDetailsDel AttributeDetailsCalled;

        #region ISerializable Members
        /// <summary>
        /// Writes under the same keys the restoring constructor reads, so a renamed key must change
        /// in both places. MaxValue, MinValue and TargetValue get no key of their own. Any
        /// exception is swallowed, leaving info with the keys added so far.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                info.AddValue("InstruStream", indicatorWidget1.InstrumentationStream);
                info.AddValue("SiteComponent", SourceItem);
                info.AddValue("SiteComponentProperty", Attribute);
                info.AddValue("ModeName", ModeName);
                info.AddValue("SourceObjectID", SourceObjectID);
                info.AddValue("SourceObjectName", SourceObjectName);
                info.AddValue("SourceProperty", SourceProperty);

                info.AddValue("HotValue", HotValue);
                info.AddValue("Link", Link);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Forwards double clicks from the filling widget, as indicatorWidget1_Click does for
        /// clicks.
        /// </summary>
        private void indicatorWidget1_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GaugeControl));
            this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
            this.SuspendLayout();
            // 
            // indicatorWidget1
            // 
            this.indicatorWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.indicatorWidget1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
            this.indicatorWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indicatorWidget1.HideFocusRectangle = true;
            this.indicatorWidget1.InstrumentationStream = resources.GetString("indicatorWidget1.InstrumentationStream");
            this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
            this.indicatorWidget1.Maximum = 0;
            this.indicatorWidget1.Minimum = 0;
            this.indicatorWidget1.Name = "indicatorWidget1";
            this.indicatorWidget1.Size = new System.Drawing.Size(DefaultGuageControlNode, 125);
            this.indicatorWidget1.StringRegKey = "{YOUR_INSTRUMENTATION_REGISTRATION_KEY}";
            this.indicatorWidget1.TabIndex = 11;
            this.indicatorWidget1.DoubleClick += new System.EventHandler(this.indicatorWidget1_DoubleClick);
            this.indicatorWidget1.Click += new System.EventHandler(this.indicatorWidget1_Click);
            // 
            // GaugeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.indicatorWidget1);
            this.Name = "GaugeControl";
            this.Size = new System.Drawing.Size(DefaultGuageControlNode, 125);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.GaugeControl_Layout);
            this.Resize += new System.EventHandler(this.GaugeControl_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Public widget whose instrument holds Slider1, Scale1, RingSector1, Label1, Label2,
        /// Ticks1, Ticks3 and NumericLabels1, which this class looks up by name.
        /// </summary>
        public PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget indicatorWidget1;


    }
}
