/*
 * Extends RecordingEventArgs with the group-property selections an event carries: selected and
 * unselected look-up property lists, selected look-up qualifiers, selected qualifiers, and IDs for
 * the qualifier and plant views. Each member is a plain field behind a get/set property with no
 * checks. All start as null, so handlers must test each list before use.
 */
namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	using System.Collections;
	using Valnoria.LightRidge.PEAdvisor.IOScreen;

	public class RecordingEventArgsGroupProperties : RecordingEventArgs
	{
		#region Private fields

		private ArrayList _selectedLookUpPropertiesID;
		private ArrayList _unSelectedLookUpPropertiesID;
		private ArrayList _selectedLookUpQualifiers;
		private ArrayList _selectedQualifiers;
		private string _lookUpQualifierIDForQualView = null;

		private string _siteCompIDForPlantView = null;
		#endregion

		public RecordingEventArgsGroupProperties():base()
		{
		}
		public ArrayList SelectedLookUpProperties
		{
			get
			{
				return _selectedLookUpPropertiesID;
			}
			set
			{
				_selectedLookUpPropertiesID = value;

			}
		}
		
		public ArrayList UnSelectedLookUpProperties
		{
			get
			{
				return _unSelectedLookUpPropertiesID;
			}
			set
			{
				_unSelectedLookUpPropertiesID = value;

			}
		}
		public ArrayList SelectedLookUpQualifiers
		{
			get
			{
				return _selectedLookUpQualifiers;
			}
			set
			{
				_selectedLookUpQualifiers = value;

			}
		}
		public ArrayList SelectedQualifiers
		{
			get
			{
				return _selectedQualifiers;
			}
			set
			{
				_selectedQualifiers = value;

			}
		}
		public string LookUpQualifierIDForQualView
		{
			get{return _lookUpQualifierIDForQualView;}
			set{_lookUpQualifierIDForQualView = value;}
		}
		public string SiteCompIDForPlantView
		{
			set{_siteCompIDForPlantView = value;}
			get{return _siteCompIDForPlantView;}
		}
	}
}
