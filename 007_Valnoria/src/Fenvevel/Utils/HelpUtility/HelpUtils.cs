/*
 * Attaches context help from a help file to Windows Forms controls, using settings read from an
 * XML config when the type first loads. ApplyHelpSettings(Form) finds the form's entry by name and
 * then walks down the control tree. It recurses only into child controls whose Name matches a
 * nested config entry.
 */
using System;
using Valnoria.Utils.XMLUtils;
using System.Windows.Forms;
using Valnoria.Utils.MessageLogger;


namespace Fenvevel.Utils.HelpUtility
{
	/// <summary>
	/// Summary description for HelpUtils.
	/// </summary>
	public class HelpUtils
	{
		/// <summary>
		/// If loading throws, _helpSettings stays null and every later ApplyHelpSettings(Form) call
		/// returns without doing anything. The failure is logged only at Debug level.
		/// </summary>
		static HelpUtils()
		{
            _helpProvider = new System.Windows.Forms.HelpProvider();
            try
            {
                _helpProvider.HelpNamespace = Application.StartupPath + "\\Help\\PE-Advisor Help.chm";
                _helpSettings = SGTXmlSerializer.DeserializeXML(Application.StartupPath + "\\config\\HelpConfig.xml", typeof(Fenvevel.Utils.HelpUtils.HelpSettings)) as Fenvevel.Utils.HelpUtils.HelpSettings;
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(Fenvevel.Utils.HelpUtility.HelpUtils), "Static Constructor:" + ex.Message + ex.StackTrace, Logger.Level.Debug);
            }
		}


		public HelpUtils()

		{
		
		}

		/// <summary>
		/// Child controls are matched against the entry's nested controls by Name, and the first
		/// matching entry is used. A child with no matching entry is skipped along with all its
		/// descendants.
		/// </summary>
		private static void ApplyHelpSettings(Control ctl,Fenvevel.Utils.HelpUtils.Control helpCtl)
		{
			if(helpCtl.HelpKeyword != null)
				_helpProvider.SetHelpKeyword(ctl,helpCtl.HelpKeyword);

			// The navigator is always set to Topic, even when the entry has no keyword.
			_helpProvider.SetHelpNavigator(ctl,HelpNavigator.Topic);

			_helpProvider.SetShowHelp(ctl,true);

			if(helpCtl.HelpString != null)
				_helpProvider.SetHelpString(ctl,helpCtl.HelpString);

			if(helpCtl.controls != null)
			{
				foreach(Control ctrl in ctl.Controls)
				{
					foreach(Fenvevel.Utils.HelpUtils.Control  helpCtrl in helpCtl.controls)
					{
						if(helpCtrl.ControlName == ctrl.Name)
						{
							ApplyHelpSettings(ctrl,helpCtrl);
							break;
						}
					}
				}
			}
		}

        public static void ApplyHelpSettings(Form frm)
		{
			if(_helpSettings == null)
				return;

			if(_helpSettings.forms == null)
				return;

			// Only the first entry whose ControlName equals the form's Name is applied.
			foreach(Fenvevel.Utils.HelpUtils.Control ctl in _helpSettings.forms)
			{
				if(ctl.ControlName == frm.Name)
				{
					ApplyHelpSettings(frm,ctl);
					break;
				}
			}
		}

        private static Fenvevel.Utils.HelpUtils.HelpSettings _helpSettings;
        private static HelpProvider _helpProvider;
	
	}
}
