using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto.Controls;
using uPhoto.UI;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

// ReSharper disable once CheckNamespace
namespace uPhoto
{
	public partial class frmNewItem : FormTR, ITranslate
	{
		private EditTypeEnum _type;
		private bool _needDesktopSelection;

		private Control _targetControl;

		private ucView_SmartAlbum creator_SmartAlbum;
		private ucView_Album creator_Album;
		private ucView_Folder creator_Folder;
		private ucView_LiveAlbum creator_LiveAlbum;

		private uStorage.Data.Album           ALBUM;
		private Folder          FOLDER;
		private SmartAlbum      SMARTALBUM;
		private LiveAlbum       LIVEALBUM;
		private IEnumerable<WButton> buttons_All;
		private Size _iconElSize = new Size(80, 60);

		public frmNewItem()
		{
			InitializeComponent();

			this.creator_Album      = new ucView_Album();
			this.creator_Folder     = new ucView_Folder();
			this.creator_SmartAlbum = new ucView_SmartAlbum();
			this.creator_LiveAlbum  = new ucView_LiveAlbum();

			this.creator_SmartAlbum.SizeChanged += this.NewCreator_SizeChanged;
			this.creator_Album.SizeChanged += this.NewCreator_SizeChanged;
			this.creator_Folder.SizeChanged += this.NewCreator_SizeChanged;
			this.creator_LiveAlbum.SizeChanged += this.NewCreator_SizeChanged;
			this._type = EditTypeEnum.Album;

			_iconElSize = new Size(FontManager.ScaleInteger(_iconElSize.Width),
				FontManager.ScaleInteger(_iconElSize.Height));
			this.panel1.Height = _iconElSize.Height + 1;
			this.buttons_All   = this.panel1.Controls.OfType<WButton>().ToList();
		}

		public override void Translate()
		{
			this.Album_img_Btn.Text = TR.Count.Album;
			this.button_Cancel.Text = TR.Buttons.Cancel;
			this.Folder_img_Btn.Text = TR.General.Album_Folder;
			this.LiveAlbum_img_Btn.Text = TR.General.Live_Album;
			this.button_Ok.Text = TR.Buttons.Ok;
			this.SmartAlbum_img_Btn.Text = TR.General.Smart_album;
			this.Text = TR.General.New_item;
		}

		public EditTypeEnum SelectedType => this._type;

		public uStorage.Data.Album Album => this.ALBUM;

		public Folder Folder => this.FOLDER;

		public SmartAlbum SmartAlbum => this.SMARTALBUM;

		public LiveAlbum LiveAlbum => this.LIVEALBUM;

		public bool AlbumFromSelection
		{
			get => this.creator_Album.UseSelectedItems();
			set => this.creator_Album.SetUseSelectedItems(value);
		}

		private void NewCreator_SizeChanged(Control sender)
		{
			this.Height = 75 + (this._needDesktopSelection ? this._iconElSize.Height + 1 : 0) + sender.Height;
		}

		private void NewCreator_SizeChanged(object sender, EventArgs e)
		{
			if (sender is Control ctrl)
			{
				this.NewCreator_SizeChanged(ctrl);
			}
		}

		public void Init_SmartAlbum(SmartAlbum album)
		{
			this.SMARTALBUM = album;
			this.creator_SmartAlbum.CreateNewSmartAlbum(album);
			this.creator_SmartAlbum.ScrollToEnd();
			this.updateSelection(EditTypeEnum.SmartAlbum);
		}

		public void Init_LiveAlbum(LiveAlbum album)
		{
			this.LIVEALBUM = album;
			this.creator_LiveAlbum.SetLiveAlbum(album);
			this.creator_LiveAlbum.SetFocus();
			this.updateSelection(EditTypeEnum.LiveAlbum);
		}

		public void Init_Album(uStorage.Data.Album album)
		{
			this.ALBUM = album;
			this.creator_Album.SetItem(album);
			this.creator_Album.SetFocus();
			this.updateSelection(EditTypeEnum.Album);
		}

		public void Init_Folder(Folder folder)
		{
			this.FOLDER = folder;
			this.creator_Folder.SetItem(folder);
			this.creator_Folder.SetFocus();
			this.updateSelection(EditTypeEnum.Folder);
		}

		public void InitWithoutType()
		{
			this.updateSelection(EditTypeEnum.None);
		}

		private void updateSelection(EditTypeEnum type)
		{
			this._needDesktopSelection = type == EditTypeEnum.None;
			this.panel1.Visible = this._needDesktopSelection;
			if (type == EditTypeEnum.None)
			{
				this.ALBUM = DBInstance.ExecCommand(new Album_CreateNew(TR.General.untitled_album));
				this.FOLDER = DBInstance.ExecCommand(new Folder_CreateNew(TR.General.untitled_folder));
				this.SMARTALBUM = DBInstance.ExecCommand(new SmartAlbum_CreateDefault(TR.General.untitled_album));
				this.LIVEALBUM = DBInstance.ExecCommand(new LiveAlbum_CreateNew(TR.General.untitled_album));

				this.creator_Album.SetItem(this.ALBUM);
				this.creator_Folder.SetItem(this.FOLDER);
				this.creator_SmartAlbum.CreateNewSmartAlbum(this.SMARTALBUM);
				this.creator_LiveAlbum.SetLiveAlbum(this.LIVEALBUM);
				this._type = EditTypeEnum.Album;
				this.Album_img_Btn.PushButton();
			}
			else
			{
				this._type = type;
			}

			this.updateSelection();
		}

		public void Finit()
		{
			switch (this._type)
			{
				case EditTypeEnum.SmartAlbum:
					this.creator_SmartAlbum.Save();
					break;
				case EditTypeEnum.Album:
					this.creator_Album.Save();
					break;
				case EditTypeEnum.Folder:
					this.creator_Folder.Save();
					break;
				case EditTypeEnum.LiveAlbum:
					this.creator_LiveAlbum.Save();
					break;
			}
		}

		private void updateSelection()
		{
			this.panel_parameters.SuspendLayout();
			this.panel_parameters.Controls.Clear();
			Control ctrl = null;
			switch (this._type)
			{
				case EditTypeEnum.Album:
					ctrl = this.creator_Album;
					break;
				case EditTypeEnum.Folder:
					ctrl = this.creator_Folder;
					break;
				case EditTypeEnum.SmartAlbum:
					ctrl = this.creator_SmartAlbum;
					break;
				case EditTypeEnum.LiveAlbum:
					ctrl = this.creator_LiveAlbum;
					break;
			}

			this.Album_img_Btn.Height = this._type == EditTypeEnum.Album ? this._iconElSize.Height + 1 : this._iconElSize.Height;
			this.Folder_img_Btn.Height = this._type == EditTypeEnum.Folder ? this._iconElSize.Height + 1 : this._iconElSize.Height;
			this.SmartAlbum_img_Btn.Height = this._type == EditTypeEnum.SmartAlbum ? this._iconElSize.Height + 1 : this._iconElSize.Height;
			this.LiveAlbum_img_Btn.Height = this._type == EditTypeEnum.LiveAlbum ? this._iconElSize.Height + 1 : this._iconElSize.Height;

			this._targetControl = ctrl;
			ctrl.Parent = this.panel_parameters;
			ctrl.Location = new Point((this.panel_parameters.Width - ctrl.Width) / 2, 0);

			this.panel_parameters.ResumeLayout();
			this.NewCreator_SizeChanged(this._targetControl);

			this._targetControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void button_Ok_Click(object sender, EventArgs e)
		{
			if (this._type == EditTypeEnum.LiveAlbum && !this.creator_LiveAlbum.Validate())
			{
				return;
			}

			this.DialogResult = DialogResult.OK;
		}

		private void editorForm_Load(object sender, EventArgs e)
		{
			var graph = this.CreateGraphics();

			var sum   = Convert.ToInt32(this.buttons_All.Select(b => graph.MeasureString(b.Text, b.Font).Width + 36).Sum());
			var start = (this.Width - sum) / 2;
			foreach (var x in this.buttons_All)
			{
				x.Width = Convert.ToInt32(Math.Max(this._iconElSize.Width, graph.MeasureString(x.Text, x.Font).Width + 36));
				x.Left = start;
				start += x.Width;
			}

			graph.Dispose();
			this.Refresh();
		}

		private void Folder_img_Btn_Click(object sender, EventArgs e)
		{
			this._type = EditTypeEnum.Folder;
			this.updateSelection();
			this.creator_Folder.SetFocus();
		}

		private void Album_img_Btn_Click(object sender, EventArgs e)
		{
			this._type = EditTypeEnum.Album;
			this.updateSelection();
			this.creator_Album.SetFocus();
		}

		private void SmartAlbum_img_Btn_Click(object sender, EventArgs e)
		{
			this._type = EditTypeEnum.SmartAlbum;
			this.updateSelection();
			this.creator_SmartAlbum.ScrollToEnd();
		}

		private void liveAlbumItem_Click(object sender, EventArgs e)
		{
			this._type = EditTypeEnum.LiveAlbum;
			this.updateSelection();
			this.creator_LiveAlbum.SetFocus();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (this._type == EditTypeEnum.Album)
			{
				this.creator_Album.SetFocus();
			}
			else if (this._type == EditTypeEnum.SmartAlbum)
			{
				this.creator_SmartAlbum.ScrollToEnd();
			}
			else if (this._type == EditTypeEnum.Folder)
			{
				this.creator_Folder.SetFocus();
			}
			else if (this._type == EditTypeEnum.LiveAlbum)
			{
				this.creator_LiveAlbum.SetFocus();
			}
		}

		private void frmNewItem_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
			{
				this.DialogResult = DialogResult.Cancel;
			}
			else if (e.KeyChar == '\r')
			{
				this.button_Ok_Click(this, EventArgs.Empty);
			}
			else
			{
				e.Handled = false;
			}
		}
	}
}
