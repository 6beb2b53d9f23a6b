// The graphics windows of the PEAdvisor (020): a drawing made from the implementer's screen's (160)
// palette, its symbol bound to P-101's Flow, and saved opens in the operator's screen (270) with the
// value; a gauge dropped from the dashboard designer's (610) palette is saved, reopened and shown in
// the dashboard viewer (620). In the logged-in program with a plant item of ModelViewsTests.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.DashBoard;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.Lightridge.LRRUI.Controls;
using Xunit;

namespace Valnoria.Tests
{
    public class GraphicsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;
        private readonly string _name = "Pump overview " + Guid.NewGuid().ToString("N");
        private string _attribute = "Flow";

        public GraphicsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>The user names the drawing in the save-as dialog and presses Save.</summary>
        private void NameTheDrawing(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form is Valnoria.LightRidge.PEAdvisor.FileDialog dialog && dialog.Visible)
                {
                    dialog.FileName = _name;
                    dialog.FileDescription = "Pump P-101";
                    ((Button)typeof(Valnoria.LightRidge.PEAdvisor.FileDialog).GetField("btnSave", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
                }
        }

        /// <summary>
        /// Drops a palette's node on a diagram as a drag from the palette ends there: the diagram's
        /// own drag-enter and drop handling, at a point of the diagram.
        /// </summary>
        private static void Drop(Control diagram, Node node, Point at)
        {
            Point screen = diagram.PointToScreen(at);
            var args = new DragEventArgs(new DataObject(node), 1, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
            typeof(Control).GetMethod("OnDragEnter", Private).Invoke(diagram, new object[] { args });
            Assert.Equal(DragDropEffects.Copy, args.Effect);
            typeof(Control).GetMethod("OnDragDrop", Private).Invoke(diagram, new object[] { args });
        }

        /// <summary>A mouse button pressed and let go on a diagram at a point.</summary>
        private static void Click(Control diagram, MouseButtons button, PointF at)
        {
            var args = new MouseEventArgs(button, 1, (int)at.X, (int)at.Y, 0);
            typeof(Control).GetMethod("OnMouseDown", Private).Invoke(diagram, new object[] { args });
            typeof(Control).GetMethod("OnMouseUp", Private).Invoke(diagram, new object[] { args });
        }

        /// <summary>
        /// The user picks a value from the drop-down list of a row of the property grid: the list's
        /// text of the value whose text starts so, converted back as the grid converts it.
        /// </summary>
        private static void Pick(PropertyGrid grid, string row, string text)
        {
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null) item = item.Parent;
            item = Find(item, row);
            var context = (System.ComponentModel.ITypeDescriptorContext)item;
            var converter = item.PropertyDescriptor.Converter;
            string shown = converter.GetStandardValues(context).Cast<object>().Select(v => converter.ConvertToString(context, v)).First(v => v.StartsWith(text));
            item.PropertyDescriptor.SetValue(grid.SelectedObjects[0], converter.ConvertFrom(context, System.Globalization.CultureInfo.CurrentCulture, shown));
            grid.Refresh();
        }

        private static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label) return item;
            foreach (GridItem child in item.GridItems)
                if (Find(child, label) is GridItem found) return found;
            return null;
        }

        /// <summary>The user ticks Flow in the binding dialog (a click on its Select cell) and presses OK.</summary>
        private void TickFlow(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form is PropertiesMap dialog && dialog.Visible)
                {
                    var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)typeof(PropertiesMap).GetField("gridSiteCompProps", Private).GetValue(dialog);
                    for (int r = 0; r <= grid.TableModel.RowCount; r++)
                        if (grid.TableModel.GetDisplayElementAt(r) is Syncfusion.Grouping.Record rec && ((BELLATORPlantItemProperty)rec.GetData()).Name == "Flow")
                            grid.TableControl.CurrentCell.MoveTo(r, grid.TableDescriptor.ColumnToRowColIndex("Select"));
                    ((Button)typeof(PropertiesMap).GetField("btnOk", Private).GetValue(dialog)).PerformClick();
                }
        }

        /// <summary>
        /// The Equipment symbol of the implementer's screen's palette, dropped on a new drawing,
        /// given P-101 in the property editor and bound to its Flow through the node menu's Select
        /// display attribute, saved with the screen's Save (the toolbar's), is filed under the
        /// level of its saved view, joins the model's saved views at once and shows P-101's Flow
        /// in the operator's screen when the saved view is opened from the list of views.
        /// </summary>
        /// <summary>
        /// The palettes of the implementer's screen (160) head each group with its caption, drawn
        /// on screen, and the headers of the closed groups below the open one stack in their order.
        /// </summary>
        [Fact]
        public void ThePalettesHeadersShowTheirCaptionsInOrder()
        {
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            try
            {
                Assert.True(ui.ShowWindow(160));
                ImplementerScreen implementer = ui.GetImplementerScreen();
                SymbolsList palettes = (SymbolsList)typeof(ImplementerScreen).GetField("symbolsList", Private).GetValue(implementer);
                var below = palettes.Controls.Cast<Control>().Where(c => c.Dock == DockStyle.Bottom).OrderBy(c => c.Top).ToList();
                var closed = palettes.GroupBarItems.Cast<Syncfusion.Windows.Forms.Tools.GroupBarItem>().Skip(palettes.SelectedItem + 1).Select(i => i.Text);
                Assert.Equal(closed, below.Select(c => c.Text));
                using (var shot = new Bitmap(below[0].Width, below[0].Height))
                {
                    below[0].DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, shot.Width, shot.Height));
                    int dark = 0;
                    for (int x = 2; x < shot.Width - 2; x++)
                        for (int y = 2; y < shot.Height - 2; y++)
                            if (shot.GetPixel(x, y).GetBrightness() < 0.3f) dark++;
                    Assert.True(dark > 10, "no caption drawn on " + below[0].Text);
                }
            }
            finally
            {
                if (ui._windowStore.ContainsKey(160)) ((Form)ui._windowStore[160]).Close();
            }
        }

        /// <summary>
        /// In the implementer's screen's Custom palette the user presses Add and opens a bitmap:
        /// the symbol made from it is listed under its file's name and is the palette's node of
        /// that name, the one a drag of the item drops; dropped on the drawing it is selected and
        /// shown in the property editor.
        /// </summary>
        [Fact]
        public void ACustomSymbolAddedFromABitmapIsListedInTheCustomPalette()
        {
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            string bitmap = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Valve " + Guid.NewGuid().ToString("N") + ".bmp");
            using (var image = new Bitmap(30, 30)) image.Save(bitmap, System.Drawing.Imaging.ImageFormat.Bmp);
            // The file dialog: the file's name typed, then Open.
            EventHandler open = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Visible && form.GetType().Name == "DialogForm")
                    {
                        Func<Control, IEnumerable<Control>> all = null;
                        all = c => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
                        all(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = bitmap;
                        all(form).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
            };
            try
            {
                Assert.True(ui.ShowWindow(160));
                ImplementerScreen implementer = ui.GetImplementerScreen();
                SymbolsList palettes = (SymbolsList)typeof(ImplementerScreen).GetField("symbolsList", Private).GetValue(implementer);
                Application.Idle += open;
                try { typeof(SymbolsList).GetMethod("btnAddSymbol_Click", Private).Invoke(palettes, new object[] { palettes, EventArgs.Empty }); }
                finally { Application.Idle -= open; }
                var custom = (SymbolPalette)palettes.GroupBarItems[3].Tag;
                ListViewItem listed = Assert.Single(((ListView)palettes.GroupBarItems[3].Client).Items.Cast<ListViewItem>());
                Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(bitmap), listed.Text);
                Assert.IsType<BitmapNode>(custom.Nodes[listed.Text]);
                Canvas drawing = (Canvas)implementer.GetTabControl().SelectedTab.Controls[0];
                Drop(drawing, custom.Nodes[listed.Text], new Point(120, 90));
                var editor = (PropertyEditor)typeof(ImplementerScreen).GetField("propertyEditor", Private).GetValue(implementer);
                Assert.IsType<BitmapNode>(editor.PropertyGrid.SelectedObjects.Single());
            }
            finally
            {
                if (ui._windowStore.ContainsKey(160)) ((Form)ui._windowStore[160]).Close();
                System.IO.File.Delete(bitmap);
            }
        }

        [Fact]
        public void ADrawingSavedInTheImplementersScreenShowsInTheOperatorsScreen()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            string fileID = null;
            BELLATORSiteComponentPropertyValue flowValue = null;
            try
            {
                _pe.Log.Clear();
                _pe.Errors.Clear();
                Assert.True(ui.ShowWindow(160));
                // The screen opens with a new drawing, as the Create Site Overview menu opens it.
                ImplementerScreen implementer = ui.GetImplementerScreen();
                Canvas drawing = (Canvas)implementer.GetTabControl().SelectedTab.Controls[0];
                SymbolsList palettes = (SymbolsList)typeof(ImplementerScreen).GetField("symbolsList", Private).GetValue(implementer);
                Assert.Same(drawing, palettes.Canvas);
                SymbolPalette equipment = (SymbolPalette)palettes.GroupBarItems[0].Tag;
                Drop(drawing, equipment.Nodes["Equipment"], new Point(120, 90));
                Node dropped = Assert.Single(drawing.Model.Nodes.Cast<Node>());
                Assert.Equal(new PointF(120, 90), dropped.PinPoint);
                // A click on the symbol shows its properties; the user picks Pump, then at once P-101.
                Click(drawing, MouseButtons.Left, dropped.PinPoint);
                var editor = (PropertyEditor)typeof(ImplementerScreen).GetField("propertyEditor", Private).GetValue(implementer);
                var symbol = Assert.IsType<EquipmentProperties>(dropped);
                Assert.Same(symbol.PT, editor.PropertyGrid.SelectedObjects.Single());
                // A new session's PlantItem list is empty while no master is picked; the row's
                // drop-down lists P-101 as soon as Pump is picked.
                Valnoria.LightRidge.BusinessObjects.TypeConverters.BELLATORTypeConverter.MasterID = "";
                GridItem root = editor.PropertyGrid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                GridItem plantItem = Find(root, "PlantItem");
                var context = (System.ComponentModel.ITypeDescriptorContext)plantItem;
                Func<IEnumerable<string>> listed = () => plantItem.PropertyDescriptor.Converter.GetStandardValues(context).Cast<object>().Select(v => plantItem.PropertyDescriptor.Converter.ConvertToString(context, v));
                Assert.Empty(listed());
                Pick(editor.PropertyGrid, "MasterPlantItem", "Pump");
                Assert.Contains(listed(), v => v.StartsWith("P-101"));
                Pick(editor.PropertyGrid, "PlantItem", "P-101");
                Assert.Equal(BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID, symbol.PlantItem.ID);
                // The node menu's Select display attribute (as its click raises it) opens the binding dialog.
                Application.Idle += TickFlow;
                try { ((MenuItem)typeof(Canvas).GetField("mapProps", Private).GetValue(drawing)).PerformClick(); }
                finally { Application.Idle -= TickFlow; }
                Assert.Contains("12.50", symbol.Labels.Cast<Syncfusion.Windows.Forms.Diagram.Label>().Select(l => l.Text));
                Application.Idle += NameTheDrawing;
                try { implementer.Save(); }
                finally { Application.Idle -= NameTheDrawing; }
                fileID = drawing.FileID;
                AssertNoFaults();

                var views = new BELLATORSavedViews();
                _pe.App.DBManagerObj.PopulateCollection(views);
                BELLATORSavedView saved = views.GetSavedViewFromID(fileID);
                Assert.Equal(_name, saved?.SavedViewName);
                // The views list finds the drawing by its level's id; the model has it at once.
                var levels = new BELLATORSearchGroupLevels();
                _pe.App.DBManagerObj.PopulateCollection(levels);
                Assert.Contains(levels.Cast<BELLATORSearchGroupLevel>(), level => level.LevelID == fileID);
                Assert.Equal(_name, BELLATORModel.SavedViews.GetSavedViewFromID(fileID)?.SavedViewName);
                // P-101's Flow changes after the save (as 130 changes it); 270 shows the value it has now.
                flowValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(symbol.Labels.Cast<BELLATORLabel>().Single(l => l.IsParent).ID, "1");
                flowValue.PropertyValue = "13.5";
                BELLATORViewManager.OpenGraphics(saved);
                AssertNoFaults();
                Canvas shown = (Canvas)ui.GetOperatorScreen().GetTabControl().SelectedTab.Controls[0];
                Assert.Equal(fileID, shown.FileID);
                var node = Assert.Single(shown.Model.Nodes.Cast<object>());
                Assert.Equal("Equipment", ((Node)node).Name);
                var value = ((Node)node).Labels.Cast<Syncfusion.Windows.Forms.Diagram.Label>().Single(l => l.Text == "13.50");
                // Drawn in the value's fore colour over its graphics back colour: readable.
                Assert.Equal(flowValue.GetForeColor().ToArgb(), value.FontStyle.Color.ToArgb());
                Assert.NotEqual(value.FontStyle.Color.ToArgb(), value.BackgroundStyle.Color.ToArgb());
            }
            finally
            {
                if (flowValue != null) flowValue.PropertyValue = "12.5";
                foreach (int id in new[] { 270, 160 })
                    if (ui._windowStore.ContainsKey(id)) ((Form)ui._windowStore[id]).Close();
                if (fileID != null) Delete(fileID);
                CustomCollection.IsInitialized = wasInitialized;
            }
        }

        /// <summary>
        /// With detail tooltips, the mouse over an Equipment symbol bound to P-101's Flow (its labels
        /// are plain labels, not grid cells) shows the master, the plant item and the Flow.
        /// </summary>
        [Fact]
        public void TheDetailTooltipOfABoundSymbolNamesItsPlantItem()
        {
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            ToolTipOptions was = _pe.App.GetOptions().ToolTipOptions;
            try
            {
                Assert.True(ui.ShowWindow(160));
                ImplementerScreen implementer = ui.GetImplementerScreen();
                Canvas drawing = (Canvas)implementer.GetTabControl().SelectedTab.Controls[0];
                SymbolsList palettes = (SymbolsList)typeof(ImplementerScreen).GetField("symbolsList", Private).GetValue(implementer);
                Drop(drawing, ((SymbolPalette)palettes.GroupBarItems[0].Tag).Nodes["Equipment"], new Point(120, 90));
                var symbol = (EquipmentProperties)drawing.Model.Nodes.Cast<Node>().Single();
                Click(drawing, MouseButtons.Left, symbol.PinPoint);
                var editor = (PropertyEditor)typeof(ImplementerScreen).GetField("propertyEditor", Private).GetValue(implementer);
                Pick(editor.PropertyGrid, "MasterPlantItem", "Pump");
                Pick(editor.PropertyGrid, "PlantItem", "P-101");
                Application.Idle += TickFlow;
                try { ((MenuItem)typeof(Canvas).GetField("mapProps", Private).GetValue(drawing)).PerformClick(); }
                finally { Application.Idle -= TickFlow; }
                _pe.App.GetOptions().ToolTipOptions = ToolTipOptions.DETAIL;
                var gms = (GraphicsManagers)typeof(ImplementerScreen).GetField("gms", Private).GetValue(implementer);
                using (var tip = new ToolTip())
                {
                    GraphicsUtilities.ActivateToolTip(new NodeMouseEventArgs(symbol), tip, gms);
                    string text = tip.GetToolTip(gms.ActiveManager.CanvasObj);
                    Assert.Contains("Pump: P-101", text);
                    Assert.Contains("Flow", text);
                }
            }
            finally
            {
                _pe.App.GetOptions().ToolTipOptions = was;
                if (ui._windowStore.ContainsKey(160)) ((Form)ui._windowStore[160]).Close();
            }
        }

        /// <summary>
        /// A drawing saved over itself under a second level of the save-as dialog is filed under both
        /// levels; the save-as dialog's tree and the organize-views tree still show the levels.
        /// </summary>
        [Fact]
        public void ADrawingFiledUnderTwoLevelsLeavesTheLevelTreesWhole()
        {
            var folder = new BELLATORSearchGroupLevel();
            folder.LevelID = Guid.NewGuid().ToString();
            folder.Name = "Pumps";
            folder.Type = "Level";
            var drawing = new BELLATORSearchGroupLevel();
            drawing.LevelID = Guid.NewGuid().ToString();
            drawing.Name = _name;
            drawing.Type = "Graphics";
            var rows = new List<BaseObject> { folder, drawing };
            foreach (string[] ids in new[] { new[] { "0", folder.LevelID }, new[] { "0", drawing.LevelID }, new[] { folder.LevelID, drawing.LevelID } })
            {
                var link = new BELLATORSearchGroupLevelLink();
                link.ParentID = ids[0];
                link.ChildID = ids[1];
                rows.Add(link);
            }
            try
            {
                foreach (BaseObject row in rows)
                {
                    row.ObjectState = DBOperation.Create;
                    _pe.App.DBManagerObj.CommitObject(row);
                }
                using (var dialog = new Valnoria.LightRidge.PEAdvisor.FileDialog(GraphicsManagers.FileDialogMode.SaveAs, GraphicsManagers.UserMode.IMPLEMENTOR))
                    Assert.Contains("Pumps", ((TreeView)typeof(Valnoria.LightRidge.PEAdvisor.FileDialog).GetField("trvLvls", Private).GetValue(dialog)).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                using (var organize = new ScreenListView((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)typeof(PEMainWindow).GetField("parentBarItem18", Private).GetValue(_pe.MainFrame),
                    (Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager)typeof(PEMainWindow).GetField("mainFrameBarManager1", Private).GetValue(_pe.MainFrame)))
                    Assert.Contains("Pumps", organize.trvSearchLevels.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
            finally
            {
                rows.Reverse();
                foreach (BaseObject row in rows)
                {
                    row.ObjectState = DBOperation.DELETE;
                    _pe.App.DBManagerObj.CommitObject(row);
                }
            }
        }

        /// <summary>The user names the dashboard in the save dialog and presses OK.</summary>
        private void NameTheDashboard(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form is SaveDataSetForm dialog && dialog.Visible)
                {
                    ((TextBox)typeof(SaveDataSetForm).GetField("txtName", Private).GetValue(dialog)).Text = _name;
                    ((Button)typeof(SaveDataSetForm).GetField("btnOK", Private).GetValue(dialog)).PerformClick();
                }
        }

        /// <summary>The user picks the dashboard in the open-dashboard dialog (its row's click) and presses OK.</summary>
        private void PickTheDashboard(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form is OpenDashBoardForm dialog && dialog.Visible)
                {
                    foreach (BELLATORDashBoardView view in (BELLATORDashBoardViews)typeof(OpenDashBoardForm).GetField("_bellatorDashBoardViews", Private).GetValue(dialog))
                        if (view.SavedViewName == _name)
                            dialog.SelectedDashBoardView = view;
                    ((Button)typeof(OpenDashBoardForm).GetField("btnOk", Private).GetValue(dialog)).PerformClick();
                }
        }

        /// <summary>
        /// The user picks P-101's Flow (or the attribute named in _attribute) in its SystemStatus mode
        /// in the binding tree (a click on the mode's node; the tree lists the project's modes after
        /// the first) and presses OK.
        /// </summary>
        private void PickTheFlow(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form is BindTree dialog && dialog.Visible)
                {
                    var tree = (TreeView)typeof(BindTree).GetField("trvView", Private).GetValue(dialog);
                    TreeNode mode = Nodes(tree.Nodes).FirstOrDefault(n => n.Text == "SystemStatus" && n.Parent.Text == _attribute && n.Parent.Parent.Text == "P-101");
                    if (mode != null) tree.SelectedNode = mode;
                    ((Button)typeof(BindTree).GetField("btnOk", Private).GetValue(dialog)).PerformClick();
                }
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
            }
        }

        /// <summary>
        /// A gauge dragged from the dashboard designer's palette onto its diagram shows there with
        /// its properties in the property editor, is bound to P-101's Flow through its menu's Add
        /// Binding; saved with the screen's Save, it comes back with the designer's Open and in the
        /// dashboard viewer opened from the main window's menu, showing the value.
        /// </summary>
        [Fact]
        public void AGaugeDroppedInTheDashboardDesignerIsSavedReopenedAndViewed()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            BELLATORDashBoardView saved = null;
            // P-101's Flow in the project's second mode, as the plant items window (130) keeps it.
            BELLATORSiteComponentProperty flow = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(
                BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID).Cast<BELLATORSiteComponentProperty>().Single(p => p.Name == "Flow");
            var status = new BELLATORSiteComponentPropertyValue();
            status.SiteComponentPropertyID = flow.ID;
            status.ModeID = "2";
            status.Direction = "1";
            status.PropertyValue = "40";
            BELLATORModel.PropertyValuesObj.Add(status);
            flow.Values.Add(status);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
            BELLATORModel.PropertyValuesObj.RefreshCollection();
            try
            {
                _pe.Log.Clear();
                _pe.Errors.Clear();
                Assert.True(ui.ShowWindow(610));
                DashboardCanvas designer = (DashboardCanvas)ui._windowStore[610];
                var diagram = (Syncfusion.Windows.Forms.Diagram.Controls.Diagram)typeof(DashboardCanvas).GetField("diagram1", Private).GetValue(designer);
                var palette = (Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupView)typeof(DashboardCanvas).GetField("paletteGroupView1", Private).GetValue(designer);
                Drop(diagram, palette.Palette.Nodes["Gauge"], new Point(150, 120));
                diagram.Refresh();
                var gauge = (ControlNode)((SymbolPalette)Assert.Single(diagram.Model.Nodes.Cast<Node>())).Nodes.First;
                Assert.IsType<GaugeControl>(gauge.HostingControl);
                Assert.Same(diagram, gauge.HostingControl.Parent);
                // A press on the gauge selects it; the property editor shows its properties.
                typeof(Control).GetMethod("OnMouseDown", Private).Invoke(gauge.HostingControl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                var editor = (Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertyEditor)typeof(DashboardCanvas).GetField("propertyGrid", Private).GetValue(designer);
                Assert.Same(((GaugeControl)gauge.HostingControl).PT, editor.PropertyGrid.SelectedObject);
                // Its menu's Add Binding (as a right-click pops it up) binds it to P-101's Flow.
                ContextMenu menu = gauge.HostingControl.ContextMenu;
                typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
                Application.Idle += PickTheFlow;
                try { menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Add Binding").PerformClick(); }
                finally { Application.Idle -= PickTheFlow; }
                Assert.Equal(40, double.Parse(((GaugeControl)gauge.HostingControl).TargetValue));

                Application.Idle += NameTheDashboard;
                try { designer.Save(); }
                finally { Application.Idle -= NameTheDashboard; }
                var views = new BELLATORDashBoardViews();
                _pe.App.DBManagerObj.PopulateCollection(views);
                saved = views.Cast<BELLATORDashBoardView>().Single(v => v.SavedViewName == _name);

                diagram.Model.Nodes.Clear();
                Application.Idle += PickTheDashboard;
                try { ((Button)typeof(DashboardCanvas).GetField("openButton", Private).GetValue(designer)).PerformClick(); }
                finally { Application.Idle -= PickTheDashboard; }
                var reopened = (SymbolPalette)Assert.Single(diagram.Model.Nodes.Cast<Node>());
                var loaded = Assert.IsType<GaugeControl>(((ControlNode)reopened.Nodes.First).HostingControl);
                // The reopened gauge shows its properties when pressed and follows P-101's Flow.
                diagram.Refresh();
                typeof(Control).GetMethod("OnMouseDown", Private).Invoke(loaded, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Assert.Same(loaded.PT, editor.PropertyGrid.SelectedObject);
                Assert.NotEmpty(loaded.PT.Properties);
                status.PropertyValue = "55";
                Assert.Equal(55, double.Parse(loaded.TargetValue));
                status.PropertyValue = "40";

                Application.Idle += PickTheDashboard;
                try { typeof(PEMainWindow).GetMethod("barItemDashBoardViewer_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }); }
                finally { Application.Idle -= PickTheDashboard; }
                Form viewer = (Form)ui._windowStore[620 + _name];
                var shown = (Syncfusion.Windows.Forms.Diagram.Controls.Diagram)typeof(DashBoardViewer).GetField("diagram1", Private).GetValue(viewer);
                var viewed = (SymbolPalette)Assert.Single(shown.Model.Nodes.Cast<Node>());
                Assert.Equal(40, double.Parse(Assert.IsType<GaugeControl>(((ControlNode)viewed.Nodes.First).HostingControl).TargetValue));
                AssertNoFaults();
            }
            finally
            {
                foreach (object id in new object[] { 620 + _name, 610 })
                    if (ui._windowStore.ContainsKey(id)) ((Form)ui._windowStore[id]).Close();
                if (saved != null)
                {
                    var data = new BELLATORDashBoardViewData();
                    data.ID = saved.ID;
                    foreach (BaseObject item in new BaseObject[] { data, saved })
                    {
                        item.ObjectState = DBOperation.DELETE;
                        _pe.App.DBManagerObj.CommitObject(item);
                    }
                }
                flow.Values.Remove(status);
                BELLATORModel.PropertyValuesObj.Remove(status);
                status.ObjectState = DBOperation.DELETE;
                _pe.App.DBManagerObj.CommitObject(status);
                CustomCollection.IsInitialized = wasInitialized;
            }
        }

        /// <summary>
        /// A gauge bound through Add Binding to P-101's Flow and then again to its Head follows the
        /// Head only: a later change of the Flow leaves it showing the Head.
        /// </summary>
        [Fact]
        public void AGaugeBoundAgainToAnotherAttributeNoLongerFollowsTheFirst()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            BELLATORSiteComponent pump = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101");
            BELLATORSiteComponentProperty flow = pump.Properties.Cast<BELLATORSiteComponentProperty>().Single(p => p.Name == "Flow");
            var head = new BELLATORSiteComponentProperty();
            head.Name = "Head";
            head.ComponentID = pump.SiteComponentID;
            head.Type = "1";
            head.ModeID = true;
            BELLATORModel.SiteComponentPropertiesObj.Add(head);
            pump.Properties.Add(head);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentPropertiesObj.GetChanges());
            var values = new List<BELLATORSiteComponentPropertyValue>();
            foreach (BELLATORSiteComponentProperty property in new[] { flow, head })
            {
                var value = new BELLATORSiteComponentPropertyValue();
                value.SiteComponentPropertyID = property.ID;
                value.ModeID = "2";
                value.Direction = "1";
                value.PropertyValue = property == flow ? "40" : "7";
                BELLATORModel.PropertyValuesObj.Add(value);
                property.Values.Add(value);
                values.Add(value);
            }
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
            try
            {
                Assert.True(ui.ShowWindow(610));
                DashboardCanvas designer = (DashboardCanvas)ui._windowStore[610];
                var diagram = (Syncfusion.Windows.Forms.Diagram.Controls.Diagram)typeof(DashboardCanvas).GetField("diagram1", Private).GetValue(designer);
                var palette = (Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupView)typeof(DashboardCanvas).GetField("paletteGroupView1", Private).GetValue(designer);
                Drop(diagram, palette.Palette.Nodes["Gauge"], new Point(150, 120));
                var gauge = (GaugeControl)((ControlNode)((SymbolPalette)Assert.Single(diagram.Model.Nodes.Cast<Node>())).Nodes.First).HostingControl;
                ContextMenu menu = gauge.ContextMenu;
                typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
                Application.Idle += PickTheFlow;
                try
                {
                    menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Add Binding").PerformClick();
                    Assert.Equal(40, double.Parse(gauge.TargetValue));
                    _attribute = "Head";
                    menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Add Binding").PerformClick();
                }
                finally { Application.Idle -= PickTheFlow; }
                Assert.Equal(7, double.Parse(gauge.TargetValue));
                values[0].PropertyValue = "55";
                Assert.Equal(7, double.Parse(gauge.TargetValue));
            }
            finally
            {
                if (ui._windowStore.ContainsKey(610)) ((Form)ui._windowStore[610]).Close();
                foreach (BELLATORSiteComponentPropertyValue value in values)
                {
                    BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(value.SiteComponentPropertyID).Values.Remove(value);
                    BELLATORModel.PropertyValuesObj.Remove(value);
                    value.ObjectState = DBOperation.DELETE;
                    _pe.App.DBManagerObj.CommitObject(value);
                }
                pump.Properties.Remove(head);
                BELLATORModel.SiteComponentPropertiesObj.Remove(head);
                head.ObjectState = DBOperation.DELETE;
                _pe.App.DBManagerObj.CommitObject(head);
                CustomCollection.IsInitialized = wasInitialized;
            }
        }

        /// <summary>Deletes the saved view, its data and the level and link that file it.</summary>
        private void Delete(string fileID)
        {
            var doomed = new List<BaseObject>();
            var links = new BELLATORSearchGroupLevelLinks();
            _pe.App.DBManagerObj.PopulateCollection(links);
            foreach (BELLATORSearchGroupLevelLink link in links)
                if (link.ChildID == fileID) doomed.Add(link);
            var levels = new BELLATORSearchGroupLevels();
            _pe.App.DBManagerObj.PopulateCollection(levels);
            foreach (BELLATORSearchGroupLevel level in levels)
                if (level.LevelID == fileID) doomed.Add(level);
            var datas = new BELLATORSavedViewDatas();
            _pe.App.DBManagerObj.PopulateCollection(datas);
            doomed.Add(datas.GetSavedViewDataFromID(fileID));
            var views = new BELLATORSavedViews();
            _pe.App.DBManagerObj.PopulateCollection(views);
            doomed.Add(views.GetSavedViewFromID(fileID));
            BELLATORModel.SavedViews.Remove(BELLATORModel.SavedViews.GetSavedViewFromID(fileID));
            foreach (BaseObject item in doomed)
                if (item != null)
                {
                    item.ObjectState = DBOperation.DELETE;
                    _pe.App.DBManagerObj.CommitObject(item);
                }
        }

        /// <summary>
        /// An Equipment symbol bound to P-101's Flow and to the data array entry of its attribute
        /// Spectrum, whose master attribute is not exposed (Exposed unticked in 100): when the
        /// drawing's symbols are bound on opening, the selection holds both, the entry as a Data Array.
        /// </summary>
        [Fact]
        public void ASymbolBoundToAnEntryOfAnUnexposedDataArrayAttributeKeepsItsWholeSelection()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            var saved = new List<BaseObject>();
            void Save(CustomCollection collection, BaseObject item)
            {
                collection.Add(item);
                _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
                Assert.False(item.HasError, item.ErrMsg);
                collection.RefreshCollection();
                saved.Insert(0, item);
            }
            try
            {
                var pump = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101");
                var master = new BELLATORMasterProperty();
                master.Name = "Spectrum";
                master.ComponentID = pump.MasterComponentType;
                master.Type = "3";
                master.ModeID = true;
                master.Direction = "1";
                master.IsExposed = false;
                Save(BELLATORModel.MasterComponentPropertiesObj, master);
                foreach (BELLATORLookUpProperty entry in BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID("3"))
                {
                    var group = new BELLATORGroupProperty();
                    group.AttributeName = entry.Name;
                    group.PropertyID = entry.PropertyID;
                    group.LookUpPropertiesID = entry.LookUpPropertiesID;
                    group.MasterPropertyID = master.PropID;
                    group.Direction = "1";
                    group.ModeID = true;
                    Save(BELLATORModel.MasterGroupPropertiesObj, group);
                }
                var spectrum = new BELLATORSiteComponentProperty();
                spectrum.Name = master.Name;
                spectrum.PropertyID = master.PropID;
                spectrum.ComponentID = pump.SiteComponentID;
                spectrum.Type = master.Type;
                spectrum.ModeID = true;
                Save(BELLATORModel.SiteComponentPropertiesObj, spectrum);
                System.Collections.ArrayList grouped, groupedValues;
                BELLATORModel.CreateGroupedProperties(spectrum, out grouped, out groupedValues);
                foreach (BELLATORSiteGroupPropertyQualifierValue groupedValue in groupedValues)
                    Save(BELLATORModel.SiteGroupPropertyQualifierValuesObj, groupedValue);
                foreach (BELLATORSiteComponentGroupProperty group in grouped)
                    Save(BELLATORModel.SiteComponentGroupPropertiesObj, group);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));

                Assert.True(ui.ShowWindow(160));
                ImplementerScreen implementer = ui.GetImplementerScreen();
                Canvas drawing = (Canvas)implementer.GetTabControl().SelectedTab.Controls[0];
                SymbolsList palettes = (SymbolsList)typeof(ImplementerScreen).GetField("symbolsList", Private).GetValue(implementer);
                Drop(drawing, ((SymbolPalette)palettes.GroupBarItems[0].Tag).Nodes["Equipment"], new Point(120, 90));
                var symbol = (EquipmentProperties)drawing.Model.Nodes.Cast<Node>().Single();
                Click(drawing, MouseButtons.Left, symbol.PinPoint);
                var editor = (PropertyEditor)typeof(ImplementerScreen).GetField("propertyEditor", Private).GetValue(implementer);
                Pick(editor.PropertyGrid, "MasterPlantItem", "Pump");
                Pick(editor.PropertyGrid, "PlantItem", "P-101");
                // The user ticks the Spectrum entry and Flow in the binding dialog and presses OK.
                EventHandler tick = (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form is PropertiesMap dialog && dialog.Visible)
                        {
                            var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)typeof(PropertiesMap).GetField("gridSiteCompProps", Private).GetValue(dialog);
                            for (int r = 0; r <= grid.TableModel.RowCount; r++)
                                if (grid.TableModel.GetDisplayElementAt(r) is Syncfusion.Grouping.Record rec && (((BELLATORPlantItemProperty)rec.GetData()).Name == "Flow" || ((BELLATORPlantItemProperty)rec.GetData()).Name.StartsWith("Spectrum /")))
                                    grid.TableControl.CurrentCell.MoveTo(r, grid.TableDescriptor.ColumnToRowColIndex("Select"));
                            ((Button)typeof(PropertiesMap).GetField("btnOk", Private).GetValue(dialog)).PerformClick();
                        }
                };
                Application.Idle += tick;
                try { ((MenuItem)typeof(Canvas).GetField("mapProps", Private).GetValue(drawing)).PerformClick(); }
                finally { Application.Idle -= tick; }

                var names = GraphicsSiteComponentUtilities.GetSelectedSiteComponentProperties(symbol.PT, symbol).Cast<BELLATORPlantItemProperty>().Select(p => p.Name).ToList();
                Assert.Contains("Flow", names);
                Assert.Contains(names, n => n.StartsWith("Spectrum /") && n.EndsWith("[ Data Array ]"));
            }
            finally
            {
                if (ui._windowStore.ContainsKey(160)) ((Form)ui._windowStore[160]).Close();
                foreach (BaseObject item in saved)
                {
                    item.ObjectState = DBOperation.DELETE;
                    _pe.App.DBManagerObj.CommitObject(item);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
                CustomCollection.IsInitialized = wasInitialized;
            }
        }
    }
}
