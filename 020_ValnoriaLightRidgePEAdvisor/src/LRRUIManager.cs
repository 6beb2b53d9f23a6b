/*
 * Creates, tracks and closes the MDI child windows of the main frame, and owns its floating
 * dialogs and trend chart windows. Each ShowWindow overload either brings back a form already held
 * in _windowStore or builds one with a CreateForm overload, pairs it with a tab page in the main
 * frame's tab strip, stores it and shows it. The Load, Activated, Closing and Closed handlers
 * hooked at that moment apply and save grid settings, keep tab and window selection in step, ask
 * about unsaved grid edits and drop the store entry. The closing handler and the recursive change
 * check pass their outcome through _isCancel and _bChangeAlertFlashed. Lazily set dialogs, such as
 * the modes and run control panel dialogs, must exist before their hide or initialize calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.DashBoard;
using Valnoria.BusinessObjects;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.Reports;
using Valnoria.ColorSchemes;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The purpose of this Class is to manage the forms in the application, this class is used as a Singleton.
	/// </summary>
	public class LRRUIManager
	{
		#region variables
		/// <summary>
		/// Set true when a Show overload of the run status dialog actually displays it;
		/// HideRunStatusDialog leaves it unchanged.
		/// </summary>
		public bool RunStatusWindowVisible = false;
		public PEMainWindow _mainFrame;
		/// <summary>
		/// Forms in the order their Load event fired; SelectNextChild and SelectPreviousChild walk
		/// it through _lastActiveIndex, and frm_Closed removes a form from it when the form closes.
		/// </summary>
		public ArrayList _windowList = new ArrayList();

		/// <summary>
		/// Window ids. CreateForm stores the id in the form's Tag, which the header text lookup and
		/// grid settings persistence then key on, and the int-keyed ShowWindow overloads use it as
		/// the _windowStore key. Some windows use bare numbers, such as 270 for OperatorsScreen,
		/// instead of a named constant.
		/// </summary>
		public const int MASTER_COMPONENT_WINDOW_ID					= 100;
		public const int MASTER_PROPERTY_WINDOW_ID					= 120;
		public const int SITE_COMPONENT_WINDOW						= 130;
		public const int SITE_COMP_DATA_HIST_MAP_WINDOW				= 140;
		public const int DATA_HIST_POINT_WINDOW						= 150;
		public const int IMPLEMENTOR_GRAPHICS_WINDOW				= 160;
		public const int SITE_COMPONENT_CONNECTORS					= 170;
		public const int SITE_LEVELS								= 180;
		public const int SITE_AGGREGATES							= 190;
		public const int FILTER_SCREEN								= 200;
		public const int IO_SCREEN									= 210;
		public const int COMPLEX_EQUIPMENT							= 220;
		public const int HISTTAG_USER_PERMISSIONS					= 230;
		/// <summary>
		/// Only CreateForm(int, ArrayList) builds this window, from a plant item name at position 0
		/// of the list.
		/// </summary>
		public const int SINGEL_SITE_COMPONENT_WINDOW				= 240;
		public const int OPTIONS_WINDOW								= 260;
		public const int CALC_ENGINE_SEQUENCE						= 250;
		public const int GROUPED_PLANT_ITEM_ATTRIBUTES_WINDOW		= 300;
		public const int GROUPED_PLANT_ITEM_ATTRIBUTES_R_WINDOW		= 301;
		/// <summary>
		/// Opened as an owned top-level dialog without a tab page or MDI parent; see
		/// ShowWindow(int, ArrayList).
		/// </summary>
		public const int RUN_CONTROL_PANEL_DIALOG_WINDOW			= 310;
		public const int LOGGER_LOG_WINDOW							= 360;

		/// <summary>
		/// Maps a window key to its open form. Keys are boxed int ids, guid strings from
		/// ShowWindow(guid, ...) or id+name strings such as "600Plant"; the Hashtable compares keys
		/// by Equals, so the int 600 and the string "600" are separate entries.
		/// </summary>
		public Hashtable _windowStore;
		/// <summary>
		/// Position in _windowList of the form treated as current for next/previous navigation;
		/// _mainFrame_MdiChildActivate and the Select methods update it, and it can point past the
		/// end of the list after forms close.
		/// </summary>
		private int _lastActiveIndex;
		private RunStatusDialog _runStatusDialog;
        private RunControlPanelDialog _runControlPanelDialog;
		private BELLATORApp _app;
		public int indexValue;
        /// <summary>
        /// Holds the last result of WindowName; each call overwrites it.
        /// </summary>
        public string frmText;
		private ColorScheme _colorScheme;
		private bool _blnPerformDataDirtyCheck	= true;
		/// <summary>
		/// Outcome shared by the recursive CheckForClose calls: set true when the user picks Cancel
		/// at an unsaved-changes prompt, so every level of the recursion returns false; frm_Closing
		/// resets it once it has cancelled the close.
		/// </summary>
		private bool _isCancel = false;

		#endregion

		#region constructor
		/// <summary>
		/// Constructor to initialize the current state of the application
		/// </summary>
		/// <param name="mainFrame">The Mdi parent frame</param>
		public LRRUIManager(PEMainWindow mainFrame)
		{
			_mainFrame = mainFrame;
			// MDI child activation keeps _lastActiveIndex current for SelectNextChild and
			// SelectPreviousChild.
			_mainFrame.MdiChildActivate += new System.EventHandler(_mainFrame_MdiChildActivate);
			_windowStore = new Hashtable();
			// A tab click selects the matching MDI child; frm_Activated handles the other
			// direction.
			_mainFrame.TabbedMDIChildList.SelectedIndexChanged+= new EventHandler(TabbedMDIChildList_SelectedIndexChanged);
			// Created up front so SetMessageOnRunStatusDialog and the state setters find a dialog;
			// the Show overloads build a new one if this one has since been disposed.
			_runStatusDialog = new RunStatusDialog();
			_runStatusDialog.Owner = _mainFrame;
			// Field initializers run before this body, so the property details, data quality, time
			// and overrides dialogs already exist when their Owner is set here.
			_propertyDetailsDialog.Owner = _mainFrame;
			_dataQuality.Owner = _mainFrame;
			_timeWindow.Owner = _mainFrame;
			_overridesWindow.Owner = mainFrame;
			// Precondition: the AppDomain slot "AppObject" must hold a BELLATORApp before this
			// manager is built, since the next lines dereference the cast result.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// Hands these same time and overrides window instances to the application object.
			_app.TimeWindowObj = _timeWindow;
			_app.OverridesWindow = _overridesWindow;
			// The path is built by plain concatenation, appending \config\ColorSchemes.xml to the
			// application's startup folder.
			_colorScheme = Valnoria.ColorSchemes.Schemes.GetActiveColorScheme
				(Application.StartupPath	+ "\\config\\ColorSchemes.xml");
			// Closing the run status dialog hands focus back to the main frame.
			_runStatusDialog.Closing += new System.ComponentModel.CancelEventHandler(_runStatusDialog_Closing);
		}
		/// <summary>
		/// Builds a manager with no main frame: no events are hooked and _runStatusDialog stays
		/// null, so members that use _mainFrame or _runStatusDialog without a null check need the
		/// other constructor; the field-initialized dialogs exist but have no owner.
		/// </summary>
		public LRRUIManager()
		{
			_windowStore = new Hashtable();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_colorScheme = Valnoria.ColorSchemes.Schemes.GetActiveColorScheme
				(Application.StartupPath	+ "\\config\\ColorSchemes.xml");
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets the Graphics Window if valid, else returns null.
		/// </summary>
		/// <returns>Form Object</returns>
		public Form GetGraphicsForm()
		{
			// The implementer graphics window wins when both it and the form under key 270 are
			// open; CreateForm puts an OperatorsScreen under 270.
			if(_windowStore.ContainsKey(IMPLEMENTOR_GRAPHICS_WINDOW))
			{
				return _windowStore[IMPLEMENTOR_GRAPHICS_WINDOW] as Form;
			}
			else if(_windowStore.ContainsKey(270))
			{
				return _windowStore[270] as Form;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Returns null when no window is stored under IMPLEMENTOR_GRAPHICS_WINDOW; the as cast
		/// would also give null for another form type under that key.
		/// </summary>
		public ImplementerScreen GetImplementerScreen()
		{
			if(_windowStore.ContainsKey(IMPLEMENTOR_GRAPHICS_WINDOW))
			{
				return _windowStore[IMPLEMENTOR_GRAPHICS_WINDOW] as ImplementerScreen;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Looks only under key 270, which CreateForm fills with an OperatorsScreen.
		/// </summary>
		public OperatorsScreen GetOperatorScreen()
		{
			if(_windowStore.ContainsKey(270))
			{
				return _windowStore[270] as OperatorsScreen;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Shows the specified number of child window of the application
		/// </summary>
		/// <param name="id">The Id to identify the child window</param>
		/// <returns>true if no error else false</returns>
		public bool ShowWindow(int id)
		{
			try
			{
				Form frm;
				// An open window is reused: restored if minimized and selected, with no new form
				// or tab page.
				if(_windowStore.ContainsKey(id)) 
				{
					frm = _windowStore[id] as Form;
					if(frm.WindowState==FormWindowState.Minimized)
						frm.WindowState=FormWindowState.Normal;
					// Selecting the form activates it, and frm_Activated then selects its tab
					// page.
					frm.Select();
					return true;
				}
				else
				{
					// Ids with no case in CreateForm(int), such as SINGEL_SITE_COMPONENT_WINDOW,
					// give null here, so the event hookup below throws and the catch returns
					// false.
					frm = CreateForm(id);
					// Handlers are attached before Show so the Load event that Show raises already
					// reaches frm_Load.
					frm.Load +=new EventHandler(frm_Load);
					frm.Closed+=new EventHandler(frm_Closed);
					frm.Closing +=new System.ComponentModel.CancelEventHandler(frm_Closing);
					frm.Activated +=new System.EventHandler(frm_Activated);
					// Every form built here must implement ILRRUIContainer, since ParentTabPage is
					// set on the cast result below and the closing, closed and tab handlers read
					// it back.
					ILRRUIContainer container = frm as ILRRUIContainer;
					TabPage tp = new TabPage();
					tp.Parent = _mainFrame.TabbedMDIChildList;
					// Tag holds the id set by CreateForm, so the lookup key is its decimal text,
					// e.g. id 130 gives "130".
					string headerText = BELLATORHeaderText.GetHeaderString(frm.Tag.ToString());
					// A leading ampersand is dropped from the caption, e.g. "&Levels" becomes
					// "Levels".
					if(headerText.StartsWith("&"))
					{
						string name = headerText.Remove(0,1);
						frm.Text = name;
					}
					else
					{
						frm.Text = headerText;
					}
					// The tab shows the same caption as the form, and the unsaved-changes check
					// later matches that tab text against the changed-record lists.
					tp.Text = frm.Text;
					tp.Show();
					container.ParentTabPage = tp;
					// Stored before Show so the form is already in _windowStore when its handlers
					// run; a second call with the same id then takes the reuse branch.
					_windowStore.Add(id, frm);
					// Setting MdiParent before Show makes the form open inside the main frame
					// rather than as a top-level window.
					frm.MdiParent = _mainFrame;
					frm.Show();
					
					return true;
				}
			}
			catch(Exception ex)
			{
				// Failures are logged at level NOTIMP and reported to the caller only as false.
				Logger.LogMessage(typeof(LRRUIManager),"ShowWindow:" + ex.Message, Logger.Level.NOTIMP);
				return false;
			}
		}

		/// <summary>
		/// Variant keyed by a caller-supplied string instead of an id; the form type and
		/// constructor arguments go to CreateForm(Type, object[]), which logs a failure and may
		/// show a message box, so a null result simply returns false here.
		/// </summary>
		public bool ShowWindow(string guid, Type type, object[] parameters)
		{
			try
			{
				Form frm;
				if(_windowStore.ContainsKey(guid)) 
				{
					frm = _windowStore[guid] as Form;
					if(frm.WindowState==FormWindowState.Minimized)
						frm.WindowState=FormWindowState.Normal;
					frm.Select();
					return true;
				}
				else
				{
					frm = CreateForm(type, parameters);
					if(frm==null)
					{
						return false;
					}
					frm.Load +=new EventHandler(frm_Load);
					frm.Closed+=new EventHandler(frm_Closed);
					frm.Closing +=new System.ComponentModel.CancelEventHandler(frm_Closing);
					frm.Activated +=new System.EventHandler(frm_Activated);
					ILRRUIContainer container = frm as ILRRUIContainer;
					TabPage tp = new TabPage();
					tp.Parent = _mainFrame.TabbedMDIChildList;
					// The caption comes from the form's own construction here, not from a header
					// lookup.
					tp.Text = frm.Text;
					tp.Show();
					container.ParentTabPage = tp;
					_windowStore.Add(guid, frm);
					frm.MdiParent = _mainFrame;
					// The guid goes into Tag before Show, so frm_Load and frm_Closing hand it to
					// the grid-settings persistence as this form's key.
					frm.Tag = guid;
					frm.Show();
					// The caption is set back to the tab text once Show has raised Load and
					// frm_Load has run GetControlText on the form.
					frm.Text = tp.Text;
					return true;
				}
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(LRRUIManager),"ShowWindow:" + ex.Message, Logger.Level.NOTIMP);
				return false;
			}
		}

		/// <summary>
		/// Shows the specified number of child window of the application
		/// </summary>
		/// <param name="id">The Id to identify the child window</param>
        /// <returns>true if no error else false</returns>
        public bool ShowWindow(int id, ArrayList arrParams)
        {
            // Overload for windows whose constructors need arguments; arrParams goes to
            // CreateForm(int, ArrayList), which reads it by position.
            try
            {
                Form frm;
                if (_windowStore.ContainsKey(id))
                {
                    frm = _windowStore[id] as Form;
                    // Existing windows are maximized, except the run control panel, which is shown
                    // again, as HideRunControlPanelDialog may have hidden it, at normal size.
                    if (id != RUN_CONTROL_PANEL_DIALOG_WINDOW)
                        frm.WindowState = FormWindowState.Maximized;
                    else
                    {
                        frm.Show();
                        frm.WindowState = FormWindowState.Normal;
                    }
                    frm.Select();
                    return true;
                }
                // A null result, e.g. for an id with no case in this CreateForm overload, makes
                // the next line throw and the method return false.
                frm = CreateForm(id, arrParams);
                frm.Load += new EventHandler(frm_Load);
                frm.Closed += new EventHandler(frm_Closed);
                frm.Closing += new System.ComponentModel.CancelEventHandler(frm_Closing);
                frm.Activated += new System.EventHandler(frm_Activated);
                // The run control panel gets no tab page and no MDI parent; it is an owned
                // top-level window, and its caption keeps any leading ampersand.
                if (id != RUN_CONTROL_PANEL_DIALOG_WINDOW)
                {
                    ILRRUIContainer container = frm as ILRRUIContainer;
                    TabPage tp = new TabPage();
                    tp.Parent = _mainFrame.TabbedMDIChildList;
                    string headerText = BELLATORHeaderText.GetHeaderString(frm.Tag.ToString());
                    if (headerText.StartsWith("&"))
                    {
                        string name = headerText.Remove(0, 1);
                        frm.Text = name;
                    }
                    else
                    {
                        frm.Text = headerText;
                    }
                    tp.Text = frm.Text;
                    tp.Show();
                    container.ParentTabPage = tp;
                    frm.MdiParent = _mainFrame;
                }
                else
                {
                    string headerText = BELLATORHeaderText.GetHeaderString(frm.Tag.ToString());
                    frm.Text = headerText;
                    frm.Owner = _mainFrame;
                }
                // Stored in both branches, so a later call with RUN_CONTROL_PANEL_DIALOG_WINDOW
                // reuses the same dialog instead of building another.
                _windowStore.Add(id, frm);
                frm.Show();
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(LRRUIManager), "ShowWindow:" + ex.Message, Logger.Level.NOTIMP);
                return false;
            }
        }
		/// <summary>
		/// Shows the specified number of child window of the application
		/// </summary>
		/// <param name="id">The Id to identify the child window</param>
		/// <returns>true if no error else false</returns>
		public bool ShowWindow(int id,ArrayList arrParams, string name, bool showMultipleForms)
		{
			// Lets one window id be open several times, once per name: the key is the id followed
			// by the name, e.g. 600 and "Plant" give "600Plant", and a form captioned "Caption"
			// gets the tab "Caption-[Plant]".
			try
			{
				Form frm;
				if (_windowStore.ContainsKey(id+name))
				{
					frm = _windowStore[id+name] as Form;
					frm.WindowState = FormWindowState.Maximized;
					frm.Select();
					return true;
				}
				frm = CreateForm(id,arrParams);
				frm.Load +=new EventHandler(frm_Load);
				frm.Closed+=new EventHandler(frm_Closed);
				frm.Closing +=new System.ComponentModel.CancelEventHandler(frm_Closing);
				frm.Activated +=new System.EventHandler(frm_Activated);
				// Maximized before the MDI parent is set and before Show, so the window opens at
				// full size inside the main frame.
				frm.WindowState=FormWindowState.Maximized;
				ILRRUIContainer container = frm as ILRRUIContainer;
				TabPage tp = new TabPage();
				tp.Parent = _mainFrame.TabbedMDIChildList;
				// Only the tab text carries the bracketed name; the form caption stays as its
				// constructor set it, and no header lookup is made.
				tp.Text = frm.Text +"-["+name+"]";
				tp.Show();
				container.ParentTabPage = tp;
				frm.MdiParent = _mainFrame;

				_windowStore.Add(id+name, frm);
				frm.Show();
				return true;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(LRRUIManager),"ShowWindow:" + ex.Message, Logger.Level.NOTIMP);
				return false;
			}
		}
		
		/// <summary>
		/// The function update the startTime and EndTime on the 
		/// RunStatus Monitor window
		/// </summary>
		public void UpdateStartAndEndTimeOnRunStatusDialog(string startTime, string endTime, string dataWindowSize)
		{
		}
		/// <summary>
		/// Signature used to marshal the parameterless ShowRunStatusDialog onto the main frame's UI
		/// thread.
		/// </summary>
		public delegate void ShowRunStatusDialogDel();
		/// <summary>
		/// Show's the Status monitor windows which monitors the status
		/// of calculations and also enables the user to stop the run.
		/// </summary>
		public void ShowRunStatusDialog()
		{
			// A call from another thread is re-run synchronously on the UI thread through Invoke
			// and this call then returns, since WinForms controls may only be touched on the
			// thread that created them.
			if(_mainFrame.InvokeRequired)
			{
				_mainFrame.Invoke(new ShowRunStatusDialogDel(ShowRunStatusDialog),null);
				return;
			}
			// Create a new RunStatusDialog if it does not exist or is disposed.
			if( _runStatusDialog == null || _runStatusDialog.IsDisposed )
			{
				_runStatusDialog = new RunStatusDialog();
				_runStatusDialog.Closing += new System.ComponentModel.CancelEventHandler(_runStatusDialog_Closing);
				_runStatusDialog.Owner = _mainFrame;
			}

			// Progress is reset on every call, even when the ShowRunStatus option keeps the dialog
			// hidden.
			_runStatusDialog.ResetProgressBar();

			// The dialog is shown only when the application options ask for it; otherwise
			// RunStatusWindowVisible keeps its old value.
			if(_app.GetOptions().ShowRunStatus)
			{
				_runStatusDialog.Owner = _mainFrame;
				_runStatusDialog.Show();
				RunStatusWindowVisible = true;
			}
		}

		/// <summary>
		/// Signature for marshalling the three-string overload onto the UI thread.
		/// </summary>
		public delegate void ShowRunStatusDialogWithParamsDel(string startTime, string endTime, string dataWindowSize);
		/// <summary>
		/// Show's the Status monitor windows which monitors the status
		/// of calculations and also enables the user to stop the run.
		/// </summary>
		public void ShowRunStatusDialog(string startTime, string endTime, string dataWindowSize)
		{
			if(_mainFrame.InvokeRequired)
			{
				// The arguments are boxed into an object array in the delegate's parameter order
				// for the cross-thread call.
				_mainFrame.Invoke(new ShowRunStatusDialogWithParamsDel(ShowRunStatusDialog),new object[]{startTime,endTime,dataWindowSize});
				return;
			}
			// Create a new RunStatusDialog if it does not exist or is disposed.
			if( _runStatusDialog == null || _runStatusDialog.IsDisposed )
			{
				_runStatusDialog = new RunStatusDialog();
				_runStatusDialog.Closing += new System.ComponentModel.CancelEventHandler(_runStatusDialog_Closing);
				_runStatusDialog.Owner = _mainFrame;
			}

			_runStatusDialog.ResetProgressBar();

			if(_app.GetOptions().ShowRunStatus)
			{
				_runStatusDialog.Owner = _mainFrame;
				// Content is set before Show so the dialog first appears with the given start
				// time, end time and data window size.
				_runStatusDialog.SetContentOnDialog(startTime, endTime, dataWindowSize);
				_runStatusDialog.Show();
				RunStatusWindowVisible = true;
			}
		}
		
		/// <summary>
		/// Needs a prior ShowWindow(RUN_CONTROL_PANEL_DIALOG_WINDOW, ...), since only
		/// CreateForm(int, ArrayList) assigns _runControlPanelDialog; hiding keeps the dialog in
		/// _windowStore for reuse.
		/// </summary>
		public void HideRunControlPanelDialog()
		{
			_runControlPanelDialog.Hide();
		}

		public void SetMessageOnRunStatusDialog(string message)
		{
			// Does nothing when no run status dialog exists, as with the parameterless
			// constructor.
			if(_runStatusDialog!=null)_runStatusDialog.SetMessage(message);
		}

		/// <summary>
		/// Hides the RunStatusDialog.
		/// </summary>
		public void HideRunStatusDialog()
		{
			// Has no null check, so it needs the dialog made by the main-frame constructor or a
			// Show overload.
			_runStatusDialog.Hide();
		}
		/// <summary>
		/// Initializes the Modes Dialog with all the Modes of implementer.
		/// </summary>
		public void InitializeModesDialog()
		{
			// Needs _modesDialog to exist; ShowModesDialog creates it on first use and calls this
			// at that point.
			_modesDialog.InitializeModes();
		}

		/// <summary>
		/// Implementor can change UOM of trend scheme freezing it.  In such a case, it is required to popup
		/// the trend schemes that were in use becase the UOM has changed to get a fresh chart across data
		/// sets with a UOM that the implementor choose
		/// </summary>
		/// <param name="iProp"></param>
		/// <param name="modeID"></param>
		public void CheckTrendUOMChanged(Valnoria.LightRidge.BusinessObjects.IProperty iProp, string modeID, string currentUOM)
		{
			// Only plain Trend forms are checked here; TrendGrouped entries are left to the
			// IPropertyValue overload.
			foreach (string schemeName in _htFrmTrends.Keys)
			{
				if (_htFrmTrends[schemeName] is Trend)
				{
					Trend trend = (Trend) _htFrmTrends[schemeName];
					// Disposed entries are skipped, so ShowTrend always finds a live form for this
					// scheme and its own code writes nothing to the table while its keys are being
					// enumerated.
					if (trend == null || trend.IsDisposed)
					{
						continue;
					}
					// When the form reports a unit change for this property and mode, the chart is
					// reloaded in the same form with currentUOM.
					if (trend.IsTrendUOMChanged(schemeName, iProp, modeID, currentUOM))
					{
						ShowTrend(schemeName, iProp, modeID, currentUOM);
					}
				}
			}
		}

		/// <summary>
		/// Implementor can change UOM of trend scheme freezing it.  In such a case, it is required to popup
		/// the trend schemes that were in use becase the UOM has changed to get a fresh chart across data
		/// sets with a UOM that the implementor choose
		/// </summary>
		/// <param name="iPropValue"></param>
		public void CheckTrendUOMChanged(Valnoria.LightRidge.BusinessObjects.IPropertyValue iPropValue, string currentUOM)
		{
			foreach (string schemeName in _htFrmTrends.Keys)
			{
				// Counterpart for grouped trends: only TrendGrouped entries are considered, with
				// the same skip of disposed forms.
				if (_htFrmTrends[schemeName] is TrendGrouped)
				{
					TrendGrouped trend = _htFrmTrends[schemeName] as TrendGrouped;
					if (trend == null || trend.IsDisposed)
					{
						continue;
					}
					if (trend.IsTrendUOMChanged(schemeName, iPropValue, currentUOM))
					{
						ShowTrend(schemeName, iPropValue, currentUOM);
					}
				}
			}
		}

		/// <summary>
		/// Show trends
		/// </summary>
		/// <param name="trendScheme"></param>
		public void ShowTrend(string trendScheme, Valnoria.LightRidge.BusinessObjects.IProperty iProp, string modeID, string currentUOM)
		{
			// Any exception while building or loading the chart is swallowed by the empty catch,
			// so callers get no sign of failure.
			try
			{
				Trend trend = null;
				// An entry of another type, such as a TrendGrouped under the same scheme name,
				// casts to null and is replaced below by a new Trend.
				if (_htFrmTrends.ContainsKey(trendScheme))
				{
					trend = _htFrmTrends[trendScheme] as Trend;
				}
				if (trend == null || trend.IsDisposed)
				{
					trend = new Trend();
					// The caption gets the scheme name in parentheses, e.g. "Caption" and scheme
					// "S1" give "Caption(S1)".
					trend.Text = trend.Text + "(" +  trendScheme + ")";
					// frmTrend_Closing removes the entry again when the user closes this form.
					trend.Closing += new System.ComponentModel.CancelEventHandler(frmTrend_Closing);
					// A disposed form's entry is overwritten rather than added, because
					// Hashtable.Add throws on a key that is already present.
					if (!_htFrmTrends.ContainsKey(trendScheme))
						_htFrmTrends.Add(trendScheme, trend);
					else
						_htFrmTrends[trendScheme] = trend;
				}
				
				// LoadChart runs before Show; on error the form is disposed without being shown,
				// yet its entry stays in the table until the next ShowTrend for that scheme
				// replaces it.
				trend.LoadChart(trendScheme, iProp, modeID, currentUOM);
				if (!trend._hasError)
				{
					trend.Show();
					trend.Activate();
				}
				else
					trend.Dispose();
			}
			catch
			{
			}
		}
		/// <summary>
		/// Same flow as the IProperty overload but for TrendGrouped forms, with no mode id.
		/// </summary>
		public void ShowTrend(string trendScheme, Valnoria.LightRidge.BusinessObjects.IPropertyValue iPropValue, string currentUOM)
		{
			try
			{
				TrendGrouped trend = null;
				if (_htFrmTrends.ContainsKey(trendScheme))
				{
					// The entry is read as a Form and type-tested, so a Trend stored under this
					// scheme name is replaced by a new TrendGrouped.
					Form dispFrm = _htFrmTrends[trendScheme] as Form;
					if (dispFrm is TrendGrouped)
					{
						trend = dispFrm as TrendGrouped;
					}
				}
				if (trend == null || trend.IsDisposed)
				{
					trend = new TrendGrouped();
					trend.Text = trend.Text + "(" +  trendScheme + ")";
					trend.Closing += new System.ComponentModel.CancelEventHandler(frmTrend_Closing);
					if (!_htFrmTrends.ContainsKey(trendScheme))
						_htFrmTrends.Add(trendScheme, trend);
					else
						_htFrmTrends[trendScheme] = trend;
				}
				
				trend.LoadChart(trendScheme, iPropValue, currentUOM);
				
				if (!trend._hasError)
				{
					trend.Show();
					trend.Activate();
				}
				else
					trend.Dispose();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds and initializes the modes dialog on the first call only; later calls show the
		/// same instance again at normal size.
		/// </summary>
		public void ShowModesDialog()
		{
			if (_modesDialog == null)
			{
				_modesDialog = new ModesDialog();
				_modesDialog.Owner = _mainFrame;
				InitializeModesDialog();
			}
			_modesDialog.Show();
			_modesDialog.WindowState=FormWindowState.Normal;
		}
		/// <summary>
		/// Show's the Property Details Dialog.
		/// </summary>
		public void ShowPropertyDetailsDialog()
		{
			// The property details dialog is created with the manager, so this and the other
			// property-details members need no null check.
			_propertyDetailsDialog.Show();
			_propertyDetailsDialog.WindowState = FormWindowState.Normal;;
		}
		/// <summary>
		/// Updates the Property Details Panel
		/// </summary>
		public void UpdatePropertyDetailsPanel(GraphicsManagers gms)
		{
			_propertyDetailsDialog.UpdatePropertyDetailsPanel(gms);
		}
		/// <summary>
		/// Reports the dialog's Visible state, which the show and hide methods here switch.
		/// </summary>
		public bool IsPropertyDialogVisible
		{
			get
			{
				return _propertyDetailsDialog.Visible;
			}
		}

		/// <summary>
		/// Hides the Modes Dialog
		/// </summary>
		public void HideModesDialog()
		{
			_modesDialog.Hide();
		}
		/// <summary>
		/// Open trend forms keyed by scheme name; values are Trend or TrendGrouped forms, and an
		/// entry can remain after its form was disposed on a load error.
		/// </summary>
		private Hashtable _htFrmTrends = new Hashtable();
		/// <summary>
		/// Hide the Property Details Dialog.
		/// </summary>
		public void HidePropertyDetailsDialog()
		{
			_propertyDetailsDialog.Hide();
		}
		/// <summary>
		/// Limits the unsaved-changes prompt to one per close attempt, even when several grids or
		/// source lists on the form hold changes; frm_Closing clears it afterwards.
		/// </summary>
		bool _bChangeAlertFlashed = false;
		/// <summary>
		/// The function handles the OnClosing Event of the Child form and checks for unsaved changes, 
		/// and presents the user with the options of Cancel/No/Yes to either cancel, or discard the 
		/// changes or to save them.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frm_Closing(object sender,System.ComponentModel.CancelEventArgs e)
		{
			// Runs for every child created by ShowWindow; the form must implement ILRRUIContainer,
			// whose PerformDirtyChk decides whether its grids are checked at all.
			Form frm =  sender as Form;
			ILRRUIContainer container = frm as ILRRUIContainer;
			if (container.PerformDirtyChk == true)
			{
                // Each top-level control is checked and CheckForClose recurses into its children.
                // For example, a grid with two unsaved rows and the user choosing Cancel sets
                // _isCancel, every recursion level returns false, and the close is cancelled here.
                foreach (Control ctl in frm.Controls)
                {
                    try
                    {
                        if (CheckForClose(ctl, container, frm) == false)
                        {
                            e.Cancel = true;
                            // _isCancel is reset right away so the next close attempt starts
                            // without the old answer.
                            _isCancel = false;
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.LogMessage(typeof(LRRUIManager), "frm_Closing Event:" + ex.Message, Logger.Level.NOTIMP);
                        // An exception while checking also cancels the close, so the form stays
                        // open with its edits.
                        e.Cancel = true;
                    }
                }
				// Cleared after all controls are checked so the next close attempt may prompt
				// again.
				_bChangeAlertFlashed = false;
			}
			// Grid column settings are saved only when the close goes ahead, keyed by the form's
			// Tag; CompositeView is excluded here just as frm_Load skips restoring its settings.
			if (e.Cancel == false)
			{
				// OK, the form is closing, hence persist this form's grid column settings
				if (frm.GetType() != typeof (CompositeView) )
					ApplicationPersistanceUtil.SaveGridSettings(frm, container, frm.Tag);
			}
		}
		/// <summary>
		/// This is a recursive function which traverse all the ILRRUIContainers and performs 
		/// the user validation for unsaved changes.
		/// </summary>
		private bool CheckForClose(Control ctl, ILRRUIContainer container)
		{
			if (ctl.GetType() == typeof(Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl))
			{
				ILRRUIContainer formToClose = container;
				if (formToClose.ParentTabPage == null)
					return true;
				string formName = formToClose.ParentTabPage.Text;
				if(Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().Count > 0)
				{
					IEnumerator enumerator = Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().GetEnumerator();
					while(enumerator.MoveNext())
					{
						string name = ((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecord)enumerator.Current).ScreenName.ToString();
						if (formName == name)
						{
							if (((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecord)enumerator.Current).ChangedRecordList != null)
							{
								Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ggc = ctl as Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl;
								Syncfusion.Grouping.SourceListSetEnumerator ssEnumerator = ggc.Engine.SourceListSet.GetEnumerator();
								while(ssEnumerator.MoveNext())
								{
									formToClose.ParentTabPage.BringToFront();
									Syncfusion.Grouping.SourceListSetEntry sourceListSet = ssEnumerator.Current;
									CustomCollection changedList = sourceListSet.List as CustomCollection;
									if ( changedList != null )
									{
										if ( changedList.GetChanges().Count > 0 )
										{
											DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEINFO_QUESTION", "SID_LABEL", MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
											if ( result == DialogResult.Cancel )
											{
												_isCancel = true;
												return false;
											}
											else if ( result == DialogResult.No )
											{
												_isCancel = false;
												RollBackChangesDel rollBackChangesDel = new RollBackChangesDel( RollBackAllChanges );
												IAsyncResult async = rollBackChangesDel.BeginInvoke(ggc, null, null );
												while (!async.IsCompleted)
												{
													Application.DoEvents();
													System.Threading.Thread.Sleep(10);
												}
												rollBackChangesDel.EndInvoke(async);
												Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().Remove(formName);
											}
											else
											{
												container.Save();
												Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().Remove(formName);
												_isCancel = false;
											}
											return true;
										}
									}
								}
							}
						}
					}
				}
			}

			foreach(Control ctl1 in ctl.Controls)
			{
				CheckForClose(ctl1, container);
			}
			if(_isCancel) return false;
			else return true;
		}
		/// <summary>
		/// This is a recursive function which traverse all the ILRRUIContainers and performs 
		/// the user validation for unsaved changes.
		/// </summary>
		private bool CheckForClose(Control ctl, ILRRUIContainer container, Form frm)
		{
			// Only an exact GridGroupingControl matches, since GetType is compared, so a subclass
			// of it is only searched for child grids.
			if (ctl.GetType() == typeof(Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl))
			{
				ILRRUIContainer formToClose = container;
				// A form with no tab page has no name to match against the changed-record lists,
				// so it counts as closable without its child controls being looked at.
				if (formToClose.ParentTabPage == null)
					return true;
				// The tab caption is the screen name that GridChangedRecordLists entries are
				// matched against.
				string formName = formToClose.ParentTabPage.Text;
				if(Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().Count > 0)
				{
					IEnumerator enumerator = Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().GetEnumerator();
					while(enumerator.MoveNext())
					{
						string name = ((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecord)enumerator.Current).ScreenName.ToString();
						if (formName == name)
						{
							// Only a record with a non-empty changed list leads on to checking the
							// grid's own source lists for pending changes.
							if(((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecord)enumerator.Current).ChangedRecordList != null 
								&& ((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecord)enumerator.Current).ChangedRecordList.Count > 0)
							{
								bool isRecordNew = false;
								foreach(BaseObject bo in ((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecord)enumerator.Current).ChangedRecordList)
								{
									if(bo.ObjectState != Valnoria.Globals.Enums.DBOperation.DELETE)
									{
										isRecordNew = true;
									}
								}
								Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ggc = ctl as Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl;
								Syncfusion.Grouping.SourceListSetEnumerator ssEnumerator = ggc.Engine.SourceListSet.GetEnumerator();
								while(ssEnumerator.MoveNext())
								{
									Syncfusion.Grouping.SourceListSetEntry sourceListSet = ssEnumerator.Current;
									CustomCollection changedList = sourceListSet.List as CustomCollection;
									// The prompt appears for the first source list with changes,
									// and _bChangeAlertFlashed stops further prompts in this close
									// attempt; the user's answer comes back through _isCancel, not
									// a return value.
									if ( changedList != null && changedList.GetChanges().Count > 0 && !_bChangeAlertFlashed)
									{
										_bChangeAlertFlashed = true;
										this.OperateOnUserResponse(frm, formName, container, ggc);
									}
								}
							}
						}
					}
				}
			}

			// Children are checked after the grid itself; their return values are not used because
			// _isCancel already carries a cancel up the recursion.
			foreach(Control ctl1 in ctl.Controls)
			{
				CheckForClose(ctl1, container, frm);
			}
			if(_isCancel) return false;
			else return true;
		}

		/// <summary>
		/// Asks whether to save the named form's changes and acts on the answer: Cancel sets
		/// _isCancel and returns false, No rolls the grid back, Yes calls the container's Save; No
		/// and Yes both remove the form's entry from GridChangedRecordLists.
		/// </summary>
		private bool OperateOnUserResponse(Form frm, string formName, ILRRUIContainer container,
			Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ggc)
		{
			// The form is activated first so the prompt appears over the window it is about.
			frm.Activate();
			// The form's tab caption fills the message, and the third button is the default, so
			// pressing Enter gives Cancel and keeps the form open.
			DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_UNSAVED_FORM",
				"SID_LABEL", new string []{formName}, MessageBoxButtons.YesNoCancel,
				System.Windows.Forms.MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);

			if ( result == DialogResult.Cancel )
			{
				_isCancel = true;
				return false;
			}
			else if ( result == DialogResult.No )
			{
				_isCancel = false;
				RollBackChangesDel rollBackChangesDel = new RollBackChangesDel( RollBackAllChanges );
				// The rollback is posted to the grid's UI thread and runs while this loop pumps
				// messages every 10 ms. The window keeps repainting while the rollback runs. Events
				// processed by DoEvents can re-enter this manager during that time.
				IAsyncResult async = ggc.BeginInvoke(rollBackChangesDel, new object[]{ ggc } );
				while (!async.IsCompleted)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				// The grid is repainted once the rollback has finished, before the asynchronous
				// call is completed with EndInvoke.
				ggc.Refresh();
				ggc.EndInvoke(async);
				Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().Remove(formName);
				
			}
			else
			{
				// Yes saves through the container, then drops the changed-record entry so later
				// checks find nothing pending for this form.
				container.Save();
				Valnoria.LightRidge.PEAdvisor.GridUtilities.GridChangedRecordLists.GetInstance().Remove(formName);
				_isCancel = false;
			}
			return true;
		}
		/// <summary>
		/// Signature of RollBackAllChanges, used to post the rollback through BeginInvoke.
		/// </summary>
		public delegate void RollBackChangesDel( Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ggc );
		/// <summary>
		/// This function calls the respective unsaved changes in their objects and refreshes
		/// the Grid.
		/// </summary>
		/// <param name="ggc"></param>
		private void RollBackAllChanges( Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ggc )
		{
			// All rollback work is done by SyncGridUtilities.RollBackChanges on the given grid.
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.RollBackChanges(ggc, true);
		}

		public void SaveColumnOrder(Control ctl, ILRRUIContainer container)
		{
		}

		public void ApplyColumOrder(Control ctl, ILRRUIContainer container)
		{
		}
		/// <summary>
		/// Selects the next child window that is currently activated.
		/// </summary>
		public void SelectNextChild()
		{
			// Cyclic navigation: from the last index it wraps to 0, and from 0 SelectPreviousChild
			// wraps to Count-1. An empty list does nothing.
			if (_windowList.Count == 0)
				return;
			// An index left past the end after windows closed also counts as the end: with 5 forms
			// and index 4, closing two gives Count 3, so the next call wraps to 0.
			if (_lastActiveIndex >= _windowList.Count - 1)
				_lastActiveIndex = 0;
			else
			{
				_lastActiveIndex++;
			}
			(_windowList[_lastActiveIndex] as Form).Select();
		}

		/// <summary>
		/// Selects the previous chiled window.
		/// </summary>
		public void SelectPreviousChild()
		{
			if (_windowList.Count == 0)
				return;
			// A stale index past the end is moved to the last form: Count 3 and index 4 give index
			// 2.
			if (_lastActiveIndex == 0 || _lastActiveIndex > _windowList.Count - 1)
				_lastActiveIndex = _windowList.Count - 1;
			else
			{
				_lastActiveIndex--;
			}
			(_windowList[_lastActiveIndex] as Form).Select();
		}
		
		/// <summary>
		/// Gets the Options Window.
		/// </summary>
		/// <returns>null if not found.</returns>
		public Options GetOptionsWindow()
		{
			// CreateForm stores an Options form under this key, so the cast holds for windows
			// opened through ShowWindow.
			if(_windowStore.ContainsKey(OPTIONS_WINDOW))
			{
				return (Options)_windowStore[OPTIONS_WINDOW];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns true if a given scheme is already an opened form.  This is 
		/// used avoid opening same form again
		/// </summary>
		/// <param name="trendScheme"></param>
		/// <returns></returns>
		public bool IsSchemeInUse(string trendScheme)
		{
			// True for any stored entry, including a form disposed after a load error that
			// ShowTrend has not yet replaced.
			if (_htFrmTrends.ContainsKey(trendScheme))
			{
				return true;
			}
			else
				return false;
		}
		#endregion
		#region public properties
		public PEMainWindow MainFrameObj
		{
			get
			{
				return _mainFrame;
			}
		}
		public bool PerformDataDirtyCheck
		{
			get
			{
				return _blnPerformDataDirtyCheck;
			}
			set
			{
				_blnPerformDataDirtyCheck = value;
			}
		}
		public DataQuality DataQualityObj
		{
			get
			{
				return _dataQuality;
			}
		}
		public ColorScheme ColorSchemeObj
		{
			get
			{
				return _colorScheme;
			}
		}
		#endregion
		#region private methods
		/// <summary>
		/// Creates a form based on the creat command.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private Form CreateForm(int id)
		{
			// Maps a window id to a new form; ids with no case here, such as
			// MASTER_PROPERTY_WINDOW_ID and the argument-taking ids 240, 250, 301 and 310, return
			// null, and constructor exceptions are logged and also give null.
			try
			{
				Form frm;
				switch(id)
				{
					case MASTER_COMPONENT_WINDOW_ID:	
						frm = new MasterPlantItems();
						break;
					case SITE_COMPONENT_WINDOW:	
						frm = new SiteComponentEntry();
						break;
					case SITE_COMP_DATA_HIST_MAP_WINDOW:	
						frm = new SiteCompPropHistorianMapping();
						break;
					case DATA_HIST_POINT_WINDOW:	
						frm = new DataHistorianPoints();
						break;
					case IMPLEMENTOR_GRAPHICS_WINDOW:
						frm = new ImplementerScreen();
						break;
					case SITE_COMPONENT_CONNECTORS:
						frm = new PlantItemConnectors();
						break;
					case SITE_LEVELS:
						frm = new PlantLevels();
						break;
					case SITE_AGGREGATES:
						frm = new AggregateDetails();
						break;
					case FILTER_SCREEN:
						frm = new Valnoria.LightRidge.PEAdvisor.IOScreen.InputOutputViews();
						break;
					case IO_SCREEN:
						frm = new PlantItemSingleView();
						break;
					case COMPLEX_EQUIPMENT:
						frm = new ComplexEquipment();
						break;
					case HISTTAG_USER_PERMISSIONS:
						frm = new HistTagUserPermissions();
						break;
					case OPTIONS_WINDOW:	
						frm = new Options("");
						break;
					case 270:	
						frm = new OperatorsScreen();
						break;
					case 280:	
						frm = new CompositeView();
						break;
					case 290:
						frm = new ExecutionEngineModel();
						break;
					case GROUPED_PLANT_ITEM_ATTRIBUTES_WINDOW:	
						frm = new Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesView();
						break;
					case 320:	
						frm = new EventLogger();
						break;
					case 350:	
						frm = new GroupedPlantItems();
						break;
					case LOGGER_LOG_WINDOW:	
						frm = new LoggerLog();
						break;
					case 400:	
						frm = new Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantDataArrayView();
						break;
					case 410:	
						frm = new Valnoria.LightRidge.PEAdvisor.CommonViews.SavedViewForm();
						break;
					case 420:	
						frm = new Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantDataArrays();
						break;
					case 430:	
						frm = new Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedAggregates();
						break;
					case 440:	
						frm = new Valnoria.LightRidge.PEAdvisor.SavedViews.DynamicSiteComponentEntry();
						break;
					case 450:	
						frm = new ManualEntryForHistPoints();
						break;
					case 480:	
						frm = new MultiTrendForm();
						break;
					case 490:	
						frm = new EffectivePricesMapping();
						break;
					// Ids 410 and 500 both build a SavedViewForm here; the ArrayList overload
					// builds a UnifiedViewResultForm for 500 instead.
					case 500:	
						frm = new Valnoria.LightRidge.PEAdvisor.CommonViews.SavedViewForm();
						break;
					case 600:	
						frm = new Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardForm();
						break;
					case 520:	
						frm = new UserDataHistorianPoints();
						break;
					case 530:	
						frm = new PropHistorianSiteCompMapping();
						break;
					case 610:	
						frm = new Valnoria.LightRidge.PEAdvisor.DashBoard.DashboardCanvas();
						break;
					case 620:	
						frm = new Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardViewer();
						break;
					case 630:	
						frm  = new RollUpValues();
						break;
					case 640:	
						frm  = new BELLATORReportViewer();
						break;
					case 650:	
						frm  = new FormulaScriptBrowser();
						break;

					default:
						frm = null;
						break;
				}
				// The id is boxed into Tag, which ShowWindow turns into the header lookup key and
				// the persistence calls use to tell windows apart.
				if (frm != null)
					frm.Tag = id;
				return frm;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(LRRUIManager),"CreateForm:" + ex.Message, Logger.Level.NOTIMP);
				return null;
			}
		}
		/// <summary>
		/// Creates a form of specified type with the specified parameters
		/// </summary>
		/// <param name="type">type of the form</param>
		/// <param name="parameters">parameters of the form</param>
		/// <returns>the new form that was created</returns>
		private Form CreateForm(Type type, object[] parameters)
		{
			try
			{
				// Activator picks the constructor whose parameters match the given arguments; a
				// type that is not a Form fails the cast, and either failure reaches the catch.
				return (Form)Activator.CreateInstance(type, parameters);
			}
			catch (Exception ex)
			{
				Logger.LogMessage(typeof(LRRUIManager), "Could not load the form:" + ex.Message, Logger.Level.NOTIMP);
				bool blnShowMessageBox = true;
				// Constructor failures arrive wrapped, with the cause in InnerException; one whose
				// message is exactly "Log file not found." is logged with no message box, every
				// other failure also gets one.
				if (ex.InnerException != null)
				{
					if (ex.InnerException.Message == "Log file not found.")
					{
						blnShowMessageBox = false;
					}
				}
				if (blnShowMessageBox)
				{
					// The box text is fixed; the exception detail goes only to the log.
					MessageBox.Show("Could not load the form.");
				}
				return null;
			}
		}
		/// <summary>
		/// The function create's the desired child window
		/// </summary>
		/// <param name="id">The Child id specifying the child to create</param>
		/// <param name="arrParams">The arraylist containing params to be given to child window</param>
		/// <returns>The Form if successful else null</returns>
		private Form CreateForm(int id, ArrayList arrParams)
		{
			// Maps ids to forms like CreateForm(int) plus the windows needing arguments, read from
			// arrParams by fixed position; too short a list throws and the catch returns null, a
			// wrong element type reaches the constructor as null through the as cast, and ids such
			// as 290, 300, 360, 400 to 430 and 610 give null here.
			try
			{
				Form frm;
				switch(id)
				{
					case MASTER_COMPONENT_WINDOW_ID:	
						frm = new MasterPlantItems();
						break;
					case SITE_COMPONENT_WINDOW:	
						frm = new SiteComponentEntry();
						break;
					case SITE_COMP_DATA_HIST_MAP_WINDOW:	
						frm = new SiteCompPropHistorianMapping();
						break;
					case DATA_HIST_POINT_WINDOW:	
						frm = new DataHistorianPoints();
						break;
					case IMPLEMENTOR_GRAPHICS_WINDOW:
						frm = new ImplementerScreen();
						break;
					case SITE_COMPONENT_CONNECTORS:
						frm = new PlantItemConnectors();
						break;
					case SITE_LEVELS:
						frm = new PlantLevels();
						break;
					case SITE_AGGREGATES:
						frm = new AggregateDetails();
						break;
					case FILTER_SCREEN:
						frm = new Valnoria.LightRidge.PEAdvisor.IOScreen.InputOutputViews();
						break;
					case IO_SCREEN:
						frm = new PlantItemSingleView();
						break;
					case COMPLEX_EQUIPMENT:
						frm = new ComplexEquipment();
						break;
					case HISTTAG_USER_PERMISSIONS:
						frm = new HistTagUserPermissions();
						break;
					case SINGEL_SITE_COMPONENT_WINDOW:	
						// Position 0 becomes the plant item name through ToString, so a null
						// element throws and the method returns null.
						string plantItemName = arrParams[0].ToString();
						frm =new SiteComponentEntry(plantItemName);
						break;
					case CALC_ENGINE_SEQUENCE:
						// Three positions: the grid factory, then the result properties window to
						// move and the one to select, in that order.
						Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory gridFactory = arrParams[0] as Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory;
						Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow pwToMove = arrParams[1] as Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow;
						Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow pwToSelect = arrParams[2] as Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow;
						frm = new Valnoria.LightRidge.PEAdvisor.IOScreen.ResultForm(gridFactory, pwToMove, pwToSelect);
						break;
					case OPTIONS_WINDOW:	
						frm = new Options("");
						break;
					case 270:	
						frm = new OperatorsScreen();
						break;
					case 280:	
						frm = new CompositeView();
						break;
					case GROUPED_PLANT_ITEM_ATTRIBUTES_R_WINDOW:	
						Valnoria.LightRidge.PEAdvisor.GroupProperties.IGroupGridFactory gGridFactory = arrParams[0] as Valnoria.LightRidge.PEAdvisor.GroupProperties.IGroupGridFactory;
						frm = new Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesResultForm(gGridFactory);
						break;
					case RUN_CONTROL_PANEL_DIALOG_WINDOW:
						// Positions 0 and 1 hold the run options and the time window; the new
						// dialog is also kept in _runControlPanelDialog for
						// HideRunControlPanelDialog.
						Valnoria.LightRidge.Runcontrol.RunOptions runOptions = arrParams[0] as Valnoria.LightRidge.Runcontrol.RunOptions;
						TimeWindow mywindow = arrParams[1] as TimeWindow;
						frm = new RunControlPanelDialog(runOptions,mywindow);
                        _runControlPanelDialog = frm as RunControlPanelDialog;
						break;
					case 320:	
						frm = new EventLogger();
						break;
					case 350:	
						frm = new GroupedPlantItems();
						break;
					case 440:	
						frm = new Valnoria.LightRidge.PEAdvisor.SavedViews.DynamicSiteComponentEntry();
						break;
					case 450:	
						frm = new ManualEntryForHistPoints();
						break;
					case 480:	
						frm = new MultiTrendForm ();
						break;
					case 490:	
						frm = new EffectivePricesMapping();
						break;
					case 500:	
						// Here id 500 builds a unified result form from three positioned
						// arguments: factory, window to move, window to select.
						Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory unifiedGridFactory = arrParams[0] as Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory;
						BELLATORResultProperties pwUnifiedToMove = arrParams[1] as BELLATORResultProperties;
						BELLATORResultProperties pwUnifiedToSelect = arrParams[2] as BELLATORResultProperties;
						frm = new Valnoria.LightRidge.PEAdvisor.CommonViews.UnifiedViewResultForm(unifiedGridFactory, pwUnifiedToMove, pwUnifiedToSelect);
						break;
					case 600:	
						// A dashboard element at position 0 goes to the DashBoardForm constructor,
						// while CreateForm(int) uses the parameterless one.
						XmlDashBoard dashBoardElement = arrParams[0] as XmlDashBoard;
						frm = new Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardForm(dashBoardElement);

						break;
					case 520:	
						frm = new UserDataHistorianPoints();
						break;
					case 530:	
						frm = new PropHistorianSiteCompMapping();
						break;
					case 620:	
						BELLATORDashBoardView dashBoardObject = arrParams[0] as BELLATORDashBoardView;
						frm = new Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardViewer(dashBoardObject);
						break;
					case 630:	
						frm  = new RollUpValues();
						break;
					case 640:	
						frm  = new BELLATORReportViewer();
						break;
					case 650:	
						frm  = new FormulaScriptBrowser();
						break;

					default:
						frm = null;
						break;
				}
				// As in CreateForm(int), the id goes into Tag for header lookup and grid
				// persistence.
				if (frm != null)
					frm.Tag = id;
				return frm;
			}
			catch (Exception ex)
			{
				Logger.LogMessage(typeof(LRRUIManager),"CreateForm:" + ex.Message, Logger.Level.NOTIMP);
				return null;
			}
		}
		private void frm_Load(object sender, System.EventArgs e)
		{
			// Runs when Show first displays a child: registers it for next/previous navigation,
			// applies help settings and localized control text, then restores saved grid settings
			// keyed by Tag.
			Form frm = sender as Form;
			System.Windows.Forms.Control ctl = sender as System.Windows.Forms.Control;
			ILRRUIContainer container = frm as ILRRUIContainer;
			// _windowList therefore follows the order in which children first loaded.
			_windowList.Add(sender);
			Fenvevel.Utils.HelpUtility.HelpUtils.ApplyHelpSettings(frm);
			Valnoria.LightRidge.PEAdvisor.InternationalizationUtils.GetControlText(ctl, null);
			// CompositeView is skipped here and in frm_Closing, so its grid settings are neither
			// restored nor saved.
			if(frm.GetType() != typeof(CompositeView))
				ApplicationPersistanceUtil.ApplyGridSettings(frm, container, frm.Tag);
			// Exact type checks: only ImplementerScreen and OperatorsScreen reload their saved
			// canvases, and a subclass of either would not.
			if (frm.GetType() == typeof(ImplementerScreen))
			{
				ApplicationPersistanceUtil.LoadCanvas(frm);
			}
			if (frm.GetType() == typeof(OperatorsScreen))
			{
				ApplicationPersistanceUtil.LoadOperatorsCanvas(frm);
			}
		}

		/// <summary>
		///  On form closed clean up objects in memory.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frm_Closed(object sender, System.EventArgs e)
		{
			// Removes a closed child from the store and navigation list and disposes its tab page;
			// forms not in _windowStore, such as trend windows, are passed over.
			if(_windowStore.ContainsValue(sender))
			{
				Object key = null;
				// The key is found by comparing stored values with Equals, because it may be an
				// int id, a guid or an id+name string.
				foreach(object obj in _windowStore.Keys)
				{
					if(_windowStore[obj].Equals(sender))
					{
						key = obj;break;
					}
				}
				if(key != null)
				{
					ILRRUIContainer container = sender as ILRRUIContainer;
					if(container.ParentTabPage != null)
						container.ParentTabPage.Dispose();
					// When the last tab page is gone the tab strip is hidden; frm_Activated shows
					// it again for the next child.
					if(_mainFrame.TabbedMDIChildList.HasChildren == false)
					{
						_mainFrame.TabbedMDIChildList.Visible = false;
					}
					// Removed from _windowList before the store entry, because the form is reached
					// through the key that is removed next.
					_windowList.Remove(_windowStore[key]);
					_windowStore.Remove(key);
				}
				// Forces a full garbage collection after every close of a stored child.
				GC.Collect();
			}
		}
		private void frm_Activated(object sender, System.EventArgs e)
		{
			// Brings the tab strip in line with the activated form by selecting its tab page,
			// making the strip visible if frm_Closed hid it.
			ILRRUIContainer container = sender as ILRRUIContainer;
			System.Windows.Forms.Control ctl = sender as System.Windows.Forms.Control;
			if(container != null)
			{
				_mainFrame.TabbedMDIChildList.SelectedTab = container.ParentTabPage;
				if (_mainFrame.TabbedMDIChildList.Visible == false)
				{
					_mainFrame.TabbedMDIChildList.Visible = true;
				}
			}
            // The run control panel refreshes its save-datasets check box text each time it is
            // activated.
            if (ctl.GetType() == typeof(RunControlPanelDialog))
            {
                RunControlPanelDialog runControlPanel = ctl as RunControlPanelDialog;
                runControlPanel.chkSaveDataSets_SetText();
            }
		}
		/// <summary>
		/// Reverse of frm_Activated: a tab chosen in the strip selects the MDI child whose
		/// ParentTabPage is that tab; children without ILRRUIContainer are passed over.
		/// </summary>
		private void TabbedMDIChildList_SelectedIndexChanged(object sender, EventArgs e)
		{
			//Iterate through all the MDI Child Forms
			Form[] formList = _mainFrame.MdiChildren;
			foreach(Form MDIChildForm in formList)
			{
				ILRRUIContainer ruiContainer = MDIChildForm as ILRRUIContainer;
				if(ruiContainer != null)
				{
					if(ruiContainer.ParentTabPage.Equals(_mainFrame.TabbedMDIChildList.SelectedTab))
					{
						MDIChildForm.Select();
					}
				}
			}
		}

		#endregion
		/// <summary>
		/// Null until the first ShowModesDialog creates it.
		/// </summary>
		private ModesDialog _modesDialog = null;
		/// <summary>
		/// Created with the manager, before any constructor body runs, and reused for the manager's
		/// lifetime, as are the three dialogs below.
		/// </summary>
		private PropertyDetailsDialog _propertyDetailsDialog = new PropertyDetailsDialog();
		private DataQuality _dataQuality = new DataQuality();
		/// <summary>
		/// The main-frame constructor hands this same instance to the application object as
		/// TimeWindowObj.
		/// </summary>
		private TimeWindow _timeWindow = new TimeWindow();
		private OverridesWindow _overridesWindow = new OverridesWindow();

		/// <summary>
		/// Sets _lastActiveIndex to the last position in _windowList whose entry equals sender; if
		/// none matches, the index keeps its old value.
		/// </summary>
		private void _mainFrame_MdiChildActivate(object sender, EventArgs e)
		{
			for (int i= 0 ; i < _windowList.Count; i++)
			{
				if (_windowList[i].Equals(sender))
					_lastActiveIndex = i;
			}
		}
		#region Variables
		/// <summary>
		/// Created lazily by their Show methods; the Is...Active flags below follow the show and
		/// hide calls.
		/// </summary>
		public RecordedProperties _recordedPropsWindow = null;
		public TrendedPropertiesDialog _trendedPropsDialog = null;
		MessageSubscriptionDialog _messageSubscriptionDialog = null;
		public bool IsRecordedPropsWindowActive = false;
		public bool IsTrendedPropsWindowActive = false;
		#endregion
		#region RecordedProperties
		/// <summary>
		/// The first call creates the dialog without enabling the export button; only later calls
		/// enable tlbExport before showing.
		/// </summary>
		public void ShowRecordedPropsDialog()
		{
			//On first click can't show the new property value dialog,
			//Initialize it first 
			if(_recordedPropsWindow == null)
			{
				//Initialize and then show
				_recordedPropsWindow = new RecordedProperties();
				_recordedPropsWindow.Owner = _mainFrame;
			}
			else _mainFrame.tlbExport.Enabled = true;
			_recordedPropsWindow.Show();
			_recordedPropsWindow.WindowState = FormWindowState.Normal;
			IsRecordedPropsWindowActive = true;
		}

		public void ShowTrendedPropsDialog()
		{
			//On first click can't show the new property value dialog,
			//Initialize it first 
			if(_trendedPropsDialog == null)
			{
				//Initialize and then show
				_trendedPropsDialog = new TrendedPropertiesDialog();
				_trendedPropsDialog.Owner = _mainFrame;
			}
			// The export button is enabled on every call, the first one included.
			_mainFrame.tlbExport.Enabled = true;
			_trendedPropsDialog.Show();
			_trendedPropsDialog.WindowState = FormWindowState.Normal;
			IsTrendedPropsWindowActive = true;
		}
		
		///<summary>
		///Hides the RecordedProperties Window
		///</summary>
		public void HideRecordedPropsDialog()
		{
			// Needs a prior ShowRecordedPropsDialog, since the window is only created there.
			_recordedPropsWindow.Hide();
			IsRecordedPropsWindowActive = false;
		}

		public void HideTrendedPropsDialog()
		{
			// Needs a prior ShowTrendedPropsDialog, since the dialog is only created there.
			_trendedPropsDialog.Hide();
			IsTrendedPropsWindowActive = false;
		}

		#endregion
		#region MessageSubscription
		/// <summary>
		/// Creates and initializes a dialog and displays it.
		/// </summary>
		public void ShowMessageSubscriptionDialog()
		{
			// Created once and reused by later calls.
			if(_messageSubscriptionDialog == null)
			{
				_messageSubscriptionDialog = new MessageSubscriptionDialog();
				_messageSubscriptionDialog.Owner = _mainFrame;
			}
			_messageSubscriptionDialog.Show();
		}
		#endregion
		#region DataQuality
		/// <summary>
		/// Does calculations for seeding the grid, specifies which columns to accept user input on, etc.
		/// </summary>
		public void InitializeDataQualityWindow()
		{
			_dataQuality.InitializeDataQualityGrid();
		}
		/// <summary>
		/// Called when query is modified to refresh the grid.
		/// </summary>
		public void RefreshDataQualityGrid(bool bInitialize)
		{
			_dataQuality.RefreshDataQualityGrid(bInitialize);
		}
		/// <summary>
		/// Shows the Data Quality Window
		/// </summary>
		public void ShowDataQualityWindow()
		{
			// The grid is refreshed with bInitialize false before every show.
			_dataQuality.RefreshDataQualityGrid(false);
			_dataQuality.Show();
			_dataQuality.WindowState=FormWindowState.Normal;
		}
		/// <summary>
		/// Hides the Data Quality Window.
		/// </summary>
		public void HideDataQualityWindow()
		{
			_dataQuality.Hide();
		}
		#endregion
		#region ShowTimeWindow
		/// <summary>
		/// Displays the Time Window which allows the user to change the time 
		/// attributes of the simulation
		/// </summary>
		public void ShowTimeWindow()
		{
			// Shows the instance created with the manager, the same one the application object
			// holds.
			_timeWindow.Show();
			_timeWindow.WindowState=FormWindowState.Normal;
		}
		/// <summary>
		/// Hides the Time Window
		/// </summary>
		public void HideTimeWindow()
		{
			_timeWindow.Hide();
		}
		#endregion

		#region ShowOverridesWindow
		/// <summary>
		/// Displays the Overrides Window
		/// </summary>
		public void ShowOverridesWindow()
		{
			_overridesWindow.Show();
			_overridesWindow.WindowState=FormWindowState.Normal;
		}
		/// <summary>
		/// Hides the Overrides Window
		/// </summary>
		public void HideOverridesWindow()
		{
			_overridesWindow.Hide();
		}
		#endregion

		#region windowName
		/// <summary>
		/// it returns the Name of the window based on the window Id
		/// </summary>
		/// <param name="id">window id</param>
		/// <returns>name of the window</returns>
        public string WindowName(int id)
        {
            // Looks up a header string: most ids use their own decimal text as the key, e.g. 130
            // gives "130" as in ShowWindow, while 490 and above use named string keys; unknown
            // ids, including 280, 620 and 650 that CreateForm knows, give null.
            try
            {
                switch (id)
                {
                    case MASTER_COMPONENT_WINDOW_ID:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case MASTER_PROPERTY_WINDOW_ID:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case SITE_COMPONENT_WINDOW:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case SITE_COMP_DATA_HIST_MAP_WINDOW:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case DATA_HIST_POINT_WINDOW:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case IMPLEMENTOR_GRAPHICS_WINDOW:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case SITE_COMPONENT_CONNECTORS:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case SITE_LEVELS:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case SITE_AGGREGATES:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case FILTER_SCREEN:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case IO_SCREEN:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case COMPLEX_EQUIPMENT:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case HISTTAG_USER_PERMISSIONS:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 270:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 290:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case GROUPED_PLANT_ITEM_ATTRIBUTES_WINDOW:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 320:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 350:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case LOGGER_LOG_WINDOW:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 400:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 410:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 420:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 430:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 440:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 450:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 480:
                        this.frmText = BELLATORHeaderText.GetHeaderString(id.ToString());
                        break;
                    case 490:
                        // From here on ids map to fixed string keys instead of their own number,
                        // and 600 and 610 share one.
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_PLANT_INDICES");
                        break;
                    case 500:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_UNIFIED_VIEWS");
                        break;
                    case 600:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_DASHBOARD_WIZARD");
                        break;
                    case 520:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_WRITE_ACCESS_HIST_POINTS");
                        break;
                    case 530:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_WRITE_ACCESS_HIST_MAPPINGS");
                        break;
                    case 610:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_DASHBOARD_WIZARD");
                        break;
                    case 630:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_PLANT_LVL_ROLLUP_VALUES");
                        break;
                    case 640:
                        this.frmText = BELLATORHeaderText.GetHeaderString("SID_REPORTS");
                        break;
                    default:
                        this.frmText = null;
                        break;
                }
                return this.frmText;
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(LRRUIManager), "WindowName:" + ex.Message, Logger.Level.NOTIMP);
                return null;
            }
        }
		#endregion
		/// <summary>
		/// Each target is null-checked, so this also works with the parameterless constructor or
		/// before any run status dialog exists.
		/// </summary>
		public void SetStopEnabled(bool enabled)
		{
			if(_mainFrame != null)_mainFrame.SetStopEnabled(enabled);
			if(_runStatusDialog!=null)_runStatusDialog.SetStopEnabled(enabled);
		}
		
		public void SetPauseSate(bool enabled)
		{
			// Does nothing when no run status dialog exists.
			if(_runStatusDialog!=null)_runStatusDialog.SetPauseEnabled(enabled);
		}

		public void SetRunningState(bool isRunning)
		{
			if(_runStatusDialog!=null)_runStatusDialog.SetRunningState(isRunning);
		}

		/// <summary>
		/// The function handles the Closing Event of the Trend Form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmTrend_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removes the closing trend form from _htFrmTrends by reference comparison; the key is
			// found first and removed after the loop, because a Hashtable cannot change while its
			// keys are enumerated.
			Form frmCurrent = sender as Form;
			Object key = null;
			foreach (object obj in _htFrmTrends.Keys)
			{
				if (_htFrmTrends[obj] == frmCurrent)
				{
					key = obj;
				}
			}

			if(key != null)
			{
				_htFrmTrends.Remove(key);
			}
		}

		/// <summary>
		/// The function handles the OnClosing Event of the run Status Window and activates the Main Window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _runStatusDialog_Closing(object sender,System.ComponentModel.CancelEventArgs e)
		{
			// Focus goes back to the main frame when the run status dialog closes.
			_mainFrame.Activate();
		}
	}
}
