/*
 * A Windows Forms status bar with eleven panels: user, database name, type and path, an
 * application message, date, time, NUM lock, and three icon panels for a heartbeat link, overrides
 * and data-quality (DQ) state. The text and icon panels are owner-drawn from the bar's properties
 * and state. Date, time and NUM lock are refreshed from Application.Idle. Each icon panel records
 * its bounds when drawn; mouse moves over the overrides or DQ bounds set a flag and request a
 * repaint, and every draw then adds or removes the matching popup panel on the parent form. The
 * Set* methods rebuild those popups and swap in the legend objects that drive the DQ icon, which
 * repaints whenever the current legend raises its change event.
 */
namespace Valnoria.CCLibrary.Controls
{
	#region Imports
		using System;
		using System.Drawing;
		using System.ComponentModel;
		using System.Windows.Forms;
		using Valnoria.CCLibrary.Common;
		using Valnoria.CCLibrary.Win32;
		using Valnoria.LightRidge.DataQualityConfiguration;
	#endregion
	/// <summary>
	/// The toolbox icon comes from the bitmap embedded under this resource name in the same
	/// assembly.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(System.Drawing.Bitmap),"Valnoria.CCLibrary.Controls.StatusBar.bmp")]
	public class StatusBar : System.Windows.Forms.StatusBar
	{
		#region Member Variables
			/// <summary>
			/// Holds designer components; Dispose disposes it when disposing is true.
			/// </summary>
			private System.ComponentModel.Container		components;

			/// <summary>
			/// Panels are added in InitializeComponent in this order: user, DB name, DB type, DB
			/// path, message, date, time, NUM lock, heartbeat, overrides, DQ state. OnDrawItem
			/// addresses them by that index, 0 to 10.
			/// </summary>
			private System.Windows.Forms.StatusBarPanel userPanel;
			private System.Windows.Forms.StatusBarPanel DBNamePanel;
			private System.Windows.Forms.StatusBarPanel DBTypePanel;
			private System.Windows.Forms.StatusBarPanel DBPathPanel;
			private System.Windows.Forms.StatusBarPanel applicationStatusPanel;
			private System.Windows.Forms.StatusBarPanel datePanel;
			private System.Windows.Forms.StatusBarPanel timePanel;
			private System.Windows.Forms.StatusBarPanel numLockPanel;
			private System.Windows.Forms.StatusBarPanel isHeartBeatPanel;
			private System.Windows.Forms.StatusBarPanel OverridesPanel;
			private System.Windows.Forms.StatusBarPanel DQStatePanel;

			private System.Windows.Forms.Panel detailsPanel;
			private System.Windows.Forms.Panel detailsDQPanel;

			private System.Windows.Forms.Form parentForm;

			/// <summary>
			/// Bounds of the DQ state panel (index 10), recorded each time it is drawn. It is empty
			/// until the first draw, so OnMouseMove cannot detect a hover before then.
			/// </summary>
			private System.Drawing.Rectangle hotzone;
			/// <summary>
			/// Bounds of the overrides panel (index 9), recorded the same way. OnMouseMove tests
			/// hotzone first, so hotzone wins wherever the two overlap.
			/// </summary>
			private System.Drawing.Rectangle hotOzone;
			/// <summary>
			/// Bounds of the heartbeat panel (index 8), used to repaint only that panel when the
			/// heartbeat connection state changes.
			/// </summary>
			private System.Drawing.Rectangle isHeartZone;

			/// <summary>
			/// Hover flags, true while the pointer is over hotOzone or hotzone respectively.
			/// OnDrawItem reads them through ShowDetails and ShowDQDetails to add or remove the
			/// matching popup.
			/// </summary>
			private bool drawAllProviders;
			private bool drawAllDQProviders;

			/// <summary>
			/// Source of the DQ icon. SetDQInfo replaces it and moves the ImageToApplyChanged
			/// subscription to the new object, so only the current legend triggers repaints.
			/// </summary>
			private Valnoria.LightRidge.DataQualityConfiguration.LegendDetails _legendDetails =	new Valnoria.LightRidge.DataQualityConfiguration.LegendDetails();
			private Valnoria.LightRidge.DataQualityConfiguration.LegendDetails _overridesLegendDetails = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetails();
			
			/// <summary>
			/// Entry counts used to lift each popup above the bar by 30 pixels per entry.
			/// </summary>
			private int providerCount;
			private int legendCount;

			protected System.Drawing.Color _linkUpColor;
			protected System.Drawing.Color _linkDownColor;
			protected System.Drawing.Color _activityUpColor;
			protected System.Drawing.Color _activityDownColor;
			protected System.Drawing.Color _activityInProgressColor;
			protected System.Drawing.Color _applicationMsgTextColor;
			protected System.Drawing.Color _backColor;
	
			protected System.String			_applicationMsgText;
			protected System.Drawing.Font	_applicationMsgTextFont;
	
			protected System.String			_userName;
			protected System.String			_dbName;
			protected System.String			_dbType;
			protected System.String			_dbPath;

			/// <summary>
			/// isConnectionInfo is the single connection whose link state the heartbeat icon shows.
			/// It stays null until the two-argument SetConnectionInfo receives a non-null value.
			/// </summary>
			private DataSrcConnectionInfos	connectionInfos;
			private DataSrcConnectionInfo	isConnectionInfo;

			/// <summary>
			/// The constructors set goodImage and badImage to the same objects as activeImage and
			/// downImage.
			/// </summary>
			private System.Drawing.Image	goodImage;
			private System.Drawing.Image	badImage;
			private System.Drawing.Image	upImage;
			private System.Drawing.Image	downImage;
			private System.Drawing.Image	activeImage;
			private System.Drawing.Image	interimImage;
			private System.Drawing.Image	overridesImage;

			private System.Windows.Forms.Timer timer;
			private System.Windows.Forms.Timer timer1;

			private bool updateFlag;
			private bool updateFlag1;

			private Valnoria.CCLibrary.Common.ProviderConnectionState previousLNKConnection;

			protected System.String			_dateFormat;
			protected System.String			_timeFormat;

			/// <summary>
			/// Created by the two-argument SetConnectionInfo; each half-second tick drops an ACTIVE
			/// heartbeat state back to UP.
			/// </summary>
			private System.Windows.Forms.Timer heartBeatLifeSpan;
			#endregion
		#region COMPONENT DESIGNER

		/**********************************************/
		public StatusBar(IContainer container)
		{
			// Registering with the container means the container's disposal disposes this bar too.
			container.Add(this);

			InitializeComponent();
			this.Text="";

			this.ApplicationMsgText="";	//removes base components text.

			// Icons are read from resources embedded in this class's assembly; each name must
			// match an embedded resource name exactly.
			System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType("Valnoria.CCLibrary.Controls.StatusBar"));
			System.IO.Stream upStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Up.ico");
			upImage	=System.Drawing.Image.FromStream(upStream);
			
			System.IO.Stream downStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Down.ico");
			downImage=System.Drawing.Image.FromStream(downStream);
			
			// The DQ overload of GetImage uses these aliases, so a BAD summary shows the same icon
			// as a DOWN link, and GOOD the same icon as ACTIVE.
			badImage=downImage;

			System.IO.Stream activeStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Active.ico");
			activeImage=System.Drawing.Image.FromStream(activeStream);
			
			goodImage=activeImage;

			System.IO.Stream interimStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Interim.ico");
			interimImage=System.Drawing.Image.FromStream(interimStream);

			System.IO.Stream overridesStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Validation.ico");
			overridesImage=System.Drawing.Image.FromStream(overridesStream);

			// Repaints the DQ panel whenever the initial legend's image changes; SetDQInfo moves
			// this subscription when it swaps the legend.
			_legendDetails.ImageToApplyChanged +=new EventHandler(_legendDetails_ImageToApplyChanged);

			// Only this constructor sets DateFormat and TimeFormat to empty strings; the
			// parameterless constructor leaves them null.
			this.DateFormat="";
			this.TimeFormat="";
		
		}

		/**********************************************/
		public StatusBar()
		{
			// Same setup as the container constructor, without the container registration and the
			// format defaults.
			InitializeComponent();
			this.Text="";

			this.ApplicationMsgText="";	//removes base components text.

			System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType("Valnoria.CCLibrary.Controls.StatusBar"));
			System.IO.Stream upStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Up.ico");
			this.upImage=System.Drawing.Image.FromStream(upStream);
			
			System.IO.Stream downStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Down.ico");
			this.downImage=System.Drawing.Image.FromStream(downStream);
			
			badImage=downImage;

			System.IO.Stream activeStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Active.ico");
			this.activeImage=System.Drawing.Image.FromStream(activeStream);
			
			goodImage=activeImage;

			System.IO.Stream interimStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Interim.ico");
			this.interimImage=System.Drawing.Image.FromStream(interimStream);

			System.IO.Stream overridesStream=myAssembly.GetManifestResourceStream("Valnoria.CCLibrary.Controls.StatusBar.Validation.ico");
			this.overridesImage=System.Drawing.Image.FromStream(overridesStream);

			_legendDetails.ImageToApplyChanged +=new EventHandler(_legendDetails_ImageToApplyChanged);
		
		}

		#endregion
		#region PROPERTIES
			/// <SUMMARY>
			/// The color to use to show that the network connection is up.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("Green")]
			public Color LinkUpColor 
			{
				get { return _linkUpColor; }
				set { _linkUpColor = value;this.Invalidate();}
			}

			/// <SUMMARY>
			/// The color to use to show that the network connection is down.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("Red")]
			public Color LinkDownColor 
			{
				get { return _linkDownColor; }
				set { _linkDownColor = value;this.Invalidate();}
			}

			/// <SUMMARY>
			/// The color to use to show data activity is going on.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("Green")]
			public Color ActivityUpColor 
			{
				get { return _activityUpColor; }
				set { _activityUpColor = value;this.Invalidate();}
			}

			/// <SUMMARY>
			/// The color to use to show data activity is NOT going on.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("Green")]
			public Color ActivityDownColor 
			{
				get { return _activityDownColor; }
				set { _activityDownColor = value;this.Invalidate();}
			}

			/// <SUMMARY>
			/// The color to use to show data activity is going on.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("Green")]
			public Color ActivityInProgressColor 
			{
				get { return _activityInProgressColor; }
				set { _activityInProgressColor = value;this.Invalidate();}
			}

			/// <summary>
			/// The text to display in status bar item if any.
			/// </summary>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string	ApplicationMsgText 
			{
				get { return _applicationMsgText; }
				// Also writes the base Text, which OnDrawItem draws in panel 4 with
				// ApplicationMsgTextFont.
				set { _applicationMsgText = value;this.Text=value;this.Invalidate();}
			}

			/// <summary>
			/// The color to use to display the status item text if any.
			/// </summary>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("Black")]
			public Color	ApplicationMsgTextColor 
			{
				get { return _applicationMsgTextColor; }
				// ForeColor is the brush colour panel 4 is drawn with, so this setter is what
				// changes the message colour.
				set { _applicationMsgTextColor = value;this.ForeColor=value;this.Invalidate();}
			}

			/// <summary>
			/// The font to use to display status item text if any.
			/// </summary>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue(typeof(System.Drawing.Font),"Microsoft Sans Serif, 8.25pt")]
			public Font ApplicationMsgTextFont 
			{
				get { return _applicationMsgTextFont; }
				set { _applicationMsgTextFont = value;this.Invalidate();}
			}

			//<USER IDENTITY>
			/// <SUMMARY>
			/// The user name.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string	UserName 
			{
				get { return _userName; }
				set 
				{
					_userName = value;
					// The tooltip carries the full name; OnDrawItem draws this property's value,
					// while the panel's own Text stays "-".
					userPanel.ToolTipText=value; //tooltip for long names.
					this.Invalidate();
				}
			}

			/// <SUMMARY>
			/// Database name.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string DBName 
			{
				get { return _dbName; }
				set 
				{
					_dbName = value;
					DBNamePanel.ToolTipText=value;
					this.Invalidate();
				}
			}

			//<DATA SOURCE IDENTITY>
			/// <SUMMARY>
			/// Data Base Type.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string DBType 
			{
				get { return _dbType; }
				set 
				{
					_dbType = value;
					DBTypePanel.ToolTipText=value;
					this.Invalidate();
				}
			}

			/// <SUMMARY>
			/// Name of the Server.
			/// </SUMMARY>
			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string DBPath 
			{
				get { return _dbPath; }
				set 	
				{
					_dbPath = value;
					DBPathPanel.ToolTipText=value;	//for long names
					this.Invalidate();
				}
			}

			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string	DateFormat 
			{
				get { return _dateFormat; }
				set { _dateFormat = value;this.Invalidate();}
			}

			[RefreshProperties(RefreshProperties.Repaint)]
			[Browsable(true)]
			[Category("Valnoria Properties")]
			[DefaultValue("-")]
			public string	TimeFormat 
			{
				get { return _timeFormat; }
				set { _timeFormat = value;this.Invalidate();}
			}

		#endregion
		#region COMPONENT DESIGNER GENERATED CODE
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.userPanel = new System.Windows.Forms.StatusBarPanel();
			this.DBNamePanel = new System.Windows.Forms.StatusBarPanel();
			this.DBTypePanel = new System.Windows.Forms.StatusBarPanel();
			this.DBPathPanel = new System.Windows.Forms.StatusBarPanel();
			this.applicationStatusPanel = new System.Windows.Forms.StatusBarPanel();
			this.datePanel = new System.Windows.Forms.StatusBarPanel();
			this.timePanel = new System.Windows.Forms.StatusBarPanel();
			this.numLockPanel = new System.Windows.Forms.StatusBarPanel();
			this.isHeartBeatPanel = new System.Windows.Forms.StatusBarPanel();
			this.OverridesPanel = new System.Windows.Forms.StatusBarPanel();
			this.DQStatePanel = new System.Windows.Forms.StatusBarPanel();
			this.userPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.DBNamePanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.DBPathPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.DBTypePanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.applicationStatusPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.OverridesPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.DQStatePanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.isHeartBeatPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.userPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.DBNamePanel.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.DBPathPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.DBTypePanel.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.applicationStatusPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.datePanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.timePanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.numLockPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.userPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			this.DBNamePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			this.DBTypePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			this.DBPathPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.applicationStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.datePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.timePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.numLockPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			this.OverridesPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			this.DQStatePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			this.isHeartBeatPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
			System.Drawing.Size textSize=TextUtil.GetTextSize(this.CreateGraphics(),"NUM",this.Font,this.Size);
			this.numLockPanel.MinWidth=textSize.Width+10;
			this.numLockPanel.Width=textSize.Width+10;	
			this.OverridesPanel.MinWidth=textSize.Width*2+textSize.Width/3;
			this.OverridesPanel.Width=textSize.Width*2+textSize.Width/3;	
			this.DQStatePanel.MinWidth=textSize.Width+textSize.Width/2;
			this.DQStatePanel.Width=textSize.Width+textSize.Width/2;	
			this.isHeartBeatPanel.MinWidth=textSize.Width;
			this.isHeartBeatPanel.Width=textSize.Width;
			this.userPanel.Text="-";
			this.DBNamePanel.Text="-";
			this.DBTypePanel.Text="-";
			this.DBPathPanel.Text="-";
			this.applicationStatusPanel.Text="-";
			this.datePanel.Text="-";
			this.timePanel.Text="-";
			this.numLockPanel.Text="-";
			this.OverridesPanel.Text="";
			this.DQStatePanel.Text="";
			this.isHeartBeatPanel.Text="";
			hotzone=new Rectangle(0,0,0,0);
			hotOzone=new Rectangle(0,0,0,0);
			drawAllProviders=false;
			drawAllDQProviders=false;
			this.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {this.userPanel,
												this.DBNamePanel,this.DBTypePanel,this.DBPathPanel,this.applicationStatusPanel,this.datePanel,this.timePanel,this.numLockPanel,this.isHeartBeatPanel,this.OverridesPanel,this.DQStatePanel});
			this.ShowPanels=true;
			System.Windows.Forms.Application.Idle+=new EventHandler(this.OnIdle);
			detailsPanel=new System.Windows.Forms.Panel();
			detailsDQPanel=new System.Windows.Forms.Panel();
			this.TabStop=true;
			this.LinkUpColor=System.Drawing.Color.Green;
			this.LinkDownColor=System.Drawing.Color.Red;
			this.ActivityDownColor=System.Drawing.Color.Red;
			this.ActivityUpColor=System.Drawing.Color.Green;
			this.ActivityInProgressColor= System.Drawing.Color.Lime; 
			this.ApplicationMsgTextFont=this.Font;
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer,true);
		}
		#endregion
			#region Overriden Protected Functions
				/// <SUMMARY>
				/// Releases the unmanaged resources used by the Control and
				/// optionally releases the managed resources.
				/// </SUMMARY>
				/// <param name="disposing">true to release both managed and unmanaged resources;
				/// false to release only unmanaged resources.
				/// </param>
				protected override void Dispose(bool disposing)
				{
					if( disposing )
					{
						// A new delegate for the same method and instance compares equal, so this
						// detaches the handler added in InitializeComponent. Application.Idle is
						// static and would otherwise keep the bar reachable and still handling
						// idle events after disposal.
						System.Windows.Forms.Application.Idle-=new EventHandler(this.OnIdle);
						if(components != null)
						{
							components.Dispose();
						}
					}
					base.Dispose(disposing);
				}

			/// <SUMMARY>
			/// Overrides the OnDrawItem.
			/// </SUMMARY>
			protected override void OnDrawItem(StatusBarDrawItemEventArgs sbdievent)
			{
				base.OnDrawItem(sbdievent); //Draw standard background

				System.Drawing.Rectangle rect	=new System.Drawing.Rectangle(0,0,0,0);

				sbdievent.Graphics.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				// Only owner-drawn panels reach here. Indices 5 to 7 (date, time, NUM lock) use
				// default drawing of their Text.
				switch(sbdievent.Index)
				{
					case 0: //User ID,name
						rect=sbdievent.Bounds;
						// Vertical centring with integer division on both halves: for a 22-pixel
						// panel and a 13-pixel font, the text starts at rect.Y + (11 - 6) = rect.Y
						// + 5.
						sbdievent.Graphics.DrawString(this.UserName,this.Font,new SolidBrush(System.Drawing.SystemColors.ControlText),rect.X,rect.Y+(rect.Height/2-this.Font.Height/2));		
						break;

					case 1: //DB name
						rect=sbdievent.Bounds;
						sbdievent.Graphics.DrawString(this.DBName,this.Font,new SolidBrush(System.Drawing.SystemColors.ControlText),rect.X,rect.Y+(rect.Height/2-this.Font.Height/2));		
						break;

					case 2: //DB type
						rect=sbdievent.Bounds;
						sbdievent.Graphics.DrawString(this.DBType,this.Font,new SolidBrush(System.Drawing.SystemColors.ControlText),rect.X,rect.Y+(rect.Height/2-this.Font.Height/2));		
						break;

					case 3: //DB path
						rect=sbdievent.Bounds;
						sbdievent.Graphics.DrawString(this.DBPath,this.Font,new SolidBrush(System.Drawing.SystemColors.ControlText),rect.X,rect.Y+(rect.Height/2-this.Font.Height/2));		
						break;

					case 4://ApplicationMsgText
						rect=sbdievent.Bounds;
						// Draws the base Text, set through ApplicationMsgText, with the message
						// font and ForeColor rather than the bar's font and system text colour.
						sbdievent.Graphics.DrawString(this.Text,this.ApplicationMsgTextFont,new SolidBrush(this.ForeColor),rect.X,rect.Y+(rect.Height/2-this.ApplicationMsgTextFont.Height/2));
						break;

					case 8: //isHeartBeatPanel
						rect=sbdievent.Bounds;
						// The bounds are captured before the null check, so the heartbeat zone is
						// known even while no connection is set.
						isHeartZone=rect;
				
						if(isConnectionInfo !=null)
						{
							try
							{
								// The 16x16 icon is placed about the panel centre: for a 40 by 22
								// panel at (L,T) it lands at (L + 13, T + 4). GetImage returns
								// null for a state without an icon, DrawImage then throws, and the
								// empty catch leaves the panel blank.
								sbdievent.Graphics.DrawImage(this.GetImage(isConnectionInfo.LNKConnectionState),
									rect.Left + rect.Width/2 - 7 , 
									rect.Top+(rect.Height-14)/2, 16	, 
									16);
							}
							catch{}
						}
						break;

					case 9:	//OverridesPanel
					{
						rect=sbdievent.Bounds;
							// The overrides panel always shows the same icon; its recorded bounds
							// are what OnMouseMove uses for hover detection.
							sbdievent.Graphics.DrawImage(this.GetImage(ProviderConnectionState.OVERRIDE),
								rect.Left + rect.Width/2 - 7 , 
								rect.Top+(rect.Height-14)/2, 16	, 
								16);
							hotOzone=rect;
					}
					break;
					case 10:	//DQStatePanel
					{
						rect=sbdievent.Bounds;
						hotzone=rect;
						// The icon is chosen from the current legend's summary. X = L + W/2 - 16
						// puts its right edge at the panel centre. Y = T + (H - 16) puts its
						// bottom on the panel's bottom edge, e.g. T + 6 for a 22-pixel panel.
						sbdievent.Graphics.DrawImage(this.GetImage(_legendDetails.ImageSummaryEnum),
							rect.Left + rect.Width/2 - 16 , 
							rect.Top+(rect.Height-16), 16	, 
							16);
					}
					break;
				}

				// Runs on every panel draw, not only when the hover flags change. Each popup is
				// added to the parent form while its flag is set and removed once it is cleared.
				// Mono already paints the bar while it is being built, before it sits on a form;
				// there is no form to show the popups on until then.
				if(this.FindForm()!=null)
				{
					this.ShowDQDetails();
					this.ShowDetails();
				}
			}

			/// <SUMMARY>
			/// Overrides the OnMouseMove.
			/// </SUMMARY>
			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);
				// Capture keeps mouse moves arriving after the pointer leaves the bar's bounds, so
				// the else branch can still clear the flags and hide a popup.
				Point p=new Point(e.X,e.Y);
				if(this.hotzone.Contains(p))
				{
					this.Capture=true;
					// The flag is set and the zone repainted only on entry, so moving within the
					// zone does not repaint each time. The repaint reaches OnDrawItem, which shows
					// the popup.
					if(!this.drawAllDQProviders)
					{
						this.drawAllDQProviders=true;
						this.Invalidate(this.hotzone);
					}
				}
				else if(this.hotOzone.Contains(p))
				{
					this.Capture=true;
					if(!this.drawAllProviders)
					{
						this.drawAllProviders=true;
						this.Invalidate(this.hotOzone);
					}
				}
				else
				{
					// Leaving both zones clears whichever flag is set and repaints that zone; its
					// draw then removes the popup from the form.
					if(drawAllProviders)
					{
						this.Capture=false;
						this.drawAllProviders=false;
						this.Invalidate(this.hotOzone);
					}

					if(drawAllDQProviders)
					{
						this.Capture=false;
						this.drawAllDQProviders=false;
						this.Invalidate(this.hotzone);
					}

				}
			}
			
			/// <summary>
			/// Overrides the OnResize
			/// </summary>
			protected override void OnResize(EventArgs e)
			{
				base.OnResize (e);
				// Re-derives the fixed widths from the measured width of "NUM". If it measures 24
				// pixels, NUM lock becomes 34, overrides 72 and DQ state 48, against 56 and 36 set
				// in InitializeComponent. The heartbeat panel keeps its width.
				System.Drawing.Size textSize=TextUtil.GetTextSize(this.CreateGraphics(),"NUM",this.Font,this.Size);
				this.numLockPanel.MinWidth=textSize.Width+10;
				this.numLockPanel.Width=textSize.Width+10;	
				this.OverridesPanel.MinWidth=3*textSize.Width;
				this.OverridesPanel.Width=3*textSize.Width;
				this.DQStatePanel.MinWidth=2*textSize.Width;
				this.DQStatePanel.Width=2*textSize.Width;	
			}

			/// <summary>
			/// Overrides the OnGotFocus
			/// </summary>
			protected override void OnGotFocus(EventArgs e)
			{
				//do nothing
			}

			/// <summary>
			/// Overrides the OnLeave
			/// </summary>
			protected override void OnLeave(EventArgs e)
			{
				// Clears the hover state without requesting a repaint; the popups are taken off
				// the form at the next OnDrawItem.
				this.Capture=false;
				this.drawAllProviders=false;
				this.drawAllDQProviders=false;
				base.OnLeave (e);
			}


			/// <summary>
			/// With an empty body, base handling of a parent's visibility change does not run for
			/// this bar.
			/// </summary>
			protected override void OnParentVisibleChanged(EventArgs e)
			{
				//TABPages contain statusbar,then OnParentVisibleChanged is triggerd.
			}

			#endregion
			#region Public Event Handlers

				/// <SUMMARY>
				/// Event handler to update the status.
				/// </SUMMARY>
				public void	OnIdle(object sender,EventArgs e)
				{
					bool bOn;
					// Find out if they've turned NUM lock on
					try
					{
						// GetKeyState returns a 16-bit value and any nonzero bit counts as on, so
						// the high-order key-down bit counts as well as the low-order toggle bit.
						bOn = (((ushort)User32.GetKeyState((int)Valnoria.CCLibrary.Win32.VirtualKeys.VK_NUMLOCK) & 0xffff) == 0 ?false:true);
						SetPanelText(this.numLockPanel, (bOn ? "NUM" :"      "));
						SetPanelText(this.timePanel, System.DateTime.Now.ToShortTimeString());
						SetPanelText(this.datePanel, System.DateTime.Now.ToShortDateString());
					}
					catch
					{
						// If reading the key state throws, the clock and date are still refreshed
						// and the NUM lock panel keeps its last text.
						SetPanelText(this.timePanel, System.DateTime.Now.ToShortTimeString());
						SetPanelText(this.datePanel, System.DateTime.Now.ToShortDateString());
					}
				}

				/// <SUMMARY>
				/// Sets a panel's text only when it changes: Mono repaints a panel on every Text set,
				/// and each repaint raises Idle again, which would never let the loop rest.
				/// </SUMMARY>
				private static void SetPanelText(System.Windows.Forms.StatusBarPanel panel, string text)
				{
					if (panel.Text != text)
						panel.Text = text;
				}

				/// <SUMMARY>
				/// Event handler to update the NetworkExtenderStatus
				/// </SUMMARY>
				public void NetworkConnectionUpdate(object sender,EventArgs e)
				{
					// Repaints only the DQ state panel; the heartbeat and overrides panels are not
					// touched.
					this.Invalidate(this.hotzone);
				}

				private void heartBeatLifeSpan_Tick(object sender, EventArgs e)
				{
					// isConnectionInfo is set in the same call that creates this timer, so it is
					// non-null here. An ACTIVE state lasts until the next tick, at most half a
					// second, then reverts to UP; other states are left alone.
					if(this.isConnectionInfo.LNKConnectionState==ProviderConnectionState.ACTIVE)
					{
						this.isConnectionInfo.LNKConnectionState=ProviderConnectionState.UP;
						this.Invalidate(this.isHeartZone);
					}
				}

				private void isConnectionInfo_LNKConnectionStateChanged(object sender, EventArgs e)
				{
					// Repaints only the heartbeat panel, whose draw reads the new state through
					// GetImage.
					this.Invalidate(this.isHeartZone);
				}
			#endregion
			#region Private methods
				/// <SUMMARY>
				/// Show the Overrides.
				/// </SUMMARY>
				private void ShowDetails()
				{
					if(this.drawAllProviders)
					{
						if(!detailsPanel.IsAccessible)
						{
							// The form is looked up lazily and cached here; the Set* methods
							// refresh the cache with FindForm on every call.
							if(parentForm==null)
							{
								parentForm=this.FindForm();
							}

							// The popup sits left of the overrides panel and 30 pixels per
							// provider above the bar's top. With hotOzone.X 600, a NUM lock width
							// of 34, three providers and Top 500, it is placed at (536, 410).
							this.detailsPanel.Location=new Point(this.hotOzone.X - this.numLockPanel.Width - 30 ,this.Top - 30 * this.providerCount);
							// Whenever this branch runs, it replaces the width the Set* methods
							// took from the details controls with the three right-hand panels'
							// widths plus 50 pixels.
							this.detailsPanel.Width = this.numLockPanel.Width + this.OverridesPanel.Width + this.DQStatePanel.Width + 50;
							parentForm.Controls.Add(this.detailsPanel);
							this.detailsPanel.Show();
						}
					}
					else
					{
						if(parentForm==null)
						{
							parentForm=this.FindForm();
						}
						// Removing a control the form does not hold has no effect, so this runs
						// harmlessly on every draw while not hovering.
						parentForm.Controls.Remove(this.detailsPanel);
					}
				}

				/// <SUMMARY>
				/// Show DQS details.
				/// </SUMMARY>
				private void ShowDQDetails()
				{
					if(this.drawAllDQProviders)
					{
						if(!detailsDQPanel.IsAccessible)
						{
							if(parentForm==null)
							{
								parentForm=this.FindForm();
							}

							// Same placement rule as ShowDetails, with a 100-pixel offset and
							// legendCount rows. With hotzone.X 700, a NUM lock width of 34, four
							// legends and Top 500, it is placed at (566, 380).
							this.detailsDQPanel.Location=new Point(this.hotzone.X - this.numLockPanel.Width - 100 ,this.Top - 30 * this.legendCount);
							this.detailsDQPanel.Width = this.numLockPanel.Width + this.OverridesPanel.Width + this.DQStatePanel.Width + 100;
							parentForm.Controls.Add(this.detailsDQPanel);
							this.detailsDQPanel.Show();

						}
					}
					else
					{
						if(parentForm==null)
						{
							parentForm=this.FindForm();
						}

						if(parentForm.Controls.Contains(this.detailsDQPanel))
						{
							parentForm.Controls.Remove(this.detailsDQPanel);
						}
					}
				}

				/// <SUMMARY>
				/// Produces the DQ UserControl display.
				/// </SUMMARY>
				public void SetDQInfo(UserControl objForm, Valnoria.LightRidge.DataQualityConfiguration.LegendDetails LegendDetailsObj)
				{
					// Refreshes the cached form so the show-then-hide calls at the end act on the
					// form the bar now sits on.
					this.parentForm=this.FindForm();
					this.legendCount=LegendDetailsObj.Count;

					if(detailsDQPanel!=null)
					{
						// Bindings are cleared only on the third level of nested controls. The old
						// controls are then detached but not disposed.
						foreach(Control cnt in detailsDQPanel.Controls)
						{
							foreach(Control cnt1 in cnt.Controls)
							{
								foreach(Control cnt2 in cnt1.Controls)
								{
									cnt2.DataBindings.Clear();
								}
							}
						}

						detailsDQPanel.Controls.Clear();
						// 35 pixels of height per legend entry; the width comes from the supplied
						// control.
						detailsDQPanel.Height=35*this.legendCount;
						detailsDQPanel.Width=objForm.Width;
					}

					detailsDQPanel.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
					detailsDQPanel.Controls.Add(objForm);
					// Detaching from the old legend before the swap stops a replaced legend from
					// still repainting the bar.
					_legendDetails.ImageToApplyChanged -=new EventHandler(_legendDetails_ImageToApplyChanged);
					this._legendDetails=LegendDetailsObj;
					_legendDetails.ImageToApplyChanged +=new EventHandler(_legendDetails_ImageToApplyChanged);
					this._legendDetails.ImageSummaryEnum=LegendDetailsObj.ImageSummaryEnum;

					// Showing and then hiding leaves the popup off the form, with its new contents
					// and position ready for the next hover.
					drawAllDQProviders=true;
					ShowDQDetails();

					drawAllDQProviders=false;
					ShowDQDetails();
				}
				
			/// <SUMMARY>
			/// Produces the DQS display.
			/// </SUMMARY>
			public void SetDQInfo(Valnoria.LightRidge.DataQualityConfiguration.LegendDetails LegendDetailsObj)
			{
				this.parentForm=this.FindForm();
				this.legendCount=LegendDetailsObj.Count;

				if(detailsDQPanel!=null)
				{
					// ControlsOf takes a snapshot because disposing a child removes it from its
					// parent's collection, which would otherwise change the collection during the
					// loop.
					foreach(Control  cnt in ControlsOf(detailsDQPanel))
					{
						foreach(Control cnt1 in ControlsOf(cnt))
						{
							foreach(Control cnt2 in ControlsOf(cnt1))
							{
								cnt2.DataBindings.Clear();
								// Unlike the UserControl overload, this one disposes every level
								// after clearing its bindings.
								cnt2.Dispose();
							}
							cnt1.Controls.Clear();
							cnt1.Dispose();
						}
						cnt.Controls.Clear();
						cnt.Dispose();
					}

					detailsDQPanel.Controls.Clear();
					detailsDQPanel.Height=35*LegendDetailsObj.Count;
				}


				System.Drawing.Size textSize=TextUtil.GetTextSize(this.CreateGraphics(),"NUM",this.Font,this.Size);
				// The details control builds its rows from the legend with icons and 200-pixel
				// controls; its resulting width sets the popup width.
				StatusBarDetailsPanel  panel=new StatusBarDetailsPanel(LegendDetailsObj);
				panel.UseImage=true;
				panel.WidthOfControls=200;
				panel.PopulateControls();
				detailsDQPanel.Width=panel.Width;
				this.detailsDQPanel.Controls.Add(panel);
				this.detailsDQPanel.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
				this.detailsDQPanel.BackColor=System.Drawing.SystemColors.Window;
				_legendDetails.ImageToApplyChanged -=new EventHandler(_legendDetails_ImageToApplyChanged);
				this._legendDetails=LegendDetailsObj;
				_legendDetails.ImageToApplyChanged +=new EventHandler(_legendDetails_ImageToApplyChanged);
				this._legendDetails.ImageSummaryEnum=LegendDetailsObj.ImageSummaryEnum;
				drawAllDQProviders=true;
				ShowDQDetails();
				drawAllDQProviders=false;
				ShowDQDetails();
			}

				/// <SUMMARY>
				/// Produces the Overrides display.
				/// </SUMMARY>
				public void SetOverridesInfo(Valnoria.LightRidge.DataQualityConfiguration.LegendDetails LegendDetailsObj)
				{
					this.parentForm=this.FindForm();
					this.providerCount=LegendDetailsObj.Count;

					if(detailsPanel!=null)
					{
						detailsPanel.Controls.Clear();
						detailsPanel.Height=35*LegendDetailsObj.Count;
					}

					System.Drawing.Size textSize=TextUtil.GetTextSize(this.CreateGraphics(),"NUM",this.Font,this.Size);
					
					StatusBarDetailsPanel  panel=new StatusBarDetailsPanel(LegendDetailsObj);
					// Override rows use no icons and 80-pixel controls. The old children are
					// cleared but not disposed.
					panel.UseImage=false;
					panel.WidthOfControls=80;
					panel.PopulateControls();
					detailsPanel.Width=panel.Width;
					this.detailsPanel.Controls.Add(panel);
					this.detailsPanel.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
					this.detailsPanel.BackColor=System.Drawing.SystemColors.Window;

					// Kept in a separate field; the DQ icon and its change subscription stay on
					// _legendDetails.
					this._overridesLegendDetails=LegendDetailsObj;

					drawAllProviders=true;
					ShowDetails();

					drawAllProviders=false;
					ShowDetails();
				}

				public void SetConnectionInfo(DataSrcConnectionInfos ConnectionInfos)
				{
					this.parentForm=this.FindForm();
					this.connectionInfos=ConnectionInfos;
					// providerCount sets the popup's upward offset in ShowDetails; each connection
					// row gets 25 pixels of height.
					this.providerCount=ConnectionInfos.Count;
					if(detailsPanel !=null)
					{
						detailsPanel.Controls.Clear();
						detailsPanel.Height=25*connectionInfos.Count;
					}
					System.Drawing.Size textSize=TextUtil.GetTextSize(this.CreateGraphics(),"NUM",this.Font,this.Size);

					for(int i=0;i<ConnectionInfos.Count;i++)
					{
						// Each strip row gets the NUM lock panel's width (text width plus 10) and
						// a reference to this bar. The popup ends up as wide as the last row
						// built.
						StatusBarStripPanel panel= new StatusBarStripPanel(this.Font,(textSize.Width+10),ConnectionInfos[i],this);
						detailsPanel.Width=panel.Width;
						panel.Dock=System.Windows.Forms.DockStyle.Top;
						this.detailsPanel.Controls.Add(panel);
					}

					drawAllProviders=true;
					ShowDetails();

					drawAllProviders=false;
					ShowDetails();
				}

				/// <summary>
				/// Same as the one-argument overload, plus wiring of the heartbeat connection.
				/// </summary>
				public void SetConnectionInfo(DataSrcConnectionInfos ConnectionInfos,DataSrcConnectionInfo ISConnectionInfo)
				{
					this.parentForm=this.FindForm();
					this.connectionInfos=ConnectionInfos;
					this.providerCount=ConnectionInfos.Count;
					if(detailsPanel !=null)
					{
						detailsPanel.Controls.Clear();
						detailsPanel.Height=25*connectionInfos.Count;
					}
					System.Drawing.Size textSize=TextUtil.GetTextSize(this.CreateGraphics(),"NUM",this.Font,this.Size);

					for(int i=0;i<ConnectionInfos.Count;i++)
					{
						StatusBarStripPanel panel= new StatusBarStripPanel(this.Font,(textSize.Width+10),ConnectionInfos[i],this);
						detailsPanel.Width=panel.Width;
						panel.Dock=System.Windows.Forms.DockStyle.Top;
						this.detailsPanel.Controls.Add(panel);
					}

					// When the heartbeat connection is null, the previous one, if any, stays in
					// place.
					if(ISConnectionInfo!=null)
					{
						isConnectionInfo=ISConnectionInfo;
						// State changes repaint the heartbeat panel at once; the timer below then
						// drops ACTIVE back to UP.
						isConnectionInfo.LNKConnectionStateChanged+=new EventHandler(this.isConnectionInfo_LNKConnectionStateChanged);
					
						heartBeatLifeSpan=new System.Windows.Forms.Timer();
						heartBeatLifeSpan.Enabled=true;
						heartBeatLifeSpan.Interval=500;	//500 msecs=half sec
						heartBeatLifeSpan.Tick+=new EventHandler(this.heartBeatLifeSpan_Tick);
					}

					drawAllProviders=true;
					ShowDetails();

					drawAllProviders=false;
					ShowDetails();
				}

				/// <summary>
				/// Summarises the strip rows. All rows DOWN gives DOWN, including zero rows, since
				/// 0 equals 0. Some rows DOWN gives INTERIM. No rows DOWN gives ACTIVE if any row
				/// is ACTIVE, else UP; for example, three rows with one DOWN give INTERIM. Each
				/// child is cast to StatusBarStripPanel, so detailsPanel must hold only rows added
				/// by SetConnectionInfo.
				/// </summary>
				private Valnoria.CCLibrary.Common.ProviderConnectionState GetLNKState()
				{
					int states=0;
					foreach(StatusBarStripPanel panel in this.detailsPanel.Controls)
					{
						if(panel.GetLNKState().Equals(ProviderConnectionState.DOWN))
						{
							states++;
						}
					}
					if(states==this.detailsPanel.Controls.Count)
					{
						return Valnoria.CCLibrary.Common.ProviderConnectionState.DOWN;
					}
					else if(states !=0)
					{
						return Valnoria.CCLibrary.Common.ProviderConnectionState.INTERIM;
					}
					else
					{
						foreach(StatusBarStripPanel panel in this.detailsPanel.Controls)
						{
							if(panel.GetLNKState().Equals(ProviderConnectionState.ACTIVE))
							{
								return Valnoria.CCLibrary.Common.ProviderConnectionState.ACTIVE;
							}
						}
						return Valnoria.CCLibrary.Common.ProviderConnectionState.UP;
					}
				}

				/// <summary>
				/// Applies the GetLNKState rule to each row's activity state instead of its link
				/// state.
				/// </summary>
				private Valnoria.CCLibrary.Common.ProviderConnectionState GetACTState()
				{
					int states=0;
					foreach(StatusBarStripPanel panel in this.detailsPanel.Controls)
					{
						if(panel.GetACTState().Equals(ProviderConnectionState.DOWN))
						{
							states++;
						}
					}
					if(states==this.detailsPanel.Controls.Count)
					{
						return Valnoria.CCLibrary.Common.ProviderConnectionState.DOWN;
					}
					else if(states !=0)
					{
						return Valnoria.CCLibrary.Common.ProviderConnectionState.INTERIM;
					}
					else
					{
						foreach(StatusBarStripPanel panel in this.detailsPanel.Controls)
						{
							if(panel.GetACTState().Equals(ProviderConnectionState.ACTIVE))
							{
								return Valnoria.CCLibrary.Common.ProviderConnectionState.ACTIVE;
							}
						}
						return Valnoria.CCLibrary.Common.ProviderConnectionState.UP;
					}
				}

				/// <summary>
				/// Maps a link state to its icon. Any state other than these five gives null, which
				/// the heartbeat draw absorbs.
				/// </summary>
				public System.Drawing.Image GetImage(Valnoria.CCLibrary.Common.ProviderConnectionState state)
				{
					if(state.Equals(ProviderConnectionState.ACTIVE))
					{
						return this.activeImage;
					}
					else if(state.Equals(ProviderConnectionState.UP))
					{
						return this.upImage;
					}
					else if(state.Equals(ProviderConnectionState.DOWN))
					{
						return this.downImage;
					}
					else if(state.Equals(ProviderConnectionState.INTERIM))
					{
						return this.interimImage;
					}
					else if(state.Equals(ProviderConnectionState.OVERRIDE))
					{
						return this.overridesImage;
					}
					else
						return null;
				}

				/// <SUMMARY>
				/// Overloaded. To produce Image based on passed Enum. 
				/// </SUMMARY>
				public System.Drawing.Image GetImage(Valnoria.LightRidge.DataQualityConfiguration.ImageToApply state)
				{
					// GOOD maps to the active icon and BAD to the down icon. Every other value,
					// not only an interim one, gets the interim icon.
					if(state.Equals(ImageToApply.GOOD))
					{
						return this.goodImage;
					}
					else if(state.Equals(ImageToApply.BAD))
					{
						return this.badImage;
					}
					else
						return this.interimImage;
				}

				private void _legendDetails_ImageToApplyChanged(object sender, EventArgs e)
				{
					// Repaints the DQ panel so it redraws with the legend's new summary image.
					this.Invalidate(this.hotzone);
				}

				/// <summary>
				/// Copies the child list into an array so callers can dispose children, which
				/// removes them from parent.Controls, without changing the sequence they are
				/// iterating.
				/// </summary>
				private static Control[] ControlsOf(Control parent)
				{
					Control[] list=new Control[parent.Controls.Count];
					parent.Controls.CopyTo(list,0);
					return list;
				}

				#endregion

			

	}  //End of Source
}
