namespace Valnoria.LightRidge.PEAdvisor.SharingPermissions
{
	/// <summary>
	/// Indexes of icons in the main frame's ImageList3 that the sharing forms show.
	/// </summary>
	public enum ResIconIndex
	{
		User_Model = 66
	}
}
