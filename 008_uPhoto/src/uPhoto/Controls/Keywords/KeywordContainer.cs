/*
 * Declares the click handler signature, which takes the clicked KeywordInfo and the mouse event
 * arguments.
 */
using Calretec.UI.Keywords;
using System.Windows.Forms;

namespace uPhoto.Controls.Keywords
{
	public delegate void KeywordClickEventHandler(KeywordInfo key, MouseEventArgs args);
}
