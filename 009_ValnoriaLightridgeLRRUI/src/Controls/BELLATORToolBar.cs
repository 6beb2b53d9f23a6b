/*
 * Builds a diagram node whose text is laid out as a fixed grid of labels, and gives it
 * property-grid entries that map onto the node's styles and geometry. SymbolsUtils.CreateLabels
 * fills a node's Labels collection in a set order: a header first, then four groups of seven
 * positioned labels, then a hidden label named Link. The Link property setter later finds that
 * last label by name. SystemProperties calls CreateLabels only from its parameterless constructor.
 * Clone goes through the copy constructor, which copies style settings from the source and resets
 * four indexed property slots to "Null". Many binding and identity properties always return null
 * and ignore what they are given.
 */
#pragma warning disable 1591 // Ignoring the XML comments for all public members of the library

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.Serialization;

using Syncfusion.Windows.Forms.Diagram;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.Lightridge.LRRUI.Controls.Tools;
namespace Valnoria.Lightridge.LRRUI.Controls
{
    /// <summary>
    /// Stateless helpers. Every label made here is anchored TopCenter except the hidden Link label,
    /// which is anchored TopLeft.
    /// </summary>
    public class SymbolsUtils
    {
        /// <summary>
        /// Appends 30 labels to the node: the header at index 0, then 28 grid labels, then the
        /// hidden Link label last. Labels are added, not replaced, so calling it again on the same
        /// node adds a second full set.
        /// </summary>
        public static void CreateLabels(Node mysymbol)
        {
            CreateHeader(mysymbol);
            // Group index from 0 to 3. OffsetY is YOffset + YOffset * 45, so each group sits 46
            // units below the one before.
            int YOffset = 0;
            int nXlbls = 3;
            int nYlbls = 3;
            // Four groups, each repeating the same seven-label pattern.
            for (int j = 0; j < 4; j++)
            {
                // nX selects the row inside a group, adding 0, 15 or 30 to OffsetY. nY selects the
                // column, giving OffsetX -80, -40 or -10 for nY 0, 1 and 2.
                for (int nX = 0; nX < nXlbls; nX++)
                {
                    for (int nY = 0; nY < nYlbls; nY++)
                    {
                        string label = nX.ToString(SymConverter.Culture) + nY.ToString(SymConverter.Culture); //we cannot use the actual name as multiple numbers can generate the same number (ie 01 = 10)
                        switch (label)
                        {
                            // Cell 00 gets no label; continue goes straight on to the next nY.
                            case "00":
                                // Do nothing!
                                continue;
                            case "01":
                                BELLATORLabel ReaderIDLabel = new BELLATORLabel();
                                ReaderIDLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                ReaderIDLabel.OffsetX = -40L;
                                // In group 2 this is 2 + 2 * 45 = 92. Row 1 labels of that group
                                // then sit at 107 and row 2 labels at 122.
                                ReaderIDLabel.OffsetY = YOffset + YOffset * 45;
                                ReaderIDLabel.HorizontalAlignment = StringAlignment.Far;
                                // The label is added to the node first, then InitLabelLookFeel
                                // sets its font, wrapping and background.
                                mysymbol.Labels.Add(ReaderIDLabel);
                                InitLabelLookFeel(ReaderIDLabel);
                                break;
                            case "02":
                                BELLATORLabel EventTypeLabel = new BELLATORLabel();
                                EventTypeLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                EventTypeLabel.OffsetX = -10L;
                                EventTypeLabel.OffsetY = YOffset + YOffset * 45;
                                EventTypeLabel.HorizontalAlignment = StringAlignment.Far;
                                mysymbol.Labels.Add(EventTypeLabel);
                                InitLabelLookFeel(EventTypeLabel);
                                break;
                            case "10":
                                BELLATORLabel InletTempSPLabel = new BELLATORLabel();
                                InletTempSPLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                InletTempSPLabel.OffsetX = -80;
                                InletTempSPLabel.OffsetY = YOffset + YOffset * 45 + 15;
                                InletTempSPLabel.HorizontalAlignment = StringAlignment.Far;
                                mysymbol.Labels.Add(InletTempSPLabel);
                                InitLabelLookFeel(InletTempSPLabel);
                                break;
                            case "11":
                                BELLATORLabel OutletTempSPLabel = new BELLATORLabel();
                                OutletTempSPLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                OutletTempSPLabel.OffsetX = -40;
                                OutletTempSPLabel.OffsetY = YOffset + YOffset * 45 + 15;
                                OutletTempSPLabel.HorizontalAlignment = StringAlignment.Far;
                                mysymbol.Labels.Add(OutletTempSPLabel);
                                InitLabelLookFeel(OutletTempSPLabel);
                                break;
                            case "12":
                                BELLATORLabel InletFanSPLabel = new BELLATORLabel();
                                InletFanSPLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                InletFanSPLabel.OffsetX = -10;
                                InletFanSPLabel.OffsetY = YOffset + YOffset * 45 + 15;
                                // The only grid label aligned Near; the others use Far.
                                InletFanSPLabel.HorizontalAlignment = StringAlignment.Near;
                                mysymbol.Labels.Add(InletFanSPLabel);
                                InitLabelLookFeel(InletFanSPLabel);
                                break;
                            case "21":
                                BELLATORLabel OutletFanSPLabel = new BELLATORLabel();
                                OutletFanSPLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                OutletFanSPLabel.OffsetX = -40;
                                OutletFanSPLabel.OffsetY = YOffset + YOffset * 45 + 30;
                                OutletFanSPLabel.HorizontalAlignment = StringAlignment.Far;
                                mysymbol.Labels.Add(OutletFanSPLabel);
                                InitLabelLookFeel(OutletFanSPLabel);
                                break;
                            case "22":
                                BELLATORLabel ActuatorIDLabel = new BELLATORLabel();
                                ActuatorIDLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
                                ActuatorIDLabel.OffsetX = -10;
                                ActuatorIDLabel.OffsetY = YOffset + YOffset * 45 + 30;
                                ActuatorIDLabel.HorizontalAlignment = StringAlignment.Far;
                                mysymbol.Labels.Add(ActuatorIDLabel);
                                InitLabelLookFeel(ActuatorIDLabel);
                                break;
                            // Only cell 20 reaches here, so rows 0 and 2 each get two labels and
                            // row 1 gets three.
                            default:
                                // Do nothing!
                                break;
                        }
                    }
                }
                // Advanced once per group, after all nine cells of that group have been visited.
                YOffset++;
            }
            // Created last so it follows every visible label. SystemProperties.Link looks this
            // label up by its name, Link.
            CreateLinkLabel(mysymbol);
        }

        /// <summary>
        /// Puts the header 15 units above and 60 units left of the top-centre anchor, centred both
        /// ways.
        /// </summary>
        private static void CreateHeader(Node mySymbol)
        {
            BELLATORLabel HeaderLabel = new BELLATORLabel();
            HeaderLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopCenter;
            HeaderLabel.OffsetY = -15;
            HeaderLabel.HorizontalAlignment = StringAlignment.Center;
            HeaderLabel.VerticalAlignment = StringAlignment.Center;
            mySymbol.Labels.Add(HeaderLabel);
            InitLabelLookFeel(HeaderLabel);
            // Must come after InitLabelLookFeel, which sets the background to transparent. The
            // node's fill colour is read once here, so later fill changes are not copied to the
            // header.
            HeaderLabel.BackgroundStyle.Color = mySymbol.FillStyle.Color;
            HeaderLabel.OffsetX = -60;
        }

        /// <summary>
        /// Text and Name are both Link. The label is hidden and skips InitLabelLookFeel, so only
        /// the settings made here differ from the label's defaults.
        /// </summary>
        private static void CreateLinkLabel(Node mySymbol)
        {
            //Add the hidden label that will not be visible but will store the Font information
            BELLATORLabel HiddenLabel = new BELLATORLabel();
            HiddenLabel.Anchor = Syncfusion.Windows.Forms.Diagram.Position.TopLeft;
            HiddenLabel.Text = "Link";
            HiddenLabel.Name = "Link";
            HiddenLabel.Visible = false;
            HiddenLabel.HorizontalAlignment = StringAlignment.Near;
            mySymbol.Labels.Add(HiddenLabel);
        }

        /// <summary>
        /// Gives each visible label the same look: transparent background, 9-point Arial, no
        /// wrapping, and NoClip false.
        /// </summary>
        private static void InitLabelLookFeel(Label lbl)
        {
            lbl.BackgroundStyle.Color = Color.Transparent;
            lbl.FontStyle.Name = "Arial";
            lbl.FontStyle.Family = "Arial";
            lbl.FontStyle.PointSize = 9.0f;
            lbl.WrapText = false;
            lbl.NoClip = false;
        }
    }

    /// <summary>
    /// Node whose X, Y and Height properties are expressed through the underlying
    /// BoundingRectangle, PinPoint and Size.
    /// </summary>
    [Serializable]
    public class SystemProperties : Node
    {
        private string id;
        /// <summary>
        /// Indexed property slots. Both constructors put the string "Null" into the first four
        /// slots, not null references.
        /// </summary>
        private ArrayList arryIndexedProps;

        /// <summary>
        /// Order matters: the property-table pass runs first, then four "Null" slots are created,
        /// then CreateLabels adds the label set to this node.
        /// </summary>
        public SystemProperties()
        {
            SetPropertyTable();

            this.ID = System.Guid.NewGuid().ToString();
            this.ArryIndexedProps = new ArrayList();
            for (int i = 0; i < 4; i++)
                this.ArryIndexedProps.Add("Null"); //NOI18N

            SymbolsUtils.CreateLabels(this);
        }

        /// <summary>
        /// The base copy runs first, then the body copies fill, edit and line styles plus
        /// visibility, border and transparency. Any exception in the body is caught and dropped, so
        /// the copy keeps only what was assigned before the failure.
        /// </summary>
        public SystemProperties(SystemProperties src) : base(src)
        {
            try
            {
                SystemProperties symbol = src;
                SystemProperties oSymbol = this;

                //NOTE: DO NOT  assign this instances ID!  If it is used anywhere(other than a new symbol) that action will create undesireable results

                //assume that we are dealing with a new instance and needed pt and mpi
                oSymbol.PT = null;
                oSymbol.MasterPlantItem = null;
                oSymbol.PlantItem = null;
                oSymbol.FillStyle.ColorAlphaFactor = symbol.FillStyle.ColorAlphaFactor;
                oSymbol.FillStyle.Color = symbol.FillStyle.Color;
                oSymbol.FillStyle.GradientAngle = symbol.FillStyle.GradientAngle;
                oSymbol.FillStyle.Texture = symbol.FillStyle.Texture;
                oSymbol.FillStyle.TextureWrapMode = symbol.FillStyle.TextureWrapMode;
                oSymbol.FillStyle.Type = symbol.FillStyle.Type;
                oSymbol.EditStyle.AllowRotate = symbol.EditStyle.AllowRotate;
                oSymbol.EditStyle.AllowSelect = symbol.EditStyle.AllowSelect;
                oSymbol.EditStyle.AllowVertexEdit = symbol.EditStyle.AllowVertexEdit;
                oSymbol.EditStyle.DefaultHandleEditMode = symbol.EditStyle.DefaultHandleEditMode;
                oSymbol.LineStyle.DashCap = symbol.LineStyle.DashCap;
                oSymbol.LineStyle.DashOffset = symbol.LineStyle.DashOffset;
                oSymbol.LineStyle.DashStyle = symbol.LineStyle.DashStyle;
                oSymbol.LineStyle.EndCap = symbol.LineStyle.EndCap;
                oSymbol.LineStyle.LineColor = symbol.LineStyle.LineColor;
                oSymbol.LineStyle.LineJoin = symbol.LineStyle.LineJoin;
                oSymbol.LineStyle.LineWidth = symbol.LineStyle.LineWidth;
                oSymbol.LineStyle.MiterLimit = symbol.LineStyle.MiterLimit;
                oSymbol.Visible = symbol.Visible;
                oSymbol.BorderColor = symbol.BorderColor;
                oSymbol.BorderWidth = symbol.BorderWidth;
                oSymbol.Transparency = symbol.Transparency;

                oSymbol.ArryIndexedProps = null;
                // ArrayList.Clone gives the copy its own list, but the loop then overwrites slots
                // 0 to 3 with "Null", so the source's values there are not carried over. A source
                // list with fewer than four entries makes the indexer throw, and the catch below
                // absorbs it.
                oSymbol.ArryIndexedProps = symbol.ArryIndexedProps.Clone() as ArrayList;
                for (int i = 0; i < 4; i++)
                    oSymbol.ArryIndexedProps[i] = "Null"; //NOI18N

                // Unlike the parameterless constructor, the property-table pass runs last here,
                // after the style copy.
                this.SetPropertyTable();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Constructor for deserialization of SavedSymbols
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SystemProperties(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Adds nothing of its own, so only what the base writes is saved. The deserialization
        /// constructor above likewise only defers to the base.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Goes through the copy constructor, so a clone has its indexed slots reset to "Null" and
        /// does not run CreateLabels.
        /// </summary>
        public override object Clone()
        {
            return new SystemProperties(this);
        }

        /// <summary>
        /// After the base handles the resize, every port is removed. The loop runs from the last
        /// index down so each removal leaves the lower indices in place; with 3 ports it removes
        /// indices 2, 1 and then 0.
        /// </summary>
        protected override void DoSizeRelatedActions(SizeF szOldSize, SizeF szNewSize)
        {
            base.DoSizeRelatedActions(szOldSize, szNewSize);
            for (int i = Ports.Count; i > 0; i--)
            {
                Ports.Remove(Ports[i - 1]);
            }
        }

        #region Properties

        /// <summary>
        /// The getter always returns null. A non-null value copies its Name into the hidden Link
        /// label made by CreateLinkLabel; assigning null leaves that label's text as it was.
        /// </summary>
        [TypeConverter(typeof(LightRidge.BusinessObjects.TypeConverters.LinkTypeConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public GraphicalLink Link
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                    this.Labels["Link"].Text = value.Name;
            }
        }

        /// <summary>
        /// Another name for the line style's width; the copy constructor writes both, setting the
        /// same value.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        public float BorderWidth
        {
            get
            {
                return this.LineStyle.LineWidth;
            }
            set
            {
                this.LineStyle.LineWidth = value;
            }
        }

        /// <summary>
        /// Always reports false and ignores assignments.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        public bool LockAspectRatio
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Maps straight onto FillStyle.ColorAlphaFactor, with no range check of its own.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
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
        /// Hidden from the property grid; always null, and assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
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

        /// <summary>
        /// Another name for LineStyle.LineColor.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        public Color BorderColor
        {
            get
            {
                return this.LineStyle.LineColor;
            }
            set
            {
                this.LineStyle.LineColor = value;
            }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        public FillStyle FillStyle
        {
            get
            {
                return this.FillStyle;
            }
        }

        /// <summary>
        /// Only the height changes; the width is kept. Zero becomes 0.01, so setting 0 reads back
        /// as 0.01, while negative values pass through unchanged.
        /// </summary>
        [Browsable(true)]
        public float Height
        {
            get
            {
                return this.Size.Height;
            }
            set
            {
                if (value == 0)
                    value = 0.01F; // Height of 0 is not allowed in new diagram control
                this.Size = new SizeF(this.Size.Width, value);
            }
        }

        /// <summary>
        /// Reads the left edge from BoundingRectangle but writes through PinPoint, shifted by half
        /// the width. With width 40, setting X to 100 puts PinPoint.X at 120; the pin's Y is kept.
        /// </summary>
        [Browsable(true)]
        public float X
        {
            get
            {
                return this.BoundingRectangle.X;
            }
            set
            {
                this.PinPoint = new PointF(value + this.Size.Width / 2, this.PinPoint.Y);
            }
        }

        /// <summary>
        /// Same scheme as X, using half the height: with height 30, setting Y to 50 puts PinPoint.Y
        /// at 65.
        /// </summary>
        [Browsable(true)]
        public float Y
        {
            get
            {
                return this.BoundingRectangle.Y;
            }
            set
            {
                this.PinPoint = new PointF(this.PinPoint.X, value + this.Size.Height / 2);
            }
        }

        /// <summary>
        /// Listed under Binding Information, but the getter always returns null and the setter
        /// stores nothing. ItemType, PlantItem and SiteItem below behave the same way.
        /// </summary>
        [Category("Binding Information")]
        [Browsable(true)]
        [TypeConverter(typeof(LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter))]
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

        [Browsable(false)]
        [Category("Binding Information")]
        [TypeConverter(typeof(LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter))]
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

        [Browsable(true)]
        [TypeConverter(typeof(LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter))]
        [Category("Binding Information")]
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

        [TypeConverter(typeof(LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter))]
        [Category("Binding Information")]
        [Browsable(false)]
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

        #endregion

        #region Hidden Properties

        /// <summary>
        /// Always null, which makes the guard in SetPropertyTable always pass.
        /// </summary>
        [Browsable(false)]
        public PropertyTable PT
        {
            get
            {
                return null;
            }
            set { }
        }

        [ReadOnly(false)]
        [Browsable(false)]
        public string SymbolName
        {
            get
            {
                //Should return the name representation of this symbol "Pump","Valve","Tank,"Pipe",etc. 
                //we have No real way of knowing this, so we will use "Test" by default
                return "Test";
            }
            set
            {
            }

        }

        /// <summary>
        /// The setter stores the given list itself rather than a copy, so the caller and this node
        /// then share one list.
        /// </summary>
        [ReadOnly(false)]
        [Browsable(false)]
        public ArrayList ArryIndexedProps
        {
            get
            {
                return arryIndexedProps;
            }
            set { arryIndexedProps = value; }
        }

        /// <summary>
        /// Hidden; always null, and assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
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

        #endregion

        /// <summary>
        /// Walks the public instance properties and keeps those that have no Browsable attribute or
        /// have Browsable(true). Any exception during the reflection pass is caught and dropped.
        /// </summary>
        private void SetPropertyTable()
        {
            if (this.PT == null)
            {
                try
                {
                    // GetType gives the runtime type and DeclaredOnly leaves out inherited
                    // members, so for a subclass only that subclass's own properties are listed.
                    PropertyInfo[] pis = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    foreach (PropertyInfo pi in pis)
                    {
                        BrowsableAttribute[] bas = pi.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                        // A property with no Browsable attribute counts as browsable, in line with
                        // the designer's default.
                        if (bas.Length <= 0 || bas[0].Browsable)
                        {
                            string name = pi.Name;

                            if (pi.Name == "MasterPlantItem") //NOI18N
                            {
                            }
                            else if (pi.Name == "PlantItem") //NOI18N
                            {
                            }
                            else if (pi.Name == "Link") //NOI18N
                            {
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
