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

namespace Valnoria.Lightridge.LRRUI.Controls
{
	/// <summary>
	/// Marked serializable so diagram symbols can be saved and copied; the serialization
	/// constructor and GetObjectData below only defer to Node.
	/// </summary>
	[Serializable]

	public class EquipmentProperties : Node
	{
		/// <summary>
		/// Builds a fresh symbol with four indexed-property slots, each holding the string "Null",
		/// and creates its labels.
		/// </summary>
		public EquipmentProperties()
		{
			SetPropertyTable();
			ID = System.Guid.NewGuid().ToString();
			ArryIndexedProps = new ArrayList(); 
			for (int i = 0 ; i < 4 ; ++i)
			{
				ArryIndexedProps.Add("Null");
			}
			SymbolsUtils.CreateLabels(this);
		}
		/// <summary>
		/// Copy constructor used by Clone. Display settings (fill, edit, line, border, colour,
		/// transparency) are copied from the source, while plant bindings and the property table
		/// are cleared so the copy starts unbound.
		/// </summary>
		public EquipmentProperties(EquipmentProperties src) : base(src)
		{
			try
			{
				// The casts keep the original types, so any EquipmentProperties passes through
				// unchanged.
				EquipmentProperties tmpSrc = src as EquipmentProperties;
				EquipmentProperties tmpDest = this as EquipmentProperties;
				tmpDest.PT = null;
				tmpDest.MasterPlantItem = null;
				tmpDest.PlantItem = null;
				tmpDest.FillStyle.ColorAlphaFactor = tmpSrc.FillStyle.ColorAlphaFactor;
				tmpDest.FillStyle.Color = tmpSrc.FillStyle.Color;
				tmpDest.FillStyle.GradientAngle = tmpSrc.FillStyle.GradientAngle;
				tmpDest.FillStyle.Texture = tmpSrc.FillStyle.Texture;
				tmpDest.FillStyle.TextureWrapMode = tmpSrc.FillStyle.TextureWrapMode;
				tmpDest.FillStyle.Type = tmpSrc.FillStyle.Type;

				tmpDest.EditStyle.AllowRotate = tmpSrc.EditStyle.AllowRotate;
				tmpDest.EditStyle.AllowSelect = tmpSrc.EditStyle.AllowSelect;
				tmpDest.EditStyle.AllowVertexEdit = tmpSrc.EditStyle.AllowVertexEdit;
				tmpDest.EditStyle.DefaultHandleEditMode = tmpSrc.EditStyle.DefaultHandleEditMode;

				tmpDest.LineStyle.DashCap = tmpSrc.LineStyle.DashCap;
				tmpDest.LineStyle.DashOffset = tmpSrc.LineStyle.DashOffset; 
				tmpDest.LineStyle.DashStyle = tmpSrc.LineStyle.DashStyle;
				tmpDest.LineStyle.EndCap = tmpSrc.LineStyle.EndCap;
				tmpDest.LineStyle.LineColor = tmpSrc.LineStyle.LineColor;
				tmpDest.LineStyle.LineJoin = tmpSrc.LineStyle.LineJoin;
				tmpDest.LineStyle.LineWidth = tmpSrc.LineStyle.LineWidth;
				tmpDest.LineStyle.MiterLimit = tmpSrc.LineStyle.MiterLimit;

				tmpDest.Visible = tmpSrc.Visible;
				tmpDest.BorderColor = tmpSrc.BorderColor; 
				tmpDest.BorderWidth = tmpSrc.BorderWidth;
				tmpDest.Color = tmpSrc.Color;
				tmpDest.Transparency = tmpSrc.Transparency;
				tmpDest.ArryIndexedProps = null;
				// The list is cloned rather than shared, then every slot is reset to "Null" so the
				// copy holds no indexed values of its own.
				tmpDest.ArryIndexedProps = tmpSrc.ArryIndexedProps.Clone() as ArrayList;
				// Loops over a fixed four slots, matching the constructor; a list with fewer than
				// four entries throws here and the catch below swallows it.
				for (int i = 0 ; i < 4 ; ++i)
				{
					tmpDest.ArryIndexedProps[i] = "Null";
				}
				// Runs after the copy so the table is built from the copied state.
				SetPropertyTable();
				
			}
			catch(Exception)
			{
			}
		}

		protected EquipmentProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Clone goes through the copy constructor, so a cloned symbol keeps its styling but drops
		/// its bindings.
		/// </summary>
		override public  object Clone()
		{
			return new EquipmentProperties(this);
		}

		/// <summary>
		/// The grid uses LinkTypeConverter to convert this value; the setter writes the link's name
		/// into the "Link" label.
		/// </summary>
		[Browsable(true), ReadOnly(false),TypeConverter(typeof(LinkTypeConverter))]
		public GraphicalLink Link
		{
			get
			{
				return null;
			}
			set 
			{
				//Attaching Text to the Label
				this.Labels["Link"].Text = Link.Name;
			}
		}
		/// <summary>
		/// Hidden from the grid; reads and writes the fill colour directly.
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
		/// <summary>
		/// Hidden from the grid; the border colour is the line colour.
		/// </summary>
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
		/// <summary>
		/// Border width is the line width, so changing either one changes both.
		/// </summary>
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
				return true;
			}
			set 
			{
			}
		}
		/// <summary>
		/// Transparency maps onto the fill's alpha factor.
		/// </summary>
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
				return null;
			}
			set 
			{
			}
		}
		/// <summary>
		/// Both binding properties show under "Binding Information" through their own converters
		/// and are skipped when the property table is built.
		/// </summary>
		[Browsable(true),Category("Binding Information") , TypeConverter(typeof(SymbolTypeConverter))]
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
		[Browsable(false),Category("Binding Information"), TypeConverter(typeof(SymbolTypeConverter))]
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

		[Browsable(true),Category("Binding Information"), TypeConverter(typeof(ObjectNameConverter))]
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
		[Browsable(false),Category("Binding Information"), TypeConverter(typeof(ObjectNameConverter))]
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
		/// Exposes the node's labels under a separate name, hiding the base member.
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
				PT = new PropertyTable();
				return null;
			}
			set
			{
			}

		}
		[Browsable(false)]
		[ReadOnly(false)]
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
		[Browsable(false)]
		[ReadOnly(false)]
		public System.Collections.ArrayList ArryIndexedProps
		{
			get
			{
				return null;
			}
			set
			{
				;
			}
		}
		/// <summary>
		/// Walks the public properties this class declares and skips those marked non-browsable and
		/// the three binding properties. The walk only runs when PT is null, and any reflection
		/// failure is ignored.
		/// </summary>
		private void SetPropertyTable()
		{
			if(PT == null)
			{
				try
				{
					PropertyInfo[] PI = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
					foreach(PropertyInfo p in PI)
					{
						BrowsableAttribute [] bAttribs = (System.ComponentModel.BrowsableAttribute[])p.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false);
						// Reads only the first Browsable attribute; a property with none counts as
						// browsable.
						if(bAttribs.Length > 0 && !bAttribs[0].Browsable) // checking whether property is browsable
							continue;
						string propName = p.Name;
						if(propName == "MasterPlantItem" || propName == "PlantItem" || propName == "Link")
							continue;
					}
				}
				catch(Exception)
				{
				
				}
			}
		}
	}
}
