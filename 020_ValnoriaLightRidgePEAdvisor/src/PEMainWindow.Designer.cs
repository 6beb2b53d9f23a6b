namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class PEMainWindow : System.Windows.Forms.Form
	{
        private void ApplyAccessPermissions()
        {

            foreach (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem in this.mainFrameBarManager1.Items)
            {
                if (barItem.GetType().ToString() != "Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem")
                    barItem.Enabled = false;
            }
            foreach (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem in this.mainFrameBarManager1.Items)
            {
                string strFuncState;
                strFuncState = barItem.ID == null ? "" : barItem.ID.ToString();
                strFuncState = strFuncState.Replace("&", "");
                if (strFuncState != "")
                {
                    if (UIAccessController.UIACLController.IsUIEntityAccessible(strFuncState))
                        barItem.Enabled = true;
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

	}
}
