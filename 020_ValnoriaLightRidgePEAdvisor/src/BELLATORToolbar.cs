/*
 * Shows an always-on-top window holding one themed toolbar with eight buttons: save, print, copy,
 * paste, delete, clear filter, arrange columns and export. Every button shows its image and its
 * text, and draws its icon from one image list that is loaded from the form's resources. Each
 * button carries a "SID_" tag, and so does the form itself. Copy is bound to Ctrl+C and paste to
 * Ctrl+V.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Valnoria.Utils; 
using Syncfusion.Windows.Forms.Tools;

namespace Valnoria.LightRidge.PEAdvisor
{
    public class BELLATORToolbar : System.Windows.Forms.Form
    {
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemCopy;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemClear;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemDelete;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemArrangeCols;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemExport;
        /// <summary>
        /// Holds the 16x16 button icons, picked by each item's ImageIndex. Arrange columns uses
        /// index 7 and export uses index 6, so the icon order in the list does not match the button
        /// order on the toolbar.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Owns imageList1, which is created with this container, so disposing the container in
        /// Dispose also releases the icons.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public BELLATORToolbar()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
   this.components = new System.ComponentModel.Container();
   System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( BELLATORToolbar ) );
   this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
   this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.imageList1 = new System.Windows.Forms.ImageList( this.components );
   this.barItemPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.barItemCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.barItemPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.barItemDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.barItemClear = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.barItemArrangeCols = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.barItemExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
   this.SuspendLayout();
   // 
   // xpToolBar1
   // 
   this.xpToolBar1.Bar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar( null, "", Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomize | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible, null, null );
   this.xpToolBar1.Items.AddRange( new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
        this.barItemSave,
        this.barItemPrint,
        this.barItemCopy,
        this.barItemPaste,
        this.barItemDelete,
        this.barItemClear,
        this.barItemArrangeCols,
        this.barItemExport} );
   this.xpToolBar1.Location = new System.Drawing.Point( 8, 24 );
   this.xpToolBar1.Name = "xpToolBar1";
   this.xpToolBar1.Size = new System.Drawing.Size( 702, 31 );
   this.xpToolBar1.TabIndex = 0;
   this.xpToolBar1.Text = "xpToolBar1";
   this.xpToolBar1.ThemesEnabled = true;
   this.xpToolBar1.Click += new System.EventHandler( this.xpToolBar1_Click );
   // 
   // barItemSave
   // 
   this.barItemSave.CategoryIndex = -1;
   this.barItemSave.ID = "Save";
   this.barItemSave.ImageIndex = 0;
   this.barItemSave.ImageList = this.imageList1;
   this.barItemSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemSave.Tag = "SID_SAVE";
   this.barItemSave.Tooltip = "Click here to save";
   // 
   // imageList1
   // 
   this.imageList1.ImageSize = new System.Drawing.Size( 16, 16 );
   this.imageList1.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "imageList1.ImageStream" ) ) );
   this.imageList1.TransparentColor = System.Drawing.SystemColors.Desktop;
   // 
   // barItemPrint
   // 
   this.barItemPrint.CategoryIndex = -1;
   this.barItemPrint.ID = "Print";
   this.barItemPrint.ImageIndex = 1;
   this.barItemPrint.ImageList = this.imageList1;
   this.barItemPrint.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemPrint.Tag = "SID_PRINT";
   this.barItemPrint.Tooltip = "Click here to print.";
   // 
   // barItemCopy
   // 
   this.barItemCopy.CategoryIndex = -1;
   this.barItemCopy.ID = "Copy";
   this.barItemCopy.ImageIndex = 2;
   this.barItemCopy.ImageList = this.imageList1;
   this.barItemCopy.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
   this.barItemCopy.Tag = "SID_COPY";
   this.barItemCopy.Tooltip = "Click here to copy a row or the selection";
   // 
   // barItemPaste
   // 
   this.barItemPaste.CategoryIndex = -1;
   this.barItemPaste.ID = "Paste";
   this.barItemPaste.ImageIndex = 3;
   this.barItemPaste.ImageList = this.imageList1;
   this.barItemPaste.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
   this.barItemPaste.Tag = "SID_PASTE";
   this.barItemPaste.Tooltip = "Click here to paste a row or the selection";
   // 
   // barItemDelete
   // 
   this.barItemDelete.CategoryIndex = -1;
   this.barItemDelete.ID = "Delete";
   this.barItemDelete.ImageIndex = 4;
   this.barItemDelete.ImageList = this.imageList1;
   this.barItemDelete.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemDelete.Tag = "SID_DEL";
   this.barItemDelete.Tooltip = "Click here to delete the row.";
   // 
   // barItemClear
   // 
   this.barItemClear.CategoryIndex = -1;
   this.barItemClear.ID = "Clear Filter";
   this.barItemClear.ImageIndex = 5;
   this.barItemClear.ImageList = this.imageList1;
   this.barItemClear.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemClear.Tag = "SID_CLEAR_FILTER";
   this.barItemClear.Tooltip = "Click here to clear the filter criteria specified.";
   // 
   // barItemArrangeCols
   // 
   this.barItemArrangeCols.CategoryIndex = -1;
   this.barItemArrangeCols.ID = "Arrange columns";
   this.barItemArrangeCols.ImageIndex = 7;
   this.barItemArrangeCols.ImageList = this.imageList1;
   this.barItemArrangeCols.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemArrangeCols.Tag = "SID_ARRANGECOLS";
   this.barItemArrangeCols.Tooltip = "Click here to specify the columns";
   // 
   // barItemExport
   // 
   this.barItemExport.CategoryIndex = -1;
   this.barItemExport.ID = "Export";
   this.barItemExport.ImageIndex = 6;
   this.barItemExport.ImageList = this.imageList1;
   this.barItemExport.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
   this.barItemExport.Tag = "SID_EXPORT";
   this.barItemExport.Tooltip = "Click here to export the data";
   // 
   // BELLATORToolbar
   // 
   this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
   this.BackColor = System.Drawing.Color.Silver;
   this.ClientSize = new System.Drawing.Size( 704, 350 );
   this.Controls.Add( this.xpToolBar1 );
   this.Name = "BELLATORToolbar";
   this.Tag = "SID_LRRTOOLBAR";
   this.TopMost = true;
   this.Load += new System.EventHandler( this.BELLATORToolbar_Load );
   this.ResumeLayout( false );

        }
        #endregion

        private void xpToolBar1_Click(object sender, System.EventArgs e)
        {

        }

        private void BELLATORToolbar_Load(object sender, System.EventArgs e)
        {

        }
    }
}
