/*
 * Event data holding three ArrayLists: selected site components, selected properties and
 * unselected properties. The constructor sets none of them, so each stays null until it is
 * assigned.
 */
namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	using System;
	using System.Collections;

	/// <summary>
	/// Summary description for RecordingEventArgs.
	/// </summary>
	public class RecordingEventArgs : System.EventArgs
	{
		#region Private Data Members		
		private ArrayList _siteComponentsID;
		private ArrayList _selectedPropertiesID;
		private ArrayList _unSelectedPropertiesID;
		#endregion

		public RecordingEventArgs()
		{
			
		}

		#region Public properties

		/// <summary>
		/// Returns the stored list itself, so a handler that changes it also changes the list the
		/// sender holds.
		/// </summary>
		public ArrayList SelectedSiteComponents
		{
			get { return _siteComponentsID; }
			set { _siteComponentsID = value; }	
		}

		public ArrayList SelectedProperties
		{
			get { return _selectedPropertiesID; }
			set { _selectedPropertiesID = value; }	
		}

		public ArrayList UnSelectedSiteProperties
		{
			get { return _unSelectedPropertiesID; }
			set { _unSelectedPropertiesID = value; }	
		}

		#endregion

	}
}
