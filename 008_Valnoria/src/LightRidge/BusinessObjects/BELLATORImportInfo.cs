using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{


	/// <summary>
	/// Main class for ImportInfo
	/// </summary>
	public class BELLATORImportInfo: BaseObject
	{

		#region Constructors

		/// <summary>
		/// Constructor - use this to assign a uid and also to do any extra
		/// intialization specific to a new object creation
		/// </summary>
		public BELLATORImportInfo()
		{

		}
		#endregion
		
		#region Properties

		private string _sourceColumn;
		/// <summary>
		/// SetDirtyFlag is passed the new value, not the name "SourceColumn", unlike the other
		/// records.
		/// </summary>
		public string SourceColumn 
		{
			get{ return _sourceColumn;}
			set
			{
				_sourceColumn= value;
				SetDirtyFlag(SourceColumn);
			}
		}
		private string _targetProperty;
		public string TargetProperty 
		{
			get{ return _targetProperty;}
			set
			{
				_targetProperty= value;
				SetDirtyFlag(TargetProperty);
			}
		}
		private System.Type _sourceColumnDataType;
		public System.Type SourceColumnDataType 
		{
			get{ return _sourceColumnDataType;}
			set
			{
				_sourceColumnDataType= value;
			}
		}

		#endregion

		#region Methods 

		//We are not going to persist this item.
		public override void CopyRecord(IDataRecord drec)
		{
		}

		//We are not going to persist this item.
		public override void SetData(IDataParameterCollection IParams)
		{
		}

		#endregion

	}

	/// <summary>
	/// No ItemType is set here, unlike the other collections.
	/// </summary>
	public class BELLATORImportInfos: CustomCollection
	{
		public BELLATORImportInfos(): base()
		{ }
	}
}
