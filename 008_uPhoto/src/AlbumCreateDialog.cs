/*
 * Hosts one of four editor controls (album, smart album, folder, live album), picked by a dialog
 * mode, behind a row of selector buttons in panel2. The constructor builds all four editors, hooks
 * their resizing to PanelsToCenter, scales the selector button size through FontManager and caches
 * the buttons. OnShown then focuses or scrolls whichever editor matches the current mode, and
 * Translate fills in the localized button and title texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uPhoto.Controls;
using uPhoto.UI;
using uStorage.Data;

using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using Panel = System.Windows.Forms.Panel;
using PhotoButton = uPhoto.Controls.WButton;
using RadioButton = System.Windows.Forms.RadioButton;

internal sealed partial class AlbumCreateDialog : FormTR, ITranslate
{
	/// <summary>
	/// Selects the active editor; None matches no branch in OnShown, so nothing gets focus in that
	/// mode.
	/// </summary>
	enum DialogMode
	{
		None,
		Album,
		SmartAlbum,
		Folder,
		LiveAlbum
	}

	#region Fields

	DialogMode mCurrentDialogType;
	bool mIsEditMode;
	Control mActiveControl;
	ucView_SmartAlbum mSmartAlbumControl;
	ucView_Album mAlbumControl;
	ucView_Folder mFolderControl;
	ucView_LiveAlbum mLiveAlbumControl;
	Album mAlbum;
	Folder mFolder;
	SmartAlbum mSmartAlbum;
	LiveAlbum mLiveAlbum;
	IEnumerable<PhotoButton> mEnumerablePanels;
	IContainer components;
	Panel panel2;
	Panel panel1;
	Panel panel3;
	Button buttonCancel;
	Button buttonOk;
	PhotoButton panelSmartAlbum;
	PhotoButton panelAlbum;
	PhotoButton panelFolder;
	Panel panel4;
	PhotoButton panelLiveAlbum;
	#endregion Fields
	#region Methods

	public AlbumCreateDialog()
	{
		InitializeComponent();

		mAlbumControl = new ucView_Album();
		mFolderControl = new ucView_Folder();
		mSmartAlbumControl = new ucView_SmartAlbum();
		mLiveAlbumControl = new ucView_LiveAlbum();

		// A resize of any of the four editors calls PanelsToCenter, whichever editor is active.
		mAlbumControl.SizeChanged += this.PanelsToCenter;
		mSmartAlbumControl.SizeChanged += this.PanelsToCenter;
		mFolderControl.SizeChanged += this.PanelsToCenter;
		mLiveAlbumControl.SizeChanged += this.PanelsToCenter;

		// Album is the starting mode, so OnShown focuses the album editor unless the mode changes
		// before the dialog is shown.
		mCurrentDialogType = DialogMode.Album;
		// The field initializer has already set mPanelSize to 80 by 60 before this body runs, so
		// the scaling starts from those values.
		mPanelSize = new Size(
			FontManager.ScaleInteger( mPanelSize.Width ),
			FontManager.ScaleInteger( mPanelSize.Height ) );
		// panel2 is one pixel taller than the scaled button height.
		panel2.Height = mPanelSize.Height + 1;
		// ToList takes a snapshot of the selector buttons that are in panel2 after
		// InitializeComponent; buttons added later are not in this list.
		mEnumerablePanels = panel2.Controls.OfType<PhotoButton>().ToList();
	}

	public override void Translate()
	{
		buttonCancel.Text = TR.Buttons.Cancel;
		panelAlbum.Text = TR.Count.Album;
		panelLiveAlbum.Text = TR.General.Live_Album;
		panelSmartAlbum.Text = TR.General.Smart_album;
		panelFolder.Text = TR.General.Album_Folder;
		buttonOk.Text = TR.Buttons.Ok;
		Text = TR.General.New_item;
	}
	#endregion Methods
	#region Fields

	/// <summary>
	/// Declared after the constructor, but field initializers run before any constructor body, so
	/// the constructor sees this value.
	/// </summary>
	Size mPanelSize = new Size( 80, 60 );
	#endregion Fields
	#region Methods

	protected override void OnShown( EventArgs e )
	{
		base.OnShown( e );

		// Only one branch runs: the smart album editor is scrolled to its end, and the other
		// editors get focus.
		if( mCurrentDialogType == DialogMode.Album )
		{
			mAlbumControl.SetFocus();
			return;
		}
		if( mCurrentDialogType == DialogMode.SmartAlbum )
		{
			mSmartAlbumControl.ScrollToEnd();
			return;
		}
		if( mCurrentDialogType == DialogMode.Folder )
		{
			mFolderControl.SetFocus();
			return;
		}
		if( mCurrentDialogType == DialogMode.LiveAlbum )
		{
			mLiveAlbumControl.SetFocus();
		}
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}
	#endregion Methods
}
