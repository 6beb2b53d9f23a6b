/*
 * Turns the Syncfusion Diagram control into a drawing surface whose right-click menus and keyboard
 * shortcuts depend on what was hit and on the fullControl flag. The constructor builds three
 * context menus (node, empty canvas, and value label or grid cell) and sets up the controller,
 * model and view. OnMouseUp lets the base control hit-test and select first, then adjusts the
 * selection and picks a menu by the exact type of the hit node. The menu items are shared fields,
 * and some Show methods set only some of them, so an item keeps whatever visibility an earlier
 * popup gave it. Most menu clicks raise a public event for the host to handle, while clipboard,
 * history and z-order commands call the Syncfusion controller directly; ProcessCmdKey adds delete
 * confirmation, nudging and Shift+arrow jumps between anchor positions the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Xml.Serialization;

using Syncfusion;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Diagram.Controls;

using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;


namespace Valnoria.Lightridge.LRRUI.Controls
{
    public class Canvas : Diagram
    {
        #region Constructors

        public Canvas()
            : base()
        {
            // The three menu builders only create MenuItems and attach handlers. The remaining
            // calls set properties on the controller, model and view that the base constructor
            // already created.
            InitializeNodeMenu();
            InitializeCanvasMenu();
            InitializeCanvasController();
            InitializeCanvasModel();
            InitializeCanvasView();
            InitializeLabelContextMenu();
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Menu shown by ShowNodeContextMenu when a right-click lands on a node that is neither a
        /// value label nor a grid cell.
        /// </summary>
        private ContextMenu nodeContextMenu;
        private MenuItem copyNode;
        private MenuItem deleteNode;
        private MenuItem resetNode;
		private MenuItem nodeSeparator1;
		private MenuItem nodeSeparator2;
        private MenuItem cutNode;
        private MenuItem bringToFront;
        private MenuItem sendToBack;

        /// <summary>
        /// Node-menu entries that do no work here but raise events for the host.
        /// </summary>
        private MenuItem mapProps;		
		private MenuItem nodeAttributeDetails;
        private MenuItem nodeCustomFormatting;
		private MenuItem setValueVisibility;
		private MenuItem labelAttributeDetails;
		private MenuItem lableSelectedAttribute;
		
		/// <summary>
		/// Menu shown by ShowModelContextMenu when a right-click hits no node (or hits a plain
		/// Node).
		/// </summary>
		private ContextMenu basicContextMenu;
        private MenuItem copyItem;
        private MenuItem pasteItem;
        private MenuItem deleteItem;
        private MenuItem cutItem;
        private MenuItem basicSeparator1;

        private MenuItem undoItem;
        private MenuItem redoItem;
        private MenuItem basicSeparator2;
        private MenuItem selectAll;
		private MenuItem refresh;
        
		private MenuItem basicSeparator3;
        private MenuItem attributeDetails;
        private MenuItem canvasSetLabelsVisibility;

        /// <summary>
        /// FileName and FileID are linked: every assignment to FileName replaces fileID with a new
        /// GUID string.
        /// </summary>
        private string fileName;
        private string fileID;

        //Should not be browsable
        public string fileDescription;

        /// <summary>
        /// Defaults to true. When false, the menus hide editing entries and ProcessCmdKey skips
        /// delete, clipboard, undo/redo and nudge keys.
        /// </summary>
        private bool fullControl = true;
        /// <summary>
        /// Only stored and exposed through FormatpainterFlag; nothing in this class reads it.
        /// </summary>
        private bool formatpainterFlag;

        // The anchors the Shift+arrow keys scroll between, in model units.
        private List<float> verticalAnchorList = new List<float>();
        /// <summary>
        /// ProcessCmdKey sorts these lists in place and reverses them for the downward and
        /// rightward jumps, so callers see the element order change after those keys.
        /// </summary>
        private List<float> horizontalAnchorList = new List<float>();

        // Label ContextMenu on Symbols
        private ContextMenu labelContextMenu;
        private MenuItem miItemTempTrusted;
        private MenuItem miItemTrustedOverride;
        private MenuItem miItemUncertainOverride;
        private MenuItem miItemTempTrustedInput;
        private MenuItem miItemTrustedInput;
        private MenuItem miItemUncertainInput;
        private MenuItem miItem;
        private MenuItem labelNodeSeperator1;
        private MenuItem labelNodeSeperator2;
        private MenuItem labelNodeSeperator3;
        private MenuItem  displayUOM;
        private MenuItem viewTrend;
        private MenuItem labelNodeSeperator4;
        private MenuItem changeGridDimensions;
        private MenuItem removeRow;
        private MenuItem removeColumn;
        private MenuItem reserGridCell;
        private MenuItem customFormatGridCell;

        /// <summary>
        /// Only stored and exposed through InsSymbolTool.
        /// </summary>
        private PathNode insSymbolTool;          // Insulation Symbol/Tool
        #endregion

        #region Events

        /// <summary>
        /// Holds the answer to the most recent delete confirmation; it is set again before each
        /// use.
        /// </summary>
        private bool _isDeleteTrue = false;

        /// <summary>
        /// Raised with nodeContextMenu as the sender, whichever of the three menus was clicked.
        /// </summary>
        public event EventHandler ShowAttributeDetails;

        /// <summary>
        /// Raised with the first selected Symbol as the sender, and only when the first selected
        /// node is a Symbol.
        /// </summary>
        public event EventHandler SetLabelsVisibility;
        public event EventHandler MapProperties;

        /// <summary>
        /// SelectDisplayUOM and ViewTrend are raised with this canvas as the sender and a new empty
        /// EventArgs.
        /// </summary>
        public event EventHandler SelectDisplayUOM;
        /// <summary>
        /// The grid events, ResetNode and SetCustomFormat pass on the clicked MenuItem as the
        /// sender.
        /// </summary>
        public event EventHandler ChangeGridDimensions;
        public event EventHandler RemoveRow;
        public event EventHandler RemoveColumn;
        public event EventHandler ResetGridCell;
        public event EventHandler SetCustomFormatGridCell;
        public event EventHandler ResetNode;
        public event EventHandler ViewTrend;
        public event EventHandler SetCustomFormat;
        public event EventHandler SelectedAttributeDetails;

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the node menu. AddRange inserts the items in one order, and each later Index
        /// assignment moves an item already in the menu to that position. So the shown order
        /// follows the Index values: copy, delete, separator, bring to front, send to back,
        /// separator, then map properties, attribute details, label visibility, custom format and
        /// reset.
        /// </summary>
        private void InitializeNodeMenu()
        {
            this.nodeContextMenu = new ContextMenu();
            this.copyNode = new MenuItem();
            this.deleteNode = new MenuItem();
            this.resetNode = new MenuItem();
            this.cutNode = new MenuItem();
            this.bringToFront = new MenuItem();
            this.sendToBack = new MenuItem();
			this.mapProps = new MenuItem();			
			this.nodeSeparator1 = new MenuItem();
			this.nodeSeparator2 = new MenuItem();			
			this.nodeAttributeDetails = new MenuItem();
            this.nodeCustomFormatting = new MenuItem();
            this.setValueVisibility = new MenuItem();
            
            // 
            // Node Context Menu
            //             
            this.nodeContextMenu.MenuItems.AddRange(new MenuItem[] { this.copyNode, this.deleteNode, this.bringToFront,
				this.sendToBack, this.nodeSeparator1,  this.nodeSeparator2, this.mapProps, this.nodeAttributeDetails, this.setValueVisibility , this.nodeCustomFormatting, this.resetNode});
                        
            // 
            // mapProps
            //             
            this.mapProps.Index = 6;
            // Menu texts come from the header dispatcher by string ID, so the visible wording
            // depends on the loaded header text resources.
            this.mapProps.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT_DISPLAY_ATTR");
            this.mapProps.Click += new System.EventHandler(this.mapProps_Click);

            // 
            // copyNode
            //            
            this.copyNode.Index = 0;            
            this.copyNode.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COPY");
            this.copyNode.Click += new System.EventHandler(this.copyNode_Click);

            // 
            // deleteNode
            //            
            this.deleteNode.Index = 1;            
            this.deleteNode.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DELETE");
            this.deleteNode.Click += new System.EventHandler(this.deleteNode_Click);           

            // 
            // nodeSeparator1
            // 
            this.nodeSeparator1.Index = 2;
            // A MenuItem whose Text is "-" is drawn by Windows Forms as a separator line.
            this.nodeSeparator1.Text = "-";
            
            // 
            // bringToFront
            // 
            
            this.bringToFront.Index = 3;            
            this.bringToFront.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_BRING_FRONT");
            this.bringToFront.Click += new System.EventHandler(this.bringToFront_Click);

            // 
            // sendToBack
            // 
            this.sendToBack.Index = 4;
            this.sendToBack.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SEND_BACK");
            this.sendToBack.Click += new System.EventHandler(this.sendToBack_Click);

            // 
            // nodeSeperator2
            // 
            this.nodeSeparator2.Index = 5;
            this.nodeSeparator2.Text = "-";

            // 
            // Attribute Details on the Node Menu
            //             
            this.nodeAttributeDetails.Index = 7;
            this.nodeAttributeDetails.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SHOW_ATTR_DETL");

            // The node menu and canvas menu share attributeDetails_Click, so both raise
            // ShowAttributeDetails the same way.
            this.nodeAttributeDetails.Click += new EventHandler(this.attributeDetails_Click);
            
            // 
            // SetValue Visibility on the Node Menu
            // 
            this.setValueVisibility.Index = 8;
			this.setValueVisibility.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SHOW_LABELS");
            
            // Also used by canvasSetLabelsVisibility in the canvas menu; both act on the first
            // selected node, not on the node that was clicked.
            this.setValueVisibility.Click += new EventHandler(this.setValueVisibility_Click);

            // 
            // Custom Format on the Node Menu
            // 

            this.nodeCustomFormatting.Index = 9;
            this.nodeCustomFormatting.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CUSTOM_FORMAT");

            this.nodeCustomFormatting.Click += new System.EventHandler(this.nodeCustomFormatting_Click);
            
            //Reset on the node contextmenu
            
            this.resetNode.Index = 10;
            this.resetNode.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RESET");
            this.resetNode.Click += new EventHandler(resetNode_Click);
        }
        /// <summary>
        /// Builds the menu for the empty canvas. Its item order is decided by the Index
        /// assignments, which move items after AddRange (see the example at attributeDetails).
        /// </summary>
        private void InitializeCanvasMenu()
        {

            this.basicContextMenu = new ContextMenu();
            this.copyItem = new MenuItem();
            this.cutItem = new MenuItem();
            this.pasteItem = new MenuItem();
            this.deleteItem = new MenuItem();
            this.undoItem = new MenuItem();
            this.redoItem = new MenuItem();
            this.basicSeparator1 = new MenuItem();
            this.basicSeparator2 = new MenuItem();
            this.selectAll = new MenuItem();
			this.refresh = new MenuItem();
            this.attributeDetails = new MenuItem();
            this.canvasSetLabelsVisibility = new MenuItem();
            this.basicSeparator3 = new MenuItem();

            // 
            // Basic Context Menu
            // 
            this.basicContextMenu.MenuItems.AddRange(new MenuItem[] { this.cutItem,this.copyItem, this.pasteItem, this.deleteItem, this.basicSeparator1, 
				this.undoItem, this.redoItem, this.basicSeparator2, this.selectAll,this.refresh, this.attributeDetails, this.basicSeparator3, this.canvasSetLabelsVisibility});
            
            // 
            // Cut
            //			
            this.cutItem.Index = 0;
            this.cutItem.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CUT");
            this.cutItem.Click += new System.EventHandler(this.cutItem_Click);

            // 
            // Copy
            //			
            this.copyItem.Index = 1;
			this.copyItem.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COPY");
            this.copyItem.Click += new System.EventHandler(this.copyItem_Click);

            // 
            // Paste
            //			
            this.pasteItem.Index = 2;
			this.pasteItem.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PASTE");
            this.pasteItem.Click += new System.EventHandler(this.pasteItem_Click);

            // 
            // Delete
            //			
            this.deleteItem.Index = 3;
			this.deleteItem.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DELETE");
            this.deleteItem.Click += new System.EventHandler(this.deleteItem_Click);

            // 
            // BasicSeparator1
            // 
            this.basicSeparator1.Index = 4;
            this.basicSeparator1.Text = "-";
            
            // 
            // Undo
            //			
            
            this.undoItem.Index = 5;
			this.undoItem.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNDO");
            
            this.undoItem.Click += new System.EventHandler(this.undoItem_Click);

            // 
            // Redo
            //			
            this.redoItem.Index = 6;
			this.redoItem.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_REDO");
            this.redoItem.Click += new System.EventHandler(this.redoItem_Click);

            // 
            // BasicSeparator2
            // 
            this.basicSeparator2.Index = 7;
            this.basicSeparator2.Text = "-";
            
            // 
            // SelectAll
            //			
            this.selectAll.Index = 8;
			this.selectAll.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SEL_ALL");
            this.selectAll.Click += new System.EventHandler(this.selectAll_Click);

			// 
            // Refresh
            //			
            this.refresh.Index = 9;
			this.refresh.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_REFRESH");
			this.refresh.Click += new System.EventHandler(this.refresh_Click);
 
            // 
            // AttributeDetails
            // 
            this.attributeDetails.Index = 11;
			this.attributeDetails.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SHOW_ATTR_DETL");
            
            this.attributeDetails.Click += new EventHandler(this.attributeDetails_Click);
            

            // 
            // Canavas Item Set Labesl Visibility
            //          
            this.canvasSetLabelsVisibility.Index = 10;
			this.canvasSetLabelsVisibility.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SHOW_LABELS");
            // Shares setValueVisibility_Click with the node menu's setValueVisibility item.
            this.canvasSetLabelsVisibility.Click += new EventHandler(this.setValueVisibility_Click);

			// 
            // basicSeparator3
            // 
            this.basicSeparator3.Index = 11;
            this.basicSeparator3.Text = "-";
            
        }

        /// <summary>
        /// Builds the label/grid-cell menu in fixed positions 0 to 19. Each item is added right
        /// after its Index is set, so its position equals that number. The override and input items
        /// all share overRide_Click; their Checked and Enabled states are set per value by
        /// ProcessMenuItems before each popup.
        /// </summary>
        private void InitializeLabelContextMenu()
        {
            this.labelContextMenu = new ContextMenu();

            // override menu items
            this.miItem = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overRide_Click));
            // Position 0 is the override-off item: ProcessMenuItems enables it only while the
            // value is overridden.
            this.miItem.Index = 0;
            this.labelContextMenu.MenuItems.Add(this.miItem);

            // 
            // Context Menu Seperator
            // 
            this.labelNodeSeperator1 = new MenuItem();
            this.labelNodeSeperator1.Index = 1;
            this.labelNodeSeperator1.Text = "-";
            this.labelContextMenu.MenuItems.Add(this.labelNodeSeperator1);

           // input items
            this.miItemUncertainInput = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overRide_Click));
            // Positions 2 to 4 are the input-quality items, enabled only while the value is not
            // overridden.
            this.miItemUncertainInput.Index = 2;

            this.labelContextMenu.MenuItems.Add(this.miItemUncertainInput);

            this.miItemTrustedInput = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overRide_Click));
            this.miItemTrustedInput.Index = 3;
            this.labelContextMenu.MenuItems.Add(this.miItemTrustedInput);

            this.miItemTempTrustedInput = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overRide_Click));
            this.miItemTempTrustedInput.Index = 4;
            this.labelContextMenu.MenuItems.Add(this.miItemTempTrustedInput);


            // Positions 5 to 7 are the override-quality items, enabled only while the value is
            // overridden.
            this.miItemUncertainOverride = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overRide_Click));
            this.miItemUncertainOverride.Index = 5;
            this.labelContextMenu.MenuItems.Add(this.miItemUncertainOverride);

            this.miItemTrustedOverride = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overRide_Click));
            this.miItemTrustedOverride.Index = 6;
            this.labelContextMenu.MenuItems.Add(this.miItemTrustedOverride);

            this.miItemTempTrusted = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overRide_Click));
            this.miItemTempTrusted.Index = 7;
            this.labelContextMenu.MenuItems.Add(this.miItemTempTrusted);

            this.labelNodeSeperator2 = new MenuItem();
            this.labelNodeSeperator2.Index = 8;
            this.labelNodeSeperator2.Text = "-";
            this.labelContextMenu.MenuItems.Add(this.labelNodeSeperator2);
            
            // 
            // Change Display UOM
            // 
            this.displayUOM = new MenuItem();
            this.displayUOM.Index = 9;
			// The string ID spelling must match the header resource key exactly, since it is
			// looked up as given.
			this.displayUOM.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECTE_DISPLAY_UOM");

            this.labelContextMenu.MenuItems.Add(this.displayUOM);
            this.displayUOM.Click += new EventHandler(displayUOM_Click);

			//Context Menu Seperator
            this.labelNodeSeperator3 = new MenuItem();
            this.labelNodeSeperator3.Index = 10;
            this.labelNodeSeperator3.Text = "-";
            this.labelContextMenu.MenuItems.Add(this.labelNodeSeperator3);

            this.viewTrend = new MenuItem();
            // ShowLabelContextMenu makes this item visible each time and enables it only when the
            // value reports itself trended.
            this.viewTrend.Index = 11;
			this.viewTrend.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND");

            this.labelContextMenu.MenuItems.Add(this.viewTrend);
            this.viewTrend.Click += new EventHandler(viewTrend_Click);
			            

            this.labelAttributeDetails = new MenuItem();
            this.labelAttributeDetails.Index = 12;
			this.labelAttributeDetails.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SHOW_ATTR_DETL");
            
            this.labelContextMenu.MenuItems.Add(this.labelAttributeDetails);
            this.labelAttributeDetails.Click += new EventHandler(this.attributeDetails_Click);

            // Select Display Attribute
            this.lableSelectedAttribute = new MenuItem();
            this.lableSelectedAttribute.Index = 13;
			this.lableSelectedAttribute.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT_DISPLAY_ATTR");
            this.labelContextMenu.MenuItems.Add(this.lableSelectedAttribute);
            // Raises SelectedAttributeDetails; ShowLabelContextMenu shows this item only under
            // fullControl.
            this.lableSelectedAttribute.Click += new System.EventHandler(this.selectedAttDetl_Click);

			//Context Menu Seperator
            this.labelNodeSeperator4 = new MenuItem();
            this.labelNodeSeperator4.Index = 14;
            this.labelNodeSeperator4.Text = "-";
            this.labelContextMenu.MenuItems.Add(this.labelNodeSeperator4);

			// change Grid dimensions
            this.changeGridDimensions = new MenuItem();
            // Positions 15 to 19 are grid-only items. HideGridMenuItems hides them before every
            // right-click, and ShowGridMenuItems turns on the ones that apply to the selected
            // grid.
            this.changeGridDimensions.Index = 15;
			this.changeGridDimensions.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GRID_DIMENSIONS"); 

            this.labelContextMenu.MenuItems.Add(this.changeGridDimensions);
            this.changeGridDimensions.Click += new EventHandler(changeGridDimensions_Click);

            // reset the grid cell value

            this.reserGridCell = new MenuItem();
            this.reserGridCell.Index = 16;
            // Unlike the other entries, the last four grid items use fixed English text instead of
            // header string IDs.
            this.reserGridCell.Text = "Reset";

            this.labelContextMenu.MenuItems.Add(this.reserGridCell);
            this.reserGridCell.Click += new EventHandler(reserGridCell_Click);

            // remove the row of the grid

            this.removeRow = new MenuItem();
            this.removeRow.Index = 17;
			this.removeRow.Text = "Remove Row";

            this.labelContextMenu.MenuItems.Add(this.removeRow);
            this.removeRow.Click += new EventHandler(removeRow_Click);

            // remove the column of the grid
            this.removeColumn = new MenuItem();
            this.removeColumn.Index = 18;
			this.removeColumn.Text = "Remove Column";

            this.labelContextMenu.MenuItems.Add(this.removeColumn);
            this.removeColumn.Click += new EventHandler(removeColumn_Click);

            // Cutom format grid cell

            this.customFormatGridCell = new MenuItem();
            this.customFormatGridCell.Index = 19;
			this.customFormatGridCell.Text = "Custom Format";

            this.labelContextMenu.MenuItems.Add(this.customFormatGridCell);
            this.customFormatGridCell.Click += new EventHandler(customFormatGridCell_Click);
        }

        

        /// <summary>
        /// Forwards the click with the MenuItem as the sender; when no handler is attached, nothing
        /// happens.
        /// </summary>
        void removeColumn_Click(object sender, EventArgs e)
        {
            if (RemoveColumn != null)
                RemoveColumn(sender, e);
        }

        void removeRow_Click(object sender, EventArgs e)
        {
            if (RemoveRow != null)
                RemoveRow(sender, e);
        }

        void reserGridCell_Click(object sender, EventArgs e)
        {
            if (ResetGridCell != null)
                ResetGridCell(sender, e);
        }

        void resetNode_Click(object sender, EventArgs e)
        {
            if (ResetNode != null)
                ResetNode(sender, e);
        }

        void customFormatGridCell_Click(object sender, EventArgs e)
        {
            if (SetCustomFormatGridCell != null)
                SetCustomFormatGridCell(sender, e);
        }


        /// <summary>
        /// No layout manager is attached, and the control fills its parent from the top-left
        /// corner.
        /// </summary>
        private void InitializeCanvasController()
        {
            this.Dock = DockStyle.Fill;
            this.LayoutManager = null;

            this.Location = new System.Drawing.Point(0, 0);
        }
        /// <summary>
        /// Sets the model's default background, line and shadow styles and turns on line bridging
        /// and routing. It then sets the control's own size, nudge step and scroll step.
        /// </summary>
        private void InitializeCanvasModel()
        {
            // Initialize the Model            
            
            this.Model.BackgroundStyle.GradientAngle = 90F;
            this.Model.BackgroundStyle.Texture = null;
            this.Model.BackgroundStyle.TextureWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            this.Model.BackgroundStyle.Type = Syncfusion.Windows.Forms.Diagram.FillStyleType.Solid;
            this.Model.BoundaryConstraintsEnabled = false;
            this.Model.LineStyle.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
            this.Model.LineStyle.DashOffset = 0F;
            this.Model.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.Model.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
            this.Model.LineStyle.LineWidth = 1f;
            this.Model.LineStyle.MiterLimit = 10;
            this.Model.Name = "Model";
            this.Model.RenderingStyle.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            this.Model.ShadowStyle.OffsetX = 6F;
            this.Model.ShadowStyle.OffsetY = 6F;
            this.Model.ShadowStyle.Visible = false;

            this.Model.LineBridgingEnabled = true;
            this.Model.LineRoutingEnabled = true;


            // Initialize the DiagramControl itself
            this.Name = "";
            // A nudge step of 1 means each unmodified arrow key in ProcessCmdKey moves the
            // selection by one unit.
            this.NudgeIncrement = 1F;
            this.ScrollGranularity = 1F;
            this.Size = new System.Drawing.Size(520, 406);
            this.SmartSizeBox = false;
            this.TabIndex = 0;
            this.Tag = "";
            this.EnableIntelliMouse = true;
        }
        /// <summary>
        /// Draws a visible point grid every 10 units with snapping off. Pasted nodes land 10 units
        /// right of and below the copied ones.
        /// </summary>
        private void InitializeCanvasView()
        {
            // 
            // Grid
            // 
            this.View.Grid.DashOffset = 4F;
            this.View.Grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.View.Grid.GridStyle = GridStyle.Point;
            this.View.Grid.HorizontalSpacing = 10F;
            this.View.Grid.SnapToGrid = false;
            this.View.Grid.VerticalSpacing = 10F;
            this.View.Grid.Visible = true;
            
            this.View.HandleDisabledColor = System.Drawing.Color.Black;
            this.View.HandleSize = 6;
            this.View.MouseTrackingEnabled = true;
            this.View.PasteOffsetX = 10;
            this.View.PasteOffsetY = 10;
            this.VScroll = true;
            
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the visibility of the override and input items by value type, then shows the label
        /// menu at the mouse position. It runs only for a right button while the current cursor is
        /// the default one, so a mouse-up during another tool's operation shows nothing. Any
        /// exception, such as a null value, is written to the debug output and no menu appears.
        /// </summary>
        public void ShowLabelContextMenu(MouseEventArgs e, IPropertyValue lrrscpv)
        {
            if (e.Button == MouseButtons.Right && Cursor.Current == Cursors.Default)
            {
                try
                {

                    // This is an exact type comparison, so a subclass of the aggregate value falls
                    // through to the editable-state check.
                    if (lrrscpv.GetType() == typeof(BELLATORAggregatePropertyValue))
                    {
                        displayUOM.Visible = true;
                        this.miItemTempTrusted.Visible = true;
                        this.miItemTrustedOverride.Visible = true;
                        this.miItemUncertainOverride.Visible = true;

                        this.miItemTempTrustedInput.Visible = true;
                        this.miItemTrustedInput.Visible = true;
                        this.miItemUncertainInput.Visible = true;

                        this.miItem.Visible = true;

                        this.labelNodeSeperator1.Visible = true;
                        this.labelNodeSeperator2.Visible = true;
                        this.labelAttributeDetails.Visible = true;

                        // The select-display-attribute entry follows fullControl in all three
                        // branches.
                        if (fullControl == true)
                            lableSelectedAttribute.Visible = true;
                        else
                            lableSelectedAttribute.Visible = false;
                    }
                    else if (lrrscpv.GetEditableState() == true)
                    {
                        this.displayUOM.Visible = true;
                        this.miItemTempTrusted.Visible = true;
                        this.miItemTrustedOverride.Visible = true;
                        this.miItemUncertainOverride.Visible = true;

                        this.miItemTempTrustedInput.Visible = true;
                        this.miItemTrustedInput.Visible = true;
                        this.miItemUncertainInput.Visible = true;

                        this.miItem.Visible = true;

                        this.labelNodeSeperator1.Visible = true;
                        this.labelNodeSeperator2.Visible = true;

                        this.labelAttributeDetails.Visible = true;

                        if (fullControl == true)
                            lableSelectedAttribute.Visible = true;
                        else
                            lableSelectedAttribute.Visible = false;
                    }
                    else
                    {
                        displayUOM.Visible = true;
                        this.miItemTempTrusted.Visible = false;
                        this.miItemTrustedOverride.Visible = false;
                        this.miItemUncertainOverride.Visible = false;

                        this.miItemTempTrustedInput.Visible = false;
                        this.miItemTrustedInput.Visible = false;
                        this.miItemUncertainInput.Visible = false;

                        this.miItem.Visible = false;
                        this.labelNodeSeperator1.Visible = false;
                        this.labelNodeSeperator2.Visible = false;
                        this.labelAttributeDetails.Visible = true;

                        if (fullControl == true)
                            lableSelectedAttribute.Visible = true;
                        else
                            lableSelectedAttribute.Visible = false;

                    }


                    // The trend item and its separator are shown again after a grid popup hid
                    // them, but the item can only be clicked for values that are trended.
                    labelNodeSeperator3.Visible = true;
                    viewTrend.Visible = true;
                    viewTrend.Enabled = lrrscpv.GetIsTrended();
                    // Point(e.X, e.Y) is in client coordinates, which is what ContextMenu.Show
                    // expects when this control is passed as the source.
                    labelContextMenu.Show(this, new Point(e.X, e.Y));
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("ERROR in Canvas.cs.ShowLabelContextMenu: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Configures the node menu from fullControl and from what was hit and selected, then shows
        /// it. The grid-container branch leaves resetNode as it was, and cutNode, bringToFront,
        /// sendToBack and the separators are only ever hidden here, so their state carries over
        /// from earlier calls. The caller selects the hit node first, so the selection checks below
        /// look at that node.
        /// </summary>
        public void ShowNodeContextMenu(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && Cursor.Current == Cursors.Default)
            {
                try
                {
                    if (fullControl == true)
                    {
                        this.deleteNode.Visible = true;
                        // Both branches give the same result: paste is hidden in the node menu
                        // whatever the clipboard holds.
                        if (this.Controller.CanPaste == true)
                            pasteItem.Visible = false;
                        else
                            pasteItem.Visible = false;

                        // Reading NodesHit[0] with no hits throws, which the catch below turns
                        // into a debug line with no menu.
                        if (this.Controller.NodesHit[0] is Link)
                            this.copyNode.Visible = false;
                        else
                            this.copyNode.Visible = false;

                        // Exact type check on the first hit node: grid containers offer only label
                        // visibility.
                        if (this.Controller.NodesHit.First.GetType() == typeof(DynamicGridcontainer))
                        {
                            nodeAttributeDetails.Visible = false;
                            nodeCustomFormatting.Visible = false;

                            this.setValueVisibility.Visible = true;
                            this.mapProps.Visible = false;
                        }
                        else if (this.View.SelectionList.Last.GetType().BaseType.Name == "Symbol")
                        {
                            resetNode.Visible = true;

                            //Set the Custom format to visible.
                            nodeCustomFormatting.Visible = true;
                            //Set Attribute Details to visible.
                            nodeAttributeDetails.Visible = true;

                            this.setValueVisibility.Visible = true;
                            this.mapProps.Visible = true;
                        }
                        else if (this.View.SelectionList.Last.GetType().BaseType.Name != "Symbol")
                        {
                            resetNode.Visible = false;
                            nodeCustomFormatting.Visible = false;
                            nodeAttributeDetails.Visible = false;
                            this.setValueVisibility.Visible = false;
                            this.mapProps.Visible = false;
                        }

                    }
                    else
                    {
                        deleteNode.Visible = false;
                        resetNode.Visible = false;
                        pasteItem.Visible = false;
                        copyNode.Visible = false;
                        cutNode.Visible = false;
                        bringToFront.Visible = false;
                        sendToBack.Visible = false;
                        mapProps.Visible = false;
                        nodeSeparator1.Visible = false;
                        nodeSeparator2.Visible = false;
                        nodeCustomFormatting.Visible = false;
                        if (this.Controller.NodesHit.First.GetType() == typeof(DynamicGridcontainer))
                        {
                            nodeAttributeDetails.Visible = false;
                            this.setValueVisibility.Visible = false;
                        }
                        else
                        {
                            resetNode.Visible = false;
                            nodeCustomFormatting.Visible = false;
                            nodeAttributeDetails.Visible = false;
                            this.setValueVisibility.Visible = false;
                            this.mapProps.Visible = false;
                        }
                    }
                    nodeContextMenu.Show(this, new Point(e.X, e.Y));
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("ERROR in Canvas.cs.ShowNodeContextMenu: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Configures the canvas menu. With fullControl, the selection count decides whether
        /// delete, attribute details and label visibility appear, and the model's history decides
        /// whether undo and redo appear. Without fullControl, only select all and, when something
        /// is selected, attribute details are offered. Like the other Show methods it runs only on
        /// a right button with the default cursor and logs any exception.
        /// </summary>
        public void ShowModelContextMenu(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && Cursor.Current == Cursors.Default)
            {
                try
                {
                    if (fullControl == true)
                    {
                        if (this.Controller.SelectionList.Count != 0)
                        {
                            basicSeparator1.Visible = true;
                            deleteItem.Visible = true;
                            cutItem.Visible = false;
                            basicSeparator3.Visible = true;
                            attributeDetails.Visible = true;
                            canvasSetLabelsVisibility.Visible = true;
                        }
						else
                        {
                            basicSeparator1.Visible = false;
                            deleteItem.Visible = false;
                            cutItem.Visible = false;
                            basicSeparator3.Visible = false;
                            attributeDetails.Visible = false;
                            canvasSetLabelsVisibility.Visible = false;
                        }
                        // Copy and paste are hidden whether or not the controller can copy or
                        // paste.
                        if (this.Controller.CanCopy == true)
                            copyItem.Visible = false;
                        else
                            copyItem.Visible = false;
                        if (this.Controller.CanPaste == true)
                            pasteItem.Visible = false;
                        else
                            pasteItem.Visible = false;
                        // Undo and redo appear only when the history manager has something to undo
                        // or redo, so a fresh model shows neither.
                        if (this.Model.HistoryManager.CanUndo == true)
                            undoItem.Visible = true;
                        else
                            undoItem.Visible = false;
                        if (this.Model.HistoryManager.CanRedo == true)
                            redoItem.Visible = true;
                        else
                            redoItem.Visible = false;
                        // The middle separator is hidden when neither undo nor redo is shown; this
                        // branch never sets it visible again.
                        if (this.redoItem.Visible == false && this.undoItem.Visible == false)
                            this.basicSeparator2.Visible = false;
                        basicContextMenu.Show(this, new Point(e.X, e.Y));
                    }
                    else
                    {
                        if (this.Controller.SelectionList.Count != 0)
                        {
                            this.basicSeparator3.Visible = true;
                            this.attributeDetails.Visible = true;
                            this.canvasSetLabelsVisibility.Visible = false;
                        }
                        else
                        {
                            this.basicSeparator3.Visible = false;
                            this.attributeDetails.Visible = false;
                            this.canvasSetLabelsVisibility.Visible = false;
                        }
                        deleteItem.Visible = false;
                        cutItem.Visible = false;
                        copyItem.Visible = false;
                        pasteItem.Visible = false;
                        undoItem.Visible = false;
                        redoItem.Visible = false;

                        selectAll.Visible = true;


                        basicSeparator1.Visible = false;
                        basicSeparator2.Visible = false;

                        basicContextMenu.Show(this, new Point(e.X, e.Y));
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("ERROR in Canvas.cs.ShowModelContextMenu: " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// Walks the control tree depth-first and, for each control with a Tag, replaces its Text
        /// with the header string whose ID is the Tag's text. Controls without a Tag keep their
        /// text, but their children are still visited.
        /// </summary>
        private void getControlText(Control ctl)
        {
            if (ctl.Tag != null)
                ctl.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());

            foreach (Control childctl in ctl.Controls)
            {
                getControlText(childctl);
            }
        }

        /// <summary>
        /// Removes the first '%' from the text, checks that the rest parses as an integer in
        /// SymConverter.Culture, then repaints. For example, "150%" becomes "150" and parses; "150
        /// %" keeps its space and "abc" fails. A parse failure is written to the debug output, and
        /// the Refresh call is skipped. No zoom property is changed here.
        /// </summary>
        public void Zoom(string zoom)
        {
            try
            {
                int index = zoom.IndexOf('%');

                if (index >= 0)
                {
                    zoom = zoom.Remove(index, 1);                    
                }

                Convert.ToInt32(zoom, SymConverter.Culture);
                
                this.Refresh();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ERROR in Canvas.cs.Zoom: " + ex.ToString());
            }
            
        }
        #endregion
        
        [Browsable(false)]
        public string FileID
        {
            // FileID is generated by the FileName setter, but it can also be set directly, for
            // example when a saved diagram is reopened.
            get { return this.fileID; }
            set { this.fileID = value; }
        }
        [Browsable(false)]
        public string FileName
        {
            get { return this.fileName; }
            // A new GUID is assigned on every set, even when the same name is assigned again, so a
            // previously read FileID no longer matches.
            set 
            { 
                this.fileName = value;
                
                // At this point we have a non-Default constructed Canvas and should assign a URI
                this.FileID = Guid.NewGuid().ToString();
            }
        }
        [Browsable(false)]
        public string FileDescription
        {
            get { return this.fileDescription;  }
            set { this.fileDescription = value; }
        }
        [Browsable(false)]
        public bool HasFileName
        {
            // True only for a non-null, non-empty name; whitespace-only names count as present.
            get 
            { 
                return 
                    ( (this.FileName != null) && (this.FileName.Length > 0) ? true : false ); 
            }
        }

        [Browsable(false)]
        public bool FullControl
        {
            get { return this.fullControl; }
            set { this.fullControl = value; }
        }
        [Browsable(false)]
        public bool FormatpainterFlag
        {
            get { return this.formatpainterFlag; }
            set { this.formatpainterFlag = value; }
        }
        [Browsable(false)]
        public PathNode InsSymbolTool
        {
            get { return this.insSymbolTool; }
            set { this.insSymbolTool = value; }
        }
        /// <summary>
        /// Exposes the label/grid-cell menu, not the node or canvas menu.
        /// </summary>
        [Browsable(false)]
        public ContextMenu CanvasContextMenu
        {
            get { return this.labelContextMenu; }
        }

        #region overriden diagram events

        public void ActivateConnectors()
        {

        }

        /// <summary>
        /// Handles command keys before the base control sees them, and always returns the base
        /// result so Syncfusion's own key handling still runs. Editing keys run only under
        /// fullControl, and any exception among them is logged and ignored. Ctrl+A and the
        /// Shift+arrow anchor jumps are handled in every mode. The case labels below compare the
        /// whole keyData value, so an arrow with Shift does not nudge, and Ctrl+Shift+C does not
        /// copy.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            
            if (fullControl == true)
            {
                try
                {
                    switch (keyData)
                    {

                        case Keys.Delete:
                            // Delete is allowed only when the diagram reports it can cut, meaning
                            // something removable is selected. Only a Yes answer to the
                            // confirmation deletes.
                            if (this.CanCut == true)
                            {
                                //Show the Comfirmation message 
								DialogResult Ret = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                
                                if( Ret == DialogResult.Yes )
                                    _isDeleteTrue = true;
                                else
                                    _isDeleteTrue = false;

                                if ( _isDeleteTrue == true )
                                    this.Controller.Delete();
                            }

                            break;

                        case Keys.Control | Keys.C:
                            if (this.CanCopy == true)
                                this.Controller.Copy();
                            break;
                        case Keys.Control | Keys.V:
                            if ((this != null) && (this.CanPaste == true))
                                this.Controller.Paste();
                            break;
                        case Keys.Control | Keys.Z:
                            if (this.Model.HistoryManager.CanUndo == true)
                                this.Model.HistoryManager.Undo();
                            break;
                        case Keys.Control | Keys.Y:
                            if (this.Model.HistoryManager.CanRedo == true)
                                this.Model.HistoryManager.Redo();
                            break;

                        case Keys.Left:
                            this.NudgeLeft();
                            break;
                        case Keys.Up:
                            this.NudgeUp();
                            break;
                        case Keys.Right:
                            this.NudgeRight();
                            break;
                        case Keys.Down:
                            this.NudgeDown();

                            break;
                    }


                }
                catch (Exception ex)
                {
                    Debug.WriteLine("ERROR in Canvas.cs.ProcessCmdKey: " + ex.ToString());
                }
            }
           
            // Without fullControl, the controller's SelectAll is not used; instead every model
            // node is added to the view selection, skipping ones already selected, and the view is
            // redrawn.
            if (keyData == (Keys.Control | Keys.A))
            {
                if (fullControl == true)
                    this.Controller.SelectAll();
                else
                {
                    foreach (Node node in this.Model.Nodes)
                    {
                        if (!this.View.SelectionList.Contains(node))
                            this.View.SelectionList.Add(node);
                    }
                    this.UpdateView();
                }
            }

            
            switch (keyData)
            {
                // These flags add up to Keys.Up (RButton 2 + MButton 4 + Space 32 = 38) plus
                // Shift: jump up to the nearest anchor above the view. In ascending order, the
                // last anchor whose scaled position is more than 10 pixels above the origin wins.
                // Example at 100% magnification with anchors 0, 200 and 500 and origin Y 300: 0
                // and 200 pass and 500 fails, so the origin moves to 200.
                case (Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift):
                    {
                        VerticalAnchorList.Sort();
                        // -1 marks that no anchor qualified; when no anchor qualifies, the view
                        // stays where it is.
                        float scrollTarget = -1;
                        foreach (float anchor in VerticalAnchorList)
                        {
                            float origPosition = anchor;
                            if (this.View.Origin.Y > origPosition * ((float)this.View.Magnification / 100f) + 10)
                                scrollTarget = origPosition;
                        }
                        if (scrollTarget != -1)
                        {
                            // The origin is set to the anchor scaled by magnification. At 150%,
                            // anchor 200 puts the origin at 300.
                            float newPosition = scrollTarget * ((float)this.View.Magnification / 100f);
                            this.View.Origin = new PointF(this.View.Origin.X, newPosition);
                            this.UpdateView();
                        }
                        break;
                    }
                // Back (8) plus Space (32) is Keys.Down (40), so this is Shift+Down. With the list
                // in descending order, the last anchor more than 10 pixels below the origin wins,
                // which is the nearest one below. With anchors 500, 200 and 0 and origin 300 at
                // 100%, only 500 passes, so the view moves to 500.
                case (Keys.Back | Keys.Space | Keys.Shift):
                    {
                        VerticalAnchorList.Sort();
                        VerticalAnchorList.Reverse();

                        float scrollTarget = -1;
                        foreach (float anchor in VerticalAnchorList)
                        {
                            float origPosition = anchor;
                            if (this.View.Origin.Y < origPosition * ((float)this.View.Magnification / 100f) - 10)
                                scrollTarget = origPosition;

                        }
                        if (scrollTarget != -1)
                        {
                            float newPosition = scrollTarget * ((float)this.View.Magnification / 100f);
                            this.View.Origin = new PointF(this.View.Origin.X, newPosition);
                            this.UpdateView();
                        }
                        break;
                    }
                // LButton 1 + MButton 4 + Space 32 is Keys.Left (37), so this is Shift+Left. It
                // uses the horizontal list and the origin's X, with the same nearest-anchor rule
                // as Shift+Up.
                case (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift):
                    {   
                        HorizontalAnchorList.Sort();
                        float scrollTarget = -1;
                        foreach (float anchor in HorizontalAnchorList)
                        {
                            float origPosition = anchor;
                            if (this.View.Origin.X > origPosition * ((float)this.View.Magnification / 100f) + 10)
                                scrollTarget = origPosition;
                        }
                        if (scrollTarget != -1)
                        {
                            float newPosition = scrollTarget * ((float)this.View.Magnification / 100f);
                            this.View.Origin = new PointF(newPosition, this.View.Origin.Y);
                            this.UpdateView();
                        }
                        break;
                    }
                // Adding RButton gives Keys.Right (39): Shift+Right, the horizontal form of
                // Shift+Down.
                case (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift):
                    {
                        HorizontalAnchorList.Sort();  HorizontalAnchorList.Reverse(); 
                        float scrollTarget = -1;
                        foreach (float anchor in HorizontalAnchorList)
                        {
                            float origPosition = anchor;
                            if (this.View.Origin.X < origPosition * ((float)this.View.Magnification / 100f) - 10)
                                scrollTarget = origPosition;
                        }
                        if (scrollTarget != -1)
                        {
                            float newPosition = scrollTarget * ((float)this.View.Magnification / 100f);
                            this.View.Origin = new PointF(newPosition, this.View.Origin.Y);
                            this.UpdateView();
                        }
                        break;
                    }              
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Any exception from the base mouse-move handling is written to the debug output instead
        /// of propagating.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
                
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ERROR in Canvas.cs.OnMouseMove: " + ex.ToString());
            }
        }
        /// <summary>
        /// Runs the base handling first so NodesHit and the selection reflect this click. It then
        /// narrows the selection to the clicked node, adding to it only while Control alone is
        /// held. On a right button with the arrow cursor, it chooses a menu by the exact type of
        /// the last hit node: value label, grid cell, other node, or empty canvas. Any exception
        /// along the way is logged and ends the handling.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);
                if (this.Controller.NodesHit.First != null &&
                    this.Controller.NodesHit.First.GetType() == typeof(DynamicGridcontainer))
                {
                    // A grid container replaces the selection when nothing is selected, when it is
                    // already the first selected node, or when the first selected node is a grid
                    // container.
                    if ((this.View.SelectionList.First == null || this.Controller.NodesHit.First == this.View.SelectionList.First) || this.View.SelectionList.First.GetType() == typeof(DynamicGridcontainer) )
                    {
						// ModifierKeys is compared for equality, so Ctrl together with Shift or
						// Alt is treated like no modifier and the selection is cleared.
						if (ModifierKeys != Keys.Control)
						{
							this.View.SelectionList.Clear();
						}
	                    if (!this.View.SelectionList.Contains(this.Controller.NodesHit.First))
						{
	                        this.View.SelectionList.Add(this.Controller.NodesHit.First);
						}
                    }
                }
                else
                {
                    // Here Cursor.Current is compared to the arrow, whereas the Show methods check
                    // for the default cursor.
                    if (Cursor.Current == Cursors.Arrow &&
                        this.Controller.NodesHit.Count > 0 &&
                        this.Controller.NodesHit.Last.GetType().BaseType != typeof(Node))
                    {
						if (ModifierKeys != Keys.Control)
						{
							this.View.SelectionList.Clear();
						}
                        if (!this.View.SelectionList.Contains(this.Controller.NodesHit.First))
						{
                            this.View.SelectionList.Add(this.Controller.NodesHit.First);
						}
                    }
                }

                // This check uses the control's own Cursor property, not the current system
                // cursor.
                if (e.Button == MouseButtons.Right && this.Cursor == Cursors.Arrow)
                {
                    // Grid-only entries are hidden first so they do not carry over from an earlier
                    // grid popup onto a label popup.
                    HideGridMenuItems();

                    // Right-clicking a value label: its Tag must be an IPropertyValue, otherwise
                    // no menu appears.
                    if (this.Controller.NodesHit.Count > 0 &&
                        this.Controller.NodesHit.Last.GetType() == typeof(BELLATORLabel))
                    {
                        BELLATORLabel node = (BELLATORLabel)this.Controller.NodesHit.Last;
                        if (node.Tag != null)
                        {
                            IPropertyValue scpv = node.Tag as IPropertyValue;
                            if (scpv != null)
                            {
                                ProcessMenuItems(scpv, this.labelContextMenu);
                                ShowLabelContextMenu(e, scpv);
                            }
                        }
                    }
                    else if (this.Controller.NodesHit.Count > 0 &&
                        this.Controller.NodesHit.Last.GetType() == typeof(GridCell))
                    {
                        // For a grid cell the menu is driven by the cell's first label. A bound
                        // cell gets the full label menu plus the grid entries, and an unbound one
                        // gets only the grid entries.
                        GridCell cell = (this.Controller.NodesHit.Last as PathNode).Labels[0] as GridCell;
                        if (cell.IsBinded)
                        {
                            IPropertyValue scpv = cell.Tag as IPropertyValue;
                            if (scpv != null)
                            {
                                ProcessMenuItems(scpv, this.labelContextMenu);
                                // The order matters: ShowGridMenuItems hides every label item, and
                                // ShowLabelContextMenu then turns the value items back on
                                // according to the value type.
                                ShowGridMenuItems();
                                labelNodeSeperator4.Visible = true; 
                                ShowLabelContextMenu(e, scpv);
                            }
                        }
                        else
                        {
                            ShowGridMenuItems();
                            // Shown directly, so only the grid entries that ShowGridMenuItems made
                            // visible appear.
                            this.labelContextMenu.Show(this, new Point(e.X, e.Y));   
                        }
                    }
                    else if (this.Controller.NodesHit.Count > 0 &&
                        this.Controller.NodesHit.Last.GetType() != typeof(Node))
                    {
                        this.View.SelectionList.Clear();
                        this.View.SelectionList.Add(this.Controller.NodesHit.First);

						this.UpdateView();

                        ShowNodeContextMenu(e);
                    }
                    else
                    {
                        ShowModelContextMenu(e);
                    }
                }


            }
            catch (Exception ex)
            {
                Debug.WriteLine("ERROR in Canvas.cs.OnMouseUp: " + ex.ToString());
            }
        }

        /// <summary>
        /// Hides every item in the label menu, then turns on the grid entries allowed by
        /// fullControl and by the grid that is first in the selection. If the first selected node
        /// is not a grid container, only the dimensions entry can be visible. Remove column needs
        /// at least two columns and remove row at least two rows, so a 1x1 grid offers neither.
        /// </summary>
        private void ShowGridMenuItems()
        {
            foreach (MenuItem item in labelContextMenu.MenuItems)
            {
                item.Visible = false;
            }

            if (fullControl == true)
                changeGridDimensions.Visible = true;
            else
                changeGridDimensions.Visible = false;

            DynamicGridcontainer grid = View.SelectionList.First as DynamicGridcontainer;
            if (grid != null)
            {
                // hide the custom format and binding if the cell is empty
                if ( grid.SelectedCell.IsBinded == true && fullControl == true)
                {
                    reserGridCell.Visible = true;
                    customFormatGridCell.Visible = true;
                }
                else
                {
                    reserGridCell.Visible = false;
                    customFormatGridCell.Visible = false;
                }
                
                // only one column. so hide the remove column option
                if (grid.Columns > 1 && fullControl == true)
                    removeColumn.Visible = true;
                else
                    removeColumn.Visible = false;

                if (grid.Rows > 1 && fullControl == true)
                {
                    removeRow.Visible = true;
                }

            }
        }

        /// <summary>
        /// Hides only the grid-specific entries and the separator before them; the value items are
        /// set later by ShowLabelContextMenu.
        /// </summary>
        private void HideGridMenuItems()
        {
            changeGridDimensions.Visible = false;
            removeColumn.Visible = false;
            removeRow.Visible = false;
            labelNodeSeperator4.Visible = false;
            reserGridCell.Visible = false;
            customFormatGridCell.Visible = false;
        }


        /// <summary>
        /// Cut, delete and paste act on the controller's current selection. Cut and delete redraw
        /// the view; the other handlers rely on the control's own repaint.
        /// </summary>
        private void cutItem_Click(object sender, EventArgs e)
        {
            this.Controller.Cut();
            this.UpdateView();
        }
        /// <summary>
        /// Unlike the Delete key and the node menu, the canvas menu's delete asks for no
        /// confirmation.
        /// </summary>
        private void deleteItem_Click(object sender, EventArgs e)
        {            
                this.Controller.Delete();
                this.UpdateView();   
        }
        private void copyItem_Click(object sender, EventArgs e)
        {
            this.Controller.Copy();
        }
        /// <summary>
        /// Pastes into the first active layer at the last mouse location, so at least one active
        /// layer is needed.
        /// </summary>
        private void pasteItem_Click(object sender, EventArgs e)
        {
            this.Controller.Paste(this.Model.ActiveLayers[0].Name, this.Controller.MouseLocation);
        }
        private void undoItem_Click(object sender, EventArgs e)
        {
            this.Model.HistoryManager.Undo();
        }
        private void redoItem_Click(object sender, EventArgs e)
        {
            this.Model.HistoryManager.Redo();
        }
        /// <summary>
        /// The controller's SelectAll runs in every mode; without fullControl, every model node not
        /// yet selected is added as well, and the view is redrawn.
        /// </summary>
        private void selectAll_Click(object sender, EventArgs e)
        {
            this.Controller.SelectAll();

            if (fullControl == false)
            {
                foreach (Node node in this.Model.Nodes)
                {
                    if (!this.View.SelectionList.Contains(node))
                        this.View.SelectionList.Add(node);
                }
                this.UpdateView();
            }
        }

        private void copyNode_Click(object sender, EventArgs e)
        {
            this.Controller.Copy();
        }
        /// <summary>
        /// Asks for confirmation only when the right-click hit at least one node; with no hit,
        /// nothing is deleted.
        /// </summary>
        private void deleteNode_Click(object sender, EventArgs e)
        {		   
            //Show the Comfirmation message 
            if (this.Controller.NodesHit.Count > 0)
            {
				DialogResult Ret =MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (Ret == DialogResult.Yes)
                    _isDeleteTrue = true;
                else
                    _isDeleteTrue = false;

                if (_isDeleteTrue == true)
                {
                    this.Controller.Delete();
                    this.UpdateView();
                }
            }
        }
        private void bringToFront_Click(object sender, EventArgs e)
        {
            this.Controller.BringToFront();
        }
        private void sendToBack_Click(object sender, EventArgs e)
        {
            this.Controller.SendToBack();
        }

		/// <summary>
		/// Processes pending paints, then invalidates and repaints the control, then scrolls the
		/// view by zero.
		/// </summary>
		private void refresh_Click(object sender, EventArgs e)
        {
            this.Update();
            this.Refresh();
			this.View.ScrollBy(0,0);
        }
                
        #endregion

        private void overRide_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The sender passed on is always nodeContextMenu, so handlers cannot tell from it which
        /// menu was clicked.
        /// </summary>
        private void attributeDetails_Click(object sender, EventArgs e)
        {
            if (ShowAttributeDetails != null)
                ShowAttributeDetails(this.nodeContextMenu, e);
        }
        private void selectedAttDetl_Click(object sender, EventArgs e)
        {
            if (SelectedAttributeDetails != null)
                SelectedAttributeDetails(this.nodeContextMenu, e);
        }

        /// <summary>
        /// SelectDisplayUOM and ViewTrend do not pass on the clicked item; they send this canvas
        /// and a fresh EventArgs.
        /// </summary>
        private void displayUOM_Click(object sender, EventArgs e)
        {
            if (SelectDisplayUOM != null)
                SelectDisplayUOM(this, new EventArgs());
        }

        private void mapProps_Click(object sender, EventArgs e)
        {
            if(MapProperties != null)
                MapProperties(this, e);
        }

        private void viewTrend_Click(object sender, EventArgs e)
        {
            if (ViewTrend != null)
                ViewTrend(this, new EventArgs());
        }
        /// <summary>
        /// Sets the Checked and Enabled state of the label menu's override and input items from the
        /// value's override flag and quality flags. Every item is first unchecked and enabled, so
        /// nothing stays checked from an earlier value. Example: a value that is not overridden and
        /// whose error code contains TRUSTED gets the three input items enabled with trusted input
        /// checked. The override-off item and the three override items are then disabled. The loop
        /// always walks labelContextMenu.
        /// </summary>
        private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
        {
            bool override_Flag  = iPropValue.GetOverrideState();
            ErrorCode errCode   = iPropValue.GetErrorCode();

            for (int i = 0; i < labelContextMenu.MenuItems.Count; i++)
            {
                MenuItem item = labelContextMenu.MenuItems[i];
                item.Checked = false;

                item.Enabled = true;

                // The cases rely on the positions set in InitializeLabelContextMenu: 0 override
                // off, 2 to 4 uncertain, trusted and temporary-trusted input, and 5 to 7 the
                // matching overrides. Positions without a case stay enabled and unchecked.
                switch (item.Index)
                {
                    case 0:
                        item.Enabled = override_Flag;
                        break;

                    case 2:
                        item.Enabled = !override_Flag;
                        // Each flag test masks the error code, so a value can carry several
                        // quality flags and more than one item can end up checked.
                        if ((errCode & (ErrorCode.UNCERTAIN)) == (ErrorCode.UNCERTAIN) && (override_Flag == false))
                            item.Checked = true;
                        break;

                    case 3:
                        item.Enabled = !override_Flag;
                        if ((errCode & (ErrorCode.TRUSTED)) == (ErrorCode.TRUSTED) && (override_Flag == false))
                            item.Checked = true;
                        break;

                    case 4:
                        item.Enabled = !override_Flag;
                        if ((errCode & (ErrorCode.TEMPTRUSTED)) == (ErrorCode.TEMPTRUSTED) && (override_Flag == false))
                            item.Checked = true;
                        break;

                    case 5:
                        item.Enabled = override_Flag;
                        if ((errCode & (ErrorCode.UNCERTAIN)) == (ErrorCode.UNCERTAIN) && (override_Flag == true))
                            item.Checked = true;
                        break;

                    case 6:
                        item.Enabled = override_Flag;
                        if ((errCode & (ErrorCode.TRUSTED)) == (ErrorCode.TRUSTED) && (override_Flag == true))
                            item.Checked = true;
                        break;

                    // The temporary-trusted override is checked only when both the flag is set and
                    // the value is overridden, the same rule as the two cases above written as
                    // nested ifs.
                    case 7:
                        item.Enabled = override_Flag;
                        if ((errCode & (ErrorCode.TEMPTRUSTED)) == (ErrorCode.TEMPTRUSTED))
                            if (override_Flag == true)
                                item.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Works on the first selected node, which OnMouseUp has already set to the clicked node
        /// for the node menu. The event is not raised when that node is not a Syncfusion Symbol.
        /// </summary>
        private void setValueVisibility_Click(object sender, EventArgs e)
        {
            Syncfusion.Windows.Forms.Diagram.Symbol symbl = this.View.SelectionList.First as Syncfusion.Windows.Forms.Diagram.Symbol;

            if (symbl != null)
                if (SetLabelsVisibility != null)
                    SetLabelsVisibility(symbl, e);
        }

        private void changeGridDimensions_Click(object sender, EventArgs e)
        {
            if (ChangeGridDimensions != null)
                ChangeGridDimensions(sender, e);
        }

        /// <summary>
        /// Returns the live list, so callers add anchor positions in model units directly.
        /// ProcessCmdKey re-sorts it on each jump, so insertion order does not matter.
        /// </summary>
        public List<float> VerticalAnchorList
        {
            get
            {

                return verticalAnchorList;
            }
        }
        /// <summary>
        /// Holds the horizontal anchors for Shift+Left and Shift+Right, with the same rules as
        /// VerticalAnchorList.
        /// </summary>
        public List<float> HorizontalAnchorList
        {
            get
            {              
                return horizontalAnchorList;

            }
        }
		/// <summary>
		/// Shared by the node menu's custom-format item; the clicked MenuItem is passed on as the
		/// sender.
		/// </summary>
		private void nodeCustomFormatting_Click(object sender, EventArgs e)
        {   
            if(SetCustomFormat != null)
                SetCustomFormat(sender, e);
        }

	}
}
