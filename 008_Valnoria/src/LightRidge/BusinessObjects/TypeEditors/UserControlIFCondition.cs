namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// Head row of the IF function's panel in the built-in formula window; the parameter rows
	/// of the condition are UserControlEnterValues rows laid out below it.
	/// </summary>
	public class UserControlIFCondition : System.Windows.Forms.UserControl
	{
		public UserControlIFCondition()
		{
			this.Name = "UserControlIFCondition";
			this.Size = new System.Drawing.Size(376, 28);
		}
	}
}
