/*
 * Puts localized text on a control tree by looking up each control's Tag with
 * BELLATORHeaderText.GetHeaderString. GetControlText walks the tree depth-first and also relabels
 * tagged XPToolBar items. For the top-level call only, it relabels tagged items of the bar
 * managers and status bar found in the components collection. Initialize only stores the main
 * window in a static field.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;


using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for InternationalizationUtils.
	/// </summary>
	public class InternationalizationUtils
	{
		/// <summary>
		/// Static, so one window is shared by every caller, and each Initialize call overwrites it.
		/// </summary>
		static Form _mainFrame = null;

		static InternationalizationUtils()
		{
			BELLATORApp bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}
	
		public static void Initialize(Form mainWindow)
		{
			try
			{
				_mainFrame = mainWindow;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(BELLATORWaitWindowUtility),"Initialize:"+ex.Message,Logger.Level.ERROR);
			}
		}

		public static void GetControlText(Control ctl,ComponentCollection components)
		{
			string strText = null;
						
			// A control with no Tag keeps its text, but its children are still visited below.
			if(ctl.Tag != null)
			{
				// Exact base-type test, so only a form class derived directly from Form takes this
				// branch. Here a leading "&" is dropped, so "&Settings" becomes "Settings", and an
				// empty lookup leaves the title unchanged.
				if(ctl.GetType().BaseType == typeof(Form))
				{
					string strTempName=BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
					if(strTempName.StartsWith("&"))
					{
						string strName=strTempName.Remove(0,1);
						ctl.Text=strName;
					}
					else
					{
						if(strTempName!="")
							ctl.Text = strTempName;
					}
				}
				else
				{
					// Other controls keep their text when the lookup is empty or null, and a
					// leading "&" is kept.
					strText = BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
					if(strText!="" && strText != null)
					{
						ctl.Text = strText;
					}
				}								
			}

			foreach(Control childControl in ctl.Controls)
			{
				// Children get null components, so the component walk below runs only once, for
				// the top-level call.
				InternationalizationUtils.GetControlText(childControl,null);
			}

			// Exact type test, so subclasses of XPToolBar are skipped. Unlike controls, a tagged
			// item is overwritten even when the lookup returns an empty string.
			if(ctl.GetType() == typeof(Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar))
			{
				Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar objToolBar = ctl as Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar;
				for(int i=0;i<((ArrayList)objToolBar.Items).Count;i++)
				{
					if(objToolBar.Items[i].Tag != null)
					{
					string strIndex = objToolBar.Items[i].Tag.ToString();		
					objToolBar.Items[i].Text = BELLATORHeaderText.GetHeaderString(strIndex);
					}
				}
			}
			
			// Only the three exact types below are relabelled, and any other component is ignored.
			if(components != null)
			{
				for(int i=0;i<components.Count;i++)
				{
					IComponent objComp = components[i];
					if(objComp.GetType() == typeof(Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager)) 
					{
						Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager objBarManager = objComp as Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager;
						for(int j=0;j<((ArrayList)objBarManager.Items).Count;j++)
						{
							if( ((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)objBarManager).Items[j].Tag != null)
							{
							string strIndex1 = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)objBarManager).Items[j].Tag.ToString();
							((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)objBarManager).Items[j].Text = BELLATORHeaderText.GetHeaderString(strIndex1);				
							}
						}
					}
					else if(objComp.GetType() == typeof(Valnoria.CCLibrary.Controls.StatusBar)) 
					{
						Valnoria.CCLibrary.Controls.StatusBar objStatusBar = objComp as Valnoria.CCLibrary.Controls.StatusBar;
						// Status bar panels are reached as child controls of the status bar.
						for(int j=0;j<((Control)objStatusBar).Controls.Count;j++)
						{							
							if(((Control)objStatusBar).Controls[j].Tag != null)
							{
								string strIndex2 = ((Control)objStatusBar).Controls[j].Tag.ToString();
								((Control)objStatusBar).Controls[j].Text = BELLATORHeaderText.GetHeaderString(strIndex2);				
							}
						}
					}
					else if(objComp.GetType() == typeof(Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager)) 
					{
						Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager objBarManager = objComp as Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager;
						for(int j=0;j<((ArrayList)objBarManager.Items).Count;j++)
						{
							if( ((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)objBarManager).Items[j].Tag != null)
							{
								string strIndex1 = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)objBarManager).Items[j].Tag.ToString();
								((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)objBarManager).Items[j].Text = BELLATORHeaderText.GetHeaderString(strIndex1);				
							}
						}
					}
				}
			}
			return;
		}





	}
}
