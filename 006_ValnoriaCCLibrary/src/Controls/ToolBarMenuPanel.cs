/*
 * Shows toolbar buttons as a drop-down menu. Each row draws a button's icon and text over a
 * gradient background, the row under the pointer is highlighted, and a left click raises
 * menuItemClick with the button's index and text. Rows and buttons run in opposite orders: row x
 * shows button _buttons.Count-1-x. The constructor sizes the panel from the widest text, and
 * OnPaint re-lays the rows through ReCalculate before drawing, using the blend, pens and formatter
 * that CreateDrawingObjects must already have built. The panel closes by disposing itself after a
 * click, when the pointer leaves or moves outside, when it loses focus, or on Escape, which an
 * application message filter catches.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Valnoria.CCLibrary.Common;
using Valnoria.CCLibrary.Win32;

#region ToolBarMenuPanel Class Definition

namespace Valnoria.CCLibrary.Controls 
{
    /// <summary>
    /// Summary description for ToolBarMenuPanel.
    /// </summary>
    public class ToolBarMenuPanel : System.Windows.Forms.Panel, IMessageFilter
    {
        #region Field Declarations

        /// <summary>
        /// Null-checked before it is raised, so a subscriber is optional; the index passed is the
        /// button's position in _buttons, not the row number.
        /// </summary>
        public event MenuItemClick menuItemClick;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// One boxed Rectangle per row, in the reverse order of _buttons.
        /// </summary>
        protected System.Collections.ArrayList _drawRects;
		protected ToolBarButtonCollection _buttons;

		/// <summary>
		/// -1 means no row is highlighted; any other value is an index into _drawRects.
		/// </summary>
		protected int _highlightRow;
        /// <summary>
        /// Layout cursor shared by the constructor and ReCalculate; the constructor starts starty
        /// at top, while ReCalculate starts it at 0.
        /// </summary>
        private int startx;
        private int starty;
		private ToolBar parent;
    
        /// <summary>
        /// Gradient colours are read on every paint, so their setters need only Invalidate.
        /// </summary>
        protected Color _backgroundGradientColor1;
        protected Color _backgroundGradientColor2;
        protected Color _menuitemGradientColor1;
        protected Color _menuitemGradientColor2;
        protected Color _menuitemBorderColor;
        protected Color _borderColor;

        /// <summary>
        /// Built by CreateDrawingObjects; each pen keeps the colour that was current when it was
        /// made.
        /// </summary>
        private Blend blend;
        private System.Drawing.Pen borderPen;
        private System.Drawing.Pen menuitemBorderPen;
        private LinearGradientBrush menuBackgroundBrush;
        private LinearGradientBrush menuitemBackgroundBrush;
        private StringFormat stringFormatter;

        #endregion Field Declarations

        #region Properties

        [Category("Valnoria Properties")]
        [DefaultValue(typeof(Color), "Color.White")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Color BackgroundGradientColor1
        {
            get{
                return _backgroundGradientColor1;
            }
            set{ 
                this._backgroundGradientColor1 = value;
                this.Invalidate();
            }
        }

        [Category("Valnoria Properties")]
        [DefaultValue(typeof(Color), "Color.White")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Color BackgroundGradientColor2
        {
            get{
                return _backgroundGradientColor2;
            }
            set{ 
                this._backgroundGradientColor2 = value;
                this.Invalidate();
            }
        }

        [Category("Valnoria Properties")]
        [DefaultValue(typeof(Color), "Color.White")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Color MenuitemGradientColor1
        {
            get{
                return _menuitemGradientColor1;
            }
            set{ 
                this._menuitemGradientColor1 = value;
                this.Invalidate();
            }
        }

        [Category("Valnoria Properties")]
        [DefaultValue(typeof(Color), "Color.White")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Color MenuitemGradientColor2
        {
            get{
                return _menuitemGradientColor2;
            }
            set{ 
                this._menuitemGradientColor2 = value;
                this.Invalidate();
            }
        }

        [Category("Valnoria Properties")]
        [DefaultValue(typeof(Color), "Color.White")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Color MenuitemBorderColor
        {
            get{
                return _menuitemBorderColor;
            }
            set{ 
                this._menuitemBorderColor = value;
                // The existing pen keeps its old colour, so it is rebuilt before repainting;
                // Invalidate alone would redraw the border in the old colour.
                this.CreateDrawingObjects();
                this.Invalidate();
            }
        }

        [Category("Valnoria Properties")]
        [DefaultValue(typeof(Color), "Color.White")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Color BorderColor
        {
            get{
                return _borderColor;
            }
            set{ 
                this._borderColor = value;
                this.CreateDrawingObjects();
                this.Invalidate();
            }
        }
        #endregion Properties

        #region Construtors

        /// <summary>
        /// Designer constructor: it sets no parent, builds no rows, keeps the default Font and
        /// registers no Escape filter.
        /// </summary>
        public ToolBarMenuPanel(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            _buttons = new ToolBarButtonCollection();
            _drawRects = new System.Collections.ArrayList();
            this._highlightRow = -1;
            CreateDrawingObjects();
        }

        /// <summary>
        /// Only the count of _storedRectangles is used, and it must not exceed buttons.Count,
        /// because the indexes Count-1-i have to stay at 0 or above.
        /// </summary>
        public ToolBarMenuPanel(
          ToolBarButtonCollection buttons,
		  ToolBar Parent,
          int top,
          System.Collections.ArrayList _storedRectangles) 
        {
            InitializeComponent();

			// Initialize Local Variables
			_buttons = new ToolBarButtonCollection();
			this.startx = 0;
			this.starty = top;
			_drawRects = new System.Collections.ArrayList();
            parent = Parent;
            // Copies the parent's font family, size and style into a new Font that this panel
            // owns.
            this.Font = new Font(parent.Font.FontFamily, parent.Font.Size, parent.Font.Style);
            // Create the Appropriate Drawing Rectangles
            Rectangle rect;
            int maxwidth=0;
            int width;
			_buttons = buttons;
			for (int x=0; x<_buttons.Count; x++) 
			{
				_buttons[x].ButtonStyle = buttons[x].ButtonStyle;
			}
            //Get the max width of all texts
            for (int i=0; i<_storedRectangles.Count; i++)
            {
                // Measures one button per stored rectangle, starting from the last button, and
                // keeps the widest text.
                Size size = Valnoria.CCLibrary.Common.TextUtil.GetTextSize(this.CreateGraphics(), buttons[buttons.Count - 1 - i].Text,this.Font, this.Size);
                width = size.Width;
                if (width > maxwidth) maxwidth=width;
            }

            // Example: a widest text of 120 pixels gives a Width of 170; the loop below rebuilds
            // Height from 0.
            this.Width=maxwidth+50;
            this.Height=0;
			// Example with top 0 and buttons A Standard, B Seperator, C Standard: A gets y 0 and
			// height 16, B gets y 18 and height 2, C gets y 22 and height 16. Height becomes
			// 18+8+18 = 44, because a separator adds 8 to Height but moves the next row down by
			// only 4.
			for (int i=_storedRectangles.Count-1; i>=0; i--) 
			{
				if (_buttons[_buttons.Count - 1 - i].ButtonStyle == ButtonType.Standard) 
				{
                    rect = new Rectangle(startx, starty, this.Width, 16);//16
                    starty = starty + 18;
                    this.Height = this.Height + 18;
				} 
				else 
				{
                    rect = new Rectangle(startx, starty, this.Width, 2);//2
                    starty = starty + 4;
                    this.Height = this.Height + 8;
				}
                this._drawRects.Add(rect);
            }

            this._highlightRow = -1;
            // Must run before the first paint, which uses blend, both pens and stringFormatter.
            CreateDrawingObjects();

            // Set Up Message Loop
            Application.AddMessageFilter(this);
        }

        #endregion Constructors

        #region Destructors

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // Only explicit disposal removes the filter; until then the application keeps
                // passing messages to PreFilterMessage.
                Application.RemoveMessageFilter(this);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion Destructors

        #region Event Handlers

        protected override void OnMouseMove(MouseEventArgs e) 
        {
            Point p = new Point(e.X, e.Y);
            // A pointer position outside the client area disposes the panel, which closes the
            // menu.
            if (this.ClientRectangle.Contains(p)) 
            {
                // Repainting the whole panel erases the previous highlight.
                this.Invalidate();

                for (int x=0; x < this._drawRects.Count; x++ ) 
                {
                    Rectangle rect = (Rectangle)_drawRects[x];
                    if (rect.Contains(p)) 
                    {
                        this._highlightRow = x;
                        this.Invalidate(rect);
                        // Returning here skips base.OnMouseMove once a row has been found.
                        return;
                    }
                }

                // When the pointer is between rows or below the last one, no row is highlighted.
                this._highlightRow = -1;
            } 
            else 
            {
                this.Dispose();
            }
            base.OnMouseMove(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            // Every rectangle is rewritten here, so the first paint replaces the positions set by
            // the constructor.
            ReCalculate();

            Rectangle rect;
            int x;

            Rectangle menuContainer = this.ClientRectangle;
            // Vertical gradient (90 degrees) across the whole client area, shaped by blend.
            menuBackgroundBrush = new LinearGradientBrush(
                menuContainer,
                this.BackgroundGradientColor1,
                this.BackgroundGradientColor2,
                90,true);

            menuBackgroundBrush.Blend = this.blend;

            e.Graphics.FillRectangle(this.menuBackgroundBrush, 
                menuContainer.X, menuContainer.Y,
                menuContainer.Width-2, menuContainer.Height);
            
            for (x=0; x < this._drawRects.Count; x++ ) 
            {
                rect = (Rectangle)_drawRects[x];
				// Only Standard rows are drawn; a separator row shows just the panel background.
				if (_buttons[_buttons.Count - 1 - x].ButtonStyle == ButtonType.Standard) 
				{
					if (x == this._highlightRow) 
					{
						// The highlighted row gets its own gradient and a border; other rows get
						// only their icon and text.
						this.menuitemBackgroundBrush = new LinearGradientBrush(
							rect,
							this.MenuitemGradientColor1,
							this.MenuitemGradientColor2, 
							90, true);

						this.menuitemBackgroundBrush.Blend = this.blend;

						e.Graphics.FillRectangle(this.menuitemBackgroundBrush,
							rect.X, rect.Y, rect.Width-4, rect.Height);

						// A button without an Image is drawn without an icon here and in the
						// unhighlighted branch below.
						if (_buttons[_buttons.Count - 1 - x].Image != null)
							e.Graphics.DrawImage(_buttons[_buttons.Count - 1 - x].Image, rect.X+2, rect.Y+1,16,16);
						// Text starts 16 pixels in, after the 16x16 icon, and is centred with
						// integer division: top 20, height 18 and font height 13 give y = 20+9-6 =
						// 23.
						e.Graphics.DrawString(
							_buttons[_buttons.Count - 1 - x].Text,
							this.Font,
							new System.Drawing.SolidBrush(Color.FromKnownColor(KnownColor.ControlText)),
							rect.Left+16,
							rect.Top+rect.Height/2-this.Font.Height/2,
							this.stringFormatter);

						e.Graphics.DrawRectangle(this.menuitemBorderPen, 
							rect.X, rect.Y,
							rect.Width-4, rect.Height);
					} 
					else 
					{
						if (_buttons[_buttons.Count - 1 - x].Image != null)
							e.Graphics.DrawImage(_buttons[_buttons.Count - 1 - x].Image, rect.X+2, rect.Y+1,16,16);
						e.Graphics.DrawString(
							_buttons[_buttons.Count - 1 - x].Text,
							this.Font,
							new System.Drawing.SolidBrush(Color.FromKnownColor(KnownColor.ControlText)),
							rect.Left + 16,
							rect.Top + rect.Height / 2 - this.Font.Height / 2,
							this.stringFormatter);
					}
				}
            }
            // The outer border is inset by one pixel and drawn Width-4 wide and Height-2 tall.
            e.Graphics.DrawRectangle(this.borderPen, 
                menuContainer.X+1, menuContainer.Y+1,
                this.Width-4, this.Height-2);
        }

        protected override void OnMouseUp(MouseEventArgs e) 
        {
            Point p = new Point(e.X, e.Y);
            // Only releases of the left button select a row.
            if (e.Button == MouseButtons.Left) 
            {
                Rectangle rect;
                for (int x=0; x < this._drawRects.Count; x++ ) 
                {
                    rect = (Rectangle)_drawRects[x];
                    if (rect.Contains(p)) 
                    {
                        // The row index maps back to a button, so with 3 buttons a click on row 0
                        // reports index 2. ButtonStyle is not checked, so a click on a separator
                        // row reports too.
                        if (menuItemClick != null)
                            menuItemClick(_buttons.Count - 1 - x, _buttons[_buttons.Count - 1 - x].Text);
                        this.Dispose();
                    }
                }
            }

            base.OnMouseUp(e);
        }

        protected override void OnLeave(EventArgs e) 
        {
            // Losing focus closes the menu by disposing the panel.
            this.Dispose();
            base.OnLeave(e);
        }

        protected override void OnMouseLeave(EventArgs e) 
        {
            // The pointer leaving the panel closes the menu.
            this.Dispose();
            base.OnMouseLeave(e);
        }
        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Turns on custom double-buffered drawing with no separate background erase, so OnPaint
        /// paints everything.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Example with buttons A Standard, B Seperator, C Standard: _drawRects[2] (A) becomes
        /// (2,2) with height 18, [1] (B) becomes (2,20) with height 2, and [0] (C) becomes (2,24)
        /// with height 18. The highest index is the top row.
        /// </summary>
        private void ReCalculate() 
        {
            this.startx = 0;
            this.starty = 0;

            for (int x=this._drawRects.Count-1; x>=0; x--) 
            {
				if (_buttons[_buttons.Count - 1 - x].ButtonStyle == ButtonType.Standard) 
				{
					this._drawRects[x] = 
						new Rectangle(startx+2, starty+2, this.Width, 18);
					starty = starty + 18;
				} 
				else 
				{
					this._drawRects[x] = 
						new Rectangle(startx+2, starty+2, this.Width, 2);//2
					starty = starty + 4;
				}
            }
        }
        private void CreateDrawingObjects()
        {
            // Blend factors 0, 0.008 and 1 at positions 0, 0.32 and 1 keep the gradient almost at
            // its first colour for the top 32 percent, then shift it to the second.
            float[] relativeIntensities = {   0.0f, 0.008f, 
                                                  1.0f };

            float[] relativePositions = {     0.0f, 0.320f, 
                                                  1.0f };

            this.blend = new Blend();
            this.blend.Factors = relativeIntensities;
            this.blend.Positions = relativePositions;

            this.menuitemBorderPen = new Pen(MenuitemBorderColor, 1);
            this.borderPen = new Pen(BorderColor, 1);

            this.stringFormatter = new StringFormat();
            this.stringFormatter.Alignment = StringAlignment.Near;
        }
        #endregion Private Methods

        #region IMessageFilter Member Functions

        /// <summary>
        /// Sees every message the application loop dispatches; only a WM_KEYDOWN that carries
        /// VK_ESCAPE triggers any action.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == (int)Msgs.WM_KEYDOWN) 
            {
                if((int)m.WParam == (int)VirtualKeys.VK_ESCAPE) 
                {
                    // Disposes the panel, which also removes this filter from Application.
                    this.Dispose();
                    return(false);
                }
            }
            // Returning false lets every message reach its target, the Escape key press included.
            return(false);
        }
        #endregion   IMessageFilter Member Functions
    }
}
#endregion ToolBarMenuPanel Class Definition
