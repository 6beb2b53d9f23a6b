using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Valnoria.LightRidge.PEAdvisor.UserControls;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// A user's saved workspace, stored XML-serialized in BELLATORPersistance.SettingsXml: the
	/// windows that were open with their size, place and control layouts, the open canvases,
	/// the zoom of the excel views, the saved query list and the trend schemes.
	/// </summary>
	public class BELLATORApplicationSettings
	{
		/// <summary>
		/// The query selected in the query list of the running session; it is static so the
		/// views can set it without a settings object, and it is copied into SelectedQuery on save.
		/// </summary>
		private static int _sSelectedQuery;

		public OpenedWindow[] openedWindows;
		public OpenedCanvas[] openedCanvas;
		public OpenedCanvas[] openedOperatorsCanvas;
		public MiscZoom[] miscZooms;
		public PQueryList pQueryList;

		private PersistQueries _pQuries;
		private TrendSetting[] _trendSettings;
		private string _activeCanvas;
		private string _activeOperatorsCanvas;
		private string _activeMdiChildID;
		private int _openedCount;
		private int _selectedQuery;

		[XmlIgnore]
		public static int SSelectedQuery
		{
			get { return _sSelectedQuery; }
			set { _sSelectedQuery = value; }
		}

		/// <summary>Queries persisted by earlier versions, each with its grid layout.</summary>
		public PersistQueries PQuries
		{
			get { return _pQuries; }
			set { _pQuries = value; }
		}

		public TrendSetting[] TrendSettings
		{
			get { return _trendSettings; }
			set { _trendSettings = value; }
		}

		public string ActiveCanvas
		{
			get { return _activeCanvas; }
			set { _activeCanvas = value; }
		}

		public string ActiveOperatorsCanvas
		{
			get { return _activeOperatorsCanvas; }
			set { _activeOperatorsCanvas = value; }
		}

		public string ActiveMdiChildID
		{
			get { return _activeMdiChildID; }
			set { _activeMdiChildID = value; }
		}

		public int OpenedCount
		{
			get { return _openedCount; }
			set { _openedCount = value; }
		}

		public int SelectedQuery
		{
			get { return _selectedQuery; }
			set { _selectedQuery = value; }
		}

		/// <summary>
		/// The stored entry of the window with this ID, or null when none is stored.
		/// </summary>
		public OpenedWindow GetOpenedWindowByID(string windowID)
		{
			if (openedWindows == null) return null;

			foreach (OpenedWindow ow in openedWindows)
			{
				if (ow != null && ow.WindowID == windowID) return ow;
			}
			return null;
		}

		/// <summary>
		/// Puts the given entry in place of the stored one with the same WindowID, or adds it
		/// when no entry has that ID.
		/// </summary>
		public void SetOpenWindow(OpenedWindow openedWindow)
		{
			if (openedWindows != null)
			{
				for (int i = 0; i < openedWindows.Length; i++)
				{
					if (openedWindows[i] != null && openedWindows[i].WindowID == openedWindow.WindowID)
					{
						openedWindows[i] = openedWindow;
						return;
					}
				}
			}

			OpenedWindow[] newOpenedWindows = new OpenedWindow[openedWindows == null ? 1 : openedWindows.Length + 1];
			if (openedWindows != null) openedWindows.CopyTo(newOpenedWindows, 0);
			newOpenedWindows[newOpenedWindows.Length - 1] = openedWindow;
			openedWindows = newOpenedWindows;
		}
	}

	/// <summary>
	/// A window of the workspace: its kind and ID, its size, place and state, its stacking order
	/// (1-based; 0 when it was not open at save time) and the layouts of its grids and other controls.
	/// </summary>
	public class OpenedWindow
	{
		private string _windowType;
		private string _windowID;
		private int _width;
		private int _height;
		private int _locationX;
		private int _locationY;
		private FormWindowState _windowState = FormWindowState.Normal;
		private int _index;

		public Grid[] gridInstance;
		public OtherControl[] ocInstance;

		public string WindowType
		{
			get { return _windowType; }
			set { _windowType = value; }
		}

		public string WindowID
		{
			get { return _windowID; }
			set { _windowID = value; }
		}

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		public int LocationX
		{
			get { return _locationX; }
			set { _locationX = value; }
		}

		public int LocationY
		{
			get { return _locationY; }
			set { _locationY = value; }
		}

		public FormWindowState WindowState
		{
			get { return _windowState; }
			set { _windowState = value; }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
	}

	/// <summary>A canvas file open in the implementer's or operator's screen.</summary>
	public class OpenedCanvas
	{
		private string _fileID;

		public string FileID
		{
			get { return _fileID; }
			set { _fileID = value; }
		}
	}

	/// <summary>The last zoom of an excel view.</summary>
	public class MiscZoom
	{
		public string ViewID;
		public int nZoom;
	}

	/// <summary>Queries with their grid layouts, as earlier versions saved them.</summary>
	public class PersistQueries
	{
		public PersistQuery[] PQueries;
	}

	public class PersistQuery
	{
		public string QueryID;
		public Valnoria.LightRidge.PEAdvisor.IOScreen.BELLATORGridControlSetting GridControlSettings;
	}
}
