/*
 * Declares a delegate that takes one PersonItemModel and returns nothing.
 */
using Calretec.UI.UIBlocks;

namespace uPhoto.Controls.UserControls
{
	public delegate void FaceItemSelected(PersonItemModel model);
}
