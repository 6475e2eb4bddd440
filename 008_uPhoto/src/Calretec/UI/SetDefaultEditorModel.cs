/*
 * Holds a file extension, its current default app and a list of candidate AssociationDescriptor
 * entries.
 */
using static Calretec.Platform.Win.FileAssociations;
using System.Collections.Generic;

namespace Calretec.UI
{
	public class SetDefaultEditorModel
	{
		public string Extension;

		public string DefaultApp;

		public List<AssociationDescriptor> Applications;
	}
}
