#define SHOWFEATURES
#region Using directives
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Syncfusion.Windows.Forms.Diagram.Controls;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using PropertyChangedEventArgs = Syncfusion.Windows.Forms.Diagram.PropertyChangedEventArgs;
using PropertyChangedEventHandler = Syncfusion.Windows.Forms.Diagram.PropertyChangedEventHandler;
#endregion



namespace Valnoria.Lightridge.LRRUI.Controls
{
	/// <summary>
	/// This class that inherits the Node class and defines the additional properties that are specific to DashBoardControl used in the SpecificNode and uses custom property sheet.
	/// </summary>
	[Serializable]
    public class DashBoardControlProperties : Node
	{
        /// <summary>
        /// The hosted control is not serialized. The deserialization constructor only calls the
        /// base, so ControlObject reads null until it is assigned again.
        /// </summary>
        [NonSerialized]
        private object _controlObject;
        private IndicatorWidget indicatorWidget1;

        /// <summary>
        /// Gets or sets the hosted dashboard control.
        /// </summary>
        /// <value>The control object.</value>
        public object ControlObject
        {
            get
            {
                return this._controlObject;
            }
            set
            {
                this._controlObject = value;
            }
        }

		#region Constructors

		/// <summary>
		/// The dashboard control must expose a public "PT" PropertyTable, because SetPropertyTable
		/// reads it through reflection.
		/// </summary>
		public DashBoardControlProperties(Control dashBoardControl)
		{           
            this._controlObject = dashBoardControl;
            this.SetPropertyTable(dashBoardControl);
            this.ID = Guid.NewGuid().ToString();
            this.ArryIndexedProps = new ArrayList();
            // The indexed list starts with four entries holding the string "Null", not null
            // references.
            for (int iCnt = 0; iCnt < 4; iCnt++)
            {
              
                this.ArryIndexedProps.Add("Null");
            }
            SymbolsUtils.CreateLabels(this);
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		public DashBoardControlProperties(DashBoardControlProperties src)
            : base(src)
		{
		}

		/// <summary>
		/// This constructor builds no property table and creates no labels.
		/// </summary>
		public DashBoardControlProperties()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashBoardControlProperties"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> instance to read for the serialized data.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> instance to read for the serialized data.</param>
		protected DashBoardControlProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Override Node.Clone to copy all properties in this class.
		/// </summary>
		public override object Clone()
		{
			// The copy carries only what the base copy constructor copies. The copy constructor
			// here assigns no fields of its own, so _controlObject starts null in the copy.
			return new DashBoardControlProperties(this);
		}

		#endregion

        #region DashBoardControlProperties Properties

        /// <summary>
        /// Gets or sets the link.
        /// </summary>
        /// <value>The link.</value>
        [TypeConverter(typeof(LinkTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        public GraphicalLink Link
        {
            get
            {
                object obj = this.GetPropertyContainerByName("Link");
                // A container that holds a string counts as no link and yields null instead of a
                // failed cast.
                if (obj != null && obj.GetType() != typeof(string))
                {
                    return (GraphicalLink)obj;
                }
                return null;

            }
            set
            {
                Labels["Link"].Text = value != null ? value.Name : string.Empty;
            }
        }


        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        [ReadOnly(false)]
        [Browsable(false)]
        public Color Color
        {
            set
            {
                this.FillStyle.Color = value;
            }
            get
            {
                return this.FillStyle.Color;
            }
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        /// <value>The border color.</value>
        [Browsable(false)]
        [ReadOnly(false)]
        public Color BorderColor
        {
            set
            {
                this.LineStyle.LineColor = value;
            }
            get
            {
                return this.LineStyle.LineColor;
            }
        }

        /// <summary>
        /// Gets the line style.
        /// </summary>
        /// <value>The line style.</value>
        [ReadOnly(false)]
        [Browsable(true)]
        public new LineStyle LineStyle
        {
            get
            {
                return base.LineStyle;
            }
        }

        /// <summary>
        /// Gets the fill style.
        /// </summary>
        /// <value>The fill style.</value>
        [Browsable(true)]
        [ReadOnly(false)]
        public FillStyle FillStyle
        {
            get
            {
                return base.FillStyle; 
            }
         
        }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        /// <value>The width of the border.</value>
        [ReadOnly(false)]
        [Browsable(true)]
        public float BorderWidth
        {
            set
            {
                this.LineStyle.LineWidth = value;
            }
            get
            {
                return this.LineStyle.LineWidth;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [lock aspect ratio].
        /// </summary>
        /// <value><c>true</c> if [lock aspect ratio]; otherwise, <c>false</c>.</value>
        [Browsable(true)]
        [ReadOnly(false)]
        public bool LockAspectRatio
        {
            // The value is kept in the "LockAspectRatio" container, which the getter reads.
            set
            {
                SetPropertyContainer("LockAspectRatio", value);
            }
            get
            {
                object obj = GetPropertyContainerByName("LockAspectRatio");
                // With no stored container this reads true. A stored value that is not a bool
                // makes the cast throw.
                return (obj == null || (bool)obj);
            }
        }

        /// <summary>
        /// Gets/Sets the color transparency.
        /// </summary>
        /// <value>The transparency.</value>
        [ReadOnly(false)]
        [Browsable(true)]
        public int Transparency
        {
            get
            {
                return this.FillStyle.ColorAlphaFactor;
            }
            set
            {
                this.FillStyle.ColorAlphaFactor = value;
            }
        }

        /// <summary>
        /// Gets or sets the link ID.
        /// </summary>
        /// <value>The link ID.</value>
       [ReadOnly(false)]
        [Browsable(false)]
        public string LinkID
        {
            get
            {
                object obj = GetPropertyContainerByName("LinkID");
                return (obj != null) ? (string)obj : null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets or sets the master plant item.
        /// </summary>
        /// <value>The master plant item.</value>
        [Browsable(true)]
        [TypeConverter(typeof(SymbolTypeConverter))]
        [Category("Binding Information")]
        public MasterPlantItem MasterPlantItem
        {
            get
            {
                object obj = GetPropertyContainerByName("MasterPlantItem");
                return (obj != null) ? (MasterPlantItem)obj : null;
            }
            set
            {
                SetPropertyContainer("MasterPlantItem", value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        [Category("Binding Information")]
        [Browsable(false)]
        [TypeConverter(typeof(SymbolTypeConverter))]
        public string ItemType
        {
            get
            {
                object obj = GetPropertyContainerByName("ItemType");
                return (obj != null) ? (string)obj : null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the plant item.
        /// </summary>
        /// <value>The plant item.</value>
        [Browsable(true)]
        [TypeConverter(typeof(ObjectNameConverter))]
        [Category("Binding Information")]
        public SiteItem PlantItem
        {
            get
            {
                object obj = GetPropertyContainerByName("PlantItem");
                return (obj != null) ? (SiteItem)obj : null;
            }
            set
            {
                SetPropertyContainer("PlantItem", value);
            }
        }
        /// <summary>
        /// Gets or sets the plant item.
        /// </summary>
        /// <value>The plant item.</value>
        [Category("Binding Information")]
        [TypeConverter(typeof(ObjectNameConverter))]
        [Browsable(false)]
        public string SiteItem
        {
            get
            {
                object obj = GetPropertyContainerByName("SiteItem");
                return (obj != null) ? (string)obj : null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        [Browsable(true)]
        public float Length
        {
            get
            {
                return this.Size.Width;
            }
            set
            {
                // SizeF is a struct returned by value, so the whole Size is rebuilt with the
                // height kept, rather than setting Width in place.
                this.Size = new SizeF(value, this.Size.Height);
            }
        }
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        [Browsable(true)]
        public float Height
        {
            get
            {
                return this.Size.Height;
            }
            set
            {
                // Rebuilt the same way as Length, with the width kept.
                this.Size = new SizeF(this.Size.Width, value);
            }
        }
        /// <summary>
        /// Gets or sets the X.
        /// </summary>
        /// <value>The X.</value>
        [Browsable(true)]
        public float X
        {
            get
            {
                return this.PinPoint.X;
            }
            set
            {
                // PinPoint is a struct, so a new point is built with Y kept.
                this.PinPoint = new PointF(value, this.PinPoint.Y);
            }
        }

        /// <summary>
        /// Gets or sets the Y.
        /// </summary>
        /// <value>The Y.</value>
        [Browsable(true)]
        public float Y
        {
            get
            {
                return this.PinPoint.Y;
            }
            set
            {
                // A new point is built with X kept.
                this.PinPoint = new PointF(this.PinPoint.X, value);
            }
        }


        /// <summary>
        /// This is the same Labels collection as the base node, hidden from the grid and excluded
        /// from the property table.
        /// </summary>
        [Browsable(false)]
        public LabelCollection BoundProperties
        {
            get
            {
                return base.Labels;
            }
        }

        /// <summary>
        /// Gets or sets the PropertyTable
        /// </summary>
        /// <value>The PropertyTable object.</value>
        [XmlIgnore]
        [Browsable(false)]
        public PropertyTable PT
        {
            get
            {
                
                object obj = GetPropertyContainerByName("PT");
                if (obj != null)
                {
                    return (PropertyTable)obj;
                }
                else
                {
                    PT = new PropertyTable();
                  
                    // With no stored "PT" container this stores a new table and returns null.
                    // SetPropertyTable treats that null as a table not yet built.
                    return null;
                }
            }
            set
            {
                SetPropertyContainer("PT", value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the symbol.
        /// </summary>
        /// <value>The name of the symbol.</value>
                [Browsable(false)]
                [ReadOnly(false)]
        public string SymbolName
        {
            get
            {
                object obj = GetPropertyContainerByName("SymbolName");
                // With no stored name this falls back to "Test" rather than null.
                return (obj != null) ? (string)obj : "Test";
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [Browsable(false)]
        [ReadOnly(false)]
        public string ID
        {
            get
            {
                object obj = GetPropertyContainerByName("ID");
                return (obj != null) ? (string)obj : null;

            }
            set
            {
                SetPropertyContainer("ID", value);
            }
        }

        [ReadOnly(false)]
        [Browsable(false)]
        public ArrayList ArryIndexedProps
        {
            get
            {
                object obj = GetPropertyContainerByName("ArryIndexedProps");
                return (obj != null) ? (ArrayList)obj : null;

            }
            set
            {
                SetPropertyContainer("ArryIndexedProps", value);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets the dial control properties.
        /// </summary>
        /// <param name="dashBoardControl">The dash board control.</param>
        void SetDialControlProperties(Control dashBoardControl)
        {
            // The control must expose a public property named "PT" holding a PropertyTable. If it
            // has no such property, or the value is not a PropertyTable, this throws, and
            // SetPropertyTable's catch ends the build at that point.
            Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertyTable proTABlec = dashBoardControl.GetType().GetProperty("PT").GetValue(dashBoardControl, null) as Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertyTable;
            foreach (PropertySpec spec in proTABlec.Properties)
            {
                // Each spec is copied into a new PropertySpec, so this node's table holds its own
                // spec objects. ObjectRef is passed on as it stands, so the copies point at the
                // same object the control's specs point at.
                this.PT.Properties.Add(new PropertySpec(spec.Name, spec.TypeName, spec.Category, spec.Description, spec.DefaultValue, spec.EditorTypeName, spec.ConverterTypeName, spec.ObjectRef));
            }
        }
        /// <summary>
        /// Sets the DashBoardControlProperties Symbols property table.
        /// </summary>
        /// <param name="dashBoardControl">The dash board control.</param>
        public void SetPropertyTable(Control dashBoardControl)
        {
            // The table is built only when PT reads null. A node that already has a table gets
            // nothing added, so calling this again does not duplicate entries.
            if (this.PT == null)
            {
                // Any exception during the build is caught and dropped. Specs added before the
                // failure stay in the table, and no error reaches the caller.
                try
                {
                    // The control's own specs go in first, so the node's properties below follow
                    // them in the table.
                    this.SetDialControlProperties(dashBoardControl);
                    PropertyInfo[] myPropertyInfo;
                    BrowsableAttribute[] browsableAttributes;
                    // DeclaredOnly limits this to properties declared on this class. Inherited
                    // Node members never get a spec.
                    myPropertyInfo = this.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                    // Display information about the properties.
                    foreach (PropertyInfo property in myPropertyInfo)
                    {
                        browsableAttributes = property.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                        // A property with no BrowsableAttribute is included, and one marked
                        // Browsable(false) is skipped. For example, FillStyle, Length and X get
                        // specs, while Color, BorderColor, PT and BoundProperties do not.
                        if (browsableAttributes.Length <= 0 || browsableAttributes[0].Browsable == true)
                        {
                            if (property.Name == "MasterPlantItem")
                            {
                                // Binding properties get their own category, description and
                                // converter. The default value is whatever the named container
                                // holds when the table is built.
                                this.PT.Properties.Add(new PropertySpec(property.Name, property.PropertyType, "Binding Information", "Lists of Master Plant Item", this.GetPropertyContainerByName(property.Name), string.Empty, typeof(SymbolTypeConverter), this));
                            }
                            else if (property.Name == "PlantItem")
                            {
                                this.PT.Properties.Add(new PropertySpec(property.Name, property.PropertyType, "Binding Information", "Lists the Plant Item objects of Selected Master Plant Item", this.GetPropertyContainerByName(property.Name), string.Empty, typeof(ObjectNameConverter), this));
                            }
                            else if (property.Name == "Link")
                            {
                                this.PT.Properties.Add(new PropertySpec(property.Name, property.PropertyType, "Link", "Select the Link for the Symbol", this.GetPropertyContainerByName(property.Name), string.Empty, typeof(LinkTypeConverter), this));
                            }
                            else
                            {
                                // Every other browsable property falls into one shared category
                                // with no editor or converter. Its description is built from the
                                // property name.
                                this.PT.Properties.Add(new PropertySpec(property.Name, property.PropertyType, "General\tProperties", "Sets the " + property.Name + " property of selected symbol", this.GetPropertyContainerByName(property.Name), string.Empty, string.Empty, this));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion DashBoardControlProperties Properties
    }

    #region PropertyEditor

    /// <summary>
    /// Property editor is used to customize the property grid to 
    /// visualize and modify all the properties of nodes.
    /// </summary>
    [ToolboxItem(true), Description("Property Editor control for nodes in a canvas.")]
    public class PropertyEditor : Panel
    {
        #region Private members
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor construct the propery grid.
        /// </summary>
        public PropertyEditor()
        {
            InitializeComponent();
            this.propGrid = new PropertyGrid();
            this.Controls.Add(this.propGrid);
            this.propGrid.Dock = DockStyle.Fill;
            this.propGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_ValueChanged);
        }
        #endregion

        #region Public members

        /// <summary>
        /// Only the first node's PT is shown, however many nodes are passed. The node type must
        /// expose a public "PT" property. An empty collection clears the grid.
        /// </summary>
        public void SetSelectedObjects(NodeCollection nodes)
        {
            if (nodes.Count > 0)
            {
                Type type = nodes[0].GetType();
                this.propGrid.SelectedObject = type.GetProperty("PT").GetValue(nodes[0], null);
            }
            else
                this.propGrid.SelectedObject = null;
        }

        /// <summary>
        /// A null node leaves the grid showing whatever it showed before.
        /// </summary>
        public void SetSelectedObject(INode node)
        {
            if (node != null)
            {
                Type type = node.GetType();
                // The test is for the exact Model type, so subclasses of Model take the PT route.
                // The Model branch needs the canvas to be set.
                if (type == typeof(Model))
                {
                    this.propGrid.SelectedObject = this.canvas.Model;
                }
                else
                    this.propGrid.SelectedObject = type.GetProperty("PT").GetValue(node, null);

            }
        }


        #endregion
        #region Properties
        /// <summary>
        /// Returns the property grid.
        /// </summary>
        public PropertyGrid PropertyGrid
        {
            get
            {
                return this.propGrid;
            }
        }
        /// <summary>
        /// Returns/sets the canvas.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public global::Syncfusion.Windows.Forms.Diagram.Controls.Diagram Canvas
        {
            get
            {
                return this.canvas;
            }
            set
            {
                // Handlers are detached from the old canvas before attaching to the new one, so
                // one editor never receives the same event twice.
                if (this.canvas != value)
                {
                    if (this.canvas != null)
                    {
                        this.canvas.EventSink.SelectionListChanged -= new CollectionExEventHandler(this.EventSink_SelectionListChanged);
                        this.canvas.Model.EventSink.PropertyChanged -= new PropertyChangedEventHandler(this.EventSink_PropertyChanged);
                        this.canvas.Disposed += new EventHandler(canvas_Disposed);
                        this.canvas.Model.EventSink.PinPointChanged -= new PinPointChangedEventHandler(EventSink_PinPointChanged);
                    }
                    // A value that is not a Canvas is stored as null, and no events are attached.
                    this.canvas = value as Canvas;
                    if (this.canvas != null)
                    {
                        this.canvas.EventSink.SelectionListChanged += new CollectionExEventHandler(this.EventSink_SelectionListChanged);
                        this.canvas.Model.EventSink.PropertyChanged += new PropertyChangedEventHandler(this.EventSink_PropertyChanged);
                        this.canvas.Model.EventSink.PinPointChanged += new PinPointChangedEventHandler(EventSink_PinPointChanged);

                        // The grid starts out showing the model. This is skipped in the designer.
                        if (!this.DesignMode)
                            this.SetSelectedObject(this.canvas.Model);
                    }
                }
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Called when the nodes added or removed to selection list.
        /// </summary>
        void EventSink_SelectionListChanged(CollectionExEventArgs evtArgs)
        {
            // Selection events without an Element are ignored, and the grid keeps its current
            // object.
            if (evtArgs.Element != null)
            {
                Node node = evtArgs.Element as Node;
                if (!DesignMode)
                {
                    if (node == null || evtArgs.Elements.Count == 0)
                    {
                        // When the element is not a Node or the event carries no elements, the
                        // grid falls back to the view.
                        this.propGrid.SelectedObject = this.canvas.View;
                    }
                    else
                    {
                        // The array has one slot per selected item, so each slot matches its
                        // position in the selection list.
                        object[] nodes = new object[this.canvas.View.SelectionList.Count];
                        for (int index = 0; index < this.canvas.View.SelectionList.Count; index++)
                        {
                            // A hosted control's node is shown through the hosting control's PT.
                            // A symbol shows its own PT, as SetSelectedObject shows it; all other
                            // selected items go to the grid as they are.
                            System.Reflection.PropertyInfo pt = this.canvas.View.SelectionList[index].GetType().GetProperty("PT");
                            if (this.canvas.View.SelectionList[index] is ControlNode)
                            {
                                Node dashBoardControlProperties = this.canvas.View.SelectionList[index];
                                ControlNode cNodes = dashBoardControlProperties as ControlNode;
                                nodes[index] = cNodes.HostingControl.GetType().GetProperty("PT").GetValue(cNodes.HostingControl, null);
                            }
                            else
                            {
                                nodes[index] = pt != null ? pt.GetValue(this.canvas.View.SelectionList[index], null) : this.canvas.View.SelectionList[index];
                            }
                        }
                       
                       // With several objects selected, the PropertyGrid shows only the properties
                       // they all share.
                       this.propGrid.SelectedObjects = nodes;                     
                    }
                }
            }
        }

        /// <summary>
        /// Called when the properties are changed.
        /// </summary>
        void EventSink_PropertyChanged(PropertyChangedEventArgs evtArgs)
        {
            if (!DesignMode)
            {
                // A refresh makes values changed on the diagram show in the grid. This is skipped
                // in the designer.
                this.propGrid.Refresh();
            }
        }

        void EventSink_PinPointChanged(PinPointChangedEventArgs evtArgs)
        {
            if (!DesignMode)
            {
                // Moving a node changes its pin point, and the refresh keeps displayed position
                // values current.
                this.propGrid.Refresh();
            }
        }

        #endregion

        #region Private members
        Canvas canvas;
        PropertyGrid propGrid;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertyEditor));
        }

        private void PropertyGrid_ValueChanged(object sender, PropertyValueChangedEventArgs evtArgs)
        {
        }

        private void canvas_Disposed(object sender, EventArgs e)
        {
        }

        #endregion
    }
    #endregion
}
