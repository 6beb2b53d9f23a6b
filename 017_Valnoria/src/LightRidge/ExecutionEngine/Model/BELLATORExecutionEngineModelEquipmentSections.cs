/*
 * Typed collection of BELLATORExecutionEngineModelEquipmentSection items. The constructor sets the
 * base item type, and the indexer and GetChanges only cast what the base collection returns to the
 * section types.
 */
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
	/// <summary>
	/// Summary description for BELLATORExecutionEngineModelEquipmentSections.
	/// </summary>
	public class BELLATORExecutionEngineModelEquipmentSections : CustomCollection
	{
		public BELLATORExecutionEngineModelEquipmentSections()
		{
			base.ItemType = typeof(BELLATORExecutionEngineModelEquipmentSection);
		}
		
		public BELLATORExecutionEngineModelEquipmentSection this[int index]
		{
			get{ return (BELLATORExecutionEngineModelEquipmentSection)base[index];}
			set{ base[index]=value;} 
		}
		
		public BELLATORExecutionEngineModelEquipmentSections GetChanges()
		{
			return (BELLATORExecutionEngineModelEquipmentSections)base.GetChanges(); 
		}
	}
}
