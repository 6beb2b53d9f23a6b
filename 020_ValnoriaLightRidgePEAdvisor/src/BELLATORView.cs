namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Ids under which LRRUIManager keeps the windows that another window returns to.
	/// </summary>
	public enum BELLATORView
	{
		//the historian points window, from which the hist trends are opened; a closed trend
		//window hands the focus back to it
		HIST_TRENDS = LRRUIManager.DATA_HIST_POINT_WINDOW
	}
}
