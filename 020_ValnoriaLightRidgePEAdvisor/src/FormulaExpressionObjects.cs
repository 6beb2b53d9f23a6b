/*
 * Plain holder for a formula expression, its parameter object, an aggregate group property id and
 * value id, and an IsFormula flag. It has no logic, and every member stays null or false until it
 * is set.
 */
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class FormulaExpressionObjects
	{
		private string formulaExp;
		private BELLATORFormulaParams fParams;
		private string aggreGateGroupPropID;
		private string aggregateGrpValID;
		private bool _isFormula;

		public FormulaExpressionObjects()
		{
		}

		public string FormulaExpression
		{
			get { return formulaExp; }
			set { formulaExp = value; }
		}

		public BELLATORFormulaParams Params
		{
			get { return fParams; }
			set { fParams = value; }
		}

		public string AggregateGroupPropID
		{
			get { return aggreGateGroupPropID; }
			set { aggreGateGroupPropID = value; }
		}

		public string AggregateGroupPropValueID
		{
			get { return aggregateGrpValID; }
			set { aggregateGrpValID = value; }
		}

		public bool IsFormula
		{
			get { return _isFormula; }
			set { _isFormula = value; }
		}
	}
}
