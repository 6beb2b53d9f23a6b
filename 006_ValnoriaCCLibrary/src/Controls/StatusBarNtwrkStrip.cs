/*
 * Holds a provider name and two connection states for display in a status bar, and notifies
 * listeners through ConnectionStateChanged. OnPaint only calls the base, so nothing is drawn here.
 * Setting ACTConnectionState always repaints and raises the event. Setting LNKConnectionState
 * raises it only when the value becomes ACTIVE and no earlier ACTIVE is pending. A 500 ms Windows
 * Forms timer, started by every constructor, turns a pending ACTIVE into UP and raises the event
 * again, so listeners see ACTIVE as a short pulse.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.CCLibrary.Common;

namespace Valnoria.CCLibrary.Controls
{
	/// <summary>
	/// NetwrkStrip item, which allows another class ( e.g. a 
	/// status bar ) to view ConnectionStatus Details.
	/// </summary>
	[ ToolboxBitmap(typeof(System.Drawing.Bitmap),"Valnoria.CCLibrary.Controls.StatusBarNtwrkStrip.bmp")]
	public class StatusBarNtwrkStrip : System.Windows.Forms.Control
	{
		/// <summary>
		/// Raised with empty EventArgs, so handlers must read the state properties to learn the new
		/// values.
		/// </summary>
		public event EventHandler ConnectionStateChanged;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Font providerNameFont;
		private int offsetValue;
		private StatusBar ValnoriaStatusBar;
		protected string				_providerName;
		protected ProviderConnectionState	_lnkConnectionState;
		protected ProviderConnectionState	_actConnectionState;
		System.Windows.Forms.Timer lnkLifeSpan;
		/// <summary>
		/// The timer period in milliseconds; it also sets the longest time LNK can stay ACTIVE.
		/// </summary>
		int	lnkLifeSpanValue;
		/// <summary>
		/// True from the moment LNK becomes ACTIVE until the next tick handles it; while true,
		/// further ACTIVE assignments raise nothing.
		/// </summary>
		bool isSet;

		/// <summary>
		/// Besides the usual setup, this constructor registers the control with the designer
		/// container passed in.
		/// </summary>
		public StatusBarNtwrkStrip(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lnkLifeSpanValue = 500;
			lnkLifeSpan = new System.Windows.Forms.Timer();
			// The timer runs for the control's whole life and ticks every 500 ms, even when no
			// change is pending.
			lnkLifeSpan.Enabled = true;
			lnkLifeSpan.Interval = lnkLifeSpanValue;
			lnkLifeSpan.Tick += new EventHandler(lnkLifeSpan_Tick);
			lnkLifeSpan.Start();
			isSet = false;
		}

		public StatusBarNtwrkStrip()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lnkLifeSpanValue = 500;
			lnkLifeSpan = new System.Windows.Forms.Timer();
			lnkLifeSpan.Enabled = true;
			lnkLifeSpan.Interval = lnkLifeSpanValue;
			lnkLifeSpan.Tick += new EventHandler(lnkLifeSpan_Tick);
			lnkLifeSpan.Start();
			isSet = false;
		}

		/// <summary>
		/// The font, offset and status bar are only stored here.
		/// </summary>
		public StatusBarNtwrkStrip(Font textFont, int offset, StatusBar statusBar)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			offsetValue = offset;
			providerNameFont = textFont;
			ValnoriaStatusBar = statusBar;
			lnkLifeSpanValue = 500;
			lnkLifeSpan = new System.Windows.Forms.Timer();
			lnkLifeSpan.Enabled = true;
			lnkLifeSpan.Interval = lnkLifeSpanValue;
			lnkLifeSpan.Tick += new EventHandler(lnkLifeSpan_Tick);
			lnkLifeSpan.Start();
			isSet = false;
		}

		[Browsable(true),
			Category("Valnoria Properties"),
			DefaultValue("-"),
			RefreshProperties(RefreshProperties.Repaint) ]
		public string ProviderName 
		{
			get 
			{
				return _providerName;
			}
			set 
			{
				_providerName = value;
				Invalidate();
			} 
		}

		// LNKConnectionState
		[ Category("Valnoria Properties"),
			Browsable(true),
			DefaultValue(ProviderConnectionState.DOWN),
			RefreshProperties(RefreshProperties.Repaint) ] 
		public ProviderConnectionState LNKConnectionState
		{
			get
			{
				return _lnkConnectionState;
			}

			set
			{
				_lnkConnectionState = value;
				// Only the first ACTIVE in a window notifies; UP, DOWN or a repeated ACTIVE are
				// stored with no repaint or event. For example, ACTIVE, then ACTIVE again 100 ms
				// later, raises one event.
				if (_lnkConnectionState == ProviderConnectionState.ACTIVE && !isSet)
				{
					isSet = true;
					Invalidate();
					if(ConnectionStateChanged != null)
					{
						ConnectionStateChanged(this, new EventArgs());
					}

				}

			}
		}

		// ACTConnectionState
		[ Category("Valnoria Properties"),
			Browsable(true),
			DefaultValue(ProviderConnectionState.DOWN),
			RefreshProperties(RefreshProperties.Repaint) ] 
		public ProviderConnectionState ACTConnectionState
		{
			get
			{
				return _actConnectionState;
			}

			set
			{
				_actConnectionState = value;
				// This notifies on every assignment, even when the value is unchanged.
				Invalidate();
				if(ConnectionStateChanged != null)
				{
						ConnectionStateChanged(this, new EventArgs());
				}
			}
		}

        #region InitializeComponent
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			SetStyle(ControlStyles.DoubleBuffer, true);
		}
		#endregion
        #region protected void Dispose( bool disposing )
        protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
        #region OnPaint
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Call the sub. OnPaint Method
			base.OnPaint(e);
			return;
		}
        #endregion

        #region LifeSpan Timer
        /// <summary>
        /// The tick comes at a fixed rate, not relative to the change, so an ACTIVE pulse lasts
        /// between 0 and 500 ms.
        /// </summary>
        private void lnkLifeSpan_Tick(object sender, EventArgs e)
		{
			/// If status change has been received during last 500 msec that has not been handled yet
			if(isSet)
			{
				// Cleared first so that the next ACTIVE is accepted; if LNK changed away from
				// ACTIVE meanwhile, no event is raised.
				isSet = false;
				if (LNKConnectionState == ProviderConnectionState.ACTIVE)
				{
					// Through the setter, UP raises nothing, so the event is raised below instead.
					LNKConnectionState = ProviderConnectionState.UP;
					Invalidate();
					if(ConnectionStateChanged != null)
					{
						ConnectionStateChanged(this, new EventArgs());
					}

				}
			}
		}	
		#endregion		
	}
}
