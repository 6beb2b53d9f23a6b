/*
 * Colours the text again on every change. OnTextChanged resets the whole text to the default
 * colour and font, then walks it word by word and hands each word to HighlightWord, which colours
 * it by the first matching descriptor. HighlightWord returns where its coloured span ends, so a
 * ToEOL or ToCloseToken span can carry the scan past separators. The user's selection is saved
 * first and restored afterwards, and _painting keeps a TextChanged raised during this pass from
 * starting another.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// A text box that colours its text by HighlightDescriptors each time the text changes.
    /// The text is cut into words at the Seperators; a Word descriptor colours the words it
    /// recognises, ToEOL colours from its token to the end of the line, and ToCloseToken from its
    /// token to the next CloseToken.
    /// </summary>
    public class SyntaxTextBox : RichTextBox
    {
        private List<char> _seperators = new List<char>();
        private List<HighlightDescriptor> _highlightDescriptors = new List<HighlightDescriptor>();
        private bool _caseSensitive = false;
        private bool _painting = false;

        public List<char> Seperators
        {
            get { return _seperators; }
        }

        public List<HighlightDescriptor> HighlightDescriptors
        {
            get { return _highlightDescriptors; }
        }

        public bool CaseSensitive
        {
            get { return _caseSensitive; }
            set { _caseSensitive = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_painting)
                return;
            _painting = true;
            // SelectAll and Select below move the caret, so the selection is saved here and
            // restored in finally, even if colouring throws.
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            try
            {
                // Resetting everything first stops colour from the previous text staying on words
                // that no longer match.
                SelectAll();
                SelectionColor = ForeColor;
                SelectionFont = Font;
                string text = Text;
                int wordStart = 0;
                int i = 0;
                // The loop also runs at i == text.Length so that the last word, which has no
                // separator after it, is coloured. For "ab cd" split on ' ', the word "ab" is
                // coloured at i=2 and "cd" at i=5.
                while (i <= text.Length)
                {
                    if (i < text.Length && !_seperators.Contains(text[i]))
                    {
                        i++;
                        continue;
                    }
                    // Two separators in a row give an empty word, which is skipped.
                    if (i > wordStart)
                    {
                        int end = HighlightWord(text, wordStart, i - wordStart);
                        if (end > i)
                        {
                            // The span ran past this separator: go on from its end.
                            i = end;
                            wordStart = end;
                            continue;
                        }
                    }
                    i++;
                    wordStart = i;
                }
            }
            finally
            {
                Select(selectionStart, selectionLength);
                _painting = false;
            }
        }

        /// <summary>
        /// Colours the word at start by the first descriptor that recognises it and returns where
        /// the coloured span ends.
        /// </summary>
        private int HighlightWord(string text, int start, int length)
        {
            string word = text.Substring(start, length);
            // CaseSensitive governs both token matching and the search for CloseToken.
            StringComparison comparison = _caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            // Descriptors are tried in list order, so earlier entries in HighlightDescriptors take
            // priority.
            foreach (HighlightDescriptor descriptor in _highlightDescriptors)
            {
                bool match;
                switch (descriptor.DescriptorRecognition)
                {
                    case DescriptorRecognition.StartsWith:
                        match = word.StartsWith(descriptor.Token, comparison);
                        break;
                    case DescriptorRecognition.Contains:
                        match = word.IndexOf(descriptor.Token, comparison) >= 0;
                        break;
                    // Any other recognition needs the whole word to equal the token.
                    default:
                        match = string.Equals(word, descriptor.Token, comparison);
                        break;
                }
                if (!match)
                    continue;
                // Word descriptors, and ToCloseToken descriptors with no CloseToken, colour only
                // the word itself.
                int end = start + length;
                if (descriptor.DescriptorType == DescriptorType.ToEOL)
                {
                    // The newline is not coloured. With no newline, the span runs to the end of
                    // the text.
                    end = text.IndexOf('\n', start);
                    if (end < 0)
                        end = text.Length;
                }
                else if (descriptor.DescriptorType == DescriptorType.ToCloseToken && !string.IsNullOrEmpty(descriptor.CloseToken))
                {
                    int close = text.IndexOf(descriptor.CloseToken, start + descriptor.Token.Length, comparison);
                    end = close < 0 ? text.Length : close + descriptor.CloseToken.Length;
                }
                Select(start, end - start);
                SelectionColor = descriptor.Color;
                if (descriptor.Font != null)
                    SelectionFont = descriptor.Font;
                return end;
            }
            return start + length;
        }
    }
}
