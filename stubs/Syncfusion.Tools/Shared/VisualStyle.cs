// Stand-in for Syncfusion's shared Windows Forms package (Syncfusion.Windows.Forms): the look that menus,
// bars and tools are drawn in.
namespace Syncfusion.Windows.Forms
{
    public enum VisualStyle
    {
        Default,
        OfficeXP,
        Office2003
    }
}
