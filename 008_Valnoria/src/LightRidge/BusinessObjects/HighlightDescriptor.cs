using System.Drawing;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// One highlighting rule of a SyntaxTextBox: the text it matches (Token, and CloseToken for
    /// DescriptorType.ToCloseToken), how far it reaches (DescriptorType), how it is recognised
    /// (DescriptorRecognition), and the colour and font it gives.
    /// </summary>
    public class HighlightDescriptor
    {
        public readonly string Token;
        public readonly string CloseToken;
        public readonly Color Color;
        public readonly Font Font;
        public readonly DescriptorType DescriptorType;
        public readonly DescriptorRecognition DescriptorRecognition;
        public readonly bool UseForAutoComplete;

        public HighlightDescriptor(string token, string closeToken, Color color, Font font, DescriptorType descriptorType, DescriptorRecognition descriptorRecognition, bool useForAutoComplete)
        {
            Token = token;
            CloseToken = closeToken;
            Color = color;
            Font = font;
            DescriptorType = descriptorType;
            DescriptorRecognition = descriptorRecognition;
            UseForAutoComplete = useForAutoComplete;
        }

        public HighlightDescriptor(string token, Color color, Font font, DescriptorType descriptorType, DescriptorRecognition descriptorRecognition, bool useForAutoComplete, string closeToken)
            : this(token, closeToken, color, font, descriptorType, descriptorRecognition, useForAutoComplete)
        {
        }
    }
}
