/*
 * Defines a diagram label that acts as one cell of a data-bound grid, and a plain header-cell
 * label. A GridCell holds its grid position, its column and row spans, and the span before the
 * last change so one step can be undone. It also holds identifiers for the bound item, the mode
 * and the unit. On construction it builds a PropertyTable by reflecting over its own declared
 * public properties, and IsBinded later edits that table to show or hide the styling entries.
 * Copying goes through the copy constructor that Clone calls, and persistence goes through
 * GetObjectData and the matching protected constructor, which use the same key names.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Reflection;
using System.Data;
using Syncfusion.Windows.Forms.Diagram;

using Valnoria.LightRidge.BusinessObjects;
using System.Runtime.Serialization;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;
using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.Lightridge.LRRUI.Controls
{
    /// <summary>
    /// Represents the grid cell for the grid. The grid cell contains the properties which will be data bind to the
    /// control and can be rendered on UI.
    /// </summary>
    [Serializable]
    public class GridCell : Label, System.Runtime.Serialization.ISerializable
    {
        #region Member Variables

        /// <summary>
        /// If the deserialization constructor stops before reading "_description", this empty
        /// default is kept rather than null.
        /// </summary>
        string _description = "";

        /// <summary>
        /// Written and read with the serialized state; no property in GridCell reads or sets these.
        /// </summary>
        float _height;
        float _width;

        int _rowIndex;
        int _colIndex;
        /// <summary>
        /// Each holds the span from before the last real change of ColSpan or RowSpan, and each
        /// starts at 1 like the current spans, so a reset on a fresh cell leaves the span at 1.
        /// </summary>
        int _oldColSpan = 1;
        int _oldRowSpan = 1;
        int _colSpan = 1;
        int _rowSpan = 1;

        string _id;
        string _propertyID;
        string _modeID;
        Type _type;
        bool _isBinded;

        /// <summary>
        /// Excluded from binary serialization and not copied by the copy constructor, so Tag is
        /// null after either.
        /// </summary>
        [NonSerialized]
        object _tag;
        string _uomID;
        Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode _labelColorCode;
        string _uomTypeID;

        #endregion

        #region Events
        public event NodeMouseEventHandler GridCellClick;

        public event NodeMouseEventHandler GridCellDoubleClick;

        /// <summary>
        /// Raised by the RowSpan setter only when the value actually changes, with null EventArgs,
        /// after _rowSpan already holds the new value.
        /// </summary>
        public event EventHandler RowSpanChanged;


        public event EventHandler ColumnSpanChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public GridCell()
            : base()
        {

            // Builds the property table first; the PT getter returns null until this runs, and
            // IsBinded looks entries up in PT.
            this.SetPropertyTable();

            // Centres the text both ways and uses Arial for a new cell; the copy constructor
            // overwrites these from the source.
            this.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.VerticalAlignment = System.Drawing.StringAlignment.Center;

            this.FontFamily = "Arial";
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="src"></param>
        public GridCell(GridCell src)
            : base(src)
        {
            // The base copy shares the source's table; clearing PT lets SetPropertyTable build the
            // copy its own property entries rather than the source's.
            this.PT = null;
            this.SetPropertyTable();

            // Spans must be assigned before the old spans, because each span setter moves the
            // current value into the old span. For example, setting RowSpan to 3 records an old
            // span of 1, and only the later OldRowSpan assignment restores the source's own value.
            // No handler is attached to the new cell yet, so no span-changed event runs.
            this.ColumnIndex = src.ColumnIndex;
            this.RowIndex = src.RowIndex;

            this.RowSpan = src.RowSpan;
            this.ColSpan = src.ColSpan;
            this.OldColumnSpan = src.OldColumnSpan;
            this.OldRowSpan = src.OldRowSpan;

            // Offsets and font settings are copied one by one; identifiers, binding state and Tag
            // are not copied and keep this cell's defaults.
            this.OffsetX = src.OffsetX;
            this.OffsetY = src.OffsetY;

            this.FontFamily = src.FontFamily;
            this.FontSize = src.FontSize;

            // FontFamily and FontSize above already wrote Family and Size into this same
            // FontStyle, so these lines set them again along with the remaining members.
            this.FontStyle.Family = src.FontStyle.Family;
            this.FontStyle.Bold = src.FontStyle.Bold;
            this.FontStyle.Italic = src.FontStyle.Italic;
            this.FontStyle.PointSize = src.FontStyle.PointSize;
            this.FontStyle.Size = src.FontStyle.Size;
            this.FontStyle.Strikeout = src.FontStyle.Strikeout;
            this.FontStyle.Style = src.FontStyle.Style;
        }

        protected GridCell(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Every key is read in a fixed order inside one try. If a key is missing or has the
            // wrong type, the exception is swallowed, and that field and every field after it keep
            // their initial values. For example, a stream without "_description" leaves all four
            // span fields at 1.
            try
            {
                this._id = info.GetString("_id");
                this._modeID = info.GetString("_modeID");
                this._uomID = info.GetString("_uomID");
                this._propertyID = info.GetString("_propertyID");
                this._isBinded = info.GetBoolean("_isBinded");
                this._rowIndex = info.GetInt32("_rowIndex");
                this._colIndex = info.GetInt32("_colIndex");
                this._width = info.GetSingle("_width");
                this._height = info.GetSingle("_height");
                // The Type is stored as an object value and cast back after GetValue.
                this._type = (Type)info.GetValue("_type", typeof(Type));
                this._labelColorCode = (Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode)info.GetValue("_labelColorCode", typeof(Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode));
                this._uomTypeID = info.GetString("_uomTypeID");
                this._description = info.GetString("_description");

                this._oldColSpan = info.GetInt32("_oldColSpan");
                this._oldRowSpan = info.GetInt32("_oldRowSpan");
                this._colSpan = info.GetInt32("_colSpan");
                this._rowSpan = info.GetInt32("_rowSpan");

            }
            catch
            {

            }

        }
        #endregion

        #region Properties


        /// <summary>
        /// SetPropertyTable gives this property a hard-coded spec in "Binding Information" with
        /// SymbolTypeConverter, rather than reading these attributes.
        /// </summary>
        [Browsable(true),
        Category("Binding Information"),
        TypeConverter(typeof(SymbolTypeConverter))]
        public MasterPlantItem MasterPlantItem
        {
            get
            {
                // The value lives in the base class's named container, not in a field; the getter
                // returns null when nothing is stored under this name.
                object value = this.GetPropertyContainerByName("MasterPlantItem");
                if (value != null)
                {
                    return (MasterPlantItem)value;
                }
                return null;
            }
            set
            {
                // The value is kept in the named property container; the table is built if missing.
                this.SetPropertyContainer("MasterPlantItem", value);
                this.SetPropertyTable();
            }
        }

        /// <summary>
        /// Browsable(false), so SetPropertyTable leaves it out of the table.
        /// </summary>
        [Browsable(false),
        Category("Binding Information"),
        TypeConverter(typeof(SymbolTypeConverter))]
        public string ItemType
        {
            get
            {
                // Returns null when no "ItemType" entry is stored in the container.
                object value = this.GetPropertyContainerByName("ItemType");
                if (value != null)
                {
                    return (string)value;
                }
                return null;
            }
            set
            {
                this.SetPropertyTable();
            }
        }

        /// <summary>
        /// Like MasterPlantItem, this gets a hard-coded "Binding Information" spec with
        /// ObjectNameConverter from SetPropertyTable.
        /// </summary>
        [Browsable(true),
        Category("Binding Information"),
        TypeConverter(typeof(ObjectNameConverter))]
        public SiteItem PlantItem
        {
            get
            {
                object value = this.GetPropertyContainerByName("PlantItem");
                if (value != null)
                {
                    return (SiteItem)value;
                }
                return null;
            }
            set
            {
                // The value is kept in the named property container; the table is built if missing.
                this.SetPropertyContainer("PlantItem", value);
                this.SetPropertyTable();
            }
        }

        /// <summary>
        /// Set/Get the col span for the selected cell.
        /// </summary>
        [Browsable(true)]
        [Category("Merge Information")]
        public int ColSpan
        {
            get
            {
                return this._colSpan;
            }
            // Change-only: setting the current value neither updates _oldColSpan nor raises
            // ColumnSpanChanged. For example, changing the span from 1 to 3 records an old span of
            // 1, then changing 3 to 2 records 3; handlers see the new value already stored.
            set
            {
                if (this._colSpan != value)
                {
                    this._oldColSpan = this._colSpan;
                    this._colSpan = value;
                    if (this.ColumnSpanChanged != null)
                        this.ColumnSpanChanged(this, null);

                }
            }
        }

        /// <summary>
        /// One-step undo that restores the span saved by the last change. It raises no
        /// ColumnSpanChanged and does not update _oldColSpan, so a second call changes nothing. For
        /// example, after 1→3→2 a reset gives 3, not 1.
        /// </summary>
        internal void ResetColSpan()
        {
            this._colSpan = this._oldColSpan;
        }

        /// <summary>
        /// The same silent one-step undo for rows, restoring the value saved by the last real
        /// RowSpan change.
        /// </summary>
        internal void ResetRowSpan()
        {
            this._rowSpan = this._oldRowSpan;
        }
        /// <summary>
        /// Set/Get the row span for the selected cell.
        /// </summary>
        [Category("Merge Information")]
        [Browsable(true)]
        public int RowSpan
        {
            get
            {
                return this._rowSpan;
            }
            // Mirrors ColSpan: it records the previous span and raises RowSpanChanged only on a
            // real change.
            set
            {
                if (this._rowSpan != value)
                {
                    this._oldRowSpan = this._rowSpan;
                    this._rowSpan = value;
                    if (this.RowSpanChanged != null)
                        this.RowSpanChanged(this, null);
                }
            }
        }


        /// <summary>
        /// These internal setters write the undo values directly, bypassing the span setters'
        /// bookkeeping; the copy constructor uses them to carry over the source's values.
        /// </summary>
        internal int OldColumnSpan
        {
            get
            {
                return _oldColSpan;
            }
            set
            {
                _oldColSpan = value;
            }
        }
        internal int OldRowSpan
        {
            get
            {
                return _oldRowSpan;
            }
            set
            {
                _oldRowSpan = value;
            }
        }

        /// <summary>
        /// Set/Get the current instance row index.
        /// </summary>
        [Category("Index Information")]
        [Browsable(false)]
        public int RowIndex
        {
            // Plain storage; Browsable(false) keeps the row and column indices out of the property
            // table.
            get
            {
                return this._rowIndex;
            }
            set
            {
                this._rowIndex = value;
            }
        }

        /// <summary>
        /// Set/Get the current instance column index.
        /// </summary>
        [Browsable(false)]
        [Category("Index Information")]
        public int ColumnIndex
        {
            get
            {
                return this._colIndex;
            }
            set
            {
                this._colIndex = value;
            }
        }


        /// <summary>
        /// Set/Get the Tag against the instance.
        /// </summary>
        [Browsable(false)]
        [Category("Index Information")]
        public object Tag
        {
            // Backed by the non-serialized field, so the value is lost on serialization.
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        /// <summary>
        /// Set/Get the label color code.It is for internal use.
        /// </summary>
        [Browsable(false)]
        public Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode LabelColorCode
        {
            // Stored and round-tripped through serialization under "_labelColorCode"; nothing in
            // this class acts on it.
            get
            {
                return this._labelColorCode;
            }
            set
            {
                this._labelColorCode = value;
            }
        }

        /// <summary>
        /// Internal used to get the property table instance.
        /// </summary>
        [Browsable(false)]
        public PropertyTable PT
        {
            get
            {
                // The table is stored in the base class's named property container under "PT";
                // with none stored, null is returned.
                object value = this.GetPropertyContainerByName("PT");
                if (value != null)
                {
                    return (PropertyTable)value;
                }
                return null;
            }
            // Replaces the container entry; assigning null makes the next SetPropertyTable call
            // build a fresh table, which the copy constructor relies on.
            set
            {
                this.SetPropertyContainer("PT", value);
            }
        }

        /// <summary>
        /// ID, PropertyID and ModeID are plain stored strings, serialized under "_id",
        /// "_propertyID" and "_modeID". All three are Browsable(false) and absent from the property
        /// table.
        /// </summary>
        [Browsable(false)]
        public string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [Browsable(false)]
        public string PropertyID
        {
            get
            {
                return _propertyID;
            }
            set
            {
                _propertyID = value;
            }
        }

        [Browsable(false)]
        public string ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
                _modeID = value;
            }
        }

        [Browsable(false)]
        public bool IsBinded
        {
            get
            {
                return this._isBinded;
            }
            set
            {
                this._isBinded = value;
                // Swaps the attributes of the Text, BackgroundStyle, FillStyle and ShowBorder
                // specs: Browsable(false) when bound, Browsable(true) when unbound. The entries
                // are found by name in PT, so PT must already be built. The flag is stored before
                // the lookups, so it changes even if a lookup throws.
                if (value)
                {
                    Attribute[] className = { new BrowsableAttribute(false) };
                    this.PT.Properties[this.PT.Properties.IndexOf("Text")].AttributesNew = className;
                    this.PT.Properties[this.PT.Properties.IndexOf("BackgroundStyle")].AttributesNew = className;
                    this.PT.Properties[this.PT.Properties.IndexOf("FillStyle")].AttributesNew = className;
                    this.PT.Properties[this.PT.Properties.IndexOf("ShowBorder")].AttributesNew = className;
                }
                else
                {
                    Attribute[] className = { new BrowsableAttribute(true) };
                    this.PT.Properties[this.PT.Properties.IndexOf("Text")].AttributesNew = className;
                    this.PT.Properties[this.PT.Properties.IndexOf("BackgroundStyle")].AttributesNew = className;
                    this.PT.Properties[this.PT.Properties.IndexOf("FillStyle")].AttributesNew = className;
                    this.PT.Properties[this.PT.Properties.IndexOf("ShowBorder")].AttributesNew = className;
                }
            }
        }


        /// <summary>
        /// Stored as a Type and serialized through GetValue; Browsable(false) keeps it out of the
        /// table.
        /// </summary>
        [Browsable(false)]
        public Type Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        /// <summary>
        /// Set/Get the text for the selected cell.
        /// </summary>
        public new string Text
        {
            // Redeclared so it is among the properties SetPropertyTable sees with DeclaredOnly.
            // Having no attributes, it lands in "General\tProperties" with no converter.
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

            }
        }

        /// <summary>
        /// Plain text with an empty default, serialized under "_description".
        /// </summary>
        [Browsable(false)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Set/Get the text font family for the selected cell.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(FontTypeConverter))]
        [ReadOnly(false)]
        public new string FontFamily
        {
            // Reads and writes the Family of the base FontStyle; the default constructor sets
            // "Arial" through here.
            get
            {
                return base.FontStyle.Family;
            }
            set
            {
                base.FontStyle.Family = value;
            }
        }

        /// <summary>
        /// Set/Get the font size for the selected cell.
        /// </summary>
        [Browsable(true)]
        public new float FontSize
        {
            // Maps to FontStyle.Size; no range check is made here.
            get
            {
                return base.FontStyle.Size;
            }
            set
            {
                base.FontStyle.Size = value;
            }
        }

        /// <summary>
        /// Set/Get the text style for the selected cell.
        /// </summary>
        [Browsable(true)]
        public System.Drawing.FontStyle TextStyle
        {
            // Exposes FontStyle.Style under the name TextStyle, so its spec in the table is listed
            // as "TextStyle".
            get
            {
                return base.FontStyle.Style;
            }
            set
            {
                base.FontStyle.Style = value;
            }
        }

        /// <summary>
        /// Represents the property of the label "BackgroundStyle".
        /// </summary>
        [Browsable(true)]
        public new FillStyle BackgroundStyle
        {
            // Get-only, so callers edit the returned FillStyle object itself; the reference cannot
            // be replaced through this class.
            get
            {
                return base.BackgroundStyle;
            }
        }


        /// <summary>
        /// Border display for the selected cell; the border is never shown.
        /// </summary>
        [Browsable(true)]
        public new bool ShowBorder
        {
            // Always reports false and the setter discards the value, so editing this entry never
            // changes what the getter returns.
            get
            {
                return false;
            }
            set
            {

            }
        }

        /// <summary>
        /// Set/Get the horizontal alignment of for the selected cell.
        /// </summary>
        [Browsable(true)]
        public new StringAlignment HorizontalAlignment
        {
            // Passes through to the base alignment; declaring it here gives it a spec in the
            // table.
            get
            {
                return base.HorizontalAlignment;
            }
            set
            {
                base.HorizontalAlignment = value;
            }
        }

        /// <summary>
        /// Set/Get the vertical alignment of for the selected cell.
        /// </summary>
        [Browsable(true)]
        public new StringAlignment VerticalAlignment
        {
            get
            {
                return base.VerticalAlignment;
            }
            set
            {
                base.VerticalAlignment = value;
            }
        }

        /// <summary>
        /// Unit identifiers serialized as "_uomID" and "_uomTypeID"; the property UIUOMID is backed
        /// by the field _uomID.
        /// </summary>
        [Browsable(false)]
        public string UIUOMID
        {
            get
            {
                return _uomID;
            }
            set
            {
                _uomID = value;
            }
        }

        [Browsable(false)]
        public string UOMTypeID
        {
            get
            {
                return _uomTypeID;
            }
            set
            {
                _uomTypeID = value;
            }
        }

        /// <summary>
        /// Private and always null; being non-public, SetPropertyTable never picks it up.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        private DynamicGridcontainer ParentGrid
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This and the Formatting flags below each pass straight to the base property. Redeclaring
        /// them with Browsable(true) and a category puts them in the table under "Formatting".
        /// </summary>
        [Browsable(true),
        Category("Formatting")]
        public new bool WrapText
        {
            get
            {
                return base.WrapText;
            }
            set
            {
                base.WrapText = value;
            }
        }

        [Browsable(true),
        Category("Formatting")]
        public new bool NoClip
        {
            get
            {
                return base.NoClip;
            }
            set
            {
                base.NoClip = value;
            }
        }

        [Browsable(true),
        Category("Formatting")]
        public new bool LineLimit
        {
            get
            {
                return base.LineLimit;
            }
            set
            {
                base.LineLimit = value;
            }
        }

        [Browsable(true),
        Category("Formatting")]
        public new bool FitBlackBox
        {
            get
            {
                return base.FitBlackBox;
            }
            set
            {
                base.FitBlackBox = value;
            }
        }

        [Browsable(true),
        Category("Formatting")]
        public new bool DirectionRightToLeft
        {
            get
            {
                return base.DirectionRightToLeft;
            }
            set
            {
                base.DirectionRightToLeft = value;
            }
        }

        [Browsable(true),
        Category("Formatting")]
        public new bool DirectionVertical
        {
            get
            {
                return base.DirectionVertical;
            }
            set
            {
                base.DirectionVertical = value;
            }
        }

        [Browsable(true),
        Category("Formatting")]
        public new bool MeasureTrailingSpaces
        {
            get
            {
                return base.MeasureTrailingSpaces;
            }
            set
            {
                base.MeasureTrailingSpaces = value;
            }
        }
      
        #endregion

        #region Methods



        /// <summary>
        /// Copies through the copy constructor, so the clone gets its own newly built property
        /// table and the source's spans, position and font, but no event handlers.
        /// </summary>
        public override object Clone()
        {
            return new GridCell(this);
        }

        /// <summary>
        /// A new table is made and filled only when PT reports null. Any reflection or add failure
        /// is swallowed, which can leave the table partly filled.
        /// </summary>
        private void SetPropertyTable()
        {
            // The guard means the method does work only when no table exists. The MasterPlantItem
            // and PlantItem setters call it on every set, but it leaves an existing table
            // untouched.
            if (this.PT == null)
            {
                try
                {
                    // PT is stored before the loop, and each Add below reads PT back from the
                    // container to reach this table.
                    this.PT = new PropertyTable();
                    // Only public instance properties declared on the runtime type are read.
                    // Inherited base Label properties appear only when redeclared with new, as the
                    // pass-through properties in this class are.
                    PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    foreach (PropertyInfo p in properties)
                    {
                        BrowsableAttribute[] browsableAttributes = p.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                        // Only an explicit Browsable(false) excludes a property; a property with
                        // no Browsable attribute is still added. For example, RowIndex, Tag and PT
                        // are skipped, while Text is included.
                        if (browsableAttributes.Length > 0 && !browsableAttributes[0].Browsable)
                        {
                            continue;
                        }

                        string propName = p.Name;
                        // Three names get a fixed category, description and converter;
                        // MasterPlantItem and PlantItem match the properties above.
                        if (p.Name == "MasterPlantItem")
                        {
                            this.PT.Properties.Add(new PropertySpec(p.Name, p.PropertyType, "Binding Information", "Lists of Master Plant Item", this.GetPropertyContainerByName(p.Name), "", typeof(SymbolTypeConverter), this));
                            
                        }
                        else if (p.Name == "PlantItem")
                        {
                            this.PT.Properties.Add(new PropertySpec(p.Name, p.PropertyType, "Binding Information", "Lists the Plant Item objects of Selected Master Plant Item", this.GetPropertyContainerByName(p.Name), "", typeof(ObjectNameConverter), this));
                           
                        }
                        else if (p.Name == "Link")
                        {
                            this.PT.Properties.Add(new PropertySpec(p.Name, p.PropertyType, "Link", "Select the Link for the Symbol", this.GetPropertyContainerByName(p.Name), "", typeof(LinkTypeConverter), this));
                        }
                        else
                        {
                            // Other properties take their category from CategoryAttribute, or fall
                            // back to "General\tProperties". For example, ColSpan becomes an int
                            // spec named "ColSpan" in "Merge Information", described "Sets the
                            // ColSpan property of selected symbol", with an empty converter name.
                            CategoryAttribute[] typeConverterAttributes = p.GetCustomAttributes(typeof(CategoryAttribute), false) as CategoryAttribute[];
                            string category = "";
                            if (typeConverterAttributes.Length > 0)
                                category = typeConverterAttributes[0].Category;
                            else
                                category = "General\tProperties";

                            // The converter is passed as a type-name string, which stays empty
                            // when the property has no TypeConverterAttribute; FontFamily yields
                            // the FontTypeConverter name.
                            TypeConverterAttribute[] typeConverterAttribute = p.GetCustomAttributes(typeof(TypeConverterAttribute), false) as TypeConverterAttribute[];
                            string converterType = "";
                            if (typeConverterAttribute.Length > 0)
                                converterType = typeConverterAttribute[0].ConverterTypeName;
                            this.PT.Properties.Add(new PropertySpec(p.Name, p.PropertyType, category, "Sets the " + p.Name + " property of selected symbol", this.GetPropertyContainerByName(p.Name), "", converterType, this));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Base state is written first, then every GridCell field except _tag, under the same keys
        /// the protected constructor reads. Exceptions are swallowed, so a failure partway leaves
        /// only the values added before it.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                base.GetObjectData(info, context);

                info.AddValue("_isBinded", this._isBinded);

                info.AddValue("_id", this._id);
                info.AddValue("_modeID", this._modeID);

                info.AddValue("_propertyID", this._propertyID);
                info.AddValue("_rowIndex", this._rowIndex);
                info.AddValue("_colIndex", this._colIndex);

                info.AddValue("_height", this._height);
                info.AddValue("_width", this._width);
                info.AddValue("_type", this._type);
                info.AddValue("_uomID", this._uomID);
                info.AddValue("_labelColorCode", this._labelColorCode);
                info.AddValue("_uomTypeID", this._uomTypeID);
                info.AddValue("_description",this._description);

                // The four span values are written last, matching their place at the end of the
                // read sequence.
                info.AddValue("_oldColSpan", this._oldColSpan);
                info.AddValue("_oldRowSpan", this._oldRowSpan);
                info.AddValue("_colSpan", this._colSpan);
                info.AddValue("_rowSpan", this._rowSpan);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    /// <summary>
    /// This class defines the Grid header cell. The header cell represents 
    /// the column of the instance of the grid.
    /// </summary>
    [Serializable]
    public class GridHeaderCell : Label
    {
        #region Member Variables
        /// <summary>
        /// Never written or read by serialization: the class has no GetObjectData override, and its
        /// deserialization constructor only calls the base.
        /// </summary>
        private float _width;
        private float _height;
        #endregion

        #region Events
        public event NodeMouseEventHandler HeaderCellClick;

        #endregion


        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public GridHeaderCell()
            : base()
        {

        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="src"></param>
        public GridHeaderCell(GridHeaderCell src)
            : base(src)
        {

        }
        /// <summary>
        /// Returns a GridHeaderCell built by the copy constructor, which copies only through the
        /// base.
        /// </summary>
        public override object Clone()
        {
            return new GridHeaderCell(this);
        }

        /// <summary>
        /// Restores only the base Label state.
        /// </summary>
        protected GridHeaderCell(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion
    }
}
