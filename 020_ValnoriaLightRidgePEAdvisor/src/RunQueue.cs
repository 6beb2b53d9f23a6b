/*
 * Holds a historian point and a historian data object as two independent, settable properties.
 * Both are null until assigned, and nothing here checks that they belong together.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	using Valnoria.LightRidge.BusinessObjects;

	/// <summary>
	/// Pairs a historian point with its historian data.
	/// </summary>
	public class RunQueue
	{
		#region "Private class members"
		private LordaVexPoint _histPoint;
		private BELLATORHistData _histData;

		#endregion

		public RunQueue()
		{
			
		}

		public LordaVexPoint histPoint
		{
			get {  return _histPoint; }
			set{ _histPoint = value; }
		}

		public BELLATORHistData histData
		{
			get {  return _histData; }
			set{ _histData = value; }
		}
	}

}
