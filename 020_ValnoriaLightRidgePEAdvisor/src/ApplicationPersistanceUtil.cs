/*
 * Saves and restores one user's screen layout: which MDI child windows are open, with their size,
 * position, state and stacking order; the open canvases on the operator and implementer screens;
 * grid column, filter and sort layouts; sizes of panels and splitters; Excel view zooms; and trend
 * schemes. Everything collects in the static _appSettings object. The save methods fill it in
 * place, and SaveAppSettings serializes it as XML into one database row per user. LoadAppSettings
 * reads that row back and replays it, reopening windows in Index order. Composite views use a
 * second object, _compositeViewSettings, which is filled during a single save or apply call and
 * stored as its own user setting record. The DisablePersistance flag, read from the options in the
 * static constructor, turns many of the save and restore paths into no-ops.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge;
using Valnoria.LightRidge.PEAdvisor;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using System.Text;
using System.Diagnostics;
using Valnoria.Lightridge.LRRUI.Controls;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Valnoria.LightRidge.Options;
using MessageLogger = Valnoria.Utils.MessageLogger;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Persists Application Settings
	/// </summary>
	public class ApplicationPersistanceUtil
	{
		#region Private Fields

		/// <summary>
		/// Backing field for DisablePersistance. The static constructor sets it from the
		/// application options, and the property setter can change it later.
		/// </summary>
		static bool _disablePersistance = false;
		/// <summary>
		/// The in-memory settings for the current user. It is null until LoadAppSettings
		/// deserializes it or a save method creates it. Several methods replace it with a new
		/// object instead of changing it, so do not keep a reference to it across calls.
		/// </summary>
		private static BELLATORApplicationSettings _appSettings;
		/// <summary>
		/// A settings object used only while one composite view is being saved or applied. It is
		/// cleared after a successful commit and after an apply.
		/// </summary>
		private static BELLATORApplicationSettings _compositeViewSettings;
		/// <summary>
		/// True only while the composite-view save walk runs. InternalSaveGridSettings is shared by
		/// both save paths and reads this flag to pick the settings object that receives new window
		/// entries.
		/// </summary>
		private static bool _savingCompositeView = false;
		/// <summary>
		/// Maps the exact runtime type of a container to an ArrayList of control names. The grid
		/// save and apply walks skip controls with these names.
		/// </summary>
		private static Hashtable _htExcludedControls = null;

	    private static Hashtable _htUserQueries = null;
		#endregion

		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ApplicationPersistanceUtil()
		{
		}

		/// <summary>
		/// Initializes stuff
		/// </summary>
		static ApplicationPersistanceUtil()
		{
            // Runs once, before the first use of any static member, so the exclusion table and the
            // disable flag are ready before any save or load.
            _htExcludedControls = new Hashtable();

            _htUserQueries = new Hashtable();


			// The application object must already be stored in the AppDomain under "AppObject"
			// before this class is first touched, because its options are read at once.
			BELLATORApp bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			BELLATOROptions options = bellatorApp.GetOptions();
			DisablePersistance = options.DisablePersistance;
			
			// Other controls to exclude
			ArrayList arr = new ArrayList();

			// Names are matched against Control.Name. The key is the exact container type, so a
			// subclass of OperatorsScreen gets no exclusions.
			arr.Add("pnlCanvasHeader");
			_htExcludedControls.Add(typeof(OperatorsScreen), arr);

			// A new list is needed here because the previous list object is now held by the table.
			arr = new ArrayList();
			arr.Add("gridModes");
			arr.Add("panel1");

			_htExcludedControls.Add(typeof(RunControlPanelDialog), arr);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Flag is set if user should not use application persistance
		/// </summary>
		public static bool DisablePersistance
		{
			// Plain getter and setter with no side effects. A change only affects calls made after
			// it.
			get
			{
				return _disablePersistance;
			}

			set
			{
				_disablePersistance = value;
			}
		}

		#endregion Public Properties

		#region Public Functions

		/// <summary>
		/// Saves Application Settings
		/// </summary>
		/// <param name="bellatorApp">BELLATORApp</param>
		/// <param name="mainFrameObj">PEMainWindow</param>
		public static void SaveAppSettings(BELLATORApp bellatorApp, PEMainWindow mainFrameObj)
		{
			// When persistence is disabled, nothing is written: no windows, canvases, query list
			// or trend schemes.
			if (DisablePersistance) return;

			//
			// check if there are any mdi children opened
			//
			bool openedWindows = true;
			// Stays null when no child is open or when the active child or its Tag cannot be read.
			string activeMdiChildID = null;
			if (mainFrameObj.MdiChildren.Length == 0)
			{
				openedWindows = false;
			}
			else
			{
				try
				{
					// Any failure here, such as no active child or an active child with no Tag, is
					// logged, and saving continues with a null active id.
					activeMdiChildID = mainFrameObj.ActiveMdiChild.Tag.ToString();
				}
				catch (Exception ex)
				{
					MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "Active Mdi Child Not Found:" + ex.Message + ex.StackTrace);
				}
			}

			// Collection to hold list of ids of opened windows
			ArrayList list = new ArrayList();
			// Stays true unless an existing settings object is updated below. It decides whether
			// the rebuild branch runs.
			bool newOpenedWindows = true;
			
			// save selected query id
			int selectedQuery = BELLATORApplicationSettings.SSelectedQuery;

			// There are two ways to record the open windows. If settings already exist, each open
			// child is matched to its entry by id and updated, or appended. If not, the branch
			// further down builds the entries from scratch.
			if (openedWindows)
			{
				#region Cat-1

				//
				// check if settings are already saved
				//
				if (_appSettings != null)
				{
					#region update

					newOpenedWindows = false;

					// MdiChildren order sets the stacking order. list holds the ids recorded so
					// far, so Index = list.Count + 1 numbers the recorded windows 1, 2, 3. A
					// skipped child does not use up a number.
					for (int i = 0; i < mainFrameObj.MdiChildren.Length; i++)
					{
						if (mainFrameObj.MdiChildren[i].Tag == null) continue;

						Form frm = null;
						string windowType = "";
						string windowID = "";
						// check if frm belongs to query form
						windowID = mainFrameObj.MdiChildren[i].Tag as string;
						// A string Tag marks a window keyed by that string in the window store.
						// Any other Tag is a "Normal" window, keyed by the Tag object itself.
						if (windowID != null)
						{
							frm = bellatorApp.LRRUIManagerObj._windowStore[windowID] as Form;
							if (frm == null) continue;
							// The type is first checked by substring of the full type name, so any
							// form whose type name contains "Log" or "HistTrend" matches before
							// the exact-type checks. An unmatched form keeps an empty type, which
							// matches no branch in LoadAppSettings.
							if (frm.GetType().ToString().IndexOf("Log") != -1) windowType = "Log";
			                else if (frm.GetType().ToString().IndexOf("HistTrend") != -1) windowType = "HistTrend";
			                else if (frm.GetType() == typeof(MultiTrend)) windowType = "MultiTrend";
			                else if (frm.GetType() == typeof(ExcelView)) windowType = "ExcelView";
			                else if (frm.GetType() == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.ResultForm)) windowType = "ResultForm";
			                else if (frm.GetType() == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesResultForm)) windowType = "GroupedPlantPropertiesResultForm";
			                else if (frm.GetType() == typeof(Valnoria.LightRidge.PEAdvisor.CommonViews.UnifiedViewResultForm)) windowType = "UnifiedViewResultForm";
			                else if (frm.GetType() == typeof(CompositeView)) windowType = "CompositeView";
						}
						else
						{
							// The id is stored as text for the XML. The lookup still uses the
							// original Tag object, because the store is keyed by that object.
							windowID = mainFrameObj.MdiChildren[i].Tag.ToString();
							frm = bellatorApp.LRRUIManagerObj._windowStore[mainFrameObj.MdiChildren[i].Tag] as Form;
							windowType = "Normal";
						}

						if (frm == null) continue;

						// Finds the recorded entry for this window, if there is one.
						OpenedWindow openedWin = _appSettings.GetOpenedWindowByID(windowID);

						// No entry means the window was opened after the settings were last
						// captured. The settings object is rebuilt with a window array one slot
						// longer.
						if (openedWin == null)
						{
							// 
							// window opened recently
							//
							int newIndex = 0;

							// The fields not carried over below, such as pQueryList,
							// TrendSettings, SelectedQuery, ActiveMdiChildID and OpenedCount, are
							// all set again later in this method, before serialization.
							BELLATORApplicationSettings newAppSettings = new BELLATORApplicationSettings();
							// The new settings object starts empty, so the canvas lists, active
							// canvases and zoom entries have to be carried over explicitly or they
							// would be lost.
							newAppSettings.openedCanvas = _appSettings.openedCanvas;
							newAppSettings.openedOperatorsCanvas = _appSettings.openedOperatorsCanvas;
							newAppSettings.ActiveCanvas = _appSettings.ActiveCanvas;
							newAppSettings.ActiveOperatorsCanvas = _appSettings.ActiveOperatorsCanvas;
							newAppSettings.miscZooms = _appSettings.miscZooms;

							if (_appSettings.openedWindows != null)
							{
								// Example: an old array of length 3 gives a new array of length 4.
								// The old entries fill slots 0 to 2, and the new window goes into
								// slot 3.
								newIndex = _appSettings.openedWindows.Length;
								newAppSettings.openedWindows = new OpenedWindow[newIndex + 1];
								_appSettings.openedWindows.CopyTo(newAppSettings.openedWindows, 0);
							}
							else
							{
								newAppSettings.openedWindows = new OpenedWindow[1];
							}

							newAppSettings.openedWindows[newIndex] = new OpenedWindow();
							newAppSettings.openedWindows[newIndex].WindowType = windowType;
							newAppSettings.openedWindows[newIndex].WindowID = windowID;
                            newAppSettings.openedWindows[newIndex].Width = frm.Width;
							newAppSettings.openedWindows[newIndex].Height = frm.Height;
							newAppSettings.openedWindows[newIndex].LocationX = frm.Location.X;
							newAppSettings.openedWindows[newIndex].LocationY = frm.Location.Y;
							newAppSettings.openedWindows[newIndex].WindowState = frm.WindowState;
							// Index is 1-based stacking order among the recorded windows. 0 is
							// reserved for "not open", which the load loop skips.
							newAppSettings.openedWindows[newIndex].Index = list.Count + 1;

							// Recording the id gives the next window the next Index. It also keeps
							// the cleanup loop below from resetting this entry's Index to 0.
							list.Add(windowID);

							// The new object replaces the old one. Later iterations look up ids in
							// the enlarged array.
							_appSettings = newAppSettings;
						}
						else
						{
							//
							// window opened (either ASX saved or not)
							//
							openedWin.WindowType = windowType;
							// Existing entry: its geometry and state are overwritten, and it is
							// renumbered in the order of this pass.
							openedWin.Width = frm.Width;
							openedWin.Height = frm.Height;
							openedWin.LocationX = frm.Location.X;
							openedWin.LocationY = frm.Location.Y;
							openedWin.WindowState = frm.WindowState;
							openedWin.Index = list.Count + 1;

							list.Add(windowID);
						}
					}

					#endregion
				}

				#endregion
			}


			// Runs only when windows are open and no settings existed. The array is sized to all
			// MDI children, and slot i matches child i.
			if (newOpenedWindows && openedWindows)
			{
				#region Cat-2a

				// check if we need to add new window settings
				if (_appSettings == null) _appSettings = new BELLATORApplicationSettings();
				
				// Sized to all MDI children. A child with a null Tag, or one not in the window
				// store, is skipped and leaves a null slot at its position.
				_appSettings.openedWindows = new OpenedWindow[mainFrameObj.MdiChildren.Length];
				
				for (int i = 0; i < mainFrameObj.MdiChildren.Length; i++)
				{
					if (mainFrameObj.MdiChildren[i].Tag == null) continue;

					string windowID = null;
					Form frm = null;
					// check if frm belongs to query form
					windowID = mainFrameObj.MdiChildren[i].Tag as string;
					if (windowID != null)
					{
						frm = bellatorApp.LRRUIManagerObj._windowStore[windowID] as Form;
						if (frm == null) continue;
						// The entry is created only after the form is found, so a missing form
						// leaves its slot null.
						_appSettings.openedWindows[i] = new OpenedWindow();
						if (frm.GetType().ToString().IndexOf("Log") != -1) _appSettings.openedWindows[i].WindowType = "Log";
		                else if (frm.GetType().ToString().IndexOf("HistTrend") != -1) _appSettings.openedWindows[i].WindowType = "HistTrend";
		                else if (frm.GetType() == typeof(MultiTrend)) _appSettings.openedWindows[i].WindowType = "MultiTrend";
		                else if (frm.GetType() == typeof(ExcelView)) _appSettings.openedWindows[i].WindowType = "ExcelView";
		                else if (frm.GetType() == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.ResultForm)) _appSettings.openedWindows[i].WindowType = "ResultForm";
		                else if (frm.GetType() == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesResultForm)) _appSettings.openedWindows[i].WindowType = "GroupedPlantPropertiesResultForm";
		                else if (frm.GetType() == typeof(Valnoria.LightRidge.PEAdvisor.CommonViews.UnifiedViewResultForm)) _appSettings.openedWindows[i].WindowType = "UnifiedViewResultForm";
		                else if (frm.GetType() == typeof(CompositeView)) _appSettings.openedWindows[i].WindowType = "CompositeView";

						_appSettings.openedWindows[i].WindowID = windowID.ToString(SymConverter.Culture);
					}
					else
					{
						// The Tag text is stored as the id. LoadAppSettings reads "Normal" ids
						// back with int.Parse, so this text must be an integer.
						object o = mainFrameObj.MdiChildren[i].Tag;
						frm = bellatorApp.LRRUIManagerObj._windowStore[o] as Form;
						if (frm == null) continue;
						_appSettings.openedWindows[i] = new OpenedWindow();
						_appSettings.openedWindows[i].WindowType = "Normal";
						_appSettings.openedWindows[i].WindowID = o.ToString();
					}

					_appSettings.openedWindows[i].Width = frm.Width;
					_appSettings.openedWindows[i].Height = frm.Height;
					_appSettings.openedWindows[i].LocationX = frm.Location.X;
					_appSettings.openedWindows[i].LocationY = frm.Location.Y;
					_appSettings.openedWindows[i].WindowState = frm.WindowState;
					// Example: for children A, one with a null Tag, and B, slots 0 and 2 get Index
					// 1 and 2, and slot 1 stays null.
					_appSettings.openedWindows[i].Index = list.Count + 1;

					// The Tag text recorded here is the same text stored as WindowID, so the
					// cleanup loop below can match on it.
					list.Add(mainFrameObj.MdiChildren[i].Tag.ToString());
				}

				#endregion
			}

			//
			// Update settings if no windows open
			//
			if (_appSettings == null)
				_appSettings = new BELLATORApplicationSettings();
			else
			{
				// OpenedCount is the number of windows recorded in this pass. LoadAppSettings
				// walks Index values 1 to OpenedCount. With no windows open, the count is 0 and
				// nothing is reopened.
				_appSettings.OpenedCount = list.Count;

				if (_appSettings.openedWindows != null)
				{
					// Entries for windows that are no longer open keep their geometry and grid
					// layouts but get Index 0, so loading skips them. Their layouts remain
					// available when the window is opened again.
					foreach (OpenedWindow openedWin in _appSettings.openedWindows)
					{
						if (openedWin != null && !list.Contains(openedWin.WindowID))
							openedWin.Index = 0;
					}
				}

				// Null when no child is open or the active child could not be read.
				_appSettings.ActiveMdiChildID = activeMdiChildID;
				_appSettings.SelectedQuery = selectedQuery;
			}

			// Runs in every case, including when no window is open.
			_appSettings.pQueryList = mainFrameObj.GetPQueryList();

			#region Save Trends Setting

			// Writes into _appSettings, so it must come after _appSettings is known to be
			// non-null.
			SaveTrendSettings();
			
			#endregion
			
			#region Commit Object
			
			try
			{
				// The settings are serialized as UTF-8 XML into memory, and the bytes are stored
				// in the database.
				MemoryStream ms = new MemoryStream();
				XmlSerializer sr = new XmlSerializer(typeof(BELLATORApplicationSettings));
				XmlTextWriter xtw = new XmlTextWriter(ms, Encoding.UTF8);
				sr.Serialize(xtw, _appSettings);
				// BaseStream is the same MemoryStream. ToArray returns its whole contents,
				// whatever the current position.
				ms = xtw.BaseStream as MemoryStream;

				byte[] byteArr = ms.ToArray();
			
				//
				// add BELLATORPersistance object to the database
				//
				string uid = bellatorApp.DBManagerObj.AccessControlModel.UserID;

				BELLATORPersistances persists = new BELLATORPersistances();
				BELLATORPersistance persist = new BELLATORPersistance();
				// The user's existing rows are loaded before the new row is committed. The batch
				// delete below then removes only those older rows and keeps the one just inserted.
				bellatorApp.DBManagerObj.PopulateCollection(persists, " where UserID='" + EscapeSqlValue(uid) + "'", false);
				persist.UserID = uid;
				persist.SettingsXml = byteArr;
				// Marked New so the commit inserts a row instead of updating one.
				persist.ObjectState = Enums.DBOperation.New;
				bellatorApp.DBManagerObj.CommitObject(persist);
				// delete remaining persisted objects, this is done to remove multiple copies of
				// user settings from database
				bellatorApp.DBManagerObj.ExecuteBatchDelete(persists);
			}
			catch (Exception ex)
			{
				// Any failure asserts in debug builds and is logged. The in-memory settings stay
				// as built, so the next save can try again.
				Debug.Assert(false, ex.Message, ex.StackTrace);
				MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), ex.Message + ex.StackTrace);
			}

			#endregion
		}

		/// <summary>
		/// Converts String to Byte Array
		/// </summary>
		/// <param name="str">String object</param>
		/// <returns>Byte Array</returns>
		public static byte[] StrToByteArray(string str)
		{
			// ASCIIEncoding replaces every character above 127 with '?', so non-ASCII text does
			// not survive a round trip.
			ASCIIEncoding asciiEncoding = new ASCIIEncoding();
			return asciiEncoding.GetBytes(str);
		}

		/// <summary>
		/// Converts Byte Array to String
		/// </summary>
		/// <param name="byteArray">Byte Array</param>
		/// <returns>String object</returns>
		public static string ByteArrayToStr(byte[] byteArray)
		{
			// Bytes above 127 decode as '?'.
			ASCIIEncoding asciiEncoding = new ASCIIEncoding();
			return asciiEncoding.GetString(byteArray);
		}

		/// <summary>
		/// Saves canvas of operator's screen
		/// </summary>
		/// <param name="frm">Form object</param>
		public static void SaveOperatorsCanvas(Form frm)
		{
			// The settings object is created on demand, so canvases can be captured before any
			// full application save.
			if (!DisablePersistance)
			{
				if (_appSettings == null) _appSettings = new BELLATORApplicationSettings();
				SaveOperatorsCanvas(frm, _appSettings);
			}

			// GC.Collect runs whether or not persistence is disabled.
			GC.Collect();
		}

		/// <summary>
		/// Saves canvas of implementer's screen
		/// </summary>
		/// <param name="frm">Form object</param>
		public static void SaveCanvas(Form frm)
		{
			// Same flow as SaveOperatorsCanvas, for the implementer screen.
			if (!DisablePersistance)
			{
				if (_appSettings == null) _appSettings = new BELLATORApplicationSettings();
				SaveCanvas(frm, _appSettings);
			}

			GC.Collect();
		}

		/// <summary>
		/// Loads canvas of operator's screen
		/// </summary>
		/// <param name="frm">Form object</param>
		public static void LoadOperatorsCanvas(Form frm)
		{
			if (DisablePersistance) return;
			// Nothing is restored until LoadAppSettings or a save call has filled the settings.
			if (_appSettings == null) return;

			// The form is expected to be an OperatorsScreen; no other type is handled.
			OperatorsScreen ops = frm as OperatorsScreen;

			if (_appSettings.openedOperatorsCanvas == null) return;

			#region Open all canvas

			// Each saved file is reopened in its saved order. A failure on one file is logged, and
			// the next file is still tried. Slots with a null FileID, which SaveOperatorsCanvas
			// leaves at the end of the array, are skipped.
			foreach (OpenedCanvas oc in _appSettings.openedOperatorsCanvas)
			{
				if (oc != null)
				{
					try
					{
						if (oc.FileID != null) ops.OpenFiles(oc.FileID);
					}
					catch (Exception ex)
					{
						MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "Error Loading Operator's Canvas:" + ex.Message + ex.StackTrace);
					}
				}
			}

			#endregion

			#region Activate canvas

			// After all files are open, the saved active canvas is selected by calling OpenFiles
			// again with its id. The first tab whose canvas FileID matches is used.
			if (_appSettings.ActiveOperatorsCanvas != null)
			{
				foreach (TabPageAdv tp in ops.GetTabControl().TabPages)
				{
					// Assumes the first control of every tab is a Canvas.
					Canvas tbl = tp.Controls[0] as Canvas;
					if (tbl.FileID.Equals(_appSettings.ActiveOperatorsCanvas))
					{
						ops.OpenFiles(tbl.FileID);
						break;
					}
				}
			}

			#endregion
		}

		/// <summary>
		/// Loads canvas of implementer's screen
		/// </summary>
		/// <param name="frm">Form object</param>
		public static void LoadCanvas(Form frm)
		{
			// Same flow as LoadOperatorsCanvas, but for ImplementerScreen, openedCanvas and
			// ActiveCanvas.
			if (DisablePersistance) return;
			if (_appSettings == null) return;

			ImplementerScreen imp = frm as ImplementerScreen;

			if (_appSettings.openedCanvas == null) return;

			#region Open all canvas

			foreach (OpenedCanvas oc in _appSettings.openedCanvas)
			{
				if (oc != null)
				{
					try
					{
						if (oc.FileID != null) imp.OpenFiles(oc.FileID);
					}
					catch (Exception ex)
					{
						MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "Error Loading Implementer's Canvas:" + ex.Message + ex.StackTrace);
					}
				}
			}

			#endregion

			#region Activate canvas

			if (_appSettings.ActiveCanvas != null)
			{
				foreach (TabPageAdv tp in imp.GetTabControl().TabPages)
				{
					Canvas tbl = tp.Controls[0] as Canvas;
					if (tbl.FileID.Equals(_appSettings.ActiveCanvas))
					{
						imp.OpenFiles(tbl.FileID);
						break;
					}
				}
			}

			#endregion
		}

		/// <summary>
		/// Loads Application Settings
		/// </summary>
		/// <param name="bellatorApp">BELLATORApp</param>
		/// <param name="mainFrameObj">PEMainWindow</param>
		public static void LoadAppSettings(BELLATORApp bellatorApp, PEMainWindow mainFrameObj)
		{
			//
			// load settings
			//
			try
			{   
				// This database load runs even when persistence is disabled, so the query list,
				// queries and trend schemes are still restored. The disable flag is checked only
				// afterwards.
				string uid = bellatorApp.DBManagerObj.AccessControlModel.UserID;

				BELLATORPersistance persist = new BELLATORPersistance();
				bellatorApp.DBManagerObj.PopulateObject(persist, typeof(BELLATORPersistance), " where UserID='" + EscapeSqlValue(uid) + "'");
				
				// When no stored bytes come back, nothing is deserialized and _appSettings keeps
				// its previous value.
				if (persist.SettingsXml != null)
				{
					MemoryStream ms = new MemoryStream(persist.SettingsXml);
					XmlSerializer xsr = new XmlSerializer(typeof(BELLATORApplicationSettings));
					// The whole settings object is replaced by the stored copy.
					_appSettings = xsr.Deserialize(ms) as BELLATORApplicationSettings;
					ms.Close();

					// restore pquery list
					if (_appSettings.pQueryList != null) mainFrameObj.SetPQueryList(_appSettings.pQueryList);

					// LoadQueries creates user setting records for the saved queries that do not
					// have one yet.
					if (_appSettings.PQuries != null)
						LoadQueries(_appSettings.PQuries, bellatorApp);
					if (_appSettings.TrendSettings != null)
						LoadTrendSettings();
				}
			}
			catch (Exception ex)
			{
				// A failure is logged, and window restoring still goes on with whatever
				// _appSettings now holds.
				MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "LoadAppSettings 1:" + ex.Message + ex.StackTrace);
			}

			//
			// check if ap is disabled
			//
			if (DisablePersistance) return;

			try
			{
				//
				// load already saved windows, canvas's etc.
				//
				if (_appSettings == null) return;
				// The selected query is restored before the OpenedCount check, so it is set even
				// when no windows were open.
				BELLATORApplicationSettings.SSelectedQuery = _appSettings.SelectedQuery;

				if (_appSettings.OpenedCount == 0) return;
				
				bool maximized = false;

				// The outer loop walks Index values in order, and the inner loop finds the entry
				// with each Index. Example: entries A (Index 2), B (Index 1) and C (Index 0) with
				// OpenedCount 2 reopen B, then A. C is skipped.
				for (int index = 1; index <= _appSettings.OpenedCount; index++)
				{
					for (int i = 0; i < _appSettings.openedWindows.Length; i++)
					{
						// Entries with Index 0 never match, because index starts at 1.
						if (_appSettings.openedWindows[i] != null && _appSettings.openedWindows[i].Index == index)
						{
							try
							{
								OpenedWindow ow = _appSettings.openedWindows[i];
								Form frm = null;

								if (ow.WindowType == "Normal")
								{
									// Normal window opened, resize, relocate and restore window state
									int gridIndex = int.Parse(ow.WindowID, SymConverter.Culture);
									// The saved text is parsed back to the integer key that the
									// window store uses for "Normal" windows.
									bellatorApp.LRRUIManagerObj.ShowWindow(gridIndex);
									frm = bellatorApp.LRRUIManagerObj._windowStore[gridIndex] as Form;
								}
								else if (ow.WindowType == "ExcelView")
								{
									object[] parms = new object[1];
									parms[0] = ow.WindowID;
									// Each typed branch opens the window through ShowWindow with a
									// type and a parameter array, then takes the created form from
									// the window store by id.
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(ExcelView), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;

								}
								else if (ow.WindowType == "ResultForm")
								{
									object[] parms = new object[1];
									parms[0] = ow.WindowID;
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(ResultForm), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;

								}
								else if (ow.WindowType == "GroupedPlantPropertiesResultForm")
								{
									object[] parms = new object[1];
									parms[0] = ow.WindowID;
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesResultForm), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;
								}
								else if (ow.WindowType == "UnifiedViewResultForm")
								{
									object[] parms = new object[1];
									parms[0] = ow.WindowID;
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(Valnoria.LightRidge.PEAdvisor.CommonViews.UnifiedViewResultForm), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;
								}
								else if (ow.WindowType == "Log")
								{
									// Log window opened, resize, relocate and restore window state
									object[] parms = new object[1];
									// The Log window gets the id with its "Log:" prefix removed as
									// its parameter.
									parms[0] = ow.WindowID.Replace("Log:", "");
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(Log), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;
								}
								else if (ow.WindowType == "HistTrend")
								{
									// History Trend window opened, resize, relocate and restore window state
									object[] parms = new object[2];
									// Example: "HistTrend(All):X" gives parameters "X" and true,
									// and "HistTrend:X" gives "X" and false.
									parms[1] = (ow.WindowID.Contains("HistTrend(All):"));
									parms[0] = ow.WindowID.Replace("HistTrend:", "").Replace("HistTrend(All):", "");
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(HistTrends), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;
								}
								else if (ow.WindowType == "MultiTrend")
								{
									// Multi Trend window opened, resize, relocate and restore window state
									object[] parms = new object[1];
									// The id without its "MultiTrend:" prefix is the parameter.
									parms[0] = ow.WindowID.Replace("MultiTrend:", "");
									bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(MultiTrend), parms);
									frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;
								}
								else if (ow.WindowType == "CompositeView")
								{
								    // The composite view is looked up in the child model. If it no
								    // longer exists, no window is opened and frm stays null.
								    string windowID = ow.WindowID;
								    BELLATORChildModel dbmodel = BELLATORModel.ChildModel;
								    BELLATORCompositeView compositeView = dbmodel.CompositeViews.GetCompositeViewFromID(windowID);
									if (compositeView != null)
									{
										object[] parms = new object[1];
										parms[0] = compositeView;
										bellatorApp.LRRUIManagerObj.ShowWindow(ow.WindowID, typeof(CompositeView), parms);
										frm = bellatorApp.LRRUIManagerObj._windowStore[ow.WindowID] as Form;
									}
								}

								// The window is drawn before the next one opens or its size is set:
								// a window resized or pushed back by a later maximized one before it
								// was first drawn stays blank when it is shown again.
								Application.DoEvents();

								// Size and location are applied only to windows that were not
								// maximized.
								if (ow.WindowState != FormWindowState.Maximized)
								{
									frm.Width = ow.Width;
									frm.Height = ow.Height;
									frm.Location = new System.Drawing.Point(ow.LocationX, ow.LocationY);
								}
								
								// Once any window is restored maximized, every window restored
								// after it is also set to maximized, whatever state was saved for
								// it.
								if (ow.WindowState == FormWindowState.Maximized)
								{
									maximized = true;
								}

								if (maximized)
								{
									frm.WindowState = FormWindowState.Maximized;
								}
								else
								{
									frm.WindowState = ow.WindowState;
								}

								// Stops the inner search once the entry for this Index has been
								// handled.
								break;
							}
							catch (Exception ex)
							{
								MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "LoadAppSettings 2:" + ex.Message + ex.StackTrace);
							}
						}
					}
				}


				// Every child is checked with no early exit, so if several Tags match the saved
				// id, the last one activated stays active.
				foreach (Form frm in mainFrameObj.MdiChildren)
				{
					if (frm.Tag != null)
						if (frm.Tag.ToString().Equals(_appSettings.ActiveMdiChildID))
						{
							frm.Activate();
						}
				}

			}
			catch (Exception ex)
			{
				// Any failure outside the per-window handling is logged, and the remaining restore
				// steps are skipped.
				MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "LoadAppSettings 3:" + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Saves the settings of a composite view as a user setting
		/// </summary>
		/// <param name="frm">Form object</param>
		/// <param name="compositeView">BELLATORCompositeView object</param>
		/// <param name="bellatorApp">BELLATORApp</param>
		/// <returns>ID of the saved user setting</returns>
		public static string SaveCompositeViewSettings(Form frm, Valnoria.LightRidge.BusinessObjects.BELLATORCompositeView compositeView, BELLATORApp bellatorApp)
		{
			// Returns null when there is no view to save.
			if (compositeView == null) return null;

			string formID = compositeView.ID;
			// The id of the view's existing user setting record, or null if it has none.
			string uid = compositeView.UserSettingsID;

			// The flag sends new window entries from InternalSaveGridSettings to
			// _compositeViewSettings. The finally block resets it even when the walk throws.
			_savingCompositeView = true;
			try
			{
				// The walk fills _compositeViewSettings from the form's controls, starting from
				// whatever the field already holds.
				SaveCompositeViewSettings(frm, frm as ILRRUIContainer, formID);
			}
			finally
			{
				_savingCompositeView = false;
			}

			// save
			if (_compositeViewSettings != null)
			{
				//
				// construct BELLATORUserSetting object
				//
				BELLATORUserSetting setting = new BELLATORUserSetting();
				// The existing record is loaded and committed as Delete. The same object then gets
				// new contents below and is committed as Modified.
				if (uid != null)
				{
					bellatorApp.DBManagerObj.PopulateObject(setting, typeof(BELLATORUserSetting), " WHERE ID='" + EscapeSqlValue(uid) + "'");
				
					// delete
					if (setting != null)
					{
						setting.ObjectState = Enums.DBOperation.Delete;
						bellatorApp.DBManagerObj.CommitObject(setting);
					}
				}

				if (setting != null) 
				{
					// The record belongs to the current user.
					setting.UID = bellatorApp.DBManagerObj.AccessControlModel.UserID;
					//
					// convert appSettings to a memory stream
					//
					try
					{
						MemoryStream ms = new MemoryStream();
						XmlSerializer sr = new XmlSerializer(typeof(BELLATORApplicationSettings));
						XmlTextWriter xtw = new XmlTextWriter(ms, Encoding.UTF8);
						sr.Serialize(xtw, _compositeViewSettings);
						ms = xtw.BaseStream as MemoryStream;
						// ToArray returns the whole serialized XML, whatever the stream position.
						setting.UserSettings = ms.ToArray();
					
						//
						// add BELLATORUserSetting object to the database
						//
						setting.ObjectState = Enums.DBOperation.Modified;
						bellatorApp.DBManagerObj.CommitObject(setting);

						// Clearing the field makes the next composite-view save start from an
						// empty object.
						_compositeViewSettings = null; // released
						// The caller receives the id of the record just committed.
						uid = setting.ID; // set uid to 'non-null'
					}
					catch
					{
						// A serialization or commit failure returns null and leaves
						// _compositeViewSettings as it was.
						return null;
					}
				}
			}

			// When nothing was gathered, the view's original UserSettingsID comes back unchanged.
			return uid;
		}

		/// <summary>
		/// Recursively saves grid controls setting
		/// </summary>
		/// <param name="ctl">A Control object</param>
		/// <param name="container">A container that implements the ILRRUIContainer interface</param>
		/// <param name="formID">Window/Form ID</param>
		public static void SaveGridSettings(Control ctl, ILRRUIContainer container, object formID)
		{
			if (DisablePersistance) return;
			// Without a form id, no entry can be keyed, so nothing is saved and no children are
			// visited.
			if (formID == null) return;
			//
			// recursively save grid settings
			//
			if (ctl.GetType() == typeof(GridControl) || 
				ctl.GetType() == typeof(GridGroupingControl) ||
				ctl.GetType() == typeof(Panel) ||
				ctl.GetType() == typeof(Splitter) ||
				ctl.GetType() == typeof(PictureBox) ||
				ctl.GetType() == typeof(TreeView) ||
				ctl.GetType() == typeof(ExcelView) ||
				ctl.GetType() == typeof(Canvas))
			{
				// Types are compared exactly, so subclasses of the listed controls are not saved
				// themselves. Excluded controls are skipped, but the recursion at the end still
				// visits their children.
				if (!CheckIfControlExcluded(ctl, container))
				{
					//
					// encapsulates all stuff in a OpenedWindow object
					//
					OpenedWindow ow = new OpenedWindow();
					//
					// create new BELLATORApplicationSettings object if not created already
					//
					BELLATORApplicationSettings newAppSettings = new BELLATORApplicationSettings();
					//
					// appSettings will be null if nothing is saved and user has opened the very first form
					// or if appSettings exists, and form isnt previously saved
					//
					bool isAppSettingsNew = false;
					// Finds or creates the window entry keyed by formID.
					if (_appSettings != null)
					{
						// When found, ow is the live entry inside the settings array.
						ow = _appSettings.GetOpenedWindowByID(formID.ToString());
						
						if (ow == null)
						{
							// Appends a new entry. Example: 2 existing entries give an array of 3,
							// with the new entry at slot 2.
							int i = 0;
							if (_appSettings.openedWindows != null)
							{
								i = _appSettings.openedWindows.Length;
								newAppSettings.openedWindows = new OpenedWindow[i + 1];
								_appSettings.openedWindows.CopyTo(newAppSettings.openedWindows, 0);
							}
							else
								newAppSettings.openedWindows = new OpenedWindow[1];

							newAppSettings.openedWindows[i] = new OpenedWindow();
							newAppSettings.openedWindows[i].WindowID = formID.ToString();
							// Index 0 means "not open". SaveAppSettings assigns the real stacking
							// number.
							newAppSettings.openedWindows[i].Index = 0;

							//
							// persist operator's opened windows state also
							//
							newAppSettings.openedCanvas = _appSettings.openedCanvas;
							
							_appSettings = newAppSettings;
							ow = newAppSettings.openedWindows[i];
						}
					}
					else
					{
						// No settings existed, so ow stays the detached entry created above.
						// isAppSettingsNew tells the code below to install it as the only window
						// entry.
						_appSettings = new BELLATORApplicationSettings();
						isAppSettingsNew = true;
					}                    

					//
					// if control is GridGroupingcontrol, save grid cols, sorted columns,
					// visible columns, relations and grids inside it
					//
					if (ctl.GetType() == typeof(GridGroupingControl))
					{
						GridGroupingControl ggc = ctl as GridGroupingControl;
						GridTableDescriptor prime = ggc.TableDescriptor;
						InternalSaveGridSettings(ow, ggc, prime, isAppSettingsNew, formID);
						isAppSettingsNew = false;

					}
					else // save control info for controls other than grids
					{
						//
						// check if grid type control (doesnt include grid control)
						//
						if ((ctl.Dock != DockStyle.Fill || ctl.GetType() == typeof(Canvas)) &&
							(ctl.GetType() == typeof(GridControl) || 
							ctl.GetType() == typeof(Panel) ||
							ctl.GetType() == typeof(Splitter) ||
							ctl.GetType() == typeof(PictureBox) ||
							ctl.GetType() == typeof(TreeView) ||
							ctl.GetType() == typeof(Canvas)))
						{
							// pnlCanvasHeader is skipped by name for every container, in addition
							// to the per-container exclusion table.
							if (ctl.Name != null && ctl.Name != "" && ctl.Name != "pnlCanvasHeader")
							{
								OtherControl oc = new OtherControl();
							    oc.ControlName = ctl.Name;

							    // What is stored depends on the control: a splitter stores its
							    // dock side, a canvas stores its view origin in
							    // LocationX/LocationY, and any other control stores its width and
							    // height.
							    if (ctl is Splitter)
							    {
							        oc.Dock = ctl.Dock;
							    }
							    else if (ctl is Canvas)
							    {
							    	Canvas canvas = ctl as Canvas;
							    	oc.LocationX = canvas.View.Origin.X;
									oc.LocationY = canvas.View.Origin.Y;
							    }
							    else
							    {
							    	oc.Width = ctl.Width;
									oc.Height = ctl.Height;
							    }
							    
								if (!isAppSettingsNew)
								{
									//
									// if old settings exists
									//
									bool updated = false;
									// An entry with the same control name is replaced in place.
									if (ow.ocInstance != null)
									{
										// updated settings
										for (int i = 0; i < ow.ocInstance.Length; i++)
										{
											if (ctl.Name.Equals(ow.ocInstance[i].ControlName))
											{
												updated = true;
												ow.ocInstance[i] = oc;
												break;
											}
										}
									}

									// Not found: a new window entry is built that holds the
									// existing grids and controls plus this control, and it is
									// handed to SetOpenWindow. Later calls in the walk fetch the
									// entry again by id.
									if (!updated)
									{
										//
										// new addition
										//
										OpenedWindow newOW = new OpenedWindow();
										
										//
										// Copy previous settings
										//
										if (ow.gridInstance != null)
										{
												newOW.gridInstance = new Grid[ow.gridInstance.Length];
												ow.gridInstance.CopyTo(newOW.gridInstance,
													0);
										}

										if (ow.ocInstance == null)
										{
											newOW.ocInstance = new OtherControl[1];
											newOW.ocInstance[0] = oc;
										}
										else
										{
											// Example: 2 stored controls give an array of 3, with
											// the new control at slot 2.
											newOW.ocInstance = new OtherControl[ow.ocInstance.Length +
												1];
											ow.ocInstance.CopyTo(newOW.ocInstance, 0);
											newOW.ocInstance[ow.ocInstance.Length] = oc;
										}

										newOW.WindowID = ow.WindowID;
										newOW.Index = 0;

										_appSettings.SetOpenWindow(newOW);
									}
								}
								else // new settings
								{
									// Fresh settings: ow becomes the only window entry, holding
									// just this control.
									ow.ocInstance = new OtherControl[1];
									ow.ocInstance[0] = oc;
									ow.WindowID = formID.ToString();
									ow.Index = 0;

									_appSettings.openedWindows = new OpenedWindow[1];
									_appSettings.openedWindows[0] = ow;
								}
							}
						}
						else if (ctl.GetType() == typeof(ExcelView))
						{
							// Any failure in this block, such as missing nested controls or a null
							// Tag, is swallowed.
							try
							{
								bool zoomControlAddReqd = true;
								ExcelView xlView = ctl as ExcelView;
								// Zooms are kept per ExcelView Tag text. An existing entry is
								// updated only when the view's nested first control is
								// UserControlExcelNamedRangeView. Otherwise a new entry is
								// appended.
								if (_appSettings.miscZooms != null)
								{
									if (ctl.Controls[0].Controls[0].GetType() == typeof(UserControlExcelNamedRangeView))
									{
										foreach (MiscZoom mz in _appSettings.miscZooms)
										{
											if (mz.ViewID.Equals(ctl.Tag.ToString()))
											{
												mz.nZoom = xlView.LastZoom;
												zoomControlAddReqd = false;
												break;
											}
										}
									}

									if (zoomControlAddReqd)
									{
										// Example: 2 zoom entries give an array of 3, with the new
										// entry at slot 2.
										MiscZoom[] newZms = new MiscZoom[_appSettings.miscZooms.Length + 1];
										_appSettings.miscZooms.CopyTo(newZms, 0);
										newZms[_appSettings.miscZooms.Length] = new MiscZoom();
										newZms[_appSettings.miscZooms.Length].nZoom = xlView.LastZoom;
										newZms[_appSettings.miscZooms.Length].ViewID = xlView.Tag.ToString();
										_appSettings.miscZooms = newZms;
									}
								}
								else
								{
									_appSettings.miscZooms = new MiscZoom[1];
									_appSettings.miscZooms[0] = new MiscZoom();
									_appSettings.miscZooms[0].ViewID = xlView.Tag.ToString();
									_appSettings.miscZooms[0].nZoom = xlView.LastZoom;
	
								}
							}
							catch
							{}
						}
					}
				}
			}


			//
			// save settins recursively for all controls in ctl
			//
			foreach (Control childCtl in ctl.Controls)
			{
				// Every child is visited, including the children of excluded or unlisted controls.
				SaveGridSettings(childCtl, container, formID);
			}

		}

		/// <summary>
		/// Applies the saved settings of a composite view
		/// </summary>
		/// <param name="frm">Form object</param>
		/// <param name="compositeView">BELLATORCompositeView object</param>
		/// <param name="bellatorApp">BELLATORApp</param>
		public static void ApplyCompositeViewSettings(Form frm, Valnoria.LightRidge.BusinessObjects.BELLATORCompositeView compositeView, BELLATORApp bellatorApp)
		{
			if (compositeView == null) return;

			string formID = compositeView.ID;
			string uid = compositeView.UserSettingsID;

			// Without a saved record, the regular per-user settings for this form id are applied,
			// and the disable flag is ignored.
			if (uid == null) 
			{
				ApplyGridSettings(frm, frm as ILRRUIContainer, formID, true);
			}
			else
			{
				BELLATORUserSetting setting = new BELLATORUserSetting();
				// Loads the composite view's own record by its id.
				bellatorApp.DBManagerObj.PopulateObject(setting, typeof(BELLATORUserSetting), " WHERE ID='" + EscapeSqlValue(uid) + "'");

				if (setting != null)
				{
					byte[] byteArr = setting.UserSettings;
					if (byteArr != null)
					{
						MemoryStream ms = new MemoryStream(byteArr);
						XmlSerializer xsr = new XmlSerializer(typeof(BELLATORApplicationSettings));
						// The stored settings live in the field only for the apply walk, and the
						// field is cleared right after it.
						_compositeViewSettings = xsr.Deserialize(ms) as BELLATORApplicationSettings;
						ms.Close();

						ApplyCompositeViewSettings(frm, frm as ILRRUIContainer, formID);

						_compositeViewSettings = null;
					}
				}
			}
		}

		/// <summary>
		/// Restores grid control settings
		/// </summary>
		/// <param name="ctl">A controls object</param>
		/// <param name="container">A container that implements the ILRRUIContainer interface</param>
		/// <param name="formID">Window/Form ID</param>
		public static void ApplyGridSettings(Control ctl, ILRRUIContainer container, object formID)
		{
			// This overload respects the disable flag.
			ApplyGridSettings(ctl, container, formID, false);
		}

		/// <summary>
		/// Passing true restores layouts even when persistence is disabled. Composite views use
		/// this.
		/// </summary>
		public static void ApplyGridSettings(Control ctl, ILRRUIContainer container, object formID, bool ignoreDisablePersistance)
		{
			if (!ignoreDisablePersistance)
			{
				if (DisablePersistance) return;
			}
			if (_appSettings == null) return;

			bool recurse = true;

			if (ctl.GetType() == typeof(GridControl) || 
				ctl.GetType() == typeof(GridGroupingControl) ||
				ctl.GetType() == typeof(Panel) ||
				ctl.GetType() == typeof(Splitter) ||
				ctl.GetType() == typeof(PictureBox) ||
				ctl.GetType() == typeof(TreeView) ||
				ctl.GetType() == typeof(ExcelView) ||
				ctl.GetType() == typeof(Canvas))
			{
				// The entry lookup happens per control. The early returns below also stop the walk
				// into this control's children.
				if (!CheckIfControlExcluded(ctl, container))
				{
					//
					// retrieve settings
					//
					OpenedWindow ow = _appSettings.GetOpenedWindowByID(formID.ToString());

					// A form with no saved entry gets nothing, and the walk ends here.
					if (ow == null) return;

					if (ctl.GetType() == typeof(GridGroupingControl)) // grid
					{
						//
						// check if there are settings for the grid control
						//
						if (ow.gridInstance == null) return;
						GridGroupingControl ggc = ctl as GridGroupingControl;
						GridTableDescriptor prime = ggc.TableDescriptor;
						InternalApplyGridSettings(ow, ggc, prime);
					}
					else // other controls
					{
						//
						// check if grid type control (doesnt include grid control)
						//
						if ((ctl.Dock != DockStyle.Fill || ctl.GetType() == typeof(Canvas)) &&
							(ctl.GetType() == typeof(GridControl) || 
							ctl.GetType() == typeof(Panel) ||
							ctl.GetType() == typeof(Splitter) ||
							ctl.GetType() == typeof(PictureBox) ||
							ctl.GetType() == typeof(TreeView) ||
							ctl.GetType() == typeof(Canvas)))
						{
							// With no control records, the walk ends here.
							if (ow.ocInstance == null) return;
							if(ctl.Name != null && ctl.Name != "")
							{
								for (int i = 0; i < ow.ocInstance.Length; i++)
								{
									if (ctl.Name.Equals(ow.ocInstance[i].ControlName))
									{
										// A splitter acts only when its saved dock was Right and
										// the container is a CompositeView. In that case the view
										// is transposed without resizing.
										if (ctl is Splitter)
										{
											if (container is CompositeView)
											{
												if (ow.ocInstance[i].Dock == DockStyle.Right)
												{
													(container as CompositeView).TransposeViewWithoutResizing();
												}
											}
										}
										else if (ctl is Canvas)
										{
											Canvas canvas = ctl as Canvas;
											float x = ow.ocInstance[i].LocationX;
											float y = ow.ocInstance[i].LocationY;
											// A nonzero Width on a canvas entry is passed to Zoom
											// as text before the origin is restored.
											if (ow.ocInstance[i].Width != 0) canvas.Zoom(ow.ocInstance[i].Width.ToString());
											canvas.View.Origin = new System.Drawing.PointF(x, y);
										}
										else
										{
											// Other controls get their saved width and height
											// back.
											ctl.Width = ow.ocInstance[i].Width;
											ctl.Height = ow.ocInstance[i].Height;
										}
										break;
									}
								}
							}
						}
						else if (ctl.GetType() == typeof(ExcelView))
						{
							if (_appSettings.miscZooms != null)
							{
								try
								{
									// A zoom is restored only for views whose nested first control
									// is UserControlExcelNamedRangeView. Failures are swallowed.
									if (ctl.Controls[0].Controls[0].GetType() == typeof(UserControlExcelNamedRangeView))
									{
										foreach (MiscZoom mz in _appSettings.miscZooms)
										{
											if (mz.ViewID.Equals(ctl.Tag.ToString()))
											{
												ExcelView xlView = ctl as ExcelView;
												xlView.LastZoom = mz.nZoom;
												break;
											}
										}
									}
								}
								catch
								{}
							}
						}
					}
				}
				else
				{
					// Unlike the save walk, the children of an excluded control are not visited.
					recurse = false;
				}
			}

			if (recurse)
			{
				foreach (Control childCtl in ctl.Controls)
				{
					//
					// restore settngs recursively
					//
					ApplyGridSettings(childCtl, container, formID, ignoreDisablePersistance);
				}
			}
		}
		
		/// <summary>
		/// Restores composite view control settings
		/// </summary>
		/// <param name="ctl">A controls object</param>
		/// <param name="container">A container that implements the ILRRUIContainer interface</param>
		/// <param name="formID">Window/Form ID</param>
		private static void ApplyCompositeViewSettings(Control ctl, ILRRUIContainer container, object formID)
		{
			// Same walk as ApplyGridSettings, but it reads _compositeViewSettings and skips the
			// exclusion and disable checks.
			if (_compositeViewSettings == null) return;

			if (ctl.GetType() == typeof(GridControl) || 
				ctl.GetType() == typeof(GridGroupingControl) ||
				ctl.GetType() == typeof(Panel) ||
				ctl.GetType() == typeof(Splitter) ||
				ctl.GetType() == typeof(PictureBox) ||
				ctl.GetType() == typeof(TreeView) ||
				ctl.GetType() == typeof(ExcelView) ||
				ctl.GetType() == typeof(Canvas))
			{
				//
				// retrieve settings
				//
				OpenedWindow ow = _compositeViewSettings.GetOpenedWindowByID(formID.ToString());

				// No entry for this form ends the walk.
				if (ow == null) return;

				if (ctl.GetType() == typeof(GridGroupingControl)) // grid
				{
					//
					// check if there are settings for the grid control
					//
					if (ow.gridInstance == null) return;
					GridGroupingControl ggc = ctl as GridGroupingControl;
					GridTableDescriptor prime = ggc.TableDescriptor;
					InternalApplyGridSettings(ow, ggc, prime);
				}
				else // other controls
				{
					//
					// check if grid type control (doesnt include grid control)
					//
					if ((ctl.Dock != DockStyle.Fill || ctl.GetType() == typeof(Canvas)) &&
						(ctl.GetType() == typeof(GridControl) || 
						ctl.GetType() == typeof(Panel) ||
						ctl.GetType() == typeof(Splitter) ||
						ctl.GetType() == typeof(PictureBox) ||
						ctl.GetType() == typeof(TreeView) ||
						ctl.GetType() == typeof(Canvas)))
					{
						if (ow.ocInstance == null) return;
						if(ctl.Name != null && ctl.Name != "")
						{
							for (int i = 0; i < ow.ocInstance.Length; i++)
							{
								if (ctl.Name.Equals(ow.ocInstance[i].ControlName))
								{
									if (ctl is Splitter)
									{
										if (container is CompositeView)
										{
											if (ow.ocInstance[i].Dock == DockStyle.Right)
											{
												(container as CompositeView).TransposeViewWithoutResizing();
											}
										}
									}
									else if (ctl is Canvas)
									{
										Canvas canvas = ctl as Canvas;
										float x = ow.ocInstance[i].LocationX;
										float y = ow.ocInstance[i].LocationY;
										if (ow.ocInstance[i].Width != 0) canvas.Zoom(ow.ocInstance[i].Width.ToString());
										canvas.View.Origin = new System.Drawing.PointF(x, y);
									}
									else
									{
										ctl.Width = ow.ocInstance[i].Width;
										ctl.Height = ow.ocInstance[i].Height;
									}
									break;
								}
							}
						}
					}
					else if (ctl.GetType() == typeof(ExcelView))
					{
						if (_compositeViewSettings.miscZooms != null)
						{
							try
							{
								if (ctl.Controls[0].Controls[0].GetType() == typeof(UserControlExcelNamedRangeView))
								{
									foreach (MiscZoom mz in _compositeViewSettings.miscZooms)
									{
										if (mz.ViewID.Equals(ctl.Tag.ToString()))
										{
											ExcelView xlView = ctl as ExcelView;
											xlView.LastZoom = mz.nZoom;
											break;
										}
									}
								}
							}
							catch
							{}
						}
					}
				}
			}

			// All children are visited unless an early return above ended the walk.
			foreach (Control childCtl in ctl.Controls)
			{
				//
				// restore settngs recursively
				//
				ApplyCompositeViewSettings(childCtl, container, formID);
			}
		}

		/// <summary>
		/// Saves composite view settings
		/// </summary>
		/// <param name="ctl">A Control object</param>
		/// <param name="container">A container that implements the ILRRUIContainer interface</param>
		/// <param name="formID">Window/Form ID</param>
		private static void SaveCompositeViewSettings(Control ctl, ILRRUIContainer container, object formID)
		{
			// Mirrors SaveGridSettings but writes to _compositeViewSettings, with no exclusion or
			// disable checks. The caller's flag sends the shared grid helper to the same object.
			if (ctl.GetType() == typeof(GridControl) || 
				ctl.GetType() == typeof(GridGroupingControl) ||
				ctl.GetType() == typeof(Panel) ||
				ctl.GetType() == typeof(Splitter) ||
				ctl.GetType() == typeof(PictureBox) ||
				ctl.GetType() == typeof(TreeView) ||
				ctl.GetType() == typeof(ExcelView) ||
				ctl.GetType() == typeof(Canvas))
			{
				//
				// encapsulates all stuff in a OpenedWindow object
				//
				OpenedWindow ow = new OpenedWindow();
				//
				// create new BELLATORApplicationSettings object if not created already
				//
				BELLATORApplicationSettings newAppSettings = new BELLATORApplicationSettings();
				//
				// appSettings will be null if nothing is saved and user has opened the very first form
				// or if appSettings exists, and form isnt previously saved
				//
				bool isAppSettingsNew = false;
				if (_compositeViewSettings != null)
				{
					// An existing entry for this form is reused. Otherwise the array is grown by
					// one below.
					ow = _compositeViewSettings.GetOpenedWindowByID(formID.ToString());
						
					if (ow == null)
					{
						int i = 0;
						if (_compositeViewSettings.openedWindows != null)
						{
							i = _compositeViewSettings.openedWindows.Length;
							newAppSettings.openedWindows = new OpenedWindow[i + 1];
							_compositeViewSettings.openedWindows.CopyTo(newAppSettings.openedWindows, 0);
						}
						else
							newAppSettings.openedWindows = new OpenedWindow[1];

						newAppSettings.openedWindows[i] = new OpenedWindow();
						newAppSettings.openedWindows[i].WindowID = formID.ToString();
						newAppSettings.openedWindows[i].Index = 0;

						//
						// persist operator's opened windows state also
						//
						newAppSettings.openedCanvas = _compositeViewSettings.openedCanvas;
							
						_compositeViewSettings = newAppSettings;
						ow = newAppSettings.openedWindows[i];
					}
				}
				else
				{
					// First control saved for this view. The entry is installed below as the only
					// one.
					_compositeViewSettings = new BELLATORApplicationSettings();
					isAppSettingsNew = true;
				}                    

				//
				// if control is GridGroupingcontrol, save grid cols, sorted columns,
				// visible columns, relations and grids inside it
				//
				if (ctl.GetType() == typeof(GridGroupingControl))
				{
					GridGroupingControl ggc = ctl as GridGroupingControl;
					GridTableDescriptor prime = ggc.TableDescriptor;
					InternalSaveGridSettings(ow, ggc, prime, isAppSettingsNew, formID);
					isAppSettingsNew = false;

				}
				else // save control info for controls other than grids
				{
					//
					// check if grid type control (doesnt include grid control)
					//
					if ((ctl.Dock != DockStyle.Fill || ctl.GetType() == typeof(Canvas)) &&
						(ctl.GetType() == typeof(GridControl) || 
						ctl.GetType() == typeof(Panel) ||
						ctl.GetType() == typeof(Splitter) ||
						ctl.GetType() == typeof(PictureBox) ||
						ctl.GetType() == typeof(TreeView) ||
						ctl.GetType() == typeof(Canvas)))
					{
						// pnlCanvasHeader is skipped by name here too.
						if (ctl.Name != null && ctl.Name != "" && ctl.Name != "pnlCanvasHeader")
						{
							OtherControl oc = new OtherControl();
							oc.ControlName = ctl.Name;

							if (ctl is Splitter)
							{
								oc.Dock = ctl.Dock;
							}
							else if (ctl is Canvas)
							{
								Canvas canvas = ctl as Canvas;
								oc.LocationX = canvas.View.Origin.X;
								oc.LocationY = canvas.View.Origin.Y;
							}
							else
							{
								oc.Width = ctl.Width;
								oc.Height = ctl.Height;
							}
							    
							if (!isAppSettingsNew)
							{
								//
								// if old settings exists
								//
								bool updated = false;
								if (ow.ocInstance != null)
								{
									// updated settings
									for (int i = 0; i < ow.ocInstance.Length; i++)
									{
										if (ctl.Name.Equals(ow.ocInstance[i].ControlName))
										{
											updated = true;
											ow.ocInstance[i] = oc;
											break;
										}
									}
								}

								if (!updated)
								{
									//
									// new addition
									//
									OpenedWindow newOW = new OpenedWindow();
										
									//
									// Copy previous settings
									//
									if (ow.gridInstance != null)
									{
										newOW.gridInstance = new Grid[ow.gridInstance.Length];
										ow.gridInstance.CopyTo(newOW.gridInstance,
											0);
									}

									if (ow.ocInstance == null)
									{
										newOW.ocInstance = new OtherControl[1];
										newOW.ocInstance[0] = oc;
									}
									else
									{
										newOW.ocInstance = new OtherControl[ow.ocInstance.Length +
											1];
										ow.ocInstance.CopyTo(newOW.ocInstance, 0);
										newOW.ocInstance[ow.ocInstance.Length] = oc;
									}

									newOW.WindowID = ow.WindowID;
									newOW.Index = 0;

									// Installs the enlarged entry on the composite-view settings.
									_compositeViewSettings.SetOpenWindow(newOW);
								}
							}
							else // new settings
							{
								ow.ocInstance = new OtherControl[1];
								ow.ocInstance[0] = oc;
								ow.WindowID = formID.ToString();
								ow.Index = 0;

								// The new entry becomes the only window entry of the
								// composite-view settings.
								_compositeViewSettings.openedWindows = new OpenedWindow[1];
								_compositeViewSettings.openedWindows[0] = ow;
							}
						}
					}
					else if (ctl.GetType() == typeof(ExcelView))
					{
						// Zoom handling matches SaveGridSettings, applied to the composite-view
						// settings. Failures are swallowed.
						try
						{
							bool zoomControlAddReqd = true;
							ExcelView xlView = ctl as ExcelView;
							if (_compositeViewSettings.miscZooms != null)
							{
								if (ctl.Controls[0].Controls[0].GetType() == typeof(UserControlExcelNamedRangeView))
								{
									foreach (MiscZoom mz in _compositeViewSettings.miscZooms)
									{
										if (mz.ViewID.Equals(ctl.Tag.ToString()))
										{
											mz.nZoom = xlView.LastZoom;
											zoomControlAddReqd = false;
											break;
										}
									}
								}

								if (zoomControlAddReqd)
								{
									MiscZoom[] newZms = new MiscZoom[_compositeViewSettings.miscZooms.Length + 1];
									_compositeViewSettings.miscZooms.CopyTo(newZms, 0);
									newZms[_compositeViewSettings.miscZooms.Length] = new MiscZoom();
									newZms[_compositeViewSettings.miscZooms.Length].nZoom = xlView.LastZoom;
									newZms[_compositeViewSettings.miscZooms.Length].ViewID = xlView.Tag.ToString();
									_compositeViewSettings.miscZooms = newZms;
								}
							}
							else
							{
								_compositeViewSettings.miscZooms = new MiscZoom[1];
								_compositeViewSettings.miscZooms[0] = new MiscZoom();
								_compositeViewSettings.miscZooms[0].ViewID = xlView.Tag.ToString();
								_compositeViewSettings.miscZooms[0].nZoom = xlView.LastZoom;
	
							}
						}
						catch
						{}
					}
				}
			}


			//
			// save settins recursively for all controls in ctl
			//
			foreach (Control childCtl in ctl.Controls)
			{
				// The walk continues into every child.
				SaveCompositeViewSettings(childCtl, container, formID);
			}
		}

		/// <summary>
		/// Recursively save grid settings of the GridGroupingControl and the
		/// underlying grids
		/// </summary>
		/// <param name="ow">An OpenedWindow object</param>
		/// <param name="gridInstance">A GridGroupingControl object</param>
		/// <param name="gtd">GridTableDescriptor</param>
		/// <param name="isAppSettingsNew">Flag is set if application settings is new</param>
		/// <param name="formID">Window ID</param>
		private static void InternalSaveGridSettings(OpenedWindow ow,
			GridGroupingControl gridInstance, GridTableDescriptor gtd,
			bool isAppSettingsNew, object formID)
		{
			// Builds one Grid record for this table, named from the control name and the table
			// descriptor name, then recurses into related child tables so each nested table gets
			// its own record.
			int cols = 0;
			int i = 0;
			int j = 0;

			int rels = gtd.Relations.Count;

			cols = gtd.Columns.Count;

			string gridName = null;
			bool isUpdate = false;

			// With existing settings, the record with the same name is updated or a new one is
			// appended. With new settings, a single record is created.
			if (!isAppSettingsNew)
			{
				//
				// if app settings exists
				//
				gridName = gridInstance.Name + "_" + gtd.Name;

				if (ow.gridInstance != null)
				{
					for (int gridIndex = 0; gridIndex < ow.gridInstance.Length; gridIndex++)
					{
						if (gridName.Equals(ow.gridInstance[gridIndex].GridName))
						{
							isUpdate = true;

							//
							// grid settings previously saved, update with new settings
							//
							Grid grid = new Grid();

							grid.GridName = gridName;
							// The arrays are sized from the descriptor counts, so the loops below
							// fill them exactly.
							grid.GridColumns = new Columns[cols];
							grid.GridSortedColumns = new SortedColumns[gtd.SortedColumns.Count];
							grid.Filter = new RecordFilterDescriptor[gtd.RecordFilters.Count];

							i = 0;
							j = 0;
							int k = 0;

							#region Store Columns in grid
							
							// This branch stores every column in descriptor order, including
							// hidden ones.
							foreach (GridColumnDescriptor gc in gtd.Columns)
							{
								Columns col = new Columns();

								col.Name = gc.Name;
								col.Width = gc.Width;
								col.Header = gc.HeaderText;

								grid.GridColumns[i] = col;
								i++;
							}

							#endregion

							#region Store Record filters in grid
							
							foreach (RecordFilterDescriptor rfd in gtd.RecordFilters)
							{
								// Filters are stored as clones, separate from the live
								// descriptors.
								grid.Filter[k] = rfd.Clone();
								k++;
							}

							#endregion

							#region Store SortedColumns in grid

							foreach (SortColumnDescriptor sc in gtd.SortedColumns)
							{
								SortedColumns col = new SortedColumns();

								col.Name = sc.Name;
								col.SortDirection = sc.SortDirection;

								grid.GridSortedColumns[j] = col;
								j++;
							}

							#endregion

							// Replaces the matching record in place.
							ow.gridInstance[gridIndex] = grid;

							break;
						}
					}
				}
				
				if (!isUpdate)
				{
					//
					// new grid that hasnt been saved,
					//
					Grid grid = new Grid();

					grid.GridName = gridName;
					grid.GridColumns = new Columns[cols];
					grid.GridSortedColumns = new SortedColumns[gtd.SortedColumns.Count];
					grid.Filter = new RecordFilterDescriptor[gtd.RecordFilters.Count];

					i = 0;
					j = 0;
					int k = 0;

					#region Store Columns in grid

					foreach (GridColumnDescriptor gc in gtd.Columns)
					{
						Columns col = new Columns();

						col.Name = gc.Name;
						col.Width = gc.Width;
						col.Header = gc.HeaderText;

						grid.GridColumns[i] = col;
						i++;
					}

					#endregion

					#region Store Record filters in grid
							
					foreach (RecordFilterDescriptor rfd in gtd.RecordFilters)
					{
						grid.Filter[k] = rfd.Clone();
						k++;
					}

					#endregion

					#region Store SortedColumns in grid

					foreach (SortColumnDescriptor sc in gtd.SortedColumns)
					{
						SortedColumns col = new SortedColumns();

						col.Name = sc.Name;
						col.SortDirection = sc.SortDirection;

						grid.GridSortedColumns[j] = col;
						j++;
					}

					#endregion

					//
					// create new settings object
					//
					OpenedWindow newOW = new OpenedWindow();
						
					//
					// Copy inherited settings if any
					//
					if (ow.gridInstance == null)
					{
						newOW.gridInstance = new Grid[1];
						newOW.gridInstance[0] = grid;
					}
					else
					{
						newOW.gridInstance = new Grid[ow.gridInstance.Length + 1];
						ow.gridInstance.CopyTo(newOW.gridInstance, 0);
						newOW.gridInstance[ow.gridInstance.Length] = grid;
					}

					if (ow.ocInstance != null)
					{
						newOW.ocInstance = new OtherControl[ow.ocInstance.Length];
						ow.ocInstance.CopyTo(newOW.ocInstance, 0);
					}

					// The new entry goes to whichever settings object is active. The local ow is
					// then replaced, so the relation recursion below adds child tables to this new
					// entry.
					newOW.WindowID = ow.WindowID;
					newOW.Index = 0;
					
					(_savingCompositeView ? _compositeViewSettings : _appSettings).SetOpenWindow(newOW);
					
					//
					// replace local copy of settings as well
					//
					ow = newOW;
				}
			}
			else
			{
				//
				// create field for grid window settings
				//
				ow.gridInstance = new Grid[1];

				//
				// create new OpenedWindow object
				//
				Grid grid = new Grid();

				// First grid for a fresh settings object. Its name uses the same scheme as the
				// update branch.
				grid.GridName = gridInstance.Name + "_" + gtd.Name;
				grid.GridColumns = new Columns[cols];
				grid.GridSortedColumns = new SortedColumns[gtd.SortedColumns.Count];
				grid.Filter = new RecordFilterDescriptor[gtd.RecordFilters.Count];

				i = 0;
				j = 0;
				int k = 0;

				#region Store Columns in grid

				//
				// save currently visible columns
				//
				foreach (GridVisibleColumnDescriptor gvc in gtd.VisibleColumns)
				{
					// Only visible columns are stored, in visible order. GridColumns is sized to
					// all columns, so any trailing slots stay null, and InternalApplyGridSettings
					// skips them.
					GridColumnDescriptor gc = gtd.Columns[gvc.Name];
					Columns col = new Columns();

					col.Name = gc.Name;
					col.Width = gc.Width;
					col.Header = gc.HeaderText;

					grid.GridColumns[i] = col;
					i++;
				}

				#endregion

				#region Store Record filters in grid

				foreach (RecordFilterDescriptor rfd in gtd.RecordFilters)
				{
					grid.Filter[k] = rfd.Clone();
					k++;
				}

				#endregion

				#region Store SortedColumns in grid
							
				// store sorted columns
				foreach (SortColumnDescriptor sc in gtd.SortedColumns)
				{
					SortedColumns col = new SortedColumns();

					col.Name = sc.Name;
					col.SortDirection = sc.SortDirection;

					grid.GridSortedColumns[j] = col;
					j++;
				}

				#endregion

				ow.gridInstance[0] = grid;

				//
				// add this grid to applicationSettings object
				//
				ow.WindowID = formID.ToString();
				ow.Index = 0;

				// The active object's window array is replaced by a single entry.
				BELLATORApplicationSettings targetSettings = _savingCompositeView ? _compositeViewSettings : _appSettings;
				targetSettings.openedWindows = new OpenedWindow[1];
				targetSettings.openedWindows[0] = ow;

				// Cleared so that the related child tables append to this entry. Left true, each
				// recursive call would reset ow.gridInstance to a new one-slot array and lose the
				// parent's record.
				isAppSettingsNew = false;
			}

			//
			// recursively go thorugh all relations and save column settings
			//
			foreach (GridRelationDescriptor grd in gtd.Relations)
			{
				// Passes the local ow, which may have been replaced above, so child records join
				// the current entry.
				InternalSaveGridSettings(ow, gridInstance, grd.ChildTableDescriptor, isAppSettingsNew, formID);
			}
		}

		/// <summary>
		/// Recursively apply grid settings of the GridGroupingControl and the
		/// underlying grids
		/// </summary>
		/// <param name="ow">An OpenedWindow object</param>
		/// <param name="gridInstance">A GridGroupingControl object</param>
		/// <param name="gtd">GridTableDescriptor</param>
		private static void InternalApplyGridSettings(OpenedWindow ow,
			GridGroupingControl gridInstance, GridTableDescriptor gtd)
		{
			try
			{
				// Uses the same naming scheme as the save path to find this table's record.
				string gridName = gridInstance.Name + "_" + gtd.Name;
				int rels = gtd.Relations.Count;

				//
				// apply grid settings to current gridTable
				//
				int j = 0;
				// j counts the saved columns found so far. Each saved column found among the
				// visible columns is moved to target index j, using its visible position as the
				// source. Example: saved [B, A, Z] with Z gone gives B target 0 and A target 1. Z
				// is skipped and does not advance j.
				for (int i = 0; i < ow.gridInstance.Length; i++)
				{
					if (gridName.Equals(ow.gridInstance[i].GridName))
					{
						Columns[] cols = ow.gridInstance[i].GridColumns;
						SortedColumns[] sortedCols = ow.gridInstance[i].GridSortedColumns;
						RecordFilterDescriptor[] rfd = ow.gridInstance[i].Filter;

						ArrayList colOrder = new ArrayList();
						//
						// Apply column settings
						//
						if (cols != null)
						{
							for (int col = 0; col < cols.Length; col++)
							{
								if (cols[col] != null)
								{
									int visIndex = 0;
									bool found = false;

									foreach (GridVisibleColumnDescriptor gvc in gtd.VisibleColumns)
									{
										if (gvc.Name.Equals(cols[col].Name))
										{
											found = true;
											GridColumnDescriptor gc = gtd.Columns[gvc.Name];

											int newIndex;
                                                    
											newIndex = j;

											// The saved width is applied before the column is
											// moved.
											gc.Width = cols[col].Width;

											gtd.Columns.Move(visIndex, newIndex);

											// The mapping names of restored columns are collected.
											// Sorts are reapplied only for names found here.
											colOrder.Add(gc.MappingName);
											
											break;
										}

										visIndex++;
									}

									if (found)
									{
										j++;
									}
								}
							}
						}

						//
						// reset recordfilters, sortedcolumns, imgscaling etc.
						//
						if (rfd != null)
						{
							// Existing filters are cleared only when a saved filter array exists.
							// Each saved filter is rebuilt as a new descriptor from its saved
							// conditions.
							gtd.RecordFilters.Clear();

							// apply recordfilters
							foreach (RecordFilterDescriptor rfd1 in rfd)
							{
								FilterCondition[] cond = new FilterCondition[rfd1.Conditions.Count];
								
								for (int x = 0; x < rfd1.Conditions.Count; x++)
								{
									cond[x] = new FilterCondition();
									cond[x].CompareOperator = rfd1.Conditions[x].CompareOperator;
									cond[x].CompareValue = rfd1.Conditions[x].CompareValue;
								}

								RecordFilterDescriptor newRFD = new RecordFilterDescriptor(rfd1.Name, rfd1.LogicalOperator, cond);
								newRFD.Expression = rfd1.Expression;
								
								gtd.RecordFilters.Add(newRFD);
							}
						}

						if (sortedCols != null)
						{
							// Existing sorts are replaced. A saved sort whose column was not
							// restored above is dropped.
							gtd.SortedColumns.Clear();

							// Apply sorting
							foreach (SortedColumns sc in sortedCols)
							{
								if (colOrder.Contains(sc.Name))
									gtd.SortedColumns.Add(sc.Name, sc.SortDirection);
							}
						}

						break;
					}
				}
			}
			catch (Exception ex)
			{
				// A failure for this table is logged, and its related tables are still processed.
				MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "ApplyGridSettings 1:" + ex.Message + ex.StackTrace);
			}

			//
			// go thorugh all relations
			//
			foreach (GridRelationDescriptor grd in gtd.Relations)
			{
				InternalApplyGridSettings(ow, gridInstance, grd.ChildTableDescriptor);
			}
		}

		/// <summary>
		/// Saves operator's canvas settings
		/// </summary>
		/// <param name="frm">Form object</param>
		/// <param name="appSettings">BELLATORApplicationSettings object</param>
		private static void SaveOperatorsCanvas(Form frm, BELLATORApplicationSettings appSettings)
		{
			if (DisablePersistance) return;

			OperatorsScreen ops = frm as OperatorsScreen;

			// The array is sized to the tab count. Tabs without a file name reuse their slot for
			// the next tab. Example: tabs [X, unsaved, Y] give [X, Y, null], and tabs [X, unsaved]
			// give [X, an entry with a null FileID].
			appSettings.openedOperatorsCanvas = new OpenedCanvas[ops.GetTabControl().TabPages.Count];
			int index = 0;
			
			foreach (TabPageAdv tp in ops.GetTabControl().TabPages)
			{
				appSettings.openedOperatorsCanvas[index] = new OpenedCanvas();
				Canvas tbl = tp.Controls[0] as Canvas;
				if (tbl.FileName != null)
				{
					appSettings.openedOperatorsCanvas[index].FileID = tbl.FileID;
					index++;
				}
			}

			try
			{
				// The active canvas is recorded only when the selected tab has a file name. Any
				// failure is logged and clears it.
				if (ops.GetTabControl().SelectedTab != null)
				{
					Canvas tbl = ops.GetTabControl().SelectedTab.Controls[0] as Canvas;
					if (tbl.FileName != null)
						appSettings.ActiveOperatorsCanvas = tbl.FileID;
					else appSettings.ActiveOperatorsCanvas = null;
				}
				else appSettings.ActiveOperatorsCanvas = null;
			}
			catch (System.Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "SaveOperatorsCanvas:" + ex.Message + ex.StackTrace);
				appSettings.ActiveOperatorsCanvas = null;
			}
		}

		/// <summary>
		/// Saves implementer's canvas
		/// </summary>
		/// <param name="frm">Form object</param>
		/// <param name="appSettings">BELLATORApplicationSettings object</param>
		private static void SaveCanvas(Form frm, BELLATORApplicationSettings appSettings)
		{
			// Same flow as SaveOperatorsCanvas, for ImplementerScreen and its fields.
			if (DisablePersistance) return;

			ImplementerScreen imp = frm as ImplementerScreen;
			appSettings.openedCanvas = new OpenedCanvas[imp.GetTabControl().TabPages.Count];
			int index = 0;
			
			foreach (TabPageAdv tp in imp.GetTabControl().TabPages)
			{
				appSettings.openedCanvas[index] = new OpenedCanvas();
				Canvas tbl = tp.Controls[0] as Canvas;
				if (tbl.FileName != null)
				{
					appSettings.openedCanvas[index].FileID = tbl.FileID;
					index++;
				}
			}

			try
			{
				if (imp.GetTabControl().SelectedTab != null)
				{
					Canvas tbl = imp.GetTabControl().SelectedTab.Controls[0] as Canvas;
					if (tbl.FileName != null)
						appSettings.ActiveCanvas = tbl.FileID;
					else appSettings.ActiveCanvas = null;
				}
				else appSettings.ActiveCanvas = null;
			}
			catch (System.Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(ApplicationPersistanceUtil), "SaveCanvas:" + ex.Message + ex.StackTrace);
				appSettings.ActiveCanvas = null;
			}
		}

		/// <summary>
		/// Checks if the control's name is listed as excluded
		/// for the type of its container.
		/// </summary>
		/// <param name="ctl">Control</param>
		/// <param name="cont">Container of the control</param>
		/// <returns>Bool</returns>
		private static bool CheckIfControlExcluded(Control ctl, ILRRUIContainer cont)
		{
			// A null container excludes nothing. The lookup uses the container's exact runtime
			// type.
			if (cont != null)
			{
				if (_htExcludedControls.ContainsKey(cont.GetType()))
				{
					ArrayList arr = _htExcludedControls[cont.GetType()] as ArrayList;

					if (arr.Contains(ctl.Name)) return true;
				}
			}

			return false;
		}

		/// <summary>
		/// For each saved query, finds a search criteria or unified view with that id. If the found
		/// object has no user setting record, one is built from the saved grid settings, linked and
		/// committed. Search criteria take precedence when both match.
		/// </summary>
		private static void LoadQueries(PersistQueries pQueries, BELLATORApp bellatorApp)
		{
			// pQueries.PQueries must not be null. Queries that no longer exist in the model are
			// skipped.
			for (int i = 0; i < pQueries.PQueries.Length; i++)
			{
				PersistQuery pQuery = pQueries.PQueries[i];
				BELLATORSearchCriteria sc = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(pQuery.QueryID);
				BELLATORUnifiedViewSearchCrtiteria uvSC = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(pQuery.QueryID);

				if (sc != null || uvSC != null)
				{
					try
					{
						#region Create UserSetting Objects

						if (sc != null)
						{
							if (sc.UserSettingsID == null)
							{
								BELLATORUserSetting setting = new BELLATORUserSetting();
								setting.UID = bellatorApp.DBManagerObj.AccessControlModel.UserID;

								Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil gUtil = new Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil();
								gUtil.GctlSetting = pQuery.GridControlSettings;

								setting.UserSettings = gUtil.GetUserSettingsXmlBytes();
								// The link is set before either object is committed. A failure on
								// one query is swallowed, and the loop moves on.
								sc.UserSettingsID = setting.ID;
								bellatorApp.DBManagerObj.CommitObject(setting);
								bellatorApp.DBManagerObj.CommitObject(sc);
							}
						}
						else if (uvSC != null)
						{
							if (uvSC.UserSettingsID == null)
							{
								BELLATORUserSetting setting = new BELLATORUserSetting();
								setting.UID = bellatorApp.DBManagerObj.AccessControlModel.UserID;

								Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil gUtil = new Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil();
								gUtil.GctlSetting = pQuery.GridControlSettings;

								setting.UserSettings = gUtil.GetUserSettingsXmlBytes();
								uvSC.UserSettingsID = setting.ID;
								bellatorApp.DBManagerObj.CommitObject(setting);
								bellatorApp.DBManagerObj.CommitObject(uvSC);
							}
						}

						#endregion
					}
					catch 
					{	
					}
				}
			}
			
		}

		private static void SaveTrendSettings()
		{
			// One TrendSetting per scheme. Each value's text is split on '|' into series type,
			// symbol shape, symbol color and interior color. Example: "Line|Circle|Red|Blue". The
			// order follows the Hashtable's key order.
			TrendSetting[] settings = new TrendSetting[UserControlTrendOptions.HtSchemes.Count];
			int index = 0;

			foreach (object key in UserControlTrendOptions.HtSchemes.Keys)
			{
				settings[index] = new TrendSetting();
				// A value with fewer than four parts throws partway. The fields already set are
				// kept, the rest stay unset, and the entry is still saved.
				try
				{
					settings[index].SchemeName = key as string;
					settings[index].SeriesType = UserControlTrendOptions.HtSchemes[key].ToString().Split("|".ToCharArray())[0];
					settings[index].SymbolShape = UserControlTrendOptions.HtSchemes[key].ToString().Split("|".ToCharArray())[1];
					settings[index].SymbolColor = UserControlTrendOptions.HtSchemes[key].ToString().Split("|".ToCharArray())[2];
					settings[index].SeriesInteriorColor = UserControlTrendOptions.HtSchemes[key].ToString().Split("|".ToCharArray())[3];
				}
				catch
				{}

				index++;
			}

			// _appSettings must be non-null. SaveAppSettings makes sure of that before calling.
			_appSettings.TrendSettings = settings;
		}

		private static void LoadTrendSettings()
		{
			TrendSetting[] settings = _appSettings.TrendSettings;
			
			if (settings != null)
			{
				foreach (TrendSetting ts in settings)
				{
					// A saved scheme is added only when its name is not already present, so
					// schemes already in memory win. The parts are joined back into the same '|'
					// form.
					if (!UserControlTrendOptions.HtSchemes.Contains(ts.SchemeName))
					{
						UserControlTrendOptions.HtSchemes.Add(ts.SchemeName, ts.SeriesType + "|" + ts.SymbolShape + "|" + ts.SymbolColor + "|" + ts.SeriesInteriorColor);
					}
				}
			}
		}

		/// <summary>
		/// Escapes a value for use inside a quoted SQL string literal
		/// </summary>
		/// <param name="value">Value to escape</param>
		/// <returns>Escaped value</returns>
		private static string EscapeSqlValue(string value)
		{
			// Null stays null. String concatenation then inserts nothing between the quotes.
			if (value == null) return null;
			// Example: a'b becomes a''b, which SQL reads as one quote inside the literal.
			return value.Replace("'", "''");
		}

		#endregion Private Functions
	}
}
