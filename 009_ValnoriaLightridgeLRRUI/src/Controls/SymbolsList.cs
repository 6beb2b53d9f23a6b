/*
 * Builds a stacked group bar of diagram symbol palettes for dragging onto a canvas. Each palette
 * is SOAP-deserialized from an embedded resource, except Custom, which is read from a file. Its
 * node names are listed in a ListView, and that list becomes the client of a GroupBarItem whose
 * Tag holds the palette. The order in which the constructor adds the items fixes their index: 0
 * Equipment, 1 Headers, 2 Source\Sink, 3 Custom, 4 Misc, 5 Complex Equip, 6 Aggregates, 7 Grid and
 * 8 DashBoard Controls. The drag handlers use that index, read from SelectedItem, to pick the
 * palette, and they do nothing until Canvas is set. The Custom group shows add and remove buttons
 * that edit its palette in memory; the palette is written to disk when its group bar item is
 * disposed.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Diagram.Controls;
using Syncfusion.Windows.Forms.Tools;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;

namespace Valnoria.Lightridge.LRRUI.Controls
{
	/// <summary>
	/// Palette group bar that lists the diagram symbol palettes.
	/// </summary>
	[Serializable()]
		public class SymbolsList:PaletteGroupBar
	{
		#region Fields
		#region  UI Controls
		/// <summary>
		/// Holds the add and remove button icons. InitializeComponent fills it from the class
		/// resources, and the buttons use its images 4 and 5.
		/// </summary>
		private  ImageList imgListAdRem;
		/// <summary>
		/// Owns imgListAdRem, so the image list is disposed together with this component container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Images for the Custom list. btnAddSymbol_Click appends one image per added symbol, and
		/// the new list item points at the last index.
		/// </summary>
		private System.Windows.Forms.ImageList imglstCustom;
		private System.Windows.Forms.ImageList imgLstMisc;
		private System.Windows.Forms.ImageList imgLstCmplxEquipment;
		private System.Windows.Forms.ImageList imgLstAgregates;
		private System.Windows.Forms.ImageList imglstPlantItems;
        private System.Windows.Forms.ImageList imglstDashBoardItems;
		private System.Windows.Forms.ImageList imglstHeaders;
		private System.Windows.Forms.ImageList imglistSourceSink;
		private System.Windows.Forms.ImageList imglstGrids;
		/// <summary>
		/// Each list view shows the node names of one palette and is the client control of one
		/// group bar item; the item text is also the key for looking the node up again when
		/// dragging.
		/// </summary>
		private System.Windows.Forms.ListView listViewPlantEquipments;
        private System.Windows.Forms.ListView listViewDashBoardControls;
		private System.Windows.Forms.ListView listViewPlantHeaders;
		private System.Windows.Forms.ListView listViewSourceSink;
		private System.Windows.Forms.ListView listViewGrid;
		private System.Windows.Forms.ListView listViewCustom;
		private System.Windows.Forms.ListView listViewMisc;
		private System.Windows.Forms.ListView listViewCmplxEquip;
		private System.Windows.Forms.ListView listViewAgregates;

		/// <summary>
		/// Created in InitializeButtons but only placed in Controls while the Custom group is
		/// selected.
		/// </summary>
		private Button btnRemoveSymbol;
		private Button btnAddSymbol;

        /// <summary>
        /// Target diagram canvas, set through the Canvas property; the drag handlers switch its
        /// tool and start drags only when it is not null.
        /// </summary>
        private Canvas canvas;
		#endregion

		#region Child Nodes
		/// <summary>
		/// Each palette field starts as an empty palette and is replaced by the loaded one in its
		/// Initialize method; the Tag of the matching group bar item refers to the same instance.
		/// </summary>
		private SymbolPalette plantEquipmentsPallette = new SymbolPalette();
        private SymbolPalette dashBoardControlsPallette = new SymbolPalette();
		private SymbolPalette headersPallette = new SymbolPalette();
		private SymbolPalette sourceSinkPalette = new SymbolPalette();
		private SymbolPalette customPallette = new SymbolPalette();
		private SymbolPalette objectBrowser = new SymbolPalette();
		private SymbolPalette miscPalette = new SymbolPalette();
		private SymbolPalette cmplxEquipmentPalette = new SymbolPalette();
		private SymbolPalette agregatesPalette = new SymbolPalette();
		private SymbolPalette gridsPallette = new SymbolPalette();
		#endregion
		#endregion

		#region Constructor
		/// <summary>
		/// InitializeComponent has to run before InitializeButtons, because the buttons take their
		/// images from imgListAdRem. InitializeListView has to run before the palette methods,
		/// because those fill its list views.
		/// </summary>
		public SymbolsList():base()
		{
            SuspendLayout();
			InitializeComponent();
			InitializeSymbolList();

			InitializeButtons();
			InitializeListView();
			
			// The palette methods add group bar items in call order, which gives Equipment index
			// 0, Headers 1 and so on up to Grid 7; the drag handler's switch relies on exactly
			// this order.
			InitializePlantItemPallette();
            
			//Call the function that loads and add the the palletes to palette bar
			InitializeHeaderPallette();
            InitializeSourceSinkPallette();
            InitializeCustomPalette();
            InitializeMiscPallette();
            InitializeComplexEquipPallette();
            InitializeAggregatesPallette();
            InitializeGridPallette();
            ResumeLayout();
            // Called after ResumeLayout, but still the last item added, so the dashboard group is
            // index 8.
            InitializeDashBoardControlPallette();
		}
	 
		#endregion

        #region SymbolList Initialization
        /// <summary>
        /// Sets the look of the bar and hooks the selection-changing event that shows or hides the
        /// Custom buttons.
        /// </summary>
        private void InitializeSymbolList()
        {
            Text = "Symbols";

            BackColor = Color.White;
            VisualStyle = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            StackedMode = true;
            Name = "Palettes";

            GroupBarItemSelectionChanging += new Syncfusion.Windows.Forms.Tools.GroupBarItemSelectionChangingEventHandler(this.SymbolsList_GroupBarItemSelectionChanging);

            this.GroupBarItemHeight = 20;
        }
        #endregion

        #region Initialize Buttons

        /// <summary>
        /// Builds the add and remove buttons without adding them to Controls;
        /// SymbolsList_GroupBarItemSelectionChanging adds them only while item 3 (Custom) is open.
        /// </summary>
        private void InitializeButtons()
		{
			btnAddSymbol = new Button();
			btnAddSymbol.Height = 18;
			btnAddSymbol.Width = 52;
			btnAddSymbol.BackColor = System.Drawing.SystemColors.Highlight;
			btnAddSymbol.ImageList = imgListAdRem;
			btnAddSymbol.ImageIndex = 4;
			// Top-right anchoring keeps both buttons at a fixed distance from the right edge once
			// they are placed in the resizing bar.
			btnAddSymbol.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top); 
			// A new Button starts at (0,0), so the add button ends up at (10,5).
			btnAddSymbol.Location = new System.Drawing.Point(btnAddSymbol.Location.X + 10, btnAddSymbol.Location.Y + 5);
			btnAddSymbol.Click += new System.EventHandler(this.btnAddSymbol_Click);
				
			btnRemoveSymbol = new Button();
			btnRemoveSymbol.Height = 18;
			btnRemoveSymbol.Width = 52;
			btnRemoveSymbol.BackColor = System.Drawing.SystemColors.Highlight;
			btnRemoveSymbol.ImageList = imgListAdRem;
			btnRemoveSymbol.ImageIndex = 5;
			btnRemoveSymbol.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top); 
			// Placed from the add button's already moved location, which gives (60,5) on the same
			// row.
			btnRemoveSymbol.Location = new System.Drawing.Point(btnAddSymbol.Location.X + 50, btnAddSymbol.Location.Y);
			btnRemoveSymbol.Click += new System.EventHandler(this.btnRemoveSymbol_Click);
		}

        #endregion

		#region Initialize List View

		/// <summary>
		/// Creates one list view and one image list per palette and pairs them. The palette methods
		/// that fill these lists depend on this having run.
		/// </summary>
		private void InitializeListView()
		{
			listViewPlantEquipments = new System.Windows.Forms.ListView();
            listViewDashBoardControls = new System.Windows.Forms.ListView();
			listViewPlantHeaders = new System.Windows.Forms.ListView();
			listViewSourceSink = new System.Windows.Forms.ListView();
			listViewGrid = new System.Windows.Forms.ListView();
			listViewCustom = new System.Windows.Forms.ListView();
			listViewMisc = new System.Windows.Forms.ListView();
			listViewCmplxEquip = new System.Windows.Forms.ListView();
			listViewAgregates = new System.Windows.Forms.ListView();

			// With MultiSelect off, a drag carries only the one item that the handler looks up by
			// its text.
			listViewPlantEquipments.MultiSelect = false;
            listViewDashBoardControls.MultiSelect = false;
			listViewPlantHeaders.MultiSelect = false;
			listViewSourceSink.MultiSelect = false;
			listViewGrid.MultiSelect = false;
			listViewCustom.MultiSelect = false;
			listViewMisc.MultiSelect = false;
			listViewAgregates.MultiSelect = false;
			listViewCmplxEquip.MultiSelect = false;

			imglstPlantItems = new System.Windows.Forms.ImageList();
            imglstDashBoardItems = new System.Windows.Forms.ImageList();
			imglstHeaders = new System.Windows.Forms.ImageList();
			imglistSourceSink = new System.Windows.Forms.ImageList();
			imglstGrids = new System.Windows.Forms.ImageList();
			imglstCustom = new System.Windows.Forms.ImageList();
			imgLstMisc = new System.Windows.Forms.ImageList();
			imgLstAgregates = new System.Windows.Forms.ImageList();
			imgLstCmplxEquipment = new System.Windows.Forms.ImageList();

			// A list item's ImageIndex is its node's position in the palette, so node i shows
			// image i of the paired list.
			listViewPlantEquipments.LargeImageList = imglstPlantItems;
            listViewDashBoardControls.LargeImageList = imglstDashBoardItems;
			listViewPlantHeaders.LargeImageList = imglstHeaders;
			listViewSourceSink.LargeImageList = imglistSourceSink;
			listViewCustom.LargeImageList = imglstCustom;
			listViewMisc.LargeImageList = imgLstMisc;
			listViewGrid.LargeImageList = imglstGrids;
			listViewCmplxEquip.LargeImageList = imgLstCmplxEquipment;
			listViewAgregates.LargeImageList = imgLstAgregates;



			// Every list shares one drag handler, which picks the palette from the bar's
			// SelectedItem rather than from the sender.
			listViewPlantEquipments.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
            listViewPlantHeaders.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewSourceSink.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewGrid.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewCustom.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewMisc.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewAgregates.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewCmplxEquip.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
            listViewDashBoardControls.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
		}

        #endregion

		#region Initialize plant ITem Pallette
		/// <summary>
		/// Loads the equipment palette from the embedded resource, lists its node names and adds it
		/// as group bar item 0.
		/// </summary>
		private void InitializePlantItemPallette()
		{
			plantEquipmentsPallette = LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.Equipment.edp");
			// i follows the node order, so the first node gets image 0, the second image 1, and so
			// on.
			int i=0;
			foreach(INode n in plantEquipmentsPallette.Nodes)
			{
				ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
				item.ImageIndex=i;
				listViewPlantEquipments.Items.Add(item);
				i+=1;
			}
		 
			{
				// Group bar item 0; case 0 of the drag handler reads plantEquipmentsPallette.
				// Adding the items in another order would send drags to the wrong palette.
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewPlantEquipments);
				gbi.Client=this.listViewPlantEquipments;
				gbi.Text="Equipment";
				gbi.Tag=plantEquipmentsPallette;
				this.GroupBarItems.Add(gbi);
			}
		}

        #endregion

        #region Initialize Dashboard Control Pallette
        /// <summary>
        /// Luad the DashBoard pallette created in the designer and added into the 
        /// groupbar...
        /// </summary>
        private void InitializeDashBoardControlPallette()
        {
            // Each top-level node is read as a SymbolPalette that holds a child named ControlNode.
            // Both casts use as, so a node of any other shape yields null and the member access
            // below throws out of the constructor.
            this.dashBoardControlsPallette = this.LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.DashBoardControls.DashBoard.edp");
            int i = 0;
            foreach (INode dashBoardControlSymbolPallette in this.dashBoardControlsPallette.Nodes)
            {
                SymbolPalette childSymbolPallette = dashBoardControlSymbolPallette as SymbolPalette;
                ControlNode controlNode = childSymbolPallette.Nodes["ControlNode"] as ControlNode;
                // The style is set on the node held inside the loaded palette before any drag, so
                // the child palette handed to DoDragDrop in case 8 contains the changed node.
                controlNode.ActivateStyle = Syncfusion.Windows.Forms.Diagram.ActivateStyle.LinkSelect;
                // The list text is the child palette's name, which case 8 later uses as the key
                // into dashBoardControlsPallette.Nodes.
                ListViewItem item = new System.Windows.Forms.ListViewItem(dashBoardControlSymbolPallette.Name);
                item.ImageIndex = i;
                this.listViewDashBoardControls.Items.Add(item);
                i += 1;
            }
            {
                // Group bar item 8, the last one added.
                GroupBarItem gbi = new GroupBarItem();
                Controls.Add(this.listViewDashBoardControls);
                gbi.Client = this.listViewDashBoardControls;
                gbi.Text = "DashBoard Controls";
                gbi.Tag = dashBoardControlsPallette;
                this.GroupBarItems.Add(gbi);
            }
        }

        #endregion

        #region Initialize Header Pallette
        private void InitializeHeaderPallette()
		{
			// Group bar item 1. As with the other groups, its list text doubles as the lookup key
			// in the matching case of the drag handler.
			headersPallette=LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.Systems.edp");
			int i=0;
			foreach(INode n in headersPallette.Nodes)
			{
				ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
				item.ImageIndex=i;
				listViewPlantHeaders.Items.Add(item);
				i+=1;
			}


			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewPlantHeaders);
				gbi.Client=this.listViewPlantHeaders;
				gbi.Text="Headers";
				gbi.Tag=headersPallette;
				this.GroupBarItems.Add(gbi);
			}
		}
		#endregion

		#region Initilaize Source/Sink Pallettes

		private void InitializeSourceSinkPallette()
		{
			// Group bar item 2, read by case 2 of the drag handler.
			sourceSinkPalette=LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.SourceSink.edp");
			int i=0;
			foreach(INode n in sourceSinkPalette.Nodes)
			{
				ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
				item.ImageIndex=i;
				listViewSourceSink.Items.Add(item);
				i+=1;
			}

			
			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewSourceSink);
				gbi.Client=this.listViewSourceSink;
				// The doubled backslash in the literal gives the header text Source\Sink.
				gbi.Text="Source\\Sink";
				gbi.Tag=sourceSinkPalette;
				this.GroupBarItems.Add(gbi);
			}
		}
		#endregion

		#region Initialize Custom Palette

		/// <summary>
		/// Group bar item 3. Unlike the others, this palette is loaded through a PaletteGroupView
		/// from Custom.edp in the application startup folder, not from an embedded resource.
		/// </summary>
		private void InitializeCustomPalette()
		{
			PaletteGroupView pgv=new PaletteGroupView();
			pgv.LoadPalette(Application.StartupPath + "\\Custom.edp");
			customPallette =pgv.Palette;
			int i=0;
			// When the loaded palette has no node collection, the list stays empty but the group
			// bar item is still added.
			if (customPallette.Nodes!=null)
			{
				foreach(INode n in customPallette.Nodes)
				{
					ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
					item.ImageIndex=i;
					listViewCustom.Items.Add(item);
					i+=1;
				}
			}
			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewCustom);
				gbi.Client=this.listViewCustom;
				// Item 3 is the index that the selection handler checks when it shows the add and
				// remove buttons.
				gbi.Text="Custom";
				gbi.Tag=customPallette;
				this.GroupBarItems.Add(gbi);
				// Disposing this item is what saves the custom palette, through gbi3_Disposed.
				gbi.Disposed+=new EventHandler(gbi3_Disposed);
			}
		}

		#endregion

		#region Initilaize Misc Pallette

		private void InitializeMiscPallette()
		{
			// Group bar item 4, read by case 4 of the drag handler.
			miscPalette=LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.Lines1.edp");
			int i=0;
			if (miscPalette.Nodes!=null)
			{
				foreach(INode n in miscPalette.Nodes)
				{
					ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
					item.ImageIndex=i;
					listViewMisc.Items.Add(item);
					i+=1;
				}
			}
 
			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewMisc);
				gbi.Client=this.listViewMisc;
				gbi.Text="Misc.";
				gbi.Tag=miscPalette;
				this.GroupBarItems.Add(gbi);
			}
		}

		#endregion

		#region Initialize Complex Equipment pallet

		private void InitializeComplexEquipPallette()
		{
			
			// Group bar item 5, read by case 5.
			cmplxEquipmentPalette=LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.ComplexEqp.edp");
			int i=0;
			if (cmplxEquipmentPalette.Nodes!=null)
			{
				foreach(INode n in cmplxEquipmentPalette.Nodes)
				{
					ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
					item.ImageIndex=i;
					listViewCmplxEquip.Items.Add(item);
					i+=1;
				}
			}
 
			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewCmplxEquip);
				gbi.Client=this.listViewCmplxEquip;
				gbi.Text="Complex Equip.";
				gbi.Tag=cmplxEquipmentPalette;
				this.GroupBarItems.Add(gbi);
			}
		}

		#endregion

		#region Initialize Agregates Pallette

		private void InitializeAggregatesPallette()
		{
			// Group bar item 6, read by case 6.
			agregatesPalette=LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.Aggregates.edp");
			
			int i=0;
			if (agregatesPalette.Nodes!=null)
			{
				foreach(INode n in agregatesPalette.Nodes)
				{
					ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
					item.ImageIndex=i;
					listViewAgregates.Items.Add(item);
					i+=1;
				}
			}
			
			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewAgregates);
				gbi.Client=this.listViewAgregates;
				gbi.Text="Aggregates";
				gbi.Tag=agregatesPalette;
				this.GroupBarItems.Add(gbi);
			}
		}

		#endregion

		#region Initialize Grid Pallette

		private void InitializeGridPallette()
		{
			// Group bar item 7, read by case 7.
			gridsPallette=LoadMyPalette("Valnoria.Lightridge.LRRUI.Controls.Symbols.Grid.edp");
			
			int i=0;
			if (gridsPallette.Nodes!=null)
			{
				foreach(INode n in gridsPallette.Nodes)
				{
					ListViewItem item = new System.Windows.Forms.ListViewItem(n.Name);
					item.ImageIndex=i;
					listViewGrid.Items.Add(item);
					i+=1;
				}
			}
			
			{
				GroupBarItem gbi;
				gbi=new GroupBarItem();
				Controls.Add(this.listViewGrid);
				gbi.Client=this.listViewGrid;
				gbi.Text="Grid";
				gbi.Tag=gridsPallette;
				this.GroupBarItems.Add(gbi);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Detaches the shared drag handler from the list views and then lets the base class
		/// dispose the bar.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			listViewPlantEquipments.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewPlantHeaders.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewGrid.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewCustom.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewMisc.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewAgregates.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			listViewCmplxEquip.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
            listViewDashBoardControls.ItemDrag -= new System.Windows.Forms.ItemDragEventHandler(this.listViewPlantEquipments_ItemDrag);
			base.Dispose( disposing );
		}

		/// <summary>
		/// Reads a SymbolPalette from a manifest resource of this assembly, given its full resource
		/// name, using SOAP deserialization.
		/// </summary>
		private SymbolPalette LoadMyPalette(string fileName)
		{
			SymbolPalette palette = null;
			System.IO.Stream s=Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);

			SoapFormatter sf=new SoapFormatter();
			try
			{
				// The Syncfusion resolver is attached only while Deserialize runs, so that
				// assembly names in the SOAP stream can be resolved; finally detaches it on every
				// path.
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Syncfusion.DiagramBaseAssembly.AssemblyResolver);
				palette=(SymbolPalette)sf.Deserialize(s);
			}
			catch (Exception e)
			{
				// On any failure the message is shown and null is returned; the Initialize methods
				// read Nodes from the result right after the call.
				MessageBox.Show(e.Message);
				palette=null;
			}
			finally
			{
				// The resource stream is closed whether or not deserialization succeeded.
				s.Close();
				AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Syncfusion.DiagramBaseAssembly.AssemblyResolver);
			}
			return palette;
		}

		/// <summary>
		/// Builds imgListAdRem with 18 by 18 images from the class resource stream. The constructor
		/// calls it first, so the button image indexes 4 and 5 point into a filled list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SymbolsList));
			this.imgListAdRem = new System.Windows.Forms.ImageList(this.components);
			// 
			// imgListAdRem
			// 
			this.imgListAdRem.ImageSize = new System.Drawing.Size(18, 18);
			this.imgListAdRem.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListAdRem.ImageStream")));
			this.imgListAdRem.TransparentColor = System.Drawing.Color.Transparent;

		}

		/// <summary>
		/// Shared drag start for every palette list. Without a canvas it does nothing; otherwise it
		/// switches the canvas to its InsertItem tool and starts a copy drag of the node whose name
		/// matches the dragged item's text, taken from the palette of the open group.
		/// </summary>
		private void listViewPlantEquipments_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			if(Canvas!=null)
			{
				// Any exception from the tool switch, the lookup or the drag is swallowed, so a
				// failed drag ends silently.
				try
				{
					ListViewItem item = e.Item as ListViewItem;
					this.canvas.ActivateTool("InsertItem");
					// SelectedItem is the index of the open group bar item; the cases follow the
					// order in which the constructor added the items, so a drag in Custom (index
					// 3) reads customPallette.
					switch(SelectedItem)
					{
                        case 0:
                            {
                                // DoDragDrop blocks until the drop ends and offers Copy as the
                                // only allowed effect.
                                INode node = plantEquipmentsPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 1:
                            {
                                INode node = headersPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 2:
                            {
                                INode node = sourceSinkPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 3:
                            {
                                INode node = customPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 4:
                            {
                                INode node = miscPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 5:
                            {
                                INode node = cmplxEquipmentPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 6:
                            {
                               INode node = agregatesPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 7:
                            {
                                INode node = gridsPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 8:
                            {
                               INode node = dashBoardControlsPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
					}
				}
				catch(Exception)
				{
				}
			}
		}

        /// <summary>
        /// Uses the same palette choice and name lookup as the shared handler, but switches the
        /// canvas to InsertItem only after DoDragDrop returns, that is, once the drop has finished.
        /// </summary>
        private void listViewDashBoardControls_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            if (Canvas != null)
            {
                try
                {
                    ListViewItem item = e.Item as ListViewItem;
                    switch (SelectedItem)
                    {
                        case 0:
                            {
                                INode node = plantEquipmentsPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 1:
                            {
                                INode node = headersPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 2:
                            {
                                INode node = sourceSinkPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 3:
                            {
                                INode node = customPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 4:
                            {
                                INode node = miscPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 5:
                            {
                                INode node = cmplxEquipmentPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 6:
                            {
                                INode node = agregatesPalette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 7:
                            {
                                INode node = gridsPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                        case 8:
                            {
                                INode node = dashBoardControlsPallette.Nodes[item.Text];
                                ((ListView)sender).DoDragDrop(node, DragDropEffects.Copy);
                            }
                            break;
                    }
                    this.canvas.ActivateTool("InsertItem");
                }
                catch (Exception)
                {
                }
            }
        }

    
		#endregion

		#region Properties

		/// <summary>
		/// Canvas that receives dropped symbols and whose tool the drag handlers switch. Until it
		/// is set, dragging from the lists does nothing.
		/// </summary>
		public Canvas Canvas
		{
			get{return this.canvas;}
			set {canvas = value;}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Shows the add and remove buttons only while the Custom group (item 3) is open: they are
		/// added when entering it and removed when leaving it. Moving between two other groups
		/// changes nothing.
		/// </summary>
		private void SymbolsList_GroupBarItemSelectionChanging(object sender, Syncfusion.Windows.Forms.Tools.GroupBarItemSelectionChangingEventArgs args)
		{
			if(args.NewSelected == 3)
			{
				this.Controls.Add(this.btnAddSymbol);
				this.Controls.Add(this.btnRemoveSymbol);
			}
			else
				if(args.OldSelected == 3)
			{
				this.Controls.Remove(this.btnAddSymbol);
				this.Controls.Remove(this.btnRemoveSymbol);
			}
		}

		/// <summary>
		/// Lets the user pick an image file, builds a BitmapNode from it named after the file and
		/// adds a 3 by 3 grid of connection ports. The node goes into the custom palette, which is
		/// saved on close, and is listed in the Custom list with the image.
		/// </summary>
		private void btnAddSymbol_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlgOpenImage = new OpenFileDialog();
			dlgOpenImage.Filter = "Windows Bitmaps(bmp)|*.bmp|JPEG Files(*.jpg)|*.jpg|Graphical Interchange Format Files(*.gif)|*.gif|Portable Network Graphics File(*.png)|*.png|Enhanced Metafiles(*.emf)|*.emf";
			dlgOpenImage.Title = "Select Image File";
			if (dlgOpenImage.ShowDialog(this)==DialogResult.OK)
			{
				// One opened stream feeds both the list icon and the bitmap node.
				Stream theStream=dlgOpenImage.OpenFile();
				Image img=Image.FromStream(theStream);
				// The image load reads the stream to its end; the node reads it again from the start.
				theStream.Position=0;
				BitmapNode item = new BitmapNode(theStream);
				// The file name without its extension becomes both the node name and the list
				// text, so a later drag or remove finds the node by that name.
				item.Name=Path.GetFileNameWithoutExtension(dlgOpenImage.FileName);
				float height=40;
				float width=40;
				// ProcesDimensions overwrites both out values from the node's own size, halving
				// them until the height is 50 or less.
				this.ProcesDimensions(item,out height,out width);
				item.Size=new SizeF(width,height);
				// Nine ports in a 3 by 3 grid, in half-size steps plus 3. For a 50 by 30 node, x
				// takes 3, 28 and 53 (stepping by the height) and y takes 3, 18 and 33 (stepping
				// by the width).
				for(int i=0;i<3;i++)
				{
					for(int j=0;j<3;j++)
					{
						PointF point = new PointF((i*item.Size.Height/2)+3,(j*item.Size.Width/2)+3);
						PointF[] pf;
						pf = new PointF[]{point};
						// A new Matrix is the identity and so is its inverse, so TransformPoints
						// leaves the computed point unchanged.
						Matrix matrix = new Matrix();
						matrix.Invert();
						matrix.TransformPoints(pf);
						ConnectionPoint port = new ConnectionPoint();
						port.OffsetX=pf[0].X;
						port.OffsetY=pf[0].Y;
						item.Ports.Add(port);
					}
				}
				// The image is added before the list item, so Images.Count-1 is that image's
				// index.
				imglstCustom.Images.Add(img);
				// Appending to customPallette makes the node draggable at once through case 3 and
				// includes it in the save done when the Custom item is disposed.
				customPallette.AppendChild(item);
				ListViewItem listItem = new System.Windows.Forms.ListViewItem(item.Name);
				listItem.ImageIndex=imglstCustom.Images.Count-1;
				listViewCustom.Items.Add(listItem);
				this.listViewCustom.Refresh();
			}
		}

		/// <summary>
		/// Process the dimension of the node. While the height is greater than 50,
		/// the dimensions are halved...
		/// </summary>
		/// <param name="bmpNode">The BitmapNode whose dimensions need to be resized.</param>
		private void ProcesDimensions(BitmapNode bmpNode, out float nodeHeight, out float nodeWidth)
		{
			nodeHeight = bmpNode.Size.Height;
			nodeWidth = bmpNode.Size.Width;
			// Height and width are halved together, so the aspect ratio stays. For example, 200 by
			// 120 becomes 100 by 60, then 50 by 30, and the loop stops because 50 is not above 50.
			// A height of 50 or less is returned unchanged.
			while (nodeHeight > 50)
			{
				nodeHeight = nodeHeight/2;
				nodeWidth = nodeWidth/2;
			}
		}

		/// <summary>
		/// Removes the selected custom symbol from both the palette and the list after a Yes
		/// confirmation. With nothing selected, SelectedItems[0] throws and the empty catch turns
		/// the click into no action.
		/// </summary>
		private void btnRemoveSymbol_Click(object sender, System.EventArgs e)
		{
			try
			{

				// The palette node is found by the list item's text, the same key the drag handler
				// uses.
				Node node = customPallette.Nodes[this.listViewCustom.SelectedItems[0].Text];
				if (MessageBox.Show("Are you sure you want to delete " + this.listViewCustom.SelectedItems[0].Text + "?",
					"Confirm Symbol Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					customPallette.RemoveChild (node);
					this.listViewCustom.Items.Remove(this.listViewCustom.SelectedItems[0]);
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Writes the custom palette to disk when its group bar item is disposed. The file goes in
		/// the folder of the executing assembly, named after the palette's Name with .edp, and
		/// FileMode.Create replaces any older file of that name.
		/// </summary>
		private void gbi3_Disposed(object sender, EventArgs e)
		{
			
			FileStream theFileStream;
			SoapFormatter sf;
			try
			{
				Assembly ass =Assembly.GetExecutingAssembly();
				string folder=Path.GetDirectoryName(ass.Location.ToString(Valnoria.BusinessObjects.SymConverter.Culture));
				theFileStream = new FileStream(folder + "\\" + customPallette.Name + ".edp",  FileMode.Create);
			}
			catch
			{
				theFileStream=null;
				// If the folder or the file cannot be opened, a message keyed SID_SAVE_CUSTOM is
				// shown and nothing is written.
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this,"SID_SAVE_CUSTOM");
			}
			if(theFileStream!=null)
			{
				sf=new SoapFormatter();
				// The Simple assembly format writes type references without assembly version
				// details, so the saved file does not tie the types to exact assembly versions.
				sf.AssemblyFormat=FormatterAssemblyStyle.Simple;
				sf.Serialize(theFileStream, customPallette);
				theFileStream.Close();
			}
		}
		#endregion
	}
}
