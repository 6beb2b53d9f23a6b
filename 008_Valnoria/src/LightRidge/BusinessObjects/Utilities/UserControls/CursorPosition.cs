/*
 * Reports the 1-based line and column of a character index in a RichTextBox. It uses the Win32
 * caret position to decide whether to measure from the index itself or from the character before
 * it.
 */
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
        [DllImport("user32", EntryPoint = "GetCaretPos")]
        public static extern int GetCaretPos(ref Point lpPoint);
        private static int GetCorrection(RichTextBox richTextBox, int index)
        {
            Point point = Point.Empty;
            GetCaretPos(ref point);
            Point positionFromCharIndex = richTextBox.GetPositionFromCharIndex(index);
            return ((point != positionFromCharIndex) ? 1 : 0);
        }
        public static int Line(RichTextBox richTextBox, int index)
        {
            int correction = GetCorrection(richTextBox, index);
            return (richTextBox.GetLineFromCharIndex(index - correction) + 1);
        }
        public static int Column(RichTextBox richTextBox, int index)
        {
            int correction = GetCorrection(richTextBox, index);
            Point pos = richTextBox.GetPositionFromCharIndex(index - correction);
            if (pos.X == 1)
                return 1;
            pos.X = 0;
            // The column counts from the character at the line's left edge: a line starting at
            // index 40, with index 43, gives column 4.
            int lineStartIndex = richTextBox.GetCharIndexFromPosition(pos);
            return (index - lineStartIndex) + 1;
        }
    }
}
