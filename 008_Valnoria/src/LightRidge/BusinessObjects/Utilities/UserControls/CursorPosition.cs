using System.Windows.Forms;
using System.Drawing;

using System.Runtime.InteropServices;

namespace Valnoria.LightRidge.BusinessObjects.Utilities.UserControls
{
    /// <summary>
    /// Finds the cursor position.
    /// </summary>
    class CursorPosition
    {
        /// <summary>
        /// GetCaretPos reports the caret in client coordinates of the window that owns it, the same
        /// space GetPositionFromCharIndex uses.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetCaretPos")]
        public static extern int GetCaretPos(ref Point lpPoint);
        /// <summary>
        /// Returns 1 when the caret is not where the control draws index, else 0. Line and Column
        /// then count from the character before index.
        /// </summary>
        private static int GetCorrection(RichTextBox e, int index)
        {
            Point point = Point.Empty;
            GetCaretPos(ref point);
            Point positionFromCharIndex = e.GetPositionFromCharIndex(index);
            return ((point != positionFromCharIndex) ? 1 : 0);
        }
        public static int Line(RichTextBox e, int index)
        {
            int num = GetCorrection(e, index);
            // GetLineFromCharIndex is zero-based, so adding 1 gives a 1-based line.
            return (e.GetLineFromCharIndex(index - num) + 1);
        }
        public static int Column(RichTextBox e, int index1)
        {
            int num = GetCorrection(e, index1);
            Point pos = e.GetPositionFromCharIndex(index1 - num);
            // An X of 1 is taken as the start of a line, which is column 1.
            if (pos.X == 1)
                return 1;
            // X 0 on the same row finds the line's first character. For example, index 25 on a
            // line starting at 20 gives column 6.
            pos.X = 0;
            int num1 = e.GetCharIndexFromPosition(pos);
            return (index1 - num1) + 1;
        }
    }
}
