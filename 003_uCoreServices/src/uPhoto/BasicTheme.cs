/*
 * Defines fixed grey RGB colours for the main form borders, menu border and library tree
 * background as shared static read-only fields.
 */
using System.Drawing;

namespace uPhoto
{
    public class BasicTheme
    {
        // Main
        public readonly static Color MainForm_BorderColor = Color.FromArgb(198, 198, 198);
        public readonly static Color MainForm_BorderBottomColor = Color.FromArgb(149, 149, 149);
        
        // Menu
        public readonly static Color MainMenu_BottomBorderColor = Color.FromArgb(176, 176, 176);
       
        // LibraryTree
        public readonly static Color LibraryTree_BackColor = Color.FromArgb(204, 204, 204);
        
    }
}
