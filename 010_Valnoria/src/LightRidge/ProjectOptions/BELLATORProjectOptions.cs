/*
 * Groups the project option entries with the last chosen option name, the last project file path
 * and a selected index. The constructor creates an empty ProjectInfos, so ProjectInfosObj is not
 * null until a caller assigns null; the other members are plain stored values.
 */
using Valnoria.LightRidge.ProjectOptions.ProjectInfo;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace Valnoria.LightRidge.ProjectOptions
{
	/// <summary>
	/// Summary description for BELLATORProjectOptions.
	/// </summary>
	public class BELLATORProjectOptions
	{
		#region private fields
		private ProjectInfo.ProjectInfos _ProjectInfosObj;
		private string _LastProjectFilePath;
		private string _LastProjectOption;
		private int _selectedIndex = 0;
		#endregion
		#region public constructors
		public BELLATORProjectOptions()
		{
			// Creates an empty collection here so callers can add to ProjectInfosObj without
			// creating it first.
			_ProjectInfosObj = new ProjectInfo.ProjectInfos();
		}
		#endregion
		#region public properties
		public ProjectInfo.ProjectInfos ProjectInfosObj
		{
			get{return _ProjectInfosObj;}
			set{_ProjectInfosObj =value;}
		}
		/// <summary>
		/// Independent of ProjectInfos.SelectedIndex; setting one does not update the other, and
		/// neither is range-checked.
		/// </summary>
		public int SelectedIndex
		{
			get{return _selectedIndex;}
			set{_selectedIndex = value;}
		}
		public string LastProjectOption
		{
			get{return _LastProjectOption;}
			set{_LastProjectOption =value;}
		}
		public string LastProjectFilePath
		{
			get{return _LastProjectFilePath;}
			set{_LastProjectFilePath =value;}
		}
		#endregion
	}
}
