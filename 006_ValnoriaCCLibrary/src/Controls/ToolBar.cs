/*
 * Draws a custom strip of buttons with vertical gradient backgrounds, and moves the buttons that
 * no longer fit into a popup panel opened from a ">>" hot spot at the right edge. Initialize fills
 * Buttons and a list of draw rectangles that share indexes with it. OnPaint recomputes those
 * rectangles through ReCalculate and paints them. The mouse handlers hit-test the same rectangles
 * to highlight buttons and raise the click event. OnResize moves rectangles between the shown list
 * and the stored list, and the popup receives the stored list. Initialize, or one of the two
 * border color setters, must run before the first paint, because they build the pens, blend and
 * string format that OnPaint uses.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.IO;
using Valnoria.CCLibrary.Common;

namespace Valnoria.CCLibrary.Controls
{
	/// <summary>
	/// Implements IMessageFilter through PreFilterMessage, but nothing shown here registers the
	/// filter with the application.
	/// </summary>
	public class ToolBar : ContainerControl, IMessageFilter
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Raised with a button index and its text, both when a shown button is left-clicked and
		/// when the popup panel reports a menu item click.
		/// </summary>
		public event ToolbarButtonClick toobarButtonClick;

		//declarations
		#region declarations
		protected ArrayList _drawRectangles;
		/// <summary>
		/// Backing store for Buttons. For a shown button, entry i here is assumed to match entry i
		/// of _drawRectangles, so the two lists must be changed together.
		/// </summary>
		protected ToolBarButtonCollection _toolbarButtons;
		/// <summary>
		/// Receives buttons hidden by a shrinking resize, starting from the last button, so the
		/// rightmost hidden button comes first.
		/// </summary>
		protected ToolBarButtonCollection _storedToolBarButtons;
		/// <summary>
		/// Rectangles of hidden buttons, kept in the same order as _storedToolBarButtons and handed
		/// to the popup panel. A non-empty list is what makes OnPaint draw the "&gt;&gt;" marker.
		/// </summary>
		protected ArrayList _storedRectangles;
		/// <summary>
		/// Index of the hovered shown button, or -1 for none. Hovering the hot spot sets it past
		/// the end of the list so that no button is painted as highlighted.
		/// </summary>
		protected int _highlightButton;
		protected int _lastShownButtonIndex = -1;
		/// <summary>
		/// Width recorded after the last layout change. OnResize compares the current Width with it
		/// to choose between the shrink path and the grow path. It starts at 0, so the first resize
		/// takes the grow path.
		/// </summary>
		protected float _previousToolBarWidth;
		/// <summary>
		/// Estimated width used by the shown buttons. The shrink path sets it and the grow path
		/// adds each restored button's width to it.
		/// </summary>
		protected float _shownToolBarWidth;
		/// <summary>
		/// Hit area of the "&gt;&gt;" overflow marker. It stays empty until OnResize places it at
		/// the right edge.
		/// </summary>
		protected System.Drawing.Rectangle _hotSpot;
		protected bool _highlightHotSpot;
		/// <summary>
		/// Open overflow panel, or null when none is open. The Disposed handler sets it back to
		/// null.
		/// </summary>
		protected ToolBarMenuPanel _toolBarPanelMenu;
		/// <summary>
		/// Set while the hot spot is treated as pressed. It is set on a popup click and by
		/// OnMouseLeave or OnLeave while a popup is open, and cleared on most other mouse actions.
		/// </summary>
		protected bool _hotSpotClicked;
		#endregion

		//Colors
		#region properties
		protected Color _backgroundGradientColor1;
		protected Color _backgroundGradientColor2;


		protected Color _toolbarButtonGradientColor1;
		protected Color _toolbarButtonGradientColor2;
		protected Color _toolbarButtonBorderColor;

		protected Color _menuitemGradientColor1;
		protected Color _menuitemGradientColor2;
		protected Color _menuitemBorderColor;
		protected Color _borderColor;

		protected Color _toolbarMenuGradientColor1;
		protected Color _toolbarMenuGradientColor2;

		#endregion


		/// <summary>
		/// Shared blend applied to both gradient brushes each paint. It is rebuilt by
		/// CreateDrawingObjects.
		/// </summary>
		private Blend blend;
		private LinearGradientBrush toolbarBackgroundBrush;
		private LinearGradientBrush buttonBackgroundBrush;

		private Pen toolbarButtonBorderPen;
		private Pen toolbarBorderPen;

		private StringFormat stringFormatter;

		/// <summary>
		/// Running x position while Initialize and ReCalculate lay out buttons from the left.
		/// starty stays 0 throughout.
		/// </summary>
		private int startx;
		private int starty;

		/// <summary>
		/// Designer constructor. It registers the control with the container, and
		/// InitializeComponent supplies the empty Buttons collection and the paint styles. Unlike
		/// the parameterless constructor, it sets no Dock, cursor or _highlightButton, so
		/// _highlightButton stays at 0.
		/// </summary>
		public ToolBar(System.ComponentModel.IContainer container)
		{
			container.Add(this);

			InitializeComponent();

			_drawRectangles = new ArrayList();
			_storedRectangles = new ArrayList();
			_lastShownButtonIndex = -1;
			_hotSpot = new Rectangle(0, 0, 0, 0);
			_highlightHotSpot = false;
			_storedToolBarButtons = new ToolBarButtonCollection();
			_hotSpotClicked = false;
			this.Parent = this.Parent;
		}

		public ToolBar()
		{

			// Docked to the top of the parent and made non-selectable, so clicks do not move
			// keyboard focus onto the toolbar.
			this.Dock = DockStyle.Top;
			this.Cursor = Cursors.Arrow;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, false);
			Buttons = new ToolBarButtonCollection();
			InitializeComponent();
			_drawRectangles = new ArrayList();
			_storedRectangles = new ArrayList();
			_lastShownButtonIndex = -1;
			_hotSpot = new Rectangle(0, 0, 0, 0);
			_highlightHotSpot = false;
			_storedToolBarButtons = new ToolBarButtonCollection();
			_hotSpotClicked = false;
			_highlightButton = -1;
		}

		#region get and set properties

		[DefaultValue(typeof(Color), "Color.White"), Category("Valnoria Properties"), Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackgroundGradientColor1
		{
			get
			{
				return _backgroundGradientColor1;
			}
			set
			{
				_backgroundGradientColor1 = value;
				// Gradient brushes are created inside OnPaint, so invalidating is enough to apply
				// the new color.
				this.Invalidate();
			}
		}

		[DefaultValue(typeof(Color), "Color.White"), Category("Valnoria Properties"), Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackgroundGradientColor2
		{
			get
			{
				return _backgroundGradientColor2;
			}
			set
			{
				_backgroundGradientColor2 = value;
				this.Invalidate();
			}
		}
		[Category("Valnoria Properties"), Browsable(true),DefaultValue(typeof(Color),"Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ToolbarButtonGradientColor1
		{
			get
			{
				return _toolbarButtonGradientColor1;
			}
			set
			{
				_toolbarButtonGradientColor1 = value;
				// Used for the highlighted button's fill and the hot spot fill, through
				// buttonBackgroundBrush.
				this.Invalidate();
			}
		}
		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ToolbarButtonGradientColor2
		{
			get
			{
				return _toolbarButtonGradientColor2;
			}
			set
			{
				_toolbarButtonGradientColor2 = value;
				this.Invalidate();
			}
		}

		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ToolbarMenuGradientColor1
		{
			get
			{
				return _toolbarMenuGradientColor1;
			}
			set
			{
				_toolbarMenuGradientColor1 = value;
				// Menu colors are copied into the popup only when it is created in
				// SetToolBarMenuColors, so a change made while a popup is open shows the next time
				// one is built.
				this.Invalidate();
			}
		}

		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ToolbarMenuGradientColor2
		{
			get
			{
				return _toolbarMenuGradientColor2;
			}
			set
			{
				_toolbarMenuGradientColor2 = value;
				this.Invalidate();
			}
		}

		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ToolbarButtonBorderColor
		{
			get
			{
				return _toolbarButtonBorderColor;
			}
			set
			{
				_toolbarButtonBorderColor = value;
				// The border pen is cached, so it must be rebuilt before the repaint or the old
				// color would still be drawn.
				CreateDrawingObjects();
				this.Invalidate();
			}
		}
		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color MenuitemGradientColor1
		{
			get
			{
				return _menuitemGradientColor1;
			}
			set
			{
				_menuitemGradientColor1 = (value);
				this.Invalidate();
			}
		}

		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color MenuitemGradientColor2
		{
			get
			{
				return _menuitemGradientColor2;
			}
			set
			{
				_menuitemGradientColor2 = (value);
				this.Invalidate();
			}
		}
		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color MenuitemBorderColor
		{
			get
			{
				return _menuitemBorderColor;
			}
			set
			{
				_menuitemBorderColor = (value);
				this.Invalidate();
			}
		}
		[Category("Valnoria Properties"), Browsable(true), DefaultValue(typeof(Color), "Color.White")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor = (value);
				// Also copied to the popup panel by SetToolBarMenuColors, besides rebuilding the
				// 2-pixel toolbar border pen.
				CreateDrawingObjects();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Get / Set toolbar Buttons
		/// </summary>
		[Category("Valnoria Properties"), Browsable(false)]
		public ToolBarButtonCollection Buttons
		{
			get
			{
				return _toolbarButtons;
			}
			set
			{
				// Replacing the collection does not rebuild _drawRectangles. Layout only follows
				// the buttons after one of the Initialize overloads runs.
				_toolbarButtons = value;
			}
		}
		#endregion


		#region overriden methods

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_toolBarPanelMenu != null)
			{
				// While the popup's IsAccessible flag is set, only the base painting is done and
				// the custom drawing is skipped.
				if (_toolBarPanelMenu.IsAccessible)
				{
					return;
				}
			}
			// Re-measures every shown button first, so the rectangles track the current font and
			// height before anything is drawn.
			ReCalculate();
			Rectangle tbR = this.ClientRectangle;
			// Angle 90 gives a top-to-bottom gradient over the whole client area. Both brushes are
			// disposed at the end of the method.
			toolbarBackgroundBrush = new LinearGradientBrush(tbR, BackgroundGradientColor1, BackgroundGradientColor2, 90f, true);
			toolbarBackgroundBrush.Blend = blend;
			e.Graphics.FillRectangle(toolbarBackgroundBrush, tbR);
			e.Graphics.DrawRectangle(toolbarBorderPen, tbR);
			int i = 0;
			buttonBackgroundBrush = new LinearGradientBrush(tbR, ToolbarButtonGradientColor1, ToolbarButtonGradientColor2, 90f, true);
			buttonBackgroundBrush.Blend = blend;
			if (_drawRectangles != null)
			{
				// Iterates the shown rectangles rather than Buttons. Buttons are hidden from the
				// end of the list, so index i still names the same button in both collections.
				for (i = 0; i < _drawRectangles.Count; i++)
				{
					ToolBarButton tb = Buttons[i];
					Rectangle r = (Rectangle)_drawRectangles[i];
					if (tb.Enabled == true)
					{
						if (tb.ButtonStyle == ButtonType.Standard)
						{
							if (i == _highlightButton)
							{
								// The highlight fill and border are 4 pixels wider than the layout
								// rectangle.
								e.Graphics.FillRectangle(buttonBackgroundBrush, r.Left, r.Top, r.Width + 4, r.Height);
								if (tb.Image != null)
								{
									e.Graphics.DrawImage(tb.Image, r.Left + 2, r.Top + 1, 16, 16);
								}
								// Text starts 16 pixels right of the rectangle and is centred
								// vertically. For example, r.Top 2, r.Height 24 and font height 13
								// give y = 2 + 12 - 6 = 8.
								e.Graphics.DrawString(tb.Text, this.Font, SystemBrushes.ControlText, r.Left + 16, r.Top + (r.Height / 2) - (this.Font.Height / 2), stringFormatter);
								e.Graphics.DrawRectangle(toolbarButtonBorderPen, r.Left, r.Top, r.Width + 4, r.Height);
							}
							else
							{
								if (tb.Image != null)
								{
									e.Graphics.DrawImage(tb.Image, r.Left + 2, r.Top + 1, 16, 16);
								}
								e.Graphics.DrawString(tb.Text, Font, SystemBrushes.ControlText, r.Left + 16, r.Top + (r.Height / 2) - (Font.Height / 2), stringFormatter);
							}
							// Runs once for each enabled standard button while anything is hidden.
							// It draws at the same fixed spot each time, so the repeats overlap.
							if (_storedRectangles.Count != 0)
							{
								if (_highlightHotSpot == true)
								{
									e.Graphics.FillRectangle(buttonBackgroundBrush, _hotSpot);
									// The hot spot rectangle is Height + 10 tall, so subtracting
									// 14 makes the border Height - 4. For example, a 28-pixel
									// toolbar gives a 24-pixel border.
									e.Graphics.DrawRectangle(toolbarButtonBorderPen, _hotSpot.X, _hotSpot.Y, _hotSpot.Width, _hotSpot.Height - 14);
								}
								e.Graphics.DrawString(">>", this.Font, SystemBrushes.ControlText, this.Width - 20, this.Height / 2 - this.Font.Height / 2, stringFormatter);
							}
						}
						else
						{
							// Separators draw only a 2-pixel gray vertical line at the left edge
							// of their rectangle.
							using (Pen separatorPen = new Pen(Color.Gray, 2))
							{
								e.Graphics.DrawLine(separatorPen, r.Left, r.Top, r.Left, r.Top + r.Height);
							}
						}
					}
					else
					{
						// Disabled buttons get a light gray fill and darker text.
						e.Graphics.FillRectangle(Brushes.LightGray, r.Left, r.Top, r.Width + 4, r.Height);
						ImageAttributes ia = new ImageAttributes();
						ColorMatrix cm = new ColorMatrix();
						// Every output red, green and blue channel becomes one third of input R +
						// G + B, so the icon is drawn in gray. Alpha keeps the identity row.
						cm.Matrix00 = (float)0.333333343;
						cm.Matrix01 = (float)0.333333343;
						cm.Matrix02 = (float)0.333333343;
						cm.Matrix10 = (float)0.333333343;
						cm.Matrix11 = (float)0.333333343;
						cm.Matrix12 = (float)0.333333343;
						cm.Matrix20 = (float)0.333333343;
						cm.Matrix21 = (float)0.333333343;
						cm.Matrix22 = (float)0.333333343;
						ia.SetColorMatrix(cm);
						Rectangle iconRect = new Rectangle(r.Left + 2, r.Top + 1, 16, 16);
						if (tb.Image != null)
						{
							// Draws the 16 by 16 source region of the image through the gray color
							// matrix.
							e.Graphics.DrawImage(tb.Image, iconRect, 0, 0, 16, 16, GraphicsUnit.Pixel, ia);
						}
						e.Graphics.DrawString(tb.Text, this.Font, SystemBrushes.ControlDarkDark, r.Left + 16, r.Top + (r.Height / 2) - (this.Font.Height / 2), stringFormatter);
						ia.Dispose();
					}
				}
			}
			toolbarBackgroundBrush.Dispose();
			buttonBackgroundBrush.Dispose();
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Hit-test order is shown buttons first, then the hot spot. Otherwise highlights are
			// cleared and an open popup is closed once the pointer is outside it.
			Point pt = new Point(e.X, e.Y);
			if (_toolBarPanelMenu != null)
			{
				if (_toolBarPanelMenu.IsAccessible)
				{
					return;
				}
			}
			if (_drawRectangles != null)
			{
				for (int i = 0; i < _drawRectangles.Count; i++)
				{
					Rectangle r = (Rectangle)_drawRectangles[i];
					if (r.Contains(pt))
					{
						_highlightButton = i;
						_highlightHotSpot = false;
						_hotSpotClicked = false;
						this.Invalidate();
						// Returns early so that a button hover never reaches the popup-closing
						// branch below.
						return;
					}
				}
				_highlightButton = -1;
			}
			if (_hotSpot.Contains(pt))
			{
				if (_drawRectangles != null)
				{
					// Count + 2 can never equal a shown index, so no button is highlighted while
					// the hot spot is.
					_highlightButton = _drawRectangles.Count + 2;
				}
				_highlightHotSpot = true;
				this.Invalidate();
				return;
			}
			else
			{
				_highlightButton = -1;
				_highlightHotSpot = false;
				if (_toolBarPanelMenu != null)
				{
					if (!_toolBarPanelMenu.ClientRectangle.Contains(_toolBarPanelMenu.PointToClient(this.PointToScreen(pt))))
					{
						// Moving out of both the hot spot and the menu area closes the menu. The
						// point is converted to the menu's coordinates before it is tested
						// against the menu's own client rectangle.
						this.FindForm().Controls.Remove(_toolBarPanelMenu);
						// Disposing fires toolBarPanelMenu_Disposed, which sets the field to null
						// and resets the hot spot flags, so the next hot spot click takes the
						// first-open path.
						_toolBarPanelMenu.Dispose();
					}
				}
			}
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Only the left button acts. Right and middle releases are ignored.
			if (e.Button == MouseButtons.Left)
			{
				Point pt = new Point(e.X, e.Y);
				if (_drawRectangles != null)
				{
					for (int i = 0; i < _drawRectangles.Count; i++)
					{
						Rectangle r = (Rectangle)_drawRectangles[i];
						if (r.Contains(pt))
						{
							_hotSpotClicked = false;
							_highlightButton = -1;
							if (toobarButtonClick != null)
							{
								// The highlight is cleared and the control repaints even when the
								// button is disabled or nothing is subscribed. Only the event is
								// held back.
								if (Buttons[i].Enabled == true)
								{
									toobarButtonClick(i, this.Buttons[i].Text);
								}
							}
							this.Invalidate();
							return;
						}
					}
				}
				if (_hotSpot.Contains(pt))
				{
					_highlightHotSpot = false;
					_highlightButton = -1;
					// The popup is placed directly under the toolbar, with its right edge aligned
					// to the toolbar's right edge. For example, Left 0, Width 600 and a 180-wide
					// panel give Left 420.
					int menuTop = this.Top + this.Height;
					if (_toolBarPanelMenu == null)
					{
						_hotSpotClicked = true;
						// The panel receives the full Buttons collection together with the stored
						// rectangles of the hidden buttons.
						_toolBarPanelMenu = new ToolBarMenuPanel(this.Buttons, this, menuTop, _storedRectangles);
						_toolBarPanelMenu.Disposed += new EventHandler(toolBarPanelMenu_Disposed);
						_toolBarPanelMenu.menuItemClick += new MenuItemClick(toolBarPanelMenu_menuItemClick);
						_toolBarPanelMenu.Left = this.Left + this.Width - _toolBarPanelMenu.Width;
						_toolBarPanelMenu.Top = this.Top + this.Height;
						SetToolBarMenuColors(this, _toolBarPanelMenu);
						Form f = this.FindForm();
						f.Controls.Add(_toolBarPanelMenu);
						// Only the first-open path gives the new panel focus.
						_toolBarPanelMenu.Focus();
					}
					else
					{
						// When a panel already exists, it is taken off the form and a new one is
						// built and added in its place. No Focus call is made on this path.
						Form form = this.FindForm();
						if (form.Contains(_toolBarPanelMenu))
						{
							form.Controls.Remove(_toolBarPanelMenu);
						}
						_toolBarPanelMenu = new ToolBarMenuPanel(this.Buttons, this, menuTop, _storedRectangles);
						_toolBarPanelMenu.Disposed += new EventHandler(toolBarPanelMenu_Disposed);
						_toolBarPanelMenu.menuItemClick += new MenuItemClick(toolBarPanelMenu_menuItemClick);
						_toolBarPanelMenu.Left = this.Left + this.Width - _toolBarPanelMenu.Width;
						_toolBarPanelMenu.Top = this.Top + this.Height;
						SetToolBarMenuColors(this, _toolBarPanelMenu);
						form.Controls.Add(_toolBarPanelMenu);
					}
					this.Invalidate();
					_hotSpotClicked = false;
					return;
				}
				else if (_toolBarPanelMenu != null)
				{
					// A left click elsewhere on the toolbar while a popup exists removes the popup
					// from the form. The field is not cleared here, because the panel is not
					// disposed.
					Form f = this.FindForm();
					if (f.Contains(_toolBarPanelMenu))
					{
						f.Controls.Remove(_toolBarPanelMenu);
					}
					_hotSpotClicked = false;
					_highlightButton = -1;
					this.Invalidate();
				}
			}
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			// Receiving focus clears the button highlight and pressed state but keeps the hot spot
			// highlight.
			_hotSpotClicked = false;
			_highlightButton = -1;
			this.Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			_highlightButton = -1;
			// While a popup is open, leaving the toolbar keeps the hot spot shown as highlighted
			// and pressed, so the marker stays lit as the pointer moves into the popup.
			if (_toolBarPanelMenu == null)
			{
				_highlightHotSpot = false;
				_hotSpotClicked = false;
			}
			else if (_toolBarPanelMenu != null)
			{
				_highlightHotSpot = true;
				_hotSpotClicked = true;
				this.Invalidate();
			}
			this.Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			// Same rule as OnMouseLeave, applied when focus leaves the control.
			if (_toolBarPanelMenu != null)
			{
				_highlightHotSpot = true;
				_hotSpotClicked = true;
				this.Invalidate();
			}
			else if (_toolBarPanelMenu == null)
			{
				_highlightHotSpot = false;
				_hotSpotClicked = false;
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}

		protected override void OnResize(System.EventArgs e)
		{
			try
			{
				int usedWidth = 0;
				this.SuspendLayout();
				// Any open popup is closed on resize. Its Disposed handler then resets the field
				// to null.
				if (_toolBarPanelMenu != null)
				{
					this.Parent.Controls.Remove(_toolBarPanelMenu);
					_toolBarPanelMenu.Dispose();
				}
				// Shrink path. It accumulates each shown width plus an 8-pixel gap and reserves 25
				// pixels for the hot spot. For example, widths 100 and 120 with Width 250 give
				// 108, then 236 + 25 > 250, so index 1 and everything after it is hidden.
				if (_previousToolBarWidth > this.Width)// that means the toolbar size is shrunk
				{
					// With only one shown rectangle nothing is hidden. If nothing overflows,
					// _previousToolBarWidth is not updated, so later shrinks repeat the check.
					if (_drawRectangles != null && _drawRectangles.Count > 1)
					{

						int firstHidden = _drawRectangles.Count;
						int i;
						for (i = 0; i <= (_drawRectangles.Count - 1); i++)
						{
							Rectangle r = (Rectangle)_drawRectangles[i];
							usedWidth = r.Width + usedWidth + 8;
							if (usedWidth + 25 > this.Width)
							{
								firstHidden = i;
								break;
							}
						}

						for (i = _drawRectangles.Count - 1; i >= firstHidden; i--)
						{
							_storedRectangles.Add((Rectangle)_drawRectangles[i]);
							_storedToolBarButtons.Add(Buttons[i]);
							// After the loop, this holds usedWidth minus the first hidden width.
							// In the example above that is 236 - 120 = 116.
							_shownToolBarWidth = usedWidth - ((Rectangle)_drawRectangles[i]).Width;
							_drawRectangles.RemoveAt(i);
							_previousToolBarWidth = this.Width;
						}
					}
				}
				else//greater than old width i.e. increase?
				{
					if (_storedRectangles != null)
					{
						if (_storedRectangles.Count != 0)
						{
							// Grow path. It walks stored entries from the end and restores one
							// whenever the free width exceeds its width plus the 25-pixel hot spot
							// reserve. The restored rectangle is appended to _drawRectangles.
							for (int i = _storedRectangles.Count - 1; i >= 0; i--)
							{
								if (this.Width - _shownToolBarWidth > ((Rectangle)_storedRectangles[i]).Width + 25)
								{
									_drawRectangles.Add((Rectangle)_storedRectangles[i]);
									_shownToolBarWidth += ((Rectangle)_storedRectangles[i]).Width;
									_storedRectangles.RemoveAt(i);
									// The button and rectangle stores are removed at the same
									// index to keep them paired.
									_storedToolBarButtons.RemoveAt(i);
									_storedRectangles.Reverse();
									_previousToolBarWidth = this.Width;
								}
							}
						}
					}
					_previousToolBarWidth = this.Width;
				}
				// The hot spot is a 23-pixel strip starting 25 pixels from the right edge. For
				// example, Width 600 gives x 575. It is 10 pixels taller than the control.
				_hotSpot = new Rectangle(this.Width - 25, 2, 23, this.Height + 10);
				this.ResumeLayout(true);
				this.Invalidate();
				// Any exception in the relayout is caught and dropped, and in that case
				// ResumeLayout, the repaint and base.OnResize are all skipped.
				base.OnResize(e);
			}
			catch (Exception)
			{

			}
		}
		#endregion


		#region implementational methods
		/// <summary>
		/// Creates an empty Buttons collection and turns on double-buffered user painting. In the
		/// parameterless constructor this replaces the collection assigned just before it.
		/// </summary>
		private void InitializeComponent()
		{
			Buttons = new ToolBarButtonCollection();
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		private void toolBarPanelMenu_Disposed(object sender, EventArgs e)
		{
			// Clearing the field and flags here means the next hot spot click creates a fresh
			// panel and the hot spot is drawn unlit.
			this.ResumeLayout();
			_toolBarPanelMenu = null;
			_highlightHotSpot = false;
			_hotSpotClicked = false;
			this.Invalidate();
		}

		private void toolBarPanelMenu_menuItemClick(int ButtonIndex, string ButtonText)
		{
			// Popup menu clicks are forwarded through the toolbar's own event, so subscribers
			// handle both sources with one handler.
			if (toobarButtonClick != null)
			{
				toobarButtonClick(ButtonIndex, ButtonText);
			}
		}

		/// <summary>
		/// Rebuilds each shown rectangle from x = 0. A standard button is text width + 32 wide and
		/// advances x by text width + 38. A separator is 2 wide at x + 4 and advances by 6. For
		/// example, text 60 gives (2, 2, 92, H - 4) and the next start is 98. Wider gaps set by
		/// Initialize are replaced on the first paint.
		/// </summary>
		private void ReCalculate()
		{
			//new draw
			startx = 0;
			starty = 0;
			#region add tb actual width to the toolbar rect
			startx = 0;
			starty = 0;
			if (_drawRectangles != null)
			{
				ToolBarButton tb;
				for (int i = 0; i < _drawRectangles.Count; i++)
				{
					tb = Buttons[i];
					Size stringsize;
					// A Graphics object is created and disposed for each button measured.
					using (Graphics g = this.CreateGraphics())
					{
						stringsize = TextUtil.GetTextSize(g, tb.Text, this.Font, this.Size);//Measure the String
					}
					tb.Height = this.Height - 4;
					if (tb.ButtonStyle == ButtonType.Standard)
					{
						_drawRectangles[i] = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
						startx = startx + 32 + stringsize.Width + 6;
					}
					else
					{
						_drawRectangles[i] = new Rectangle(startx + 4, starty + 2, 2, this.Height - 4);
						startx = startx + 6;
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Fills the toolbar with a fixed set of buttons: five standard buttons, a separator and a
		/// final standard button, each standard one with an embedded icon. The icon streams are
		/// passed to Image.FromStream without a null check. Unlike the overload, this leaves the
		/// stored overflow lists untouched.
		/// </summary>
		public void Initialize()
		{
			//Default Buttons
			startx = 0;
			starty = 0;
			Buttons.Clear();
			_drawRectangles.Clear();
			//PricePanel
			Rectangle r;
			ToolBarButton tb = new ToolBarButton();
			tb.Text = "FX Inside Price Panel";
			tb.ButtonStyle = ButtonType.Standard;
			// The type is looked up by its full name, so the resource is resolved from the
			// assembly that contains this class.
			Assembly assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			Stream icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.PricePanel.ico");
			tb.Image = Image.FromStream(icoStream);
			Size stringsize = TextUtil.GetTextSize(this.CreateGraphics(), tb.Text, this.Font, this.Size);//Measure the String
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = stringsize.Width + 32;
			tb.Height = this.Height - 4;
			r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
			startx = startx + 32 + stringsize.Width + 6;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			//PriceDetailPanel
			tb = new ToolBarButton();
			tb.Text = "FX Inside Price Details Panel";
			tb.ButtonStyle = ButtonType.Standard;
			assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.PriceDetail.ico");
			tb.Image = Image.FromStream(icoStream);
			stringsize = TextUtil.GetTextSize(this.CreateGraphics(), tb.Text, this.Font, this.Size);//Measure the String
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = stringsize.Width + 32;
			tb.Height = this.Height - 4;
			r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
			startx = startx + 32 + stringsize.Width + 6;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			//OrderEntryPanel
			tb = new ToolBarButton();
			tb.Text = "FX Inside Order Entry";
			tb.ButtonStyle = ButtonType.Standard;
			assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.OrderEntry.ico");
			tb.Image = Image.FromStream(icoStream);
			stringsize = TextUtil.GetTextSize(this.CreateGraphics(), tb.Text, this.Font, this.Size);//Measure the String
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = stringsize.Width + 32;
			tb.Height = this.Height - 4;
			r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
			// This button alone advances x by 20 instead of 6, which leaves a wider gap before the
			// next item, until ReCalculate lays the row out again.
			startx = startx + 32 + stringsize.Width + 20;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			//MessagePanel
			tb = new ToolBarButton();
			tb.Text = "Message Panel";
			tb.ButtonStyle = ButtonType.Standard;
			assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.MessagePanel.ico");
			tb.Image = Image.FromStream(icoStream);
			stringsize = TextUtil.GetTextSize(this.CreateGraphics(), tb.Text, this.Font, this.Size);//Measure the String
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = stringsize.Width + 32;
			tb.Height = this.Height - 4;
			r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
			startx = startx + 32 + stringsize.Width + 6;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			//OrderBlotterPanel
			tb = new ToolBarButton();
			tb.Text = "Deal Blotter";
			tb.ButtonStyle = ButtonType.Standard;
			assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.DealBlotter.ico");
			tb.Image = Image.FromStream(icoStream);
			stringsize = TextUtil.GetTextSize(this.CreateGraphics(), tb.Text, this.Font, this.Size);//Measure the String
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = stringsize.Width + 32;
			tb.Height = this.Height - 4;
			r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
			startx = startx + 32 + stringsize.Width + 6;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			//Seperator button
			tb = new ToolBarButton();
			tb.Text = "-";
			tb.ButtonStyle = ButtonType.Seperator;
			assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.OffAll.ico");
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = 1;
			tb.Height = 2;
			// The separator rectangle is offset 10 pixels and advances x by only 2. Its icon
			// stream is fetched, but no image is assigned.
			r = new Rectangle(startx + 10, starty + 2, 2, this.Height - 4);
			startx = startx + 2;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			//OFFALL Button
			tb = new ToolBarButton();
			tb.Text = "Off All";
			tb.ButtonStyle = ButtonType.Standard;
			assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
			icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar.OffAll.ico");
			tb.Image = Image.FromStream(icoStream);
			stringsize = TextUtil.GetTextSize(this.CreateGraphics(), tb.Text, this.Font, this.Size);//Measure the String
			tb.Dock = System.Windows.Forms.DockStyle.None;
			tb.Top = 2;
			tb.Left = 2;
			tb.Width = stringsize.Width + 32;
			tb.Height = this.Height - 4;
			r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
			startx = startx + 32 + stringsize.Width + 6;
			Buttons.Add(tb);
			_drawRectangles.Add(r);
			// Builds the blend, pens and string format that OnPaint needs.
			CreateDrawingObjects();
		}

		/// <summary>
		/// Builds new buttons from the supplied collection, copying only text, style and enabled
		/// state. The icon is looked up as an embedded resource named by the class prefix plus
		/// IconFileName. It clears the overflow lists, so earlier hidden buttons are dropped.
		/// </summary>
		public void Initialize(ToolBarButtonCollection buttonCollection)
		{
			//Default Buttons
			startx = 0;
			starty = 0;
			Buttons.Clear();
			_drawRectangles.Clear();
			_storedRectangles.Clear();
			_storedToolBarButtons.Clear();
			foreach (ToolBarButton tb in buttonCollection)
			{
				Rectangle r;
				ToolBarButton newButton = new ToolBarButton();
				newButton.Text = tb.Text;
				newButton.ButtonStyle = tb.ButtonStyle;
				newButton.Enabled = tb.Enabled;
				Assembly assembly = Assembly.GetAssembly(Type.GetType("Valnoria.CCLibrary.Controls.ToolBar"));
				Stream icoStream = assembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.ToolBar." + tb.IconFileName);
				// A missing resource leaves the button without an image. OnPaint then draws only
				// its text.
				if (icoStream != null)
				{
					newButton.Image = Image.FromStream(icoStream);
				}
				Size stringsize = TextUtil.GetTextSize(this.CreateGraphics(), newButton.Text, this.Font, this.Size);//Measure the String
				newButton.Dock = System.Windows.Forms.DockStyle.None;
				newButton.Top = 2;
				newButton.Left = 2;
				// Separators use the same 10-pixel offset and 2-pixel advance as in the
				// parameterless Initialize.
				if (newButton.ButtonStyle == ButtonType.Seperator)
				{
					newButton.Width = 1;
					newButton.Height = 2;
					r = new Rectangle(startx + 10, starty + 2, 2, this.Height - 4);
					startx = startx + 2;
				}
				else
				{
					newButton.Width = stringsize.Width + 32;
					newButton.Height = this.Height - 4;
					r = new Rectangle(startx + 2, starty + 2, stringsize.Width + 32, this.Height - 4);
					startx = startx + 32 + stringsize.Width + 6;
				}
				Buttons.Add(newButton);
				_drawRectangles.Add(r);
			}
			CreateDrawingObjects();
		}

		private void CreateDrawingObjects()
		{
			//Magic Numbers, DO NOT CHANGE
			float[] relativeIntensities = { 0.0f, 0.008f, 1.0f };
			float[] relativePositions = { 0.0f, 0.32f, 1.0f };

			//Create the Blend
			blend = new Blend();
			// With these positions the gradient stays almost at the first color for the first
			// third of the height, then ramps to the second color.
			blend.Factors = relativeIntensities;
			blend.Positions = relativePositions;
			// New pens are created on every call. Callers invoke this whenever a border color
			// changes.
			toolbarButtonBorderPen = new Pen(ToolbarButtonBorderColor, 1.0F);
			toolbarBorderPen = new Pen(BorderColor, 2.0F);
			stringFormatter = new StringFormat();
			stringFormatter.Alignment = StringAlignment.Near;
		}

		private void SetToolBarMenuColors(ToolBar toolBar, ToolBarMenuPanel toolBarMenu)
		{
			// Copies the toolbar's menu and border colors onto a new panel before it is added to
			// the form.
			toolBarMenu.BackgroundGradientColor1 = toolBar.ToolbarMenuGradientColor1;
			toolBarMenu.BackgroundGradientColor2 = toolBar.ToolbarMenuGradientColor2;
			toolBarMenu.MenuitemGradientColor1 = toolBar.MenuitemGradientColor1;
			toolBarMenu.MenuitemGradientColor2 = toolBar.MenuitemGradientColor2;
			toolBarMenu.MenuitemBorderColor = toolBar.MenuitemBorderColor;
			toolBarMenu.BorderColor = toolBar.BorderColor;
		}

		/// <summary>
		/// Lets outside code switch the hot spot highlight and repaint at once.
		/// </summary>
		public void HighlighHotSopt(bool highlight)
		{
			_highlightHotSpot = highlight;
			this.Invalidate();
		}
		#endregion

		/// <summary>
		/// Returns false in every case, so each message continues on to its target control.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			const int WM_KEYDOWN = 0x0100;

			if (m.Msg == WM_KEYDOWN && m.WParam == (IntPtr)Keys.Escape)
			{
				return false;
			}
			return false;
		}
	}
}
