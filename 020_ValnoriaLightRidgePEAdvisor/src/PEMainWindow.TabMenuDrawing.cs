/*
 * Adds owner-drawn rendering for the Maximize and Close context menu items, and several click
 * handlers, to the main window. The draw handlers paint an image from LodeImagesForContextMenu at
 * the item's top-left with the caption beside it, coloured by enabled and selected state. The
 * measure handler sizes the Close item to fit that image and text. Undo is forwarded to the active
 * MDI child when it is an ILRRUIContainer, and two menu items open windows by number through
 * BELLATORWaitWindowUtility on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Runcontrol;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class PEMainWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// Win32 code for WM_SIZE, 0x0005, the message sent when a window's size changes.
        /// </summary>
        public enum Msgs
        {
            WM_SIZE = 0x0005,
        }

        private void DrawMenuItemMaximize(Object sender, DrawItemEventArgs e)
        {
            MenuItem _menuItem = (MenuItem)sender;
            System.Drawing.Image _img = null;
            _img = LodeImagesForContextMenu("Maximize");
            Font _IMenuFont = SystemInformation.MenuFont;

            SolidBrush brush = null;

            // Disabled wins over selection, so a disabled item under the mouse still draws grey
            // text.
            if (_menuItem.Enabled == false)
            {
                brush = new SolidBrush(SystemColors.GrayText);
            }
            else
            {
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    brush = new SolidBrush(SystemColors.HighlightText);
                }
                else
                {
                    brush = new SolidBrush(SystemColors.MenuText);
                }
            }

            StringFormat _strFormat = new StringFormat();
            _strFormat.LineAlignment = StringAlignment.Near;

            // Copied into a Bitmap to read its pixel size, which sets both the image rectangle and
            // the text offset.
            Bitmap _bitMapImg = new Bitmap(_img);

            Rectangle _imageBounds = e.Bounds;

            // The image keeps its natural size at the item's top-left, e.g. a 16x16 image in a
            // 100x20 item covers X..X+16 and Y..Y+16.
            _imageBounds.Width = _bitMapImg.Width;
            _imageBounds.Height = _bitMapImg.Height;

            Rectangle _textBounds = e.Bounds;
            _textBounds.X += _imageBounds.Width;

            // The background is filled before the image and text so they draw over it.
            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);
            }

            e.Graphics.DrawImage(_bitMapImg, _imageBounds);

            // Text starts right of the image and is bottom-aligned at Top + (Height - font
            // height), e.g. a 20-pixel item with a 15-pixel font starts the text 5 pixels down.
            e.Graphics.DrawString(_menuItem.Text, _IMenuFont,
                 brush,
                 e.Bounds.Left + _bitMapImg.Width,
                 e.Bounds.Top +
                 (e.Bounds.Height - _IMenuFont.Height), _strFormat);
            

        }
        #region MenuItem Close
        /// <summary>
        /// Width is the caption's measured width rounded up plus the image width, e.g. 42.3 + 16
        /// gives 59; height is taken from the image alone, not the font.
        /// </summary>
        private void MeasureItemMenuItemClose(object obj,
            MeasureItemEventArgs e)
        {
            MenuItem menuItem = (MenuItem)obj;

            System.Drawing.Image img = null;

            img = LodeImagesForContextMenu("Close");

            Font menu_Font = SystemInformation.MenuFont;

            StringFormat format = new StringFormat();

            // Measured with a 500-pixel layout width, so a longer caption is measured as wrapped
            // and the width stays near 500.
            SizeF stringSize = e.Graphics.MeasureString(menuItem.Text,
                menu_Font,
                500,
                format);

            Bitmap _bitmapImage = new Bitmap(img);

            e.ItemWidth = (int)Math.Ceiling(stringSize.Width) + _bitmapImage.Width;
            e.ItemHeight = _bitmapImage.Height;

        }
        /// <summary>
        /// Identical to the Maximize handler apart from loading the Close image.
        /// </summary>
        private void DrawMenuItemClose(Object sender, DrawItemEventArgs e)
        {
            MenuItem _menuItem = (MenuItem)sender;

            System.Drawing.Image _img = null;

            _img = LodeImagesForContextMenu("Close");

            Font _IMenuFont = SystemInformation.MenuFont;

            SolidBrush brush = null;

            if (_menuItem.Enabled == false)
            {
                brush = new SolidBrush(SystemColors.GrayText);
            }
            else
            {
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    brush = new SolidBrush(SystemColors.HighlightText);
                }
                else
                {
                    brush = new SolidBrush(SystemColors.MenuText);
                }
            }

            StringFormat _strFormat = new StringFormat();
            _strFormat.LineAlignment = StringAlignment.Near;

            Bitmap _bitMapImg = new Bitmap(_img);

            Rectangle _imageBounds = e.Bounds;

            _imageBounds.Width = _bitMapImg.Width;
            _imageBounds.Height = _bitMapImg.Height;

            Rectangle _textBounds = e.Bounds;
            _textBounds.X += _imageBounds.Width;

            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Menu, e.Bounds);
            }

            e.Graphics.DrawImage(_bitMapImg, _imageBounds);

            e.Graphics.DrawString(_menuItem.Text, _IMenuFont,
                 brush,
                 e.Bounds.Left + _bitMapImg.Width,
                 e.Bounds.Top +
                 (e.Bounds.Height - _IMenuFont.Height), _strFormat);
            

        }
        #endregion

		private void tlbUndo_Click(object sender, System.EventArgs e)
 {
     // The wait cursor covers the Undo call; with no active child, or one that is not an
     // ILRRUIContainer, nothing runs and the cursor resets at once.
     Cursor = Cursors.WaitCursor;  
     ILRRUIContainer _container = this.ActiveMdiChild as ILRRUIContainer;
     if (_container != null)
     {
         _container.Undo();
     }
     Cursor = Cursors.Default;
 }

		  
		private void barItemPlantItemIndices_Click(object sender, System.EventArgs e)
		{
            // ExecuteMethodWithWait converts _args[0] to Int16 for the indicator's window name and
            // passes the array unchanged to ShowWindow(int), so it must be a boxed int within
            // Int16 range.
            object[] _args = new object[1];
            _args[0] = 490;

            // UI mode: ShowWindow runs on the UI thread while the indicator process shows, and the
            // process is killed once it returns.
            BELLATORWaitWindowUtility.ExecuteMethodWithWait(this.bellatorApp.LRRUIManagerObj, "ShowWindow", _args, MethodExecutionMode.UI);
		}



		private void bItemFormulaBrowser_Click(object sender, System.EventArgs e)
		{
            object[] _args = new object[1];
            // Same path as the handler above with a different window number.
            _args[0] = 650;

            BELLATORWaitWindowUtility.ExecuteMethodWithWait(this.bellatorApp.LRRUIManagerObj, "ShowWindow", _args, MethodExecutionMode.UI);
        }
	}
}
