/*
 * Describes one project option entry: its name, file path, active flag and a Parent reference that
 * a ProjectInfos collection maintains on insert, replace and removal. Changing OptionFileName
 * raises optionFileNameChanged so listeners see the rename; the other setters only store their
 * value.
 */
using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ProjectOptions.ProjectInfo
{
	/// <summary>
	/// Summary description for ProjectInfo.
	/// </summary>
	[Serializable()]
	public class ProjectInfo
	{
		#region private fields
		private string _optionFileName ="";
		private string _optionFilePath="";
		private bool _active=false;
		private object _parent = null;
		#endregion
		#region public constructors
		public ProjectInfo()
		{
		}
		/// <summary>
		/// The constructors set the fields directly, so building an entry never raises
		/// optionFileNameChanged.
		/// </summary>
		public ProjectInfo(string projectOptionName)
		{
			_optionFileName = projectOptionName;
		}
		public ProjectInfo(string projectOptionName, string projectOptionFile)
		{
			_optionFileName = projectOptionName;
			_optionFilePath = projectOptionFile;
		}
		#endregion
		#region public properties
		public string OptionFileName
		{
			get{return _optionFileName;}
			set
			{
				// The name is stored before the event is raised, so handlers read the new name.
				// The event fires even when the value is unchanged.
				_optionFileName=value;
				if(optionFileNameChanged!= null)
					optionFileNameChanged(this, new EventArgs());
			}
		}
		public string OptionFilePath
		{
			get{return _optionFilePath;}
			set{_optionFilePath =value;}
		}
		/// <summary>
		/// Only stores the flag: no event is raised and nothing keeps other entries inactive.
		/// </summary>
		public bool Active
		{
			get{return _active;}
			set
			{
				_active = value;
			}
		}
		/// <summary>
		/// Parent is kept out of XML output and hidden from property grids, so the owning
		/// collection is not serialized with the entry.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public object Parent
		{
			get{return _parent;}
			set{_parent = value;}
		}
		#endregion
		#region events
		//raised when option file name is changed
		public event EventHandler optionFileNameChanged;
		#endregion
	}
}
