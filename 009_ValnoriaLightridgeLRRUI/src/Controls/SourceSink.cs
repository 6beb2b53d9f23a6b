/*
 * Stores a diagram node's symbol settings in named property containers on the base Node and lists
 * them in a property grid. Most getters read a container by name and fall back to a default when
 * it is empty. Size, position, border width and transparency are instead views on Size, PinPoint,
 * LineStyle and FillStyle. SetPropertyTable uses reflection to turn the browsable properties
 * declared on this class into PropertySpec entries of a PropertyTable, which is itself kept in the
 * "PT" container. Clone goes through the copy constructor, which clears the copy's table and plant
 * bindings, copies the styles, resets the indexed values and builds a new table. Serialization
 * adds nothing beyond what the base Node writes and reads.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;

using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Drawing;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Windows.Forms.Diagram.Controls;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;

namespace Valnoria.Lightridge.LRRUI.Controls
{
    /// <summary>
    /// This is the customized node of diagram, on which the scada users can create 
    /// graphical symbol to show their process plants. This node allows diagram users
    /// to resize and scale the Path on each direction independently.
    /// </summary>
    [Serializable]
    public class SourceSink : Node
    {
        #region Field Members / Properties

        private string id;

        #endregion
        #region Construtors

        /// <summary>
        /// Creates a new instance of the Path node.
        /// </summary>
        public SourceSink()
            : base()
        {
            // Runs before the ID and the indexed property list exist; it makes the property table
            // and builds its grid entries from the current getter values.
            SetPropertyTable();

            // The value goes into the "ID" container, so each node made here gets its own GUID
            // string; the copy constructor does not assign a new one.
            this.ID = Guid.NewGuid().ToString();

            // Makes four slots, each holding the string "Null"; the copy constructor resets the
            // same four indexes.
            this.ArryIndexedProps = new ArrayList();

            for (int i = 0; i < 4; i++)
                this.ArryIndexedProps.Add("Null");

            // The Link setter later writes to Labels["Link"], so it depends on a label with that
            // name being in this collection.
            SymbolsUtils.CreateLabels(this);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="src"></param>
        public SourceSink(SourceSink src)
            : base(src)
        {
            // Any exception is swallowed, and the copy is returned with only the steps before the
            // failure applied.
            try
            {
                SourceSink oldSymbol = src;
                SourceSink newSymbol = this;
                // Storing null in "PT" means the SetPropertyTable call at the end finds no table
                // and builds a new one for this copy.
                newSymbol.PT = null;
                // The copy starts with no master plant item or plant item. The "Link" container is
                // not cleared here.
                newSymbol.MasterPlantItem = null;
                newSymbol.PlantItem = null;

                // Fill, edit and line styles are copied one value at a time onto the copy's own
                // style objects.
                newSymbol.FillStyle.ColorAlphaFactor = oldSymbol.FillStyle.ColorAlphaFactor;
                newSymbol.FillStyle.Color = oldSymbol.FillStyle.Color;
                newSymbol.FillStyle.GradientAngle = oldSymbol.FillStyle.GradientAngle;
                newSymbol.FillStyle.Texture = oldSymbol.FillStyle.Texture;
                newSymbol.FillStyle.TextureWrapMode = oldSymbol.FillStyle.TextureWrapMode;
                newSymbol.FillStyle.Type = oldSymbol.FillStyle.Type;

                newSymbol.EditStyle.AllowRotate = oldSymbol.EditStyle.AllowRotate;
                newSymbol.EditStyle.AllowSelect = oldSymbol.EditStyle.AllowSelect;
                newSymbol.EditStyle.AllowVertexEdit = oldSymbol.EditStyle.AllowVertexEdit;
                newSymbol.EditStyle.DefaultHandleEditMode = oldSymbol.EditStyle.DefaultHandleEditMode;


                newSymbol.LineStyle.DashCap = oldSymbol.LineStyle.DashCap;
                newSymbol.LineStyle.DashOffset = oldSymbol.LineStyle.DashOffset;
                newSymbol.LineStyle.DashStyle = oldSymbol.LineStyle.DashStyle;
                newSymbol.LineStyle.EndCap = oldSymbol.LineStyle.EndCap;
                newSymbol.LineStyle.LineColor = oldSymbol.LineStyle.LineColor;
                newSymbol.LineStyle.LineJoin = oldSymbol.LineStyle.LineJoin;
                newSymbol.LineStyle.LineWidth = oldSymbol.LineStyle.LineWidth;
                newSymbol.LineStyle.MiterLimit = oldSymbol.LineStyle.MiterLimit;

                // BorderWidth and Transparency write to LineStyle.LineWidth and
                // FillStyle.ColorAlphaFactor, so they set values that were already copied above.
                newSymbol.Visible = oldSymbol.Visible;
                newSymbol.BorderWidth = oldSymbol.BorderWidth;
                newSymbol.Transparency = oldSymbol.Transparency;
                newSymbol.ArryIndexedProps = null;
                // If the source's property container holds no list, this Clone call throws, and
                // the catch skips the remaining lines.
                newSymbol.ArryIndexedProps = (ArrayList)oldSymbol.ArryIndexedProps.Clone();
                // Writes by index, so a source list with fewer than four entries throws here; the
                // catch then skips SetPropertyTable.
                for (int i = 0; i < 4; i++)
                    newSymbol.ArryIndexedProps[i] = "Null";
                // Runs after the copied values are in place, so the new table's entries read the
                // copy's containers.
                SetPropertyTable();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Constructor for deserialization purposes.
        /// </summary>
        protected SourceSink(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Serialization and Cloning
        /// <summary>
        /// Gets all data to buit serializationInfo.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes only the base node's data; the deserialization constructor likewise only
            // forwards to Node.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Clones an instance of path.
        /// </summary>
        /// <returns>Clone of the Path node.</returns>
        public override object Clone()
        {
            // The clone gets cleared bindings, reset indexed values and its own property table,
            // all from the copy constructor.
            return new SourceSink(this);
        }

        #endregion

        #region Selected Overridden Properties (for Hiding)

        #region LinePath
        
        /// <summary>
        /// Exposes the base FillStyle as a browsable property declared on this class, so
        /// SetPropertyTable lists it under the general category.
        /// </summary>
        [ReadOnly(false), Browsable(true)]
        public FillStyle FillStyle
        {
            get
            {
                return base.FillStyle;
            }
        }

        [ReadOnly(false), Browsable(true), TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.LinkTypeConverter))]
        public Valnoria.LightRidge.BusinessObjects.GraphicalLink Link
        {
            get 
            { 
                // A string in the "Link" container reads as null. Any other non-null value is cast
                // to GraphicalLink, and that cast throws if the type does not match.
                object link = this.GetPropertyContainerByName("Link");
                if (link != null && link.GetType() != typeof(string))
                    return (Valnoria.LightRidge.BusinessObjects.GraphicalLink)link;
                else
                {
                    return null;
                }
            }
            set
            {
                // The link is kept in the "Link" container. The label shows the name of the
                // assigned link, or nothing when no link is given.
                this.SetPropertyContainer("Link", value);
                SetPropertyTable();
                this.Labels["Link"].Text = value != null ? value.Name : string.Empty;
            }
        }

        [ReadOnly(false), Browsable(true)]
        public float BorderWidth
        {
            get
            {
                // Has no storage of its own; it reads and writes LineStyle.LineWidth.
                return this.LineStyle.LineWidth;
                
            }
            set
            {
                this.LineStyle.LineWidth = value;
            }
        }

        [ReadOnly(false), Browsable(true)]
        [DefaultValue(true)]
        public bool LockAspectRatio
        {
            get
            {
                object o = this.GetPropertyContainerByName("LockAspectRatio");
                // Reads true when nothing is stored, which matches the DefaultValue attribute. A
                // stored value that is not a bool makes this cast throw.
                return o == null ? true : (bool)o;
            }
            set
            {
                this.SetPropertyContainer("LockAspectRatio", value);
                SetPropertyTable();
            }
        }

        [ReadOnly(false), Browsable(true)]
        public int Transparency
        {
            get
            {
                // Has no storage of its own; it reads and writes FillStyle.ColorAlphaFactor.
                return this.FillStyle.ColorAlphaFactor;
            }
            set
            {
                this.FillStyle.ColorAlphaFactor = value;                
            }
        }
        #endregion

        #region Node
        /// <summary>
        /// Gets or sets the link ID.
        /// </summary>
        [ReadOnly(false), Browsable(false)]
        public string LinkID
        {
            get
            {
                // Only reads the "LinkID" container; the setter below discards its value, so this
                // property cannot put anything into the container.
                object o = this.GetPropertyContainerByName("LinkID");
                if (o != null)
                    return (string)o;
                else
                    return null;
            }
            set
            {
            }
        }
        #endregion

        #region BaseNode
        [Browsable(true)]
        public float Length
        {
            get
            {
                return this.Size.Width;
            }
            set
            {
                // A zero width becomes 0.01, so Length = 0 with height 20 gives a Size of (0.01,
                // 20). Negative values pass through unchanged.
                if (value == 0f)
                    value = 0.01f;
                this.Size = new SizeF(value, this.Size.Height);
            }
        }

        [Browsable(true)]
        public float Height
        {
            get
            {
                return this.Size.Height;
            }
            set
            {
                // Same rule as Length: a zero height becomes 0.01 and the width is kept.
                if (value == 0f)
                    value = 0.01f;
                this.Size = new SizeF(this.Size.Width, value);
            }
        }
        #endregion

        #region Node
        [Browsable(true)]
        public float X
        {
            get
            {
                // X and Y map onto PinPoint. Each setter builds a new point and keeps the other
                // coordinate, so X = 50 on (10, 20) gives (50, 20).
                return this.PinPoint.X;
            }
            set
            {
                this.PinPoint = new PointF(value, this.PinPoint.Y);
            }
        }

        [Browsable(true)]
        public float Y
        {
            get
            {
                return this.PinPoint.Y;
            }
            set
            {
                this.PinPoint = new PointF(this.PinPoint.X, value);
            }
        }
        #endregion

         #region Diagram

        /// <summary>
        /// Gets the label for software bindings.
        /// </summary>
        [Browsable(false)]
        public LabelCollection BoundProperties
        {
            get
            {
                // Returns the node's own Labels collection, so changes made through it affect this
                // node's labels.
                return this.Labels;
            }
        }


        /// <summary>
        /// Gets the master plant item for this symbol.
        /// </summary>
        [Browsable(true),
        Category("Binding Information"),
        TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter))]
        public MasterPlantItem MasterPlantItem
        {
            get
            {
                 // Stored in the "MasterPlantItem" container. The copy constructor clears it so
                 // copies start unbound.
                 object o = this.GetPropertyContainerByName("MasterPlantItem");
                 if (o != null)
                   return (MasterPlantItem)o;
                else
                   return null;
            }
            set
            {
                this.SetPropertyContainer("MasterPlantItem", value);
            }
        }

        /// <summary>
        /// Gets the description for this symbol.
        /// </summary>
        [Browsable(false),
        Category("Binding Information"),
        TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter))]
        public string ItemType
        {
            get
            {
                 // The setter discards its value, so this only returns what is already in the
                 // "ItemType" container.
                 object o = this.GetPropertyContainerByName("ItemType");
                 if (o != null)
                     return (string)o;
                
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the plantitem associated with this symbol.
        /// </summary>
        [Browsable(true),
        Category("Binding Information"),
        TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter))]
        public SiteItem PlantItem
        {
            get
            {
                object o = this.GetPropertyContainerByName("PlantItem");
                if (o != null)
                   return (SiteItem)o;
                else
                   return null;
            }
            set
            {
                this.SetPropertyContainer("PlantItem", value);
            }
        }

        /// <summary>
        /// Gets or sets the SiteItem which gets the value from the DBTag, on which the symbol is bound to.
        /// </summary>
        [Browsable(false),
        Category("Binding Information"),
        TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter))]
        public string SiteItem
        {
            get
            {
                 // Like ItemType, this has a read-only effect: it returns the "SiteItem" container
                 // and ignores writes.
                 object o = this.GetPropertyContainerByName("SiteItem");
                 if (o != null)
                    return (string)o;
                else return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the property table.
        /// </summary>
        [Browsable(false)]
        public PropertyTable PT
        {
            get
            {
                object o = this.GetPropertyContainerByName("PT");
                if (o != null)
                    return (PropertyTable)o;
                else
                {
                    // With no stored "PT" container this stores a new table and returns null.
                    // SetPropertyTable treats that null as a table not yet built.
                    PT = new PropertyTable();
                    return null;
                }
            }
            set
            {
                this.SetPropertyContainer("PT", value);
            }
        }
        /// <summary>
        /// Gets or sets the name of the metafile which renders the symbol.
        /// </summary>
        [ReadOnly(false), Browsable(false)] 
        public string SymbolName
        {
            get
            {
                // Reads "Test" when the container is empty. The setter discards its value.
                object o = this.GetPropertyContainerByName("SymbolName");
                if (o != null)
                    return (string)o;
                else
                return "Test";
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the ID of the node.
        /// </summary>
        [ReadOnly(false), Browsable(false)] 
        public string ID
        {
            get
            {
                object o = this.GetPropertyContainerByName("ID");
                if (o != null)
                    return (string)o;

                else
                return null;
            }
            set
            {
                this.SetPropertyContainer("ID", value);
            }
        }

        /// <summary>
        /// Gets or sets the symbol properties values.
        /// </summary>
        [ReadOnly(false), Browsable(false)]
        public ArrayList ArryIndexedProps
        {
            get
            {
                // Reads null when nothing is stored. The copy constructor clones this list from
                // the source.
                object o = this.GetPropertyContainerByName("ArryIndexedProps");
                if (o != null)
                    return (ArrayList)o;
                else
                return null;
            }
            set
            {
                this.SetPropertyContainer("ArryIndexedProps", value);
            }
        }

        #endregion

        #endregion

        #region Methods

        private void SetPropertyTable()
        {
            // The table is built only when PT reads null, which stores a new table first. A node
            // that already has a table keeps it as it is.
            if (this.PT == null)
            {
            try
            {
                // DeclaredOnly limits the scan to properties declared on this class, including the
                // ones above that hide Node members. Inherited Node properties are left out.
                PropertyInfo[] pinfo = this.GetType().GetProperties(BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (PropertyInfo p in pinfo)
                {
                    // A property with no Browsable attribute counts as visible. Of the properties
                    // declared here, eleven pass: FillStyle, Link, BorderWidth, LockAspectRatio,
                    // Transparency, Length, Height, X, Y, MasterPlantItem and PlantItem.
                    BrowsableAttribute[] browsableAttributes = p.GetCustomAttributes(
                        typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                    if (browsableAttributes.Length == 0 || (browsableAttributes.Length > 0 && browsableAttributes[0].Browsable))
                    {
                        // Three names get their own category, description and type converter. Each
                        // PT access in this loop returns the table the null check above stored.
                        if ((p.Name == "MasterPlantItem"))
                        {
                            // The entry's default value comes from the container with the same
                            // name as the property, not from the property getter.
                            PT.Properties.Add(new PropertySpec(p.Name,
                            p.PropertyType,
                            "Binding Information",
                            "Lists of Master Plant Item",
                            this.GetPropertyContainerByName(p.Name),
                            string.Empty,
                            typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter),
                            this));
                        }
                        else if ((p.Name == "PlantItem"))
                        {
                            PT.Properties.Add(new PropertySpec(p.Name,
                           p.PropertyType,
                           "Binding Information",
                           "Lists the Plant Item objects of Selected Master Plant Item",
                           this.GetPropertyContainerByName(p.Name),
                           string.Empty,
                           typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter),
                            this));
                        }
                        else if (p.Name == "Link")
                        {
                            PT.Properties.Add(new PropertySpec(p.Name,
                           p.PropertyType,
                           "Link",
                           "Select the Link for the Symbol",
                           this.GetPropertyContainerByName(p.Name),
                            string.Empty,
                           typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.LinkTypeConverter),
                            this));
                        }
                        else
                        {
                            // Every other browsable property goes into a category whose name
                            // contains a tab character, with an empty editor and an empty
                            // converter. For Length, the description reads "Sets the Length
                            // property of selected symbol".
                            PT.Properties.Add(new PropertySpec(p.Name,
                                p.PropertyType,
                                "General\tProperties",
                                "Sets the " + p.Name + " property of selected symbol",
                                this.GetPropertyContainerByName(p.Name),
                                "",
                                "",
                                this));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            }
        }
        #endregion
    }
}
