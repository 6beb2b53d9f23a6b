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
    public class MiscSymbols : Node
    {
        #region Construtors
        /// <summary>
        /// Creates a new instance of the Path node.
        /// </summary>
        public MiscSymbols()
            : base()
        {
            // Runs before the ID and the indexed property list are assigned, so the table sees
            // whatever the property getters return at this point.
            SetPropertyTable();

            this.ID = Guid.NewGuid().ToString();

            this.ArryIndexedProps = new ArrayList();

            // The list starts with four "Null" string entries; the copy constructor later indexes
            // positions 0 to 3, so it needs at least four.
            for (int i = 0; i < 4; i++)
                this.ArryIndexedProps.Add("Null");

            // Labels are created last, after the ID and the property list are set.
            SymbolsUtils.CreateLabels(this);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="src"></param>
        public MiscSymbols(MiscSymbols src)
            : base(src)
        {
            // Any exception during the copy is swallowed, so a failed copy still returns a node
            // that keeps whatever the base copy constructor produced.
            try
            {
                MiscSymbols oldSymbol = src;
                MiscSymbols newSymbol = this;

                // Binding data is not carried over: the table, master plant item and plant item
                // are set to null on the copy.
                newSymbol.PT = null;
                newSymbol.MasterPlantItem = null;
                newSymbol.PlantItem = null;

                // Fill, edit and line style values are copied one property at a time after the
                // base copy. A style member not listed here keeps whatever the base copy gave it.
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


                newSymbol.Visible = oldSymbol.Visible;
                newSymbol.ArryIndexedProps = null;
                // The source list is cloned into the copy before its entries are reset.
                newSymbol.ArryIndexedProps = (ArrayList)oldSymbol.ArryIndexedProps.Clone();
                // The copied list is reset to four "Null" entries, so indexed values never pass
                // from the source to the copy.
                for (int i = 0; i < 4; i++)
                    newSymbol.ArryIndexedProps[i] = "Null";
                SetPropertyTable();
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Constructor for deserialization purposes.
        /// </summary>
        protected MiscSymbols(SerializationInfo info, StreamingContext context)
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
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Clones an instance of path.
        /// </summary>
        /// <returns>Clone of the Path node.</returns>
        public override object Clone()
        {
            return new MiscSymbols(this);
        }
        #endregion

        #region Selected Overridden Properties (for Hiding)

        #region Node
        /// <summary>
        /// Gets the link path.
        /// </summary>
        [ReadOnly(false), Browsable(true),
        TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.LinkTypeConverter))]
        public Valnoria.LightRidge.BusinessObjects.GraphicalLink Link
        {
            // Always null; the setter below takes the name from the assigned value.
            get { return null; }
            set
            {
                this.Labels["Link"].Text = value.Name;
            }
        }
        #endregion

        #region LinePath

        [ReadOnly(false), Browsable(true)]
        public new LineStyle LineStyle
        {
            get
            {
                return base.LineStyle;
            }
        }

        [ReadOnly(false), Browsable(true)]
        public FillStyle FillStyle
        {
            get
            {
                return base.FillStyle;
            }
        }

        /// <summary>
        /// Always reports true; assignments are ignored.
        /// </summary>
        [ReadOnly(false), Browsable(true)]
        public bool LockAspectRatio
        {
            get
            {
                return true;
            }
            set
            {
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
                return null;
            }
            set
            {
            }
        }
        #endregion

        #endregion

        #region Added Properties

        /// <summary>
        /// Gets the label for software bindings.
        /// </summary>
        [Browsable(false)]
        public LabelCollection BoundProperties
        {
            get
            {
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
                return null;
            }
            set
            {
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
                return null;
            }
            set
            {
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
                return null;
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
                // The getter assigns to its own property, whose setter does nothing, and then
                // returns null, so this value is always null.
                PT = new PropertyTable();
                return null;
            }
            set
            {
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
                return null;
            }
            set
            {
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
                return arryIndexedProps;
            }
            set
            {
                arryIndexedProps = value;
            }
        }

        private ArrayList arryIndexedProps;


        #endregion

        #region Methods
        private void SetPropertyTable()
        {
            // PT is always null here, so the loop always runs. Its branches are empty, so it has
            // no effect beyond the reflection itself.
            if (this.PT == null)
            {
            try
            {
                // DeclaredOnly limits the scan to properties declared on this class, leaving out
                // inherited Node properties.
                PropertyInfo[] pinfo = this.GetType().GetProperties(BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (PropertyInfo p in pinfo)
                {
                    BrowsableAttribute[] browsableAttributes = p.GetCustomAttributes(
                        typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                    // A property with no Browsable attribute counts as browsable.
                    if (browsableAttributes.Length == 0 || (browsableAttributes.Length > 0 && browsableAttributes[0].Browsable))
                    {
                        if ((p.Name == "MasterPlantItem"))
                        {
                          
                        }
                        else if ((p.Name == "PlantItem"))
                        {
                           
                        }
                        else if (p.Name == "Link")
                        {
                           
                        }
                        else
                        {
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
