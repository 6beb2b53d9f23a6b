/*
 * Replaces the grid filter bar's drop-down for unit-of-measure columns with a list built from the
 * cell's LRRUOMs data source: the fixed choices, then each unit's name. When the user releases the
 * mouse on an item, the renderer clears the unit filters on the grouping table, updates the filter
 * bar style through the model, and filters the column by the chosen unit's ID. The renderer
 * depends on the list order the model produces, where the fixed choices occupy the first three
 * positions and unit names start at index 3.
 */
using System;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;


namespace Valnoria.LightRidge.PEAdvisor.GridUtilities {
public class GridTableFilterBarCellModel1 : GridTableFilterBarCellModel
{
    public GridTableFilterBarCellModel1(GridModel gm) : base(gm) {}

    /// <summary>
    /// The list is cleared first and stays empty if the cell's DataSource is not an LRRUOMs, so
    /// non-unit columns show no choices.
    /// </summary>
    public override void FillWithChoices(System.Windows.Forms.ListBox listBox, GridStyleInfo style, out bool exclusive)
    {
        exclusive=true;
        GridTableCellStyleInfo gs=(GridTableCellStyleInfo) style;
        Valnoria.LightRidge.BusinessObjects.LRRUOMs filterParamEnum;
		
        filterParamEnum=gs.DataSource as Valnoria.LightRidge.BusinessObjects.LRRUOMs;

        listBox.Items.Clear();

        if(filterParamEnum!=null)
        {
            listBox.Items.Add(this.SelectAllText);
            listBox.Items.Add(this.SelectCustomText);
            listBox.Items.Add(this.SelectEmptyText);
            foreach (Valnoria.LightRidge.BusinessObjects.LRRUOM filterEnum in filterParamEnum)
            {
                listBox.Items.Add(filterEnum.Name);
            }
        }
    }

    /// <summary>
    /// Maps the drop-down position to the base selection index: a negative index does nothing, 0
    /// resets the filter bar, and any other index is shifted down by one, e.g. index 4 selects item
    /// 3.
    /// </summary>
    public void Select_WithoutCustom(GridTableCellStyleInfoIdentity tableCellIdentity,int index)
    {
        if(index<0) 
            return;
    
        if(index==0)            //remove the filter...since 'All' is selected
            this.ResetFilterBar(tableCellIdentity);

        else if(index==1)       //'custom' is selected
            this.SelectItem(tableCellIdentity,0);
        else					//a particular item in the enum is selected ... select index(without "All" and "Custom")
            this.SelectItem(tableCellIdentity,index-1);
    }

    public override GridCellRendererBase CreateRenderer(GridControlBase control)
    {
        return new Cellrenderer(control,this);
    }
}

public class Cellrenderer:GridTableFilterBarCellRenderer
{
    public Cellrenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid,cellModel){}

    public new GridTableFilterBarCellModel1 Model
    {
        get{return (GridTableFilterBarCellModel1) base.Model;}
    }

    /// <summary>
    /// The drop-down is closed before anything else, so it also closes when no item is selected and
    /// no filter is changed.
    /// </summary>
    protected override void ListBoxMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.CurrentCell.CloseDropDown(PopupCloseType.Done);
        if(this.ListBoxPart.SelectedItem==null)
            return;
        GridTableCellStyleInfo gs=(GridTableCellStyleInfo)this.StyleInfo;
        GridTableCellStyleInfoIdentity tableCellIdentity=gs.TableCellIdentity;
        GridTableControl gtController=this.Grid;

        //deleting all unit filters 
        for (int i=gtController.GroupingControl.TableDescriptor.RecordFilters.Count-1; i>=0; i--)
        {
            RecordFilterDescriptor filter=gtController.GroupingControl.TableDescriptor.RecordFilters[i];
            if (filter.Name=="InterfaceUnits"||filter.Name=="HistUnits" || filter.Name=="ModelUOM")
            {
                gtController.GroupingControl.TableDescriptor.RecordFilters.Remove(filter);
            }
        }


        //just set the Style for the drop down
        Model.Select_WithoutCustom(tableCellIdentity,this.ListBoxPart.SelectedIndex);

        string selectedItem=this.ListBoxPart.SelectedItem.ToString();
        
        int fieldIndex=gtController.TableDescriptor.ColIndexToField(this.ColIndex);
        string fieldname=gtController.TableDescriptor.Columns[fieldIndex].Name;


        // Drops this column's existing filter so each selection replaces it; "(All)" and "Empty"
        // leave the column unfiltered.
        gtController.TableDescriptor.RecordFilters.Remove(fieldname);
        {
            if(selectedItem !="(All)" && selectedItem!="Empty")
            {
                // Subtracting 3 skips the fixed entries, e.g. index 3 is the first unit; "Custom"
                // at index 1 gives -2, so no filter is added.
                int uomIndex = ListBoxPart.SelectedIndex-3;
                if(uomIndex >= 0)
                {
                    Valnoria.LightRidge.BusinessObjects.LRRUOMs uomList;
                    uomList = gs.DataSource as Valnoria.LightRidge.BusinessObjects.LRRUOMs;
                    object id = uomList.GetUOMObjectFromName(selectedItem).ID;
                    if(id != null)
                    {
                        // The filter compares the column value with the unit's ID, not with the
                        // displayed name.
                        gtController.GroupingControl.Engine.TableDescriptor.RecordFilters.Add(fieldname,FilterCompareOperator.Equals,id);
                    }
                }
            }
        }
    }
}
}
