using System.ComponentModel;
using System.Windows.Forms;

namespace uPhoto.Controls.Keywords
{
	partial class ucKeywords
	{
		private IContainer components = null;

		private FPanel panelMark;

		private WVScrollBar scrollBar;

		private ButtonIOS ButtonAdd;

		private FLabel labelNewKeywords;

		private FPanel panelHint;

		private FLabel labelSelect;

		private FLabel labelHelp;
	}
}
