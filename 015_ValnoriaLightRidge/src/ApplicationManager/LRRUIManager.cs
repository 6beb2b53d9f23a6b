using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using Valnoria.LightRidge;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Drawing;

namespace Valnoria.LightRidge.ApplicationManager 
{
	/// <summary>
	/// Opens admin child windows, caches each open window in _windowStore under an int id, a caller
	/// key, or an id plus name, and supplies their loading captions.
	/// </summary>
	public class LRRUIManager
	{
		public const int ADMINCONFIG_DIALOG_WINDOW		= 500;
		public const int USERS_DIALOG_WINDOW			= 501;
		public const int ROLES_DIALOG_WINDOW			= 502;
		public const int UIENTITIES_DIALOG_WINDOW		= 503;
		public const int DBENTITIES_DIALOG_WINDOW		= 504;
		public const int ACCESSCONTROL_UIENTITIES_DIALOG_WINDOW		= 505;
		public const int USERROLE_MAPPING_DIALOG_WINDOW		= 506;
		public const int ACCESSCONTROL_DBENTITIES_DIALOG_WINDOW		= 507;
		public const int HISTTAG_USER_PERMISSIONS_DIALOG_WINDOW		= 508;
		public const int EE_SIMPLE_GROUPED_PROPERTIES =509;
		public MainWindow _mainFrame;
		public ArrayList _windowList	= new ArrayList();
		public Hashtable _windowStore;
		public int indexValue;

		private int _lastActiveIndex;
		private bool _blnPerformDataDirtyCheck = true;

		public string frmText;

		private bool _isCancel = false;
	    private BELLATORApp _app;		

		public LRRUIManager()
		{
			_windowStore = new Hashtable();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

		public LRRUIManager(MainWindow mainFrame)
		{
			_mainFrame = mainFrame;
			_mainFrame.MdiChildActivate += new System.EventHandler(this._mainFrame_MdiChildActivate);
			_windowStore = new Hashtable();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

		/// <summary>
		/// Method to be invoked to create a new window instance 
		/// and show it. If already instantiated then it shows the 
		/// same window.
		/// </summary>
		/// <param name="id">Window Id defined in the constants</param>
		/// <returns>Result status indicating success or failure</returns>
        public bool ShowWindow(int id)
        {
            try
            {
                // The store holds at most one window per key, so a second request brings the same
                // window forward instead of creating a copy.
                if (_windowStore.ContainsKey(id)) //window already instantiated
                {
                    Form frm = _windowStore[id] as Form;

                    // A minimized window would not be visible after Select, so it is first
                    // restored to Normal.
                    if (frm.WindowState == FormWindowState.Minimized)
                        frm.WindowState = FormWindowState.Normal;

                    frm.Select();
                    return true;
                }
                else //window not instantiated hence create new instance
                {
                    Form frm = this.CreateForm(id);
                    // The window is stored before Show, so a later call with the same id finds it
                    // even while it is still opening.
                    _windowStore.Add(id, frm);
                    frm.Show();
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure, including a form that could not be created, is reported as false
                // rather than thrown to the caller.
                Debug.Assert(false, e.Message, e.StackTrace);
                return false;
            }
        }
 
        /// <summary>
        /// Method to be invoked to create a new window instance
        /// and show it. If already instantiated then it shows the 
        /// same window.
        /// </summary>
        /// <param name="guid">guid for the specfic instance of the window to be looked for</param>
        /// <param name="type">Type of the form to be created</param>
        /// <param name="parameters">Constructor parameters for the form</param>
        /// <returns>Result status indicating success or failure</returns>
        public bool ShowWindow(string guid, Type type, object[] parameters)
        {
            try
            {
                // This overload is keyed by the caller's string, so different keys can hold
                // several windows of the same type at once.
                if (_windowStore.ContainsKey(guid)) //window already instantiated
                {
                    Form frm = _windowStore[guid] as Form;
                    if (frm.WindowState == FormWindowState.Minimized)
                        frm.WindowState = FormWindowState.Normal;
                    frm.Select();
                    return true;
                }
                else //window not instantiated hence create new instance
                {
                    Form frm = this.CreateForm(type, parameters);
                    // CreateForm has already shown an error message when construction failed, so
                    // the call just returns false and stores nothing.
                    if (frm == null)
                    {
                        return false;
                    }
                    _windowStore.Add(guid, frm);
                    // The Tag carries the lookup key, so code that holds only the form can find
                    // its entry in _windowStore.
                    frm.Tag = guid;
                    frm.Show();
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
		/// Method to be invoked to create a new window instance 
		/// and show it. If already instantiated then it shows the 
		/// same window.
		/// </summary>
		/// <param name="id">Window Id defined in the constants</param>
		/// <returns>Result status indicating success or failure</returns>
        public bool ShowWindow(int id, ArrayList arrParams)
        {
            try
            {
                if(_windowStore.ContainsKey(id)) //window already instantiated
                {
                    Form frm = _windowStore[id] as Form;
					// Window 310 is shown and set to Normal size. Every other window in this
					// overload is maximized again when it is reused.
					if(id==310)
					{
						frm.Show();
						frm.WindowState =FormWindowState.Normal;
					}
					else
					{
						frm.WindowState = FormWindowState.Maximized;
					}
					frm.Select();
                    return true;
                }
                else //window not instantiated hence create new instance
                {
                    Form frm = this.CreateForm(id, arrParams);
                    _windowStore.Add(id, frm);
                    frm.Show();
                    return true;
                }
            }
            catch(Exception e)
            {
                Debug.Assert(false, e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Method to be invoked to create a new window instance 
        /// and show it. If already instantiated then it shows the 
        /// same window. The window is looked up by the combination of 
        /// id and name and is always shown in the maximized mode.
        /// </summary>
        /// <param name="id">Window Id defined in the constants</param>
        /// <returns>Result status indicating success or failure</returns>
        public bool ShowWindow(int id, ArrayList arrParams, string name, bool showMultipleForms)
        {
            try
            {
                // The key is the id joined to the name as a string, for example 501 and "Plant"
                // give "501Plant". It cannot clash with the plain int keys used by the other
                // overloads.
                if (_windowStore.ContainsKey(id + name)) //window already instantiated
                {
                    Form frm = _windowStore[id + name] as Form;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.Select();
                    return true;
                }
                else //window not instantiated hence create new instance
                {
                    Form frm = this.CreateForm(id, arrParams);
                    // The window is maximized before Show, so it opens at full size without first
                    // appearing at its default size.
                    frm.WindowState = FormWindowState.Maximized;
                    // Tag is cleared, unlike the other overloads, which set it to the id or key.
                    frm.Tag = null;
                    _windowStore.Add(id + name, frm);
                    frm.Show();
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message, e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Method will identify the window based upon the window id 
        /// provided and return the name of the window to be shown on 
        /// the taskbar tooltip whenever the window is called upon for 
        /// creation.
        /// </summary>
        /// <param name="id">window id for Laaunch point window</param>
        public string WindowName(int id)
        {
            try
            {
                // Returns the caption shown while a window is loading. It also leaves the caption
                // in frmText, and ids without a case give null.
                switch (id)
                {
                    case ADMINCONFIG_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration";
                        break;
                    case USERS_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - Users";
                        break;
                    case ROLES_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - Roles";
                        break;
                    case UIENTITIES_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - Screen(s) Definition";
                        break;
                    case DBENTITIES_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - Database Table Definition";
                        break;
                    case ACCESSCONTROL_UIENTITIES_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - Screen(s) Accessibility Definition";
                        break;
                    case USERROLE_MAPPING_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - User Role Mapping";
                        break;
                    case ACCESSCONTROL_DBENTITIES_DIALOG_WINDOW:
                        frmText = "Loading Admin Configuration - Database Table(s) Accessibility Definition";
                        break;
					case HISTTAG_USER_PERMISSIONS_DIALOG_WINDOW:
						 frmText = "Loading Admin Configuration - Historian Tag User Permissions";
						break;
					case EE_SIMPLE_GROUPED_PROPERTIES:
                            frmText = "Loading Execution Engine - Simple & Grouped Properties";
						break;
					
                    default:
                        frmText = null;
                        break;
                }

                return frmText;
            }
            catch
            {
                return null;
            }
        }

		public MainWindow MainFrameObj
		{
			get
			{
				return _mainFrame;
			}
		}
        
		/// <summary>
		/// Flag that other code can read to decide whether to check for unsaved data; it starts as
		/// true.
		/// </summary>
		public bool PerformDataDirtyCheck
		{
			get
			{
				return _blnPerformDataDirtyCheck;
			}
			set
			{
				_blnPerformDataDirtyCheck = value;
			}
		}

		/// <summary>
		/// Method which will be invoked to create a new form instance
		/// based upon the id
		/// </summary>
		/// <param name="id">Window Id defined in constants</param>
		/// <returns>Created Form Instance</returns>
		private Form CreateForm(int id)
		{
			// Ids with no matching case leave frm null, and null is returned without a Tag being
			// set.
			Form frm;
			string errorText;

			try
			{
				frm = null;
				switch(id)
				{
					case ROLES_DIALOG_WINDOW:
					{
						
						break;
					}
					case USERS_DIALOG_WINDOW:
					{
						
						break;
					}
				}

				if(frm != null)
                    frm.Tag = id;
				return frm;
					
			}
			catch(Exception e)
			{
				// The exception text is kept only in a local and null is returned, so the failure
				// is handled by the caller.
				errorText = e.ToString();
				return null;
			}
		}

		private Form CreateForm(Type type, object[] parameters)
        {
            try
            {
                // Activator chooses the constructor that matches the types of the parameters
                // array. A missing or failing constructor ends in the catch below.
                return (Form)Activator.CreateInstance(type, parameters);
            }
            catch
            {
                // The user sees an error message here, so ShowWindow(string, Type, object[]) only
                // has to return false.
                BELLATORMessagBox.ShowMessage("SID_LOADFORM_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Method which will be invoked to create a new form instance
        /// based upon the id
        /// </summary>
        /// <param name="id">Window id</param>
        /// <param name="arrParams">Parameter list to passed to the new form</param>
        /// <returns>Created Form Instance</returns>
        private Form CreateForm(int id, ArrayList arrParams)
        {
            Form frm;
            string errorText;

            try
            {
                frm = null;
                switch(id)
                {
                    case USERS_DIALOG_WINDOW:
                    {
                        break;
                    }
                    case ROLES_DIALOG_WINDOW:
                    {
                        break;
                    }
                    case ADMINCONFIG_DIALOG_WINDOW:
                    {
                        break;
                    }
                    case UIENTITIES_DIALOG_WINDOW:
                    {
                        break;
                    }
                    case DBENTITIES_DIALOG_WINDOW:
                    {
                        break;
                    }
                    case ACCESSCONTROL_UIENTITIES_DIALOG_WINDOW:
                    {
                        break;
                    }
                    case ACCESSCONTROL_DBENTITIES_DIALOG_WINDOW:
                    {
                        break;
                    }
                }
                
                
                // The Tag holds the int id so a form can be traced back to its window constant.
                if(frm != null)
                    frm.Tag = id;
                return frm;
                    
            }
            catch(Exception e)
            {
                errorText = e.ToString();
                return null;
            }
        }


        #region Child form life cycle management methods
        /// <summary>
        /// Moves to the next child in _windowList and wraps from the last one to index 0. With
        /// three windows the order is 0, 1, 2, 0. An empty list makes the cast index out of range.
        /// </summary>
        public void SelectNextChild()
        {
            if(_lastActiveIndex == _windowList.Count-1)
                _lastActiveIndex = 0;
            else
            {
                _lastActiveIndex++;
            }
            ((Form)_windowList[_lastActiveIndex]).Select();			
        }

        /// <summary>
        /// Moves to the previous child and wraps from index 0 to Count-1. With three windows the
        /// order is 0, 2, 1, 0.
        /// </summary>
        public void SelectPreviousChild()
        {
            if(_lastActiveIndex == 0)
                _lastActiveIndex = _windowList.Count-1;
            else
            {
                _lastActiveIndex--;
            }
            ((Form)_windowList[_lastActiveIndex]).Select();
        }
       
        /// <summary>
        /// Keeps _lastActiveIndex on the position of the form just activated, so next and previous
        /// move from the window the user actually chose. A sender not in the list leaves the index
        /// unchanged.
        /// </summary>
        private void _mainFrame_MdiChildActivate(object sender, System.EventArgs e)
        {
            int count;
            for(count=0; count<_windowList.Count; count++)
            {
                if(_windowList[count].Equals(sender))
                    _lastActiveIndex = count;
            }
        }
        #endregion    
        
	}
}
