/*
 * Shows the model's embedded grid as the drop-down content, with no text box and a combo-box
 * button. OnInitialize copies the grid from the model into a field, and CreateInnerControl hands
 * out that field.
 */
namespace DropdownGrid
{
	using System.Windows.Forms;
	using Syncfusion.Windows.Forms.Grid;

	public class DropDownGridCellRenderer : GridDropDownGridCellRenderer
	{
	    private GridControlBase grid;

		public DropDownGridCellRenderer(GridControlBase grid, GridCellModelBase cellModel)
				: base(grid, cellModel)
		{
			DisableTextBox = true;
			DropDownButton = new GridCellComboBoxButton(this);
			// Stays null until OnInitialize runs. CreateInnerControl sets Dock on it, so it needs
			// OnInitialize to have filled it first.
			this.grid = null;
		}

		protected override void OnInitialize(int rowIndex, int colIndex)
		{
		    // Fetched before base.OnInitialize, so the field is set before the base class
		    // initializes the cell.
		    grid = ((DropDownGridCellModel)Model).EmbeddedGrid;
		    grid.Dock = DockStyle.Fill;
		    base.OnInitialize(rowIndex, colIndex);
		}

		protected override void InitializeDropDownContainer()
		{
			base.InitializeDropDownContainer();
			DropDownContainer.IgnoreDialogKey = true;
		}

		protected override System.Windows.Forms.Control CreateInnerControl(out GridControlBase grid)
		{
		    // Hands out the model's embedded grid with validation turned off. Each renderer of the
		    // same model therefore uses the same grid instance.
		    grid = this.grid;
		    grid.Dock = DockStyle.Fill;
		    grid.CausesValidation = false;
			return grid;
		}
	}
}
