/*
 * Holds a class with only an empty constructor.
 */
namespace Valnoria.LightRidge.PEAdvisor.RollUpCalculation
{
    class RollUpValuesTransposedViewGridControler
    {
        public RollUpValuesTransposedViewGridControler()
        {

        }
    }
}
