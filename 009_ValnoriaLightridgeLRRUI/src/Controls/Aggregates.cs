using System;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using MenuItem = System.Windows.Forms.MenuItem;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;

using Syncfusion.Windows.Forms.Diagram;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;


namespace Valnoria.Lightridge.LRRUI.Controls
{
    /// <summary>
    /// A path node symbol whose style survives copying; its binding properties (link, plant items,
    /// table, ID) always read as null or fixed values.
    /// </summary>
    [Serializable()]
    public class Aggregates : PathNode
    {
        #region [ Constructors ]

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Aggregates()
        {
            // This runs before ID and ArryIndexedProps are set; it only proceeds because PT reads
            // as null.
            SetPropertyTable();
            ID = Guid.NewGuid().ToString();
            ArryIndexedProps = new System.Collections.ArrayList();
            // Four slots, each holding the string "Null", make up the indexed property list a new
            // symbol starts with.
            for (int i = 0; i < 4; i++)
            {
                ArryIndexedProps.Add("Null");
            }
            // Labels are created last so that a label lookup such as Labels["Link"] can find them.
            SymbolsUtils.CreateLabels(this);
        }

        #region [ Overrides ]

        /// <summary>
        /// Override the Copy Constructor
        /// </summary>
        /// <param name="src">Source Node for the copy</param>
        public Aggregates(Aggregates src)
            : base(src)
        {
            // Any exception stops the copy partway through and is swallowed, so the new node keeps
            // the base copy plus whatever was copied before the failure.
            try
            {
                Aggregates aggregates = src;
                Aggregates copy = this;
                // Binding state is cleared so a copy never shares the source's table or plant item
                // bindings.
                copy.PT = null;
                copy.MasterPlantItem = null;
                copy.PlantItem = null;

                // Alpha is copied before Color, matching the order the source's values were kept
                // in, so the copy renders with the same fill.
                copy.FillStyle.ColorAlphaFactor = aggregates.FillStyle.ColorAlphaFactor;
                copy.FillStyle.Color = aggregates.FillStyle.Color;
                copy.FillStyle.GradientAngle = aggregates.FillStyle.GradientAngle;
                copy.FillStyle.Texture = aggregates.FillStyle.Texture;
                copy.FillStyle.TextureWrapMode = aggregates.FillStyle.TextureWrapMode;
                copy.FillStyle.Type = aggregates.FillStyle.Type;

                copy.EditStyle.AllowRotate = aggregates.EditStyle.AllowRotate;
                copy.EditStyle.AllowSelect = aggregates.EditStyle.AllowSelect;
                copy.EditStyle.AllowVertexEdit = aggregates.EditStyle.AllowVertexEdit;
                copy.EditStyle.DefaultHandleEditMode = aggregates.EditStyle.DefaultHandleEditMode;

                copy.LineStyle.DashCap = aggregates.LineStyle.DashCap;
                copy.LineStyle.DashOffset = aggregates.LineStyle.DashOffset;
                copy.LineStyle.DashStyle = aggregates.LineStyle.DashStyle;
                copy.LineStyle.EndCap = aggregates.LineStyle.EndCap;
                copy.LineStyle.LineColor = aggregates.LineStyle.LineColor;
                copy.LineStyle.LineJoin = aggregates.LineStyle.LineJoin;
                copy.LineStyle.LineWidth = aggregates.LineStyle.LineWidth;
                copy.LineStyle.MiterLimit = aggregates.LineStyle.MiterLimit;
                // A new SizeF is built from width and height so the copy's size is set from
                // values, not shared with the source.
                copy.Size = new SizeF(aggregates.Size.Width, aggregates.Size.Height);
                copy.Visible = aggregates.Visible;
                copy.BorderColor = aggregates.BorderColor;
                copy.BorderWidth = aggregates.BorderWidth;
                copy.Color = aggregates.Color;
                copy.Transparency = aggregates.Transparency;
                // If the source has no indexed property list, the Clone call below throws and
                // the catch ends the copy at this point.
                copy.ArryIndexedProps = null;
                copy.ArryIndexedProps = aggregates.ArryIndexedProps.Clone() as System.Collections.ArrayList;
                // Every slot is reset to "Null" so the copy starts unbound even though the list is
                // cloned from the source.
                for (int i = 0; i < 4; i++)
                {
                    copy.ArryIndexedProps[i] = "Null";
                }
                SetPropertyTable();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deserialize code for the class should exist in this constructor.
        /// </summary>        
        protected Aggregates(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Serialize code for the class must exist in this method, even if no new members have been 
        /// added to the derived class.
        /// </summary>        
        protected override void GetObjectData
            (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Nothing of this type's own is stored; only the base node state is serialized.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Used to create deep copies of nodes when a nodes is added into the ControlCollection using Add method and
        /// if the node is already residing in ControlCollection.
        /// </summary>        
        /// <returns>Deep Copy of the Aggregates</returns>        
        public override object Clone()
        {
            // The copy constructor, not a memberwise clone, is used so style is duplicated and the
            // binding state is reset.
            return new Aggregates(this);
        }

        #endregion [ Overrides ]

        #endregion [ Constructors ]

        #region [ Properties ]

        /// <summary>
        /// Get/Set Link property
        /// </summary>        
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false),
            System.ComponentModel.TypeConverter(typeof(LinkTypeConverter))]
        public GraphicalLink Link
        {
            // Always null, so the property grid shows no link selected.
            get
            {
                return null;
            }
            set
            {
                // The label shows the name of the link being assigned.
                Labels["Link"].Text = value.Name;
            }
        }

        /// <summary>
        /// Get/Set Shape fill color
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(false)]
        public System.Drawing.Color Color
        {
            get
            {
                return FillStyle.Color;
            }
            set
            {
                FillStyle.Color = value;
            }
        }

        /// <summary>
        /// Get/Set Shape border color
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(false)]
        public System.Drawing.Color BorderColor
        {
            get
            {
                return LineStyle.LineColor;
            }
            set
            {
                LineStyle.LineColor = value;
            }
        }

        /// <summary>
        /// Property to expose LineStyle
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        public Syncfusion.Windows.Forms.Diagram.LineStyle LineStyle
        {
            get
            {
                return base.LineStyle;
            }
        }

        /// <summary>
        /// Property to expose FillStyle
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        public Syncfusion.Windows.Forms.Diagram.FillStyle FillStyle
        {
            get
            {
                return base.FillStyle;
            }
        }

        /// <summary>
        /// Property to to get/set shape borde width
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        public float BorderWidth
        {
            get
            {
                return LineStyle.LineWidth;
            }
            set
            {
                LineStyle.LineWidth = value;
            }
        }

        /// <summary>
        /// Get/Sets Lockaspect ration of Symbol
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        public bool LockAspectRatio
        {
            // The aspect ratio always reports locked, and assignments are ignored.
            get
            {
                return true;
            }
            set
            {

            }
        }

        /// <summary>
        /// Get/Set the Transparency property
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        public int Transparency
        {
            get
            {
                // Transparency is stored as the fill's alpha factor, so the two properties always
                // read the same value.
                return FillStyle.ColorAlphaFactor;
            }
            set
            {
                FillStyle.ColorAlphaFactor = value;
            }
        }

        /// <summary>
        /// Property to get X coordinate of node
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public float X
        {
            get
            {
                // Reads use the bounding rectangle's corner but writes move the pin point, so a
                // value written is not the value later read unless the pin is at that corner.
                return base.BoundingRectangle.X;
            }
            set
            {
                base.PinPoint = new PointF(value, base.PinPoint.Y);
            }
        }

        /// <summary>
        /// Property to get Y coordinate of node
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public float Y
        {
            get
            {
                return base.BoundingRectangle.Y;
            }
            set
            {
                base.PinPoint = new PointF(base.PinPoint.X, value);
            }
        }

        /// <summary>
        /// Property to expose Labels
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LabelCollection BoundProperties
        {
            get
            {
                // Exposes the node's labels under a name that stays out of the property grid.
                return base.Labels;
            }
        }

        /// <summary>
        /// Property to Master Plant Item
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(true)]
        [TypeConverter(typeof(SymbolTypeConverter))]
        public MasterPlantItem MasterPlantItem
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Property to get Symbol Type of symbol
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(false)]
        [TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter))]
        public string ItemType
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Peroperty to Site Item Object
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(true)]
        [TypeConverter(typeof(ObjectNameConverter))]
        public SiteItem PlantItem
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Property to get Site Item name
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(false)]
        [TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter))]
        public string SiteItem
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets/Sets Properties Table
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Valnoria.Lightridge.LRRUI.PropertyTable PT
        {
            get
            {
                // The getter assigns to PT, whose setter does nothing, then returns null; callers
                // such as SetPropertyTable always see null.
                PT = new PropertyTable();
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Read Only Property to get the Symbol Name
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public string SymbolName
        {
            get
            {
                // A fixed name is returned whatever was assigned.
                return "Test";
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets/Sets Unique ID of Symbol
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public string ID
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        private System.Collections.ArrayList m_arryIndexedProps;

        /// <summary>
        /// Gets/sets ArryIndexedProps
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public System.Collections.ArrayList ArryIndexedProps
        {
            get
            {
                return m_arryIndexedProps;
            }
            set
            {
                m_arryIndexedProps = value;
            }
        }
        #endregion [ Properties ]

        #region [ Methods ]

        /// <summary>
        /// Method to set props
        /// </summary>
        private void SetPropertyTable()
        {
            // PT is always null here, so the reflection pass runs on every call.
            if (PT == null)
            {
                try
                {
                    // Only public instance properties declared on this class are listed, not
                    // inherited ones.
                    PropertyInfo[] pInfo = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    foreach (System.Reflection.PropertyInfo szProperty in pInfo)
                    {
                        BrowsableAttribute[] Browsable = szProperty.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                        // The loop only skips properties hidden from the grid; it adds nothing, so
                        // no property table is built for this type.
                        if (Browsable.Length > 0 && Browsable[0].Browsable == false)
                            continue;
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion [ Methods ]
    }
}
