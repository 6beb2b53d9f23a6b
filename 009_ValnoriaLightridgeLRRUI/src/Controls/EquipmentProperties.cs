/*
 * Represents a piece of equipment as a diagram symbol. Its settings and bindings live in the base
 * class's named property container, and it builds a PropertyTable of its own browsable properties
 * for display. The default constructor builds the table, assigns a fresh GUID ID and four "Null"
 * indexed-property slots, then creates labels. Clone goes through the copy constructor, which
 * copies styles and appearance but drops the bindings and rebuilds the table for the copy. Most
 * properties are thin wrappers: some read and write the container by name, others forward to
 * FillStyle or LineStyle.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

using Syncfusion.Windows.Forms.Diagram;

using Valnoria;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;

namespace Valnoria.Lightridge.LRRUI.Controls
{
	[Serializable]

	public class EquipmentProperties : Symbol
	{
		public EquipmentProperties()
		{
			// The table is built before ID and ArryIndexedProps are set. This does not affect it,
			// since both are non-browsable and left out of the table.
			SetPropertyTable();
			ID = System.Guid.NewGuid().ToString();
			ArryIndexedProps = new ArrayList(); 
			// Four slots, each holding the string "Null"; the copy constructor resets the same
			// four.
			for (int i = 0 ; i < 4 ; ++i)
			{
				ArryIndexedProps.Add("Null");
			}
			SymbolsUtils.CreateLabels(this);
		}
		public EquipmentProperties(EquipmentProperties src) : base(src)
		{
			// Any exception is swallowed, so the remaining steps, SetPropertyTable included, are
			// skipped. An exception after PT is cleared therefore leaves PT null.
			try
			{
				EquipmentProperties source = src;
				EquipmentProperties copy = this;
				// Clearing PT is what lets SetPropertyTable, at the end, build a fresh table for
				// this copy, since it does nothing while PT is set. Clearing the two bindings
				// makes the copy start unbound.
				copy.PT = null;
				copy.MasterPlantItem = null;
				copy.PlantItem = null;
				copy.FillStyle.ColorAlphaFactor = source.FillStyle.ColorAlphaFactor;
				copy.FillStyle.Color = source.FillStyle.Color;
				copy.FillStyle.GradientAngle = source.FillStyle.GradientAngle;
				copy.FillStyle.Texture = source.FillStyle.Texture;
				copy.FillStyle.TextureWrapMode = source.FillStyle.TextureWrapMode;
				copy.FillStyle.Type = source.FillStyle.Type;

				copy.EditStyle.AllowRotate = source.EditStyle.AllowRotate;
				copy.EditStyle.AllowSelect = source.EditStyle.AllowSelect;
				copy.EditStyle.AllowVertexEdit = source.EditStyle.AllowVertexEdit;
				copy.EditStyle.DefaultHandleEditMode = source.EditStyle.DefaultHandleEditMode;

				copy.LineStyle.DashCap = source.LineStyle.DashCap;
				copy.LineStyle.DashOffset = source.LineStyle.DashOffset; 
				copy.LineStyle.DashStyle = source.LineStyle.DashStyle;
				copy.LineStyle.EndCap = source.LineStyle.EndCap;
				copy.LineStyle.LineColor = source.LineStyle.LineColor;
				copy.LineStyle.LineJoin = source.LineStyle.LineJoin;
				copy.LineStyle.LineWidth = source.LineStyle.LineWidth;
				copy.LineStyle.MiterLimit = source.LineStyle.MiterLimit;

				copy.Visible = source.Visible;
				copy.BorderColor = source.BorderColor; 
				copy.BorderWidth = source.BorderWidth;
				copy.Color = source.Color;
				copy.Transparency = source.Transparency;
				copy.ArryIndexedProps = null;
				// The clone keeps the source list's length, but its first four entries are reset:
				// a source of A, B, C, D becomes Null, Null, Null, Null. A source list with fewer
				// than four entries makes the indexer throw, which the catch swallows.
				copy.ArryIndexedProps = source.ArryIndexedProps.Clone() as ArrayList;
				for (int i = 0 ; i < 4 ; ++i)
				{
					copy.ArryIndexedProps[i] = "Null";
				}
				SetPropertyTable();
				
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Both serialization members defer entirely to Symbol, adding nothing of this class's own.
		/// </summary>
		protected EquipmentProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Goes through the copy constructor, so the clone gets its own property table and none of
		/// the source's MasterPlantItem or PlantItem binding.
		/// </summary>
		override public  object Clone()
		{
			return new EquipmentProperties(this);
		}

		[Browsable(true), ReadOnly(false),TypeConverter(typeof(LinkTypeConverter))]
		public GraphicalLink Link
		{
			get
			{
				return GetPropertyContainerByName("Link") as GraphicalLink;
			}
			set 
			{
				// A null Link is stored but leaves the "Link" label's text as it was.
				SetPropertyContainer("Link", value);
				//Attaching Text to the Label
				if (value != null)
					this.Labels["Link"].Text = value.Name;
			}
		}
		/// <summary>
		/// Color and BorderColor are hidden from the table and forward to the fill color and line
		/// color. BorderWidth and Transparency forward the same way to LineWidth and
		/// ColorAlphaFactor.
		/// </summary>
		[Browsable(false)]
		[System.ComponentModel.ReadOnly(false)]
		public System.Drawing.Color Color
		{
			get
			{
				return this.FillStyle.Color;
			}
			set 
			{
				this.FillStyle.Color = value;
			}
		}
		[Browsable(false)]
		[System.ComponentModel.ReadOnly(false)]
		public System.Drawing.Color BorderColor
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
		[Browsable(true),ReadOnly(false)]
		public Syncfusion.Windows.Forms.Diagram.LineStyle LineStyle
		{
			get
			{
				return base.LineStyle;
			}
		}
		[Browsable(true),ReadOnly(false)]
		public new Syncfusion.Windows.Forms.Diagram.FillStyle FillStyle
		{
			get
			{
				return base.FillStyle;
			}
		}
		[Browsable(true),ReadOnly(false)]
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
		[Browsable(true),ReadOnly(false)]
		public bool LockAspectRatio
		{
			get
			{
				// Always reads true; assigned values are discarded by the empty setter.
				return true;
			}
			set 
			{
			}
		}
		[Browsable(true),ReadOnly(false)]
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

		[Browsable(false),ReadOnly(false)]
		public string LinkID
		{
			get
			{
				return GetPropertyContainerByName("LinkID") as string;
			}
			set 
			{
				SetPropertyContainer("LinkID", value);
			}
		}
		/// <summary>
		/// Both binding properties show under "Binding Information" through their own converters.
		/// </summary>
		[Browsable(true),Category("Binding Information") , TypeConverter(typeof(SymbolTypeConverter))]
		public MasterPlantItem MasterPlantItem
		{
			get
			{
				return GetPropertyContainerByName("MasterPlantItem") as MasterPlantItem;
			}
			set 
			{
				SetPropertyContainer("MasterPlantItem", value);
			}
		}
		[Browsable(false),Category("Binding Information"), TypeConverter(typeof(SymbolTypeConverter))]
		public string ItemType
		{
			get
			{
				return GetPropertyContainerByName("ItemType") as string;
			}
			set 
			{
				SetPropertyContainer("ItemType", value);
			}
		}

		[Browsable(true),Category("Binding Information"), TypeConverter(typeof(ObjectNameConverter))]
		public SiteItem PlantItem
		{
			get
			{
				return GetPropertyContainerByName("PlantItem") as SiteItem;
			}
			set 
			{
				SetPropertyContainer("PlantItem", value);
			}
		}
		[Browsable(false),Category("Binding Information"), TypeConverter(typeof(ObjectNameConverter))]
		public string SiteItem
		{
			get
			{
				return GetPropertyContainerByName("SiteItem") as string;
			}
			set 
			{
				SetPropertyContainer("SiteItem", value);
			}
		}
		/// <summary>
		/// Carries no Browsable attribute, so SetPropertyTable includes it along with the
		/// properties marked browsable.
		/// </summary>
		public new LabelCollection BoundProperties
		{
			get
			{
				return base.Labels;
			}
		}
		
		[Browsable(false)]
		public PropertyTable PT
		{
			get
			{
				return GetPropertyContainerByName("PT") as PropertyTable;
			}
			set
			{
				SetPropertyContainer("PT", value);
			}

		}
		[Browsable(false)]
		[ReadOnly(false)]
		public string SymbolName
		{
			get
			{
				object value = GetPropertyContainerByName("SymbolName");
				// Returns "Test" when the container holds nothing under this name.
				return value != null ? (string)value : "Test";
			}
			set 
			{
				SetPropertyContainer("SymbolName", value);
			}
		}
		[Browsable(false)]
		[ReadOnly(false)]	
		public string ID
		{
			get
			{
				return GetPropertyContainerByName("ID") as string;
			}
			set
			{
				SetPropertyContainer("ID", value);
			}
		}
		[Browsable(false)]
		[ReadOnly(false)]
		public System.Collections.ArrayList ArryIndexedProps
		{
			get
			{
				return GetPropertyContainerByName("ArryIndexedProps") as System.Collections.ArrayList;
			}
			set
			{
				SetPropertyContainer("ArryIndexedProps", value);
			}
		}
		/// <summary>
		/// Walks the public properties this class declares into a new PT, skipping those marked
		/// non-browsable. The walk only runs when PT is null, and any reflection failure is ignored.
		/// </summary>
		private void SetPropertyTable()
		{
			if(PT == null)
			{
				try
				{
					// PT is assigned before the loop, so a failure partway leaves a partly filled
					// table that later calls won't rebuild, because PT is no longer null.
					PT = new PropertyTable();
					// DeclaredOnly limits the walk to properties declared in this class, so
					// Symbol's own are left out. Of these, nine qualify: Link, LineStyle,
					// FillStyle, BorderWidth, LockAspectRatio, Transparency, MasterPlantItem,
					// PlantItem and BoundProperties.
					PropertyInfo[] PI = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					foreach(PropertyInfo p in PI)
					{
						BrowsableAttribute [] bAttribs = (System.ComponentModel.BrowsableAttribute[])p.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false);
						if(bAttribs.Length > 0 && !bAttribs[0].Browsable) // checking whether property is browsable
							continue;
						string propName = p.Name;
						// The binding properties under their category, through their own converters.
						CategoryAttribute[] category = (CategoryAttribute[])p.GetCustomAttributes(typeof(CategoryAttribute), false);
						TypeConverterAttribute[] converter = (TypeConverterAttribute[])p.GetCustomAttributes(typeof(TypeConverterAttribute), false);
						// Each spec takes its declared category or "General\tProperties", its
						// converter type name or an empty string, and this symbol as last
						// argument. Its starting value is read from the container under the
						// property's name rather than from the getter, so forwarding properties
						// such as BorderWidth start from whatever the container holds.
						PT.Properties.Add(new PropertySpec(propName, p.PropertyType, category.Length > 0 ? category[0].Category : "General\tProperties", "Sets the " + propName + " property of selected symbol",
							this.GetPropertyContainerByName(propName), "", converter.Length > 0 ? converter[0].ConverterTypeName : "", this));
					}
				}
				catch(Exception)
				{
				
				}
			}
		}
	}
}
