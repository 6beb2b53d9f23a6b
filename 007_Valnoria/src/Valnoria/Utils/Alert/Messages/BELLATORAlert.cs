/*
 * Keeps the application's alert messages in two static lists and shows them in a single message
 * panel. _messagesMaster holds every alert, and _messages holds what the panel is bound to.
 * InitializeMessagePanel must run before Initialize or AddAlert, because both use _msgPanel
 * without checking for null. AddAlert trims the oldest alert once the rollover limit is reached.
 * While the panel has a filter applied, new alerts go only into the master list. ShowAlert can be
 * called from any thread and moves itself onto the panel's thread.
 */
using System;
using System.Linq;
using Valnoria.CCLibrary.Controls;
using Valnoria.Globals;
namespace Valnoria.Utils.Alert.Messages
{
    /// <summary>
    /// Summary description for BELLATORAlert.
    /// </summary>
    public class BELLATORAlert
    {
        private delegate void ShowAlertDelegate();


        private static MessagePanel _msgPanel = null;

        private static AlertMessages _messages = new AlertMessages();
        private static AlertMessages _messagesMaster = new AlertMessages();
        /// <summary>
        /// A value of 0 or less turns the rollover limit off.
        /// </summary>
        private static int _rollOverLimit = 0;
        /// <summary>
        /// Set after the first Show, so later calls focus or re-show the panel instead.
        /// </summary>
        private static bool _isAlive = false;
        /// <summary>
        /// Set by Hide and cleared by the next ShowAlert, which then calls Show instead of Focus.
        /// </summary>
        private static bool _isHide = false;

        /// <summary>
        /// Initialize and set the parent window
        /// </summary>
        /// <param name="mainWnd">Parent window</param>
        public static void Initialize(System.Windows.Forms.Form mainWnd)
        {
           
            _msgPanel.Owner = mainWnd;
        }

        public static void InitializeMessagePanel(MessagePanel msgPanel)
        {
            _msgPanel = msgPanel;
            _msgPanel.BindPanel(_messages);
        }

        /// <summary>
        /// Show the panel
        /// </summary>
        public static void ShowAlert()
        {
            if (_msgPanel != null)
            {
                if (_msgPanel.InvokeRequired)
                {
                    // Queues the same method on the panel's thread and returns at once; the actual
                    // show happens later on that thread.
                    _msgPanel.BeginInvoke(new ShowAlertDelegate(ShowAlert));
                    return;
                }

                // On the first call the panel is shown. After that, a hidden panel is shown again,
                // and a visible one only gets focus.
                if (!_isAlive)
                {
                    _msgPanel.Show();
                    _isAlive = true;
                }
                else
                {
                    if (_isHide)
                    {
                        _msgPanel.Show();
                        _isHide = false;
                    }
                    else
                    {
                        _msgPanel.Focus();
                    }
                }

            }
        }
      
        /// <summary>
        /// Add alert message to the panel
        /// </summary>
        /// <param name="msgType">type of message</param>
        /// <param name="msgDesc">description of the message.</param>
        public static void AddAlert(global::Valnoria.Globals.Enums.MessageType msgType, string msgDesc)
        {
            AlertMessage msg = null;

            // Trimming happens only when the master count equals the limit exactly. Example: with
            // a limit of 3 and three stored alerts, the oldest is removed before the fourth is
            // added, so the count stays at 3. A limit set below the current count never matches,
            // so nothing is trimmed.
            if ((_rollOverLimit > 0) && (_rollOverLimit == _messagesMaster.Count))
            {
                RemoveFirstElement();
                // The panel is bound again because RemoveFirstElement replaced _messages with a
                // new object.
                _msgPanel.BindPanel(_messages);
            }

            // The timestamp is stored as text in month-day-year form with a 24-hour clock.
            msg = new AlertMessage(msgType, msgDesc, System.DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss"));


            // While a filter is applied, a new alert goes only into the master list and is not
            // added to the displayed list.
            if (!_msgPanel.IsFilterApplied)
            {
                // The same message instance is added to both lists.
                _messages.AddMessage(msg);
                _messagesMaster.AddMessage(msg);
            }
            else
            {
                _messagesMaster.AddMessage(msg);
            }

            // Every added alert brings the panel up or gives it focus.
            ShowAlert();
        }

        #region Properties
        /// <summary>
        /// Gets and Sets AlertPanel
        /// </summary>
        public static MessagePanel GetAlertPanel
        {
            get
            {
                return _msgPanel;
            }
            set
            {
                _msgPanel = value;
            }
        }

        /// <summary>
        /// Gets and sets all alert messages which are to be displayed on message panel
        /// </summary>
        public static AlertMessages AlertMessages
        {
            get
            {
                return _messages;
            }
            set
            {
                _messages = value;
            }
        }

        /// <summary>
        /// Gets and sets all alert messages
        /// </summary>
        public static AlertMessages AlertMessagesMaster
        {
            get
            {
                return _messagesMaster;
            }
            set
            {
                _messagesMaster = value;
            }
        }

        /// <summary>
        /// Gets and sets Rollover limit for message alert
        /// </summary>
        public static int RollOverLimit
        {
            get
            {
                return _rollOverLimit;
            }
            set
            {
                _rollOverLimit = value;
            }
        }
        #endregion 

        /// <summary>
        /// Hide panel
        /// </summary>
        public static void Hide()
        {
            if (_msgPanel != null)
            {
                _msgPanel.Hide();
                _isHide = true;
            }
        }

        /// <summary>
        /// clear all messages
        /// </summary>
        public static void Clear()
        {
            // Both lists are cleared in place, so the panel stays bound to the same _messages
            // object.
            _messages.Clear(); 
            _messagesMaster.Clear();
        }

        private static void RemoveFirstElement()
        {
            if (_messagesMaster.Count > 0)
            {
                // The old displayed list is emptied before the new clone replaces it. The clone
                // comes from the full master list, so any filtered view is replaced with all
                // messages.
                _messages.Clear();
                _messagesMaster.Remove(0);
                _messages = (AlertMessages)_messagesMaster.Clone();
            }
        }
    }
}
