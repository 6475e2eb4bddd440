/*
 * Pairs a Person with a selection flag, a face chip image and an image URL.
 */
using System.Drawing;
using uStorage.Data;

namespace Calretec.UI.UIBlocks
{
	public class PersonItemModel
	{
		public Person Person;

		public bool Selected;

		public Image FaceChip;

		public string ImageUrl;
	}
}
