/*
 * Defines the XML-serializable shape of saved grid layout settings. A root object holds one record
 * per grid plus transpose and group-by flags. Each grid record holds a name, column widths, row
 * heights, column and row move records, and a parent panel size. XmlSerializer maps the public
 * fields and read/write properties to elements under the namespaces set by the attributes.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Saved documents must carry this root element name and namespace, so changing either one
	/// stops existing settings files from deserializing.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("BELLATORGridControlSetting",Namespace= "urn:xmlns:Valnoria-com:BELLATORGridSetting", IsNullable=false)]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:xmlns:Valnoria-com:BELLATORGridControlSetting")]
	public class BELLATORGridControlSetting 
	{
		[System.Xml.Serialization.XmlElementAttribute("GridControl")]
		public GridControlToSave[] gridInstance;
		private bool _isTranspose=false;		//flag to indicate whether the grid is in transpose view or not.
		private bool _isGroupByMode=false;
		public bool IsTranspose
		{
			get{ return _isTranspose;}
			set{ _isTranspose = value;}
		}
		
		public bool IsGroupByMode
		{
			get{ return _isGroupByMode;}
			set{ _isGroupByMode = value;}
		}
		
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:xmlns:Valnoria-com:BELLATORGridControlSetting")]
	public class GridControlToSave
	{
		private string _gridName;
		[System.Xml.Serialization.XmlElementAttribute("Columns")]
		public gcColumns[] GridControlColumns;
		[System.Xml.Serialization.XmlElementAttribute("Rows")]
		public gcRows[] GridControlRows;
		[System.Xml.Serialization.XmlElementAttribute("ColMove")]
		public gcColMove[] GridControlColMove;
		[System.Xml.Serialization.XmlElementAttribute("RowMove")]
		public gcColMove[] GridControlRowMove;

		public string GridName 
		{
			get { return _gridName;}
			set { _gridName = value;}
		}
		/// <summary>
		/// The element name ParentPanelHeight differs from the field name, and a document without
		/// that element leaves the field at -1.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("ParentPanelHeight")]
		public int ParentPanelVarSize = -1;

	}
	
	[System.Xml.Serialization.XmlTypeAttribute]
	public class gcColumns
	{
		private int _width;
		
		public int Width
		{
			get {return _width;}
			set {_width = value;}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute]
	public class gcRows
	{
		private int _height;
		
		public int Height
		{
			get {return _height;}
			set {_height = value;}
		}
	}
	[System.Xml.Serialization.XmlTypeAttribute]
	public class gcColMove
	{
		private int _from;
		private int _count;
		private int _target;

		public int From
		{
			get {return _from;}
			set {_from = value;}
		}

		public int Count
		{
			get {return _count;}
			set {_count = value;}
		}

		public int Target
		{
			get {return _target;}
			set {_target = value;}
		}
	}

}
