/*
 * Builds its X and Y input rows by running the designer-generated layout.
 */
namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    public partial class UserControlPowerXtoY : System.Windows.Forms.UserControl
    {
        public UserControlPowerXtoY()
        {
            InitializeComponent();
        }
    }
}
