using Valnoria.LightRidge.PEAdvisor.RollUpCalculation;
using Valnoria.LightRidge.PEAdvisor;

namespace Valnoria.LightRidge.PEAdvisor.RollUpCalculation
{
	/// <summary>
	/// Has no fields or behaviour beyond its empty constructor.
	/// </summary>
	internal class RollIpValuesSimpleGridControler
	{

		public RollIpValuesSimpleGridControler()
		{
		}
 

	}//end of class
}//end of namespace
