using System;
using System.Xml;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.PEAdvisor
{
		/// <summary>
		/// Container Object for the allmost all GridControlXmlBase class properties.
		/// </summary>
		[
		System.Xml.Serialization.XmlRootAttribute("BELLATORGridControlSetting",Namespace="urn:xmlns:Valnoria-com:BELLATORGridSetting",IsNullable=false),
		System.Xml.Serialization.XmlType(Namespace="urn:xmlns:Valnoria-com:BELLATORGridControlSetting")
		]
		public class BELLATORGridControlSetting
		{			
			/// <summary>
			/// Each saved grid becomes its own repeated GridControl element directly under the
			/// root, with no wrapping array element, so the XML order is the array order.
			/// </summary>
			[System.Xml.Serialization.XmlElement("GridControl")]
			public GridControlToSave[] gridInstance;
			/// <summary>
			/// XmlSerializer writes and reads these flags only through their public properties; the
			/// private fields alone would not be saved.
			/// </summary>
			private bool _isTranspose;
			private bool _isGroupByMode;

			public bool IsTranspose
			{
				get{return _isTranspose;}
				set{_isTranspose=value;}
			}

			public bool IsGroupByMode
			{
				get{return _isGroupByMode;}
				set{_isGroupByMode=value;}
			}
		}

		/// <summary>
		/// Class To Hold the Properties Of the GridControlXmlWrapper class which can be serialized.
		/// </summary>
		[
		System.Xml.Serialization.XmlType(Namespace="urn:xmlns:Valnoria-com:BELLATORGridControlSetting")
		]
		public class GridControlToSave
		{
			/// <summary>
			/// Not serialized itself; GridName carries the value into XML, so keep the property
			/// public with both accessors.
			/// </summary>
			private string _gridName;

			//It contatins the Properties Of the GridControlXmlGridColumn class.
			[XmlElement("Columns")]
			public gcColumns[] GridControlColumns;

            //It contatins the Properties Of the GridControlXmlRow class.
			[XmlElement("Rows")]
			public gcRows[] GridControlRows;
			
            //It contatins the Properties Of the GridControlColMove class.
			[XmlElement("ColMove")]
			public gcColMove[] GridControlColMove;
            
            public string GridName
            {
                get { return _gridName; }
                set { _gridName = value; }
            }
		}

		/// <summary>
		/// Holds the Properties of the GridControlXmlGridColumn class which can be serialized.
		/// </summary>
		[
		System.Xml.Serialization.XmlType()
		]
		public class gcColumns
		{
			/// <summary>
			/// The width is an int and is stored as given, with no range check on load.
			/// </summary>
			private int _width;

			public int Width
			{
				get{return _width;}
				set{_width=value;}
			}
		}

		/// <summary>
		/// Holds the Properties of the GridControlXmlRow class which can be serialized.
		/// </summary>
		[
		System.Xml.Serialization.XmlType()
		]
		public class gcRows
		{
			private int _height;

			public int Height
			{
				get{return _height;}
				set{_height=value;}
			}
		}
}
