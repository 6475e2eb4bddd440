/*
 * Toolbar button description keyed by a ContextItem, with text, hint, state flags and the button
 * object.
 */
namespace uPhoto.Controls
{
    public class ToolButton
    {
        public ContextItem ItemType;
        public string Text;
        public bool Enabled;
        public bool Visible;
        public System.Windows.Forms.Padding TextPadding;
        public string Hint;
        public object Button;
    }
}
