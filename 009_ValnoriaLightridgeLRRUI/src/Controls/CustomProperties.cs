/*
 * Diagram node for a custom-properties symbol whose binding data (link, plant items, IDs, symbol
 * name, PT table) is read back by name through GetPropertyContainerByName, while most setters only
 * rerun SetPropertyTable. SetPropertyTable walks the browsable public properties declared on the
 * runtime type and adds one PropertySpec per property to the PropertyTable found under "PT",
 * choosing category and type converter by property name. The default constructor seeds a
 * four-entry ArryIndexedProps list and the labels. Clone goes through the copy constructor, which
 * copies edit and line style and resets the indexed entries. Errors in the copy and in the table
 * build are swallowed.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Syncfusion.Windows.Forms.Diagram;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;




namespace Valnoria.Lightridge.LRRUI.Controls
{
    /// <summary>
    /// Custom Properties Symbol
    /// </summary>
    [Serializable()]
    public class CustomProperties : Node
    {
        private string id;

        #region [ Constructors ]

        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomProperties()
            : base()
        {
            // Runs before anything is stored, so the table build is skipped unless
            // GetPropertyContainerByName already returns a value for "PT".
            SetPropertyTable();
            // A fresh GUID string per node; the ID setter only reruns SetPropertyTable, so what ID
            // later returns depends on the "ID" container entry.
            ID = Guid.NewGuid().ToString();
            // ArryIndexedProps is the one setter here that writes its value with
            // SetPropertyContainer; the loop below then fills the list through the getter.
            ArryIndexedProps = new System.Collections.ArrayList();
            // Four placeholder entries, indices 0 to 3; the copy constructor overwrites exactly
            // these four indices and needs the source list to have at least four entries.
            for (int i = 0; i < 4; i++)
            {
                ArryIndexedProps.Add("Null");
            }
            // Labels are created last; the Link setter indexes Labels by "Link", so assigning a
            // link relies on a label with that name being present.
            SymbolsUtils.CreateLabels(this);
        }

        /// <summary>
        /// Override the Copy Constructor
        /// </summary>
        /// <param name="src">Source Node for the copy</param>
        public CustomProperties(CustomProperties src)
            : base(src)
        {
            // Everything after base(src) sits in one try; any exception silently ends the copy at
            // that step and leaves the remaining steps undone.
            try
            {
                CustomProperties customProperties = src;
                CustomProperties copy = this;
                // These three setters ignore the assigned value and only rerun SetPropertyTable,
                // so null is not written anywhere by these lines.
                copy.PT = null;
                copy.MasterPlantItem = null;
                copy.PlantItem = null;

                // Edit permissions are copied field by field onto the copy's own EditStyle.
                copy.EditStyle.AllowRotate = customProperties.EditStyle.AllowRotate;
                copy.EditStyle.AllowSelect = customProperties.EditStyle.AllowSelect;
                copy.EditStyle.AllowVertexEdit = customProperties.EditStyle.AllowVertexEdit;
                copy.EditStyle.DefaultHandleEditMode = customProperties.EditStyle.DefaultHandleEditMode;

                // Each line attribute is copied singly, colour and width included.
                copy.LineStyle.DashCap = customProperties.LineStyle.DashCap;
                copy.LineStyle.DashOffset = customProperties.LineStyle.DashOffset;
                copy.LineStyle.DashStyle = customProperties.LineStyle.DashStyle;
                copy.LineStyle.EndCap = customProperties.LineStyle.EndCap;
                copy.LineStyle.LineColor = customProperties.LineStyle.LineColor;
                copy.LineStyle.LineJoin = customProperties.LineStyle.LineJoin;
                copy.LineStyle.LineWidth = customProperties.LineStyle.LineWidth;
                copy.LineStyle.MiterLimit = customProperties.LineStyle.MiterLimit;
                // SizeF is a struct, so the copy gets its own size value through this class's Size
                // wrapper over base.Size.
                copy.Size = customProperties.Size;
                copy.Visible = customProperties.Visible;
                copy.ArryIndexedProps = null;
                // ArrayList.Clone is shallow: a new list holding the same element references. If
                // the source list is null the call throws, the catch ends the copy and
                // SetPropertyTable below is skipped.
                copy.ArryIndexedProps = customProperties.ArryIndexedProps.Clone() as System.Collections.ArrayList;
                // Example: a source list of four strings comes out as four "Null" entries; a list
                // of three entries throws ArgumentOutOfRangeException at index 3, which the catch
                // swallows.
                for (int i = 0; i < 4; i++)
                {
                    copy.ArryIndexedProps[i] = "Null";
                }
                // Rebuilds the table once the list is in place; reached only when every step above
                // succeeded.
                SetPropertyTable();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Deserialize code for the class should exist in this constructor.
        /// </summary>        
        protected CustomProperties(System.Runtime.Serialization.SerializationInfo info,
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
            // CustomProperties adds nothing of its own to the stream; all state goes through the
            // base class.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Used to create deep copies of nodes when a nodes is added into the ControlCollection using Add method and
        /// if the node is already residing in ControlCollection.
        /// </summary>        
        /// <returns>Deep Copy of the CustomProperties</returns>        
        public override object Clone()
        {
            // Clones take the copy-constructor path, so the indexed-entry reset and the swallowed
            // errors apply to them too.
            return new CustomProperties(this);
        }

        #endregion [ Constructors ]

        #region [ Properties ]

        /// <summary>
        /// Property to get/set Link
        /// </summary>
        [Browsable(true), ReadOnly(false)]
        [TypeConverter(typeof(LinkTypeConverter))]
        public GraphicalLink Link
        {
            get
            {
                // A string in the "Link" slot, such as a "Null" placeholder, reads as no link; any
                // other non-null value is cast to GraphicalLink and throws InvalidCastException if
                // it has another type.
                object value = GetPropertyContainerByName("Link");
                if (value != null)
                {

                    if (value.GetType() != typeof(System.String))
                        return (GraphicalLink)value;
                    else
                        return null;
                }
                return null;
            }
            set
            {
                // The table is rebuilt before the label changes; the assigned link is only shown
                // on the label, and the getter keeps reading the container entry.
                SetPropertyTable();
                // The label shows the name of the assigned link, or nothing when no link is given.
                this.Labels["Link"].Text = value != null ? value.Name : string.Empty;
            }
        }

        /// <summary>
        /// Gets/Sets LinkID property
        /// </summary>
        [Browsable(false), ReadOnly(false)]
        public string LinkID
        {
            get
            {
                // The stored value must be a string; a value of another type throws
                // InvalidCastException here.
                object value = GetPropertyContainerByName("LinkID");
                if (value != null)
                    return ((string)value);
                return null;
            }
            set
            {
                // As with the other binding setters, the incoming value is not used; only the
                // table is rebuilt.
                SetPropertyTable();
            }
        }

        /// <summary>
        /// Gets/Sets Master Plant Item
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(true)]
        [TypeConverter(typeof(SymbolTypeConverter))]
        public MasterPlantItem MasterPlantItem
        {
            get
            {
                // A missing entry gives null; a stored object of another type fails the cast.
                object value = GetPropertyContainerByName("MasterPlantItem");
                if (value != null)
                    return (MasterPlantItem)value;
                return null;
            }
            set
            {
                SetPropertyTable();
            }
        }

        /// <summary>
        /// Gets/Sets Symbol Type of symbol
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(false)]
        [TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter))]
        public string ItemType
        {
            get
            {
                object value = GetPropertyContainerByName("ItemType");
                if (value != null)
                    return (string)value;
                return null;
            }
            set
            {
                SetPropertyTable();
            }
        }

        /// <summary>
        /// Gets/sets Site Item Object
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(true)]
        [TypeConverter(typeof(ObjectNameConverter))]
        public SiteItem PlantItem
        {
            get
            {
                // Reads the "PlantItem" entry; a value that is not a SiteItem throws on the cast.
                object value = GetPropertyContainerByName("PlantItem");
                if (value != null)
                    return (SiteItem)value;
                return null;
            }
            set
            {
                SetPropertyTable();
            }
        }

        /// <summary>
        /// Gets/Sets Site Item name
        /// </summary>
        [Category("Binding Information"), System.ComponentModel.Browsable(false)]
        [TypeConverter(typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter))]
        public string SiteItem
        {
            get
            {
                // Same lookup as ItemType but under "SiteItem"; the value must be a string.
                object value = GetPropertyContainerByName("SiteItem");
                if (value != null)
                    return (string)value;
                return null;
            }
            set
            {
                SetPropertyTable();
            }
        }

        // Properties
        [Browsable(true)]
        public SizeF Size
        {
            // Size is redeclared with Browsable(true) because SetPropertyTable only sees
            // properties declared on the runtime type, so this puts Size into the table.
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        /// <summary>
        /// Gets/Sets Labels property 
        /// </summary>
        [Browsable(false)]
        public LabelCollection BoundProperties
        {
            get
            {
                // The same collection as Labels, kept out of the grid by Browsable(false).
                return Labels;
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
                // A stored table is returned as is; otherwise null is returned.
                object pt_Value = GetPropertyContainerByName("PT");
                if (pt_Value != null)
                {
                    return (PropertyTable)pt_Value;
                }
                return null;
            }
            set
            {
                // Errors from the rebuild are swallowed, so assigning PT does not throw from
                // SetPropertyTable.
                try
                {
                    SetPropertyTable();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Gets/Sets Symbol Name
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public string SymbolName
        {
            get
            {
                object value = GetPropertyContainerByName("SymbolName");
                if (value != null)
                    return (string)value;
                // "Test" is the fallback when no SymbolName entry is stored.
                return "Test";
            }
            set
            {
                try
                {
                    SetPropertyTable();
                }
                catch (Exception)
                {
                }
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
                object value = GetPropertyContainerByName("ID");
                if (value != null)
                    return (string)value;
                return null;
            }
            set
            {
                try
                {
                    SetPropertyTable();
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Gets/sets ArryIndexedProps
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public System.Collections.ArrayList ArryIndexedProps
        {
            get
            {
                object arryIndexedProps_Value = GetPropertyContainerByName("ArryIndexedProps");
                if (arryIndexedProps_Value != null)
                    return (System.Collections.ArrayList)arryIndexedProps_Value;
                return null;
            }
            set
            {
                // The list is stored first so that the rebuild which follows reads the new list
                // from the container.
                SetPropertyContainer("ArryIndexedProps", value);
                SetPropertyTable();
            }
        }
        #endregion [ Properties ]

        #region [ Methods ]

        /// <summary>
        /// Method to set property table
        /// </summary>
        void SetPropertyTable()
        {
            // The table is filled only when a table exists.
            if (PT != null)
            {
                try
                {
                    // DeclaredOnly limits the walk to properties declared on the runtime type
                    // itself, so properties inherited from Node are not listed.
                    PropertyInfo[] pInfo = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    foreach (System.Reflection.PropertyInfo szProperty in pInfo)
                    {
                        BrowsableAttribute[] Browsable = szProperty.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                        // A property with no Browsable attribute is kept; only an explicit
                        // Browsable(false) skips it. For CustomProperties itself, Link,
                        // MasterPlantItem, PlantItem and Size pass.
                        if (Browsable.Length > 0 && Browsable[0].Browsable == false)
                            continue;

                        string szName = szProperty.Name;
                        // The name picks category, description and converter; each spec's initial
                        // value comes from the container entry of the same name, not from the
                        // property getter.
                        switch (szName)
                        {
                            case "MasterPlantItem":
                                // MasterPlantItem and PlantItem go into "Binding Information" with
                                // the same converters their attributes declare.
                                PT.Properties.Add(new PropertySpec(szProperty.Name, szProperty.PropertyType,
                                        "Binding Information", "Lists of Master Plant Item", this.GetPropertyContainerByName(szProperty.Name), "", typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.SymbolTypeConverter), this));
                                break;
                            case "PlantItem":
                                PT.Properties.Add(new PropertySpec(szProperty.Name, szProperty.PropertyType,
                                        "Binding Information", "Lists the Plant Item objects of Selected Master Plant Item", this.GetPropertyContainerByName(szProperty.Name), "", typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.ObjectNameConverter), this));
                                break;
                            case "Link":
                                // Link gets its own "Link" category and LinkTypeConverter,
                                // matching the property's attribute.
                                PT.Properties.Add(new PropertySpec(szProperty.Name, szProperty.PropertyType,
                                        "Link", "Select the Link for the Symbol", this.GetPropertyContainerByName(szProperty.Name), "", typeof(Valnoria.LightRidge.BusinessObjects.TypeConverters.LinkTypeConverter), this));
                                break;
                            default:
                                // Example: Size lands here, in category "General\tProperties" with
                                // description "Sets the Size property of selected symbol" and an
                                // empty converter name.
                                PT.Properties.Add(new PropertySpec(szProperty.Name, szProperty.PropertyType,
                                        "General\tProperties", "Sets the " + szProperty.Name + " property of selected symbol",
                                        this.GetPropertyContainerByName(szProperty.Name), "", "", this));
                                break;
                        }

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
