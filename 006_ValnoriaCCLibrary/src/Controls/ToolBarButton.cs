/*
 * A Windows Forms Button that carries two extra settings: a ButtonStyle, which ToolBarMenuPanel
 * reads to lay rows out as standard items or separators, and an IconFileName that is only stored
 * here. Both constructors create the components container, and Dispose releases it before
 * disposing the base button.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Valnoria.CCLibrary.Common;

#region ToolBarButton Class Definition

namespace Valnoria.CCLibrary.Controls 
{
    /// <summary>
    /// ToolBar Buttons Class
    /// </summary>
    public class ToolBarButton : System.Windows.Forms.Button  
    {
        #region Field Declarations

        private System.ComponentModel.Container components = null;
        private ButtonType buttonStyle;
        private string iconFileName;

        #endregion Field Declarations

        #region Constructors

        /// <summary>
        /// Registers the button with the given container first, so a null container throws before
        /// InitializeComponent runs.
        /// </summary>
        public ToolBarButton(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public ToolBarButton()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Destructors

        /// <summary>
        /// components is null only when InitializeComponent has not run.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion Destructors

        #region Properties

        /// <summary>
        /// Stays Standard, the enum's zero value, until it is set.
        /// </summary>
        public ButtonType ButtonStyle 
        {
            get
            {
                return (this.buttonStyle);
            }
            set
            {
                this.buttonStyle = value;
            }
        }

        public string IconFileName
        {
            get
            {
                return (this.iconFileName);
            }
            set
            {
                this.iconFileName = value;
            }
        }
        #endregion Properties

        #region Private Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion Private Methods
    }
}
#endregion ToolBarButton Class Definition
