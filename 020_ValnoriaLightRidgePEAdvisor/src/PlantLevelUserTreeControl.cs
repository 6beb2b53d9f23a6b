/*
 * Grid cell model that keeps a PlantLevelTreeStructure and gives itself to a new
 * PlantLevelUserTreeControlRenderer for each grid control that asks for a renderer.
 */
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class PlantLevelUserTreeControl : GridStaticCellModel
	{
		/// <summary>
		/// Set only by the grid constructor; a model rebuilt through the serialization constructor
		/// leaves it null.
		/// </summary>
		internal PlantLevelTreeStructure plts;

		protected PlantLevelUserTreeControl(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			this.ButtonBarSize = new System.Drawing.Size(14, 14);
		}

		public PlantLevelUserTreeControl(GridModel grid, PlantLevelTreeStructure plts)
		: base(grid)
		{
			this.plts = plts;
			this.ButtonBarSize = new Size(16, 16);
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new PlantLevelUserTreeControlRenderer(control, this);
		}
	}
}
