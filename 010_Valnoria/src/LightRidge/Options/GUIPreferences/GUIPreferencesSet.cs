/*
 * Holds user interface preference switches for the application: dialog and message window
 * behaviour, scroll bars, headings, formula and status bars, zoom, cell copy and drag, alert
 * clearing, result tracking and template use, plus a numeric rollover limit. All members are
 * simple fields behind pass-through properties, with no validation or notification. The class is
 * marked Serializable, so the whole set can be written out and restored.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace Valnoria.LightRidge.Options.GUIPreferences
{
	/// <summary>
	/// Summary description for GUIPreferencesSet.
	/// </summary>
	[Serializable()]
	public class GUIPreferencesSet
	{
		#region private fields
		/// <summary>
		/// Every flag starts false and RollOverLimit starts at 0, so a new set has every option
		/// switched off.
		/// </summary>
		private bool _useTemplateForOverrides = false;
		private bool _showConfirmAdvisorDialogBox=false;
		private bool _closeMessageWindowafterRun=false;
		private bool _alwaysShowVerticalScrollBar=false;
		private bool _alwaysShowHorizontalScrollBar=false;
		private bool _alwaysShowRowandColumnHeading=false;
		private bool _alwaysShowFormulaBar=false;
		private bool _alwaysShowStatusBar=false;
		private bool _showWindowinTaskBar=false;
		private bool _mouseWheelZoom=false;
		private bool _preservestartandendtimes=false;
		private bool _trackResults=false;
		private bool _copyObjectwithCell=false;
		private bool _allowCellDragandDrop=false;
		private bool _clearAlertsBetweenRun=false;
		/// <summary>
		/// A plain int with no range check; a negative limit is stored as given.
		/// </summary>
		private int _rollOverLimit=0;
		#endregion

		#region public constructors
		/// <summary>
		/// The explicit public parameterless constructor, the form that XmlSerializer requires,
		/// leaves every field at its initializer.
		/// </summary>
		public GUIPreferencesSet()
		{

		}
		#endregion

		#region public properties
		/// <summary>
		/// Each property below reads and writes its field directly, so setting one has no side
		/// effect on the others.
		/// </summary>
		public bool ShowConfirmAdvisorDialogBox
		{
			get{return _showConfirmAdvisorDialogBox;}
			set{_showConfirmAdvisorDialogBox=value;}
		}
		public bool CloseMessageWindowafterRun
		{
			get{return _closeMessageWindowafterRun;}
			set{_closeMessageWindowafterRun =value;}
		}
		public bool AlwaysShowVerticalScrollBar
		{
			get{return _alwaysShowVerticalScrollBar;}
			set{_alwaysShowVerticalScrollBar =value;}
		}
		public bool AlwaysShowHorizontalScrollBar
		{
			get{return _alwaysShowHorizontalScrollBar;}
			set{_alwaysShowHorizontalScrollBar =value;}
		}
		public bool AlwaysShowRowandColumnHeading
		{
			get{return _alwaysShowRowandColumnHeading;}
			set{_alwaysShowRowandColumnHeading =value;}
		}
		public bool AlwaysShowFormulaBar
		{
			get{return _alwaysShowFormulaBar;}
			set{_alwaysShowFormulaBar =value;}
		}
		public bool AlwaysShowStatusBar
		{
			get{return _alwaysShowStatusBar;}
			set{_alwaysShowStatusBar =value;}
		}	
		public bool ShowWindowinTaskBar
		{
			get{return _showWindowinTaskBar;}
			set{_showWindowinTaskBar =value;}
		}
		public bool MouseWheelZoom
		{
			get{return _mouseWheelZoom;}
			set{_mouseWheelZoom =value;}
		}
		/// <summary>
		/// Only stores the flag; honouring it is left to other code.
		/// </summary>
		public bool Preservestartandendtimes
		{
			get{return _preservestartandendtimes;}
			set{_preservestartandendtimes=value;}
		}
		
		public bool TrackResults
		{
			get{return _trackResults;}
			set{_trackResults=value;}
		}
		public bool CopyObjectwithCell
		{
			get{return _copyObjectwithCell;}
			set{_copyObjectwithCell=value;}
		}
		public bool AllowCellDragandDrop
		{
			get{return _allowCellDragandDrop;}
			set{_allowCellDragandDrop=value;}
		}
		public bool ClearAlertsBetweenRun
		{
			get{return _clearAlertsBetweenRun;}
			set{_clearAlertsBetweenRun=value;}
		}
		public bool UseTemplateForOverrides
		{
			get{return _useTemplateForOverrides;}
			set{_useTemplateForOverrides=value;}
		}
		/// <summary>
		/// Defaults to 0; the setter accepts any int.
		/// </summary>
		public int RollOverLimit
		{
			get{return _rollOverLimit;}
			set{_rollOverLimit=value;}
		}
		#endregion
	}
}
