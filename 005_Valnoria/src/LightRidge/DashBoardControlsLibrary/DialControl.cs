/*
 * Hosts a PerpetuumSoft dial instrument inside a WinForms user control for the dashboard. String
 * properties for target, minimum, maximum and divisions are parsed and pushed into named
 * instrument objects (Slider1, Scale1, NumericLabels1). Binding fields such as SourceObjectID
 * travel with the control through GetObjectData and the deserialization constructor. A right-click
 * menu raises AddBindingCalled or AttributeDetailsCalled for the host to handle. On resize,
 * circles, ticks, labels and notches are scaled by the ratio of the new height to the previous
 * one, and SetPropertyTable gathers instrument and control properties into the PT table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using PerpetuumSoft.Framework.Drawing;

using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
	[Serializable]
	public class DialControl : System.Windows.Forms.UserControl, IDashBoardControl, ISerializable
	{
		/// <summary>
		/// Text defaults for the dial values. Only _targetValue is applied to the instrument during
		/// construction; the other three reach it only when their setters run.
		/// </summary>
		private String _targetValue = "0.0";
        private String _maxValue = "100.00";
        private String _divisionValue = "10.00";
        private String _minValue = "0.0";

        /// <summary>
        /// Read and written through SourceItem and Attribute, and saved under the keys
        /// SiteComponent and SiteComponentProperty.
        /// </summary>
        private String _siteComponent = "";
        private String _siteComponentProperty = "";

        private String _modeName = "";

        // Added new properties to handle Binding.
        private String _sourceObjectID = "";
        private String _sourceObjectName = "";
        private String _sourceProperty = "";

        /// <summary>
        /// Starts as an empty link so Link is non-null until replaced; deserialization overwrites
        /// it with whatever was stored, and the `as` cast yields null if that entry is null.
        /// </summary>
        private DashboardLink _link = new DashboardLink();

        public PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget indicatorWidget1;
        private const int DefaultDial = 13;
        /// <summary>
        /// Initial width in pixels of both the widget and the control, paired with a height of 133.
        /// </summary>
        private const int DefaultDialControlNode = 104;

        private double _originalHeight = 0d;
        private double _originalWidth = 0d;

		/// <summary>
		/// Resolved in both constructors only to fetch the not-bound placeholder text by
		/// reflection.
		/// </summary>
		private Type _type;
	    private MethodInfo _miHeaderInfo;
	    private Assembly _assembly = null;

		/// <summary>
		/// Placeholder shown in Label1 while no attribute is bound. It stays empty if the header
		/// method is not found or returns null.
		/// </summary>
		private String _strNotBound = "";
        
        /// <summary>
        /// Height seen at the previous Resize; DialControl_Resize divides the new height by it to
        /// get the scale factor. The deserialization constructor does not set it, so it is 0 there.
        /// </summary>
        private float _oldWidth;
        private float _oldHeight;
        // This data member is required by the Visual Designer.
        // Do not remove this, or the Visual Designer will not be
        // about to maintain data in this component.
        private System.ComponentModel.IContainer components = null;

		#region Public Methods
		/// <summary>
		/// Builds the widget, applies the default target value, fills PT, installs the two-item
		/// context menu, then resolves the not-bound text by reflection. _oldHeight is recorded
		/// last, so the first real resize scales from the designed height of 133.
		/// </summary>
		public DialControl()
		{
			// This call is required by the Designer.
			InitializeComponent();

			_originalHeight = indicatorWidget1.Size.Height;
            _originalWidth = indicatorWidget1.Size.Width;

            // Set the target value.
            SetTargetValue();

            SetPropertyTable();

            // Only an empty menu is attached here; its items are built on each Popup.
            ContextMenu rightClickMenu = new ContextMenu();            
            this.ContextMenu = rightClickMenu;
            rightClickMenu.Popup += new EventHandler(contMenu_Popup);


            // Assembly.Load throws if the assembly cannot be found, and the type and method are
            // looked up by name, so renaming either one breaks construction at run time.
            _assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");
            object objRet = null;
			
            if(_miHeaderInfo != null)
            {
                // The method is called with the key SID_NOT_BOUND; a null result becomes the empty
                // string.
                objRet = _miHeaderInfo.Invoke("", new object[] { "SID_NOT_BOUND" });
                _strNotBound = (objRet == null) ? "" : objRet.ToString();

                PerpetuumSoft.Instrumentation.Model.Label label = (indicatorWidget1.Instrument.GetObject("Label1") as PerpetuumSoft.Instrumentation.Model.Label);
                label.Text = _strNotBound;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                PerpetuumSoft.Instrumentation.Model.Circle circle3 = indicatorWidget1.Instrument.GetObject("Circle3") as PerpetuumSoft.Instrumentation.Model.Circle;
                PerpetuumSoft.Instrumentation.Model.Circle circle4 = indicatorWidget1.Instrument.GetObject("Circle4") as PerpetuumSoft.Instrumentation.Model.Circle;
                
                
                circle4.RecalculateAll = true;
                circle3.RecalculateAll = true;
            }
            _oldHeight = this.Size.Height;
		}

        /// <summary>
        /// Used when the dial is deserialized; it does not call SetTargetValue,
        /// so the slider keeps its default until set again; the property table is built last.
        /// </summary>
        public DialControl(SerializationInfo info, StreamingContext context)
        {
            // This call is required by the Designer.
            InitializeComponent();

            _originalHeight = indicatorWidget1.Size.Height;
            _originalWidth = indicatorWidget1.Size.Width;

            ContextMenu rightClickMenu = new ContextMenu();
            this.ContextMenu = rightClickMenu;
            // A deserialized dial offers only the attribute-details item, through contMenu1_Popup.
            rightClickMenu.Popup += new EventHandler(contMenu1_Popup);

            _assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
            _type = _assembly.GetType("Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText");
            _miHeaderInfo = _type.GetMethod("GetHeaderString");
            object objRet = null;

            if (_miHeaderInfo != null)
            {
                objRet = _miHeaderInfo.Invoke("", new object[] { "SID_NOT_BOUND" });
                _strNotBound = (objRet == null) ? "" : objRet.ToString();

                PerpetuumSoft.Instrumentation.Model.Label label = (indicatorWidget1.Instrument.GetObject("Label1") as PerpetuumSoft.Instrumentation.Model.Label);
                label.Text = _strNotBound;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            // The saved instrument definition replaces the one loaded from resources. The property
            // setters below run afterwards, so Attribute rewrites Label1 on the restored
            // instrument. The key names must match those written in GetObjectData, because
            // SerializationInfo throws when a key is missing.
            indicatorWidget1.InstrumentationStream =  info.GetString("InstruStream");            
            SourceItem = info.GetString("SiteComponent");
            Attribute = info.GetString("SiteComponentProperty");
            ModeName = info.GetString("ModeName");

            // Added new properties to handle Binding.
            SourceObjectID = info.GetString("SourceObjectID");
            SourceObjectName = info.GetString("SourceObjectName");
            SourceProperty = info.GetString("SourceProperty");

            Link = info.GetValue("Link", typeof(DashboardLink)) as DashboardLink;
            // Built last, so the instrument property values it captures come from the restored
            // stream.
            SetPropertyTable();
        }


        /// <summary>
        /// Hidden from the property grid and from the General entries of SetPropertyTable. Setting
        /// it stores the text and moves the slider at once.
        /// </summary>
        [Browsable(false)]
		public String TargetValue 
        { 
            get { return _targetValue; }
            set
            {
                _targetValue = value;
                SetTargetValue();
            }
        }
        /// <summary>
        /// Setting it stores the text, then tries to apply it as Scale1's maximum. Text that does
        /// not parse is still kept in the field but leaves the scale unchanged.
        /// </summary>
        public String MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                SetMaxValue();
            }
        }
        public String DivisionValue
        {
            get { return _divisionValue; }
            set
            {
                _divisionValue = value;
                SetDivisionValue();
            }
        }
        public String MinValue
        {
            get { return _minValue; }
            set 
            {
                _minValue = value;
                SetMinValue();
            }
        }

        public String SourceItem { get { return _siteComponent; } set { _siteComponent = value; } }
        /// <summary>
        /// Each set widens Label1 to the instrument's width, then shows the attribute text. A null,
        /// empty or all-space value such as "  " shows the not-bound placeholder instead.
        /// </summary>
        public String Attribute
        {
            get { return _siteComponentProperty; }
            set 
            {
                _siteComponentProperty = value;

                PerpetuumSoft.Instrumentation.Model.Label label = (indicatorWidget1.Instrument.GetObject("Label1") as PerpetuumSoft.Instrumentation.Model.Label);
                // Convert.ToInt16 rounds each double to the nearest whole number before the size
                // is built.
                label.Size = new Vector(new System.Drawing.Size(Convert.ToInt16((label.Parent.Instrument.Size.Width)), Convert.ToInt16(label.Size.Height)));
                
                if (_siteComponentProperty == null || _siteComponentProperty.Trim() == "")
                {
                    label.Text = _strNotBound;
                }
                else
                {
                    label.Text = _siteComponentProperty;
                }
            }
        }
        public String ModeName{ get { return _modeName; } set { _modeName = value; } }

        // Added new properties to handle Binding.

        [Browsable(false)]
        public String SourceObjectID { get { return _sourceObjectID; } set { _sourceObjectID = value; } }
        /// <summary>
        /// Like SourceObjectID, these binding fields are hidden from the grid and skipped by
        /// SetPropertyTable, but GetObjectData still saves them.
        /// </summary>
        [Browsable(false)]
        public String SourceObjectName { get { return _sourceObjectName; } set { _sourceObjectName = value; } }
        [Browsable(false)]
        public String SourceProperty { get { return _sourceProperty; } set { _sourceProperty = value; } }

        /// <summary>
        /// Saved and restored as a whole object under the key Link.
        /// </summary>
        public DashboardLink Link { get { return _link; } set { _link = value; } }

        #endregion

        #region Private Methods

        /// <summary>
        /// Null or blank text puts the slider at 0. Other text goes through Double.Parse with the
        /// current culture, so "42.5" gives 42.5. Any failure, including a missing Slider1, is
        /// swallowed and the slider keeps its value.
        /// </summary>
        private void SetTargetValue()
        {
            Slider slider = indicatorWidget1.Instrument.GetObject("Slider1") as Slider;
            try
            {
                Double value = 0;
                if (_targetValue != null && _targetValue.Trim() != "")
                {
                    value = Double.Parse(_targetValue);
                }
                slider.Value = value;
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Unlike SetTargetValue, blank text is not turned into 0. Double.Parse throws instead, and
        /// the catch leaves Scale1's maximum as it was.
        /// </summary>
        private void SetMaxValue()
        {
            Scale scale = indicatorWidget1.Instrument.GetObject("Scale1") as Scale;
            try
            {
                scale.Maximum = Double.Parse(_maxValue);
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// The division count must be whole-number text within Int16 range, such as "8". Any text
        /// Int16.Parse rejects is swallowed, and NumericLabels1 keeps its divisions.
        /// </summary>
        private void SetDivisionValue()
        {
            ScaleLabels numericLable = indicatorWidget1.Instrument.GetObject("NumericLabels1") as ScaleLabels;
            try
            {
                numericLable.Divisions = Int16.Parse(_divisionValue);
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Same pattern as SetMaxValue, for Scale1's minimum; nothing here compares it against the
        /// maximum.
        /// </summary>
        private void SetMinValue()
        {
            Scale scale = indicatorWidget1.Instrument.GetObject("Scale1") as Scale;
            try
            {
                scale.Minimum = Double.Parse(_minValue);
            }
            catch
            {
                
            }
        }
        #endregion

		private void DialControl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
        }

        /// <summary>
        /// Scales the dial parts by newHeight / _oldHeight, so each resize is relative to the
        /// previous one. For example, going from 133 to 266 gives a ratio of 2.0 and turns a radius
        /// of 50 into 100; going back to 133 gives 0.5. Width changes alone cause no scaling. An
        /// _oldHeight of 0 or 1, or an unchanged height, skips scaling, but the current size is
        /// still stored at the end.
        /// </summary>
        private void DialControl_Resize(object sender, EventArgs e)
        {
            DialControl control = sender as DialControl;

            // Instead of recalculating all and setting al to the same radius, now, correct radius is recalculated based one the ration of change in dimension.
            if ((_oldHeight == 0 || _oldHeight == 1) || this.Size.Height == _oldHeight)
            {
                
            }
            else
            {
                // Recalculate dial (size) based on ration.
                double heightRatio = this.Size.Height / _oldHeight;

                // sender is this control, since the handler is attached only to its own Resize
                // event, so control.indicatorWidget1 and indicatorWidget1 are the same widget. A
                // missing named object leaves null here, and the assignments below then throw, as
                // this handler has no catch.
                PerpetuumSoft.Instrumentation.Model.Circle circle1 = (control.indicatorWidget1.Instrument.GetObject("Circle1") as PerpetuumSoft.Instrumentation.Model.Circle);
                PerpetuumSoft.Instrumentation.Model.Circle circle2 = (control.indicatorWidget1.Instrument.GetObject("Circle2") as PerpetuumSoft.Instrumentation.Model.Circle);
                PerpetuumSoft.Instrumentation.Model.Circle circle3 = (control.indicatorWidget1.Instrument.GetObject("Circle3") as PerpetuumSoft.Instrumentation.Model.Circle);
                PerpetuumSoft.Instrumentation.Model.Circle circle4 = (control.indicatorWidget1.Instrument.GetObject("Circle4") as PerpetuumSoft.Instrumentation.Model.Circle);
                PerpetuumSoft.Instrumentation.Model.CircularNotches notches = (control.indicatorWidget1.Instrument.GetObject("CircularNotches1") as PerpetuumSoft.Instrumentation.Model.CircularNotches);
                PerpetuumSoft.Instrumentation.Model.Label label2 = (indicatorWidget1.Instrument.GetObject("Label2") as PerpetuumSoft.Instrumentation.Model.Label);
                PerpetuumSoft.Instrumentation.Model.Label label = (indicatorWidget1.Instrument.GetObject("Label1") as PerpetuumSoft.Instrumentation.Model.Label);
                PerpetuumSoft.Instrumentation.Model.Ticks ticks = (indicatorWidget1.Instrument.GetObject("Ticks1") as PerpetuumSoft.Instrumentation.Model.Ticks);
                PerpetuumSoft.Instrumentation.Model.ScaleLabels scaleLabels = (indicatorWidget1.Instrument.GetObject("NumericLabels1") as PerpetuumSoft.Instrumentation.Model.ScaleLabels);

                // A height of 0 gives a ratio of 0, which is skipped so the radii are not
                // collapsed. _oldHeight then becomes 0, so the next resize is also skipped by the
                // guard above and only records the size.
                if (heightRatio != 0)
                {
                    circle1.Radius = circle1.Radius * heightRatio;
                    circle2.Radius = circle2.Radius * heightRatio;
                    circle3.Radius = circle3.Radius * heightRatio;
                    circle4.Radius = circle4.Radius * heightRatio;

                    ticks.Distance = ticks.Distance * heightRatio;
                    scaleLabels.Distance = scaleLabels.Distance * heightRatio;

                    // The centers of Circle3 and Circle4 are multiplied by the same ratio, so (10,
                    // 20) becomes (20, 40) at ratio 2.
                    circle3.Center = new Vector(new SizeF((float)circle3.Center.X * (float)heightRatio, (float)circle3.Center.Y * (float)heightRatio));
                    circle4.Center = new Vector(new SizeF((float)circle4.Center.X * (float)heightRatio, (float)circle4.Center.Y * (float)heightRatio));

                    // The labels are repositioned, not scaled. Label2 is centered on Circle1's
                    // center. Label1 sits horizontally on that center, with its vertical center
                    // set to its own height. The float coordinates are truncated to int.
                    label2.Center = new Size((int)circle1.Center.X, (int)circle1.Center.Y);

                    label.Center = new Size((int)circle1.Center.X, (int)label.Size.Height);

                    notches.Radius = notches.Radius * heightRatio;
                    notches.Length = notches.Length * heightRatio;

                }
            }
            // Stored on every call, including skipped ones, so the next ratio is taken against
            // this size.
            _oldHeight = this.Size.Height;
            _oldWidth = this.Size.Width;
        }
        /// <summary>
        /// Forwards the widget's click as a click on the user control, so handlers attached to
        /// DialControl.Click see it.
        /// </summary>
        private void indicatorWidget1_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Items are cleared and rebuilt on every popup, so repeated openings do not stack
        /// duplicates. Only dials built with the default constructor use this menu.
        /// </summary>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cMenu = sender as ContextMenu;
            
            cMenu.MenuItems.Clear();

            MenuItem menuAddBinding = new MenuItem("Add Binding", new EventHandler(addBinding_Click));
            cMenu.MenuItems.Add(menuAddBinding);

            MenuItem menuAttributeDetails = new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
            cMenu.MenuItems.Add(menuAttributeDetails);
           
        }

        /// <summary>
        /// Variant for deserialized dials, offering only the attribute-details item.
        /// </summary>
        private void contMenu1_Popup(object sender, EventArgs e)
        {
            ContextMenu cMenu = sender as ContextMenu;

            cMenu.MenuItems.Clear();
            
            MenuItem menuAttributeDetails = new MenuItem("Show Attribute Details", new EventHandler(attributeDetails_Click));
            cMenu.MenuItems.Add(menuAttributeDetails);
        }

        /// <summary>
        /// Raises AddBindingCalled with empty event data; nothing happens when no handler is
        /// attached.
        /// </summary>
        private void addBinding_Click(object sender, EventArgs e)
        {
            if (AddBindingCalled != null) AddBindingCalled(this, new EventArgs());
        }

        /// <summary>
        /// Passes SourceObjectID to handlers as SiteCompPropValID, sending an empty ID as is. The
        /// event fires only when a handler is attached.
        /// </summary>
        private void attributeDetails_Click(object sender, EventArgs e)
        {
            AttributeDetailsEventArgs args = new AttributeDetailsEventArgs();
            args.SiteCompPropValID = SourceObjectID;
            if (AttributeDetailsCalled != null) AttributeDetailsCalled(this, args);
        }

        #region set property bag prop

        /// <summary>
        /// Saves the properties set
        /// </summary>
        public void SetPropertyTable ()
        {
            try
            {
                // Clearing first means each call rebuilds the table instead of appending
                // duplicates.
                PT.Properties.Clear ();
                
                // Setting circle1 properties.
                Circle circle1 = indicatorWidget1.Instrument.GetObject("Circle1") as Circle;
                // For each of Circle1 to Circle4 and NumericLabels1, every public property whose
                // type is marked serializable is added with its current value, grouped under the
                // object's name. A missing object leaves null here, and the resulting exception
                // stops the rest of the table from being built.
                PropertyInfo[ ] Circle1Props = circle1.GetType ().GetProperties ();
                
                foreach ( PropertyInfo piRef in Circle1Props )
                {
                    if (piRef.PropertyType.IsSerializable == true)
                    {
                        PT.Properties.Add(new PropertySpec(piRef.Name, piRef.PropertyType, "Circle1", "Circle1 Properties", piRef.GetValue(circle1, null), String.Empty, String.Empty, circle1.Name));
                    }
                } // end foreach 
                
                
                // Setting circle2 properties.
                Circle circle2 = indicatorWidget1.Instrument.GetObject("Circle2") as Circle;
                PropertyInfo[ ] Circle2Props = circle2.GetType ().GetProperties ();

                foreach (PropertyInfo piRef in Circle2Props)
                {
                    if (piRef.PropertyType.IsSerializable == true)
                    {
                        PT.Properties.Add(new PropertySpec(piRef.Name, piRef.PropertyType, "Circle2", "Circle2 Properties", piRef.GetValue(circle2, null), String.Empty, String.Empty, piRef.Name));
                    }
                } // end foreach 
                

                
                // Setting circle3 properties.
                Circle circle3 = indicatorWidget1.Instrument.GetObject("Circle3") as Circle;
                PropertyInfo[ ] Circle3Props = circle3.GetType ().GetProperties ();

                foreach (PropertyInfo piRef in Circle3Props)
                {
                    if (piRef.PropertyType.IsSerializable == true)
                    {
                        PT.Properties.Add(new PropertySpec(piRef.Name, piRef.PropertyType, "Circle3", "Circle3 Properties", piRef.GetValue(circle3, null), String.Empty, String.Empty, piRef.Name));
                    }
                } // end foreach 
                
                // Setting circle4 properties.
                Circle circle4 = indicatorWidget1.Instrument.GetObject("Circle4") as Circle;
                PropertyInfo[ ] Circle4Props = circle4.GetType ().GetProperties ();

                foreach (PropertyInfo piRef in Circle4Props)
                {
                    if (piRef.PropertyType.IsSerializable == true)
                    {
                        
                        PT.Properties.Add(new PropertySpec(piRef.Name, piRef.PropertyType, "Circle4", "Circle4 Properties", piRef.GetValue(circle4, null), String.Empty, String.Empty, piRef.Name));
                    }
                } // end foreach 
                
                // Setting numericLabels1 properties.
                ScaleLabels numericLabels = indicatorWidget1.Instrument.GetObject("NumericLabels1") as ScaleLabels;
                PropertyInfo[ ] slabelProps = numericLabels.GetType ().GetProperties ();

                foreach (PropertyInfo piRef in slabelProps)
                {
                    if (piRef.PropertyType.IsSerializable == true)
                    {
                        PT.Properties.Add(new PropertySpec(piRef.Name, piRef.PropertyType, "NumericLabels1", "NumericLabels1 Properties", piRef.GetValue(numericLabels, null), String.Empty, String.Empty, piRef.Name));
                    }
                } // end foreach 

                // Setting General properties
                PropertyInfo[] curr = GetType().GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                // General entries come from properties declared on DialControl itself, since
                // DeclaredOnly excludes inherited UserControl members. They carry a null value and
                // pass this control as the last argument.
                foreach (PropertyInfo pd in curr)
                {
                    BrowsableAttribute[] attrs = pd.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                    // Only properties with no BrowsableAttribute are added, because the add sits
                    // in the else branch. [Browsable(false)] ones are skipped, and so would be
                    // [Browsable(true)] ones. With the current members this yields seven General
                    // entries: MaxValue, DivisionValue, MinValue, SourceItem, Attribute, ModeName
                    // and Link.
                    if (attrs.Length > 0)
                    {
                        if (!attrs[0].Browsable) continue;
                    }
                    else
                    {
                        PT.Properties.Add(new PropertySpec(pd.Name, pd.PropertyType, "General", "General Properties", null, String.Empty, String.Empty, this));
                    }
                }

            }
            catch ( Exception Exp )
            {
                // Debug.Assert is compiled only into DEBUG builds. In other builds a failure here
                // is silent, and PT keeps whatever entries were added before the exception.
                Debug.Assert ( false, Exp.Message );
            }
        }

        /// <summary>
        /// Hidden from the grid and from the General list. The setter replaces the table wholesale,
        /// and SetPropertyTable clears and refills whichever table is current.
        /// </summary>
        [Browsable (false)]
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
                catch ( Exception Exp )
                {
                    Debug.Assert ( false, Exp.Message );
                }
            }
        }

        private PropertyTable _pt = new PropertyTable ( );
        #endregion

        #region IDashBoardControl Members

        /// <summary>
        /// Returns 0 whatever the control's size; GetControlHeight does the same.
        /// </summary>
        public float GetControlWidth()
        {
            return 0;
        }

        public float GetControlHeight()
        {
            return 0;
        }

        /// <summary>
        /// Raised only from the Add Binding item, which exists only on dials built with the default
        /// constructor.
        /// </summary>
        public event EventHandler AddBindingCalled;
        /// <summary>
        /// Raised from Show Attribute Details with the bound SourceObjectID.
        /// </summary>
        public event AttributeDetailsDel AttributeDetailsCalled;
        
        #endregion
        #region ISerializable Members

        /// <summary>
        /// Writes eight entries whose keys must match the reads in the deserialization constructor.
        /// The four dial value fields are not written, so a restored control holds their
        /// initializers, such as "0.0" for the target. Any exception is swallowed, which can leave
        /// only part of the entries written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                info.AddValue("InstruStream", indicatorWidget1.InstrumentationStream);
                info.AddValue("SiteComponent", SourceItem);
                info.AddValue("SiteComponentProperty", Attribute);
                info.AddValue("ModeName", ModeName);

                // Added new properties to handle Binding.
                info.AddValue("SourceObjectID", SourceObjectID);
                info.AddValue("SourceObjectName", SourceObjectName);
                info.AddValue("SourceProperty", SourceProperty);

                info.AddValue("Link", Link);
            }
            catch
            {
            }
        }


        #endregion

        /// <summary>
        /// Forwards double-clicks the same way indicatorWidget1_Click forwards clicks.
        /// </summary>
        private void indicatorWidget1_DoubleClick(object sender, System.EventArgs e)
        {
            this.OnDoubleClick(e);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; base.Dispose disposes the child widget
			// along with the control's other children.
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager rm = new System.ComponentModel.ComponentResourceManager(typeof(DialControl));

            this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();

            this.SuspendLayout();
            this.indicatorWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
            this.indicatorWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indicatorWidget1.Enabled = false;
            this.indicatorWidget1.HideFocusRectangle = true;
            this.indicatorWidget1.InstrumentationStream = rm.GetString("indicatorWidget1.InstrumentationStream");
            this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
            this.indicatorWidget1.Maximum = 0;
            this.indicatorWidget1.Minimum = 0;
            this.indicatorWidget1.Name = "indicatorWidget1";
            this.indicatorWidget1.Size = new System.Drawing.Size(DefaultDialControlNode, 133);
            this.indicatorWidget1.StringRegKey = "{YOUR_REGISTRATION_KEY}";
            this.indicatorWidget1.TabIndex = 14;
            this.indicatorWidget1.DoubleClick += new EventHandler(indicatorWidget1_DoubleClick);

            this.indicatorWidget1.Click += new System.EventHandler(indicatorWidget1_Click);
            // 
            // DialControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.indicatorWidget1);
            this.Name = "DialControl";
            
            this.Size = new System.Drawing.Size(DefaultDialControlNode, 133);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(DialControl_Layout);
            
            this.Resize += new EventHandler(DialControl_Resize);

            this.ResumeLayout(false);

		}
		#endregion
	}
}
