/*
 * A ComboBox that drops key-up messages and can look up the value text or display text of any
 * item, or of all items, by briefly changing its selection and reading it back. Each lookup wraps
 * this in BeginUpdate and EndUpdate to hold off repainting, and catches errors so it returns the
 * text gathered so far. The display text is read by reflection from the item property named in
 * DisplayMember.
 */
using System;
using System.Windows.Forms;
namespace Valnoria.LightRidge.ApplicationManager
{

    public class DataGridComboBox : ComboBox
    {
        private const int WM_KEYUP = 0x101;

        protected override void WndProc(ref Message message)
        {
            switch(message.Msg)
            {
                // WM_KEYUP messages are dropped here, so the base ComboBox never processes key
                // releases.
                case WM_KEYUP:
                    break;
                default:
                    base.WndProc( ref message);
                    break;
            }
            
        }

        /// <summary>
        /// Returns the ValueMember text for the given index.
        /// </summary>
        /// <param name="index">Index of the item in DataGridComboBox.</param>
        /// <returns>ValueMember text</returns>
        public string GetValueText(int index)
        {
            if(index < 0 && index >= this.Items.Count)
                throw new IndexOutOfRangeException("Invalid index.");
            
            string text = string.Empty;
            int currentIndx = -1;
            try
            {
                // Each temporary selection and its restore raises SelectedIndexChanged, so
                // handlers of that event see both changes.
                this.BeginUpdate();
                currentIndx = this.SelectedIndex;
                this.SelectedIndex = index;
                // SelectedValue comes from ValueMember; if it is null, ToString throws and the
                // catch makes the method return an empty string.
                text = this.SelectedValue.ToString();
                this.SelectedIndex = currentIndx;
            }
            catch
            {
            }
            finally
            {
                this.EndUpdate();
            }
            return text;
        }

        /// <summary>
        /// Returns the DisplayMember text for the given index.
        /// </summary>
        /// <param name="index">Index of the item in DataGridComboBox.</param>
        /// <returns>DisplayMember text</returns>
        public string GetDisplayText(int index)
        {
            if(index < 0 && index >= this.Items.Count)
                throw new IndexOutOfRangeException("Invalid index.");
            
            string text = string.Empty;
            int currentIndx = - 1;    
            try
            {
                this.BeginUpdate();
                currentIndx = this.SelectedIndex;
                this.SelectedIndex = index;
                // Reads the DisplayMember property by reflection; if the item has no public
                // property of that name, GetProperty returns null and the call throws.
                text = this.SelectedItem.GetType().GetProperty(this.DisplayMember).GetValue(this.SelectedItem, null).ToString();
                this.SelectedIndex = currentIndx;
            }
            catch
            {
                // On any failure the fallback is the value text of the first item, not of the
                // requested one.
                return this.GetValueText(0);
            }
            finally
            {
                this.EndUpdate();
            }
            return text;
        }

        /// <summary>
        /// Returns the DisplayMember text for the comboBox value
        /// </summary>
        /// <param name="value">Value corresponding to this comboBox value</param>
        /// <returns>DisplayMember text</returns>
        public string GetDisplayText(object value)
        {
            string text = string.Empty;
            int currentIndx = -1;
                            
            try
            {
                this.BeginUpdate();
                currentIndx = this.SelectedIndex;
                // The item is located by value instead of by index; the finally block restores the
                // previous selection whether or not a match was found.
                this.SelectedValue = value;
                if(this.SelectedItem != null)
                    text = this.SelectedItem.GetType().GetProperty(this.DisplayMember).GetValue(this.SelectedItem, null).ToString();
            }
            catch
            {
            }
            finally
            {
                this.SelectedIndex = currentIndx;
                this.EndUpdate();
            }
            return text;
        }

        /// <summary>
        /// Returns the DisplayMember texts for the all comboBox items
        /// </summary>
        /// <returns>DisplayMember text for all comboBox items</returns>
        public string[] GetDisplayText()
        {
            // One slot per item; if a read fails, the loop stops and the remaining slots stay
            // null. An empty list gives an empty array.
            string[] text = new string[this.Items.Count];
            int currentIndx = - 1;

            try
            {
                this.BeginUpdate();
                currentIndx = this.SelectedIndex;
                for(int i=0; i<this.Items.Count; i++)
                {
                    this.SelectedIndex = i;
                    text[i] = this.SelectedItem.GetType().GetProperty(this.DisplayMember).GetValue(this.SelectedItem, null).ToString();
                }
            }
            catch
            {
            }
            finally
            {
                this.SelectedIndex = currentIndx;
                this.EndUpdate();
            }
            return text;
        }

    }
}
