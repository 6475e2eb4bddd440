/*
 * A fixed-size dialog that edits a TaskSmugMugShare before it is published. Init must run before
 * OK is clicked, because OK writes into the stored task. Init stores the task, fills the two
 * message labels from the album name and the account username, seeds the album text box and widens
 * the drop-down. Translate replaces the designer texts and refills the size list. OK writes the
 * size index, public privacy and the trimmed album name back to the task. Cancel and Change
 * Accounts both close with DialogResult.Cancel, and only Change Accounts sets ChangeAccount, so
 * the caller can tell the two apart.
 */
using Calretec.UI;
using System;
using System.Drawing;
using System.Windows.Forms;
using uStorage.Data;

namespace uPhoto
{
	public class frmSmugmugOptions : FormTR, ITranslate
	{
		private TaskSmugMugShare _task;

		private bool _changeAccount;

		private System.ComponentModel.IContainer components;

		private Label label1;

		private Button _okButton;

		private Button _cancel;

		private Label label2;

		private Label label3;

		private ComboBox comboBox1;

		private Button _changeButton;

		private Label label4;

		private TextBox _albumText;

		public TaskSmugMugShare Task => _task;

		public bool ChangeAccount
		{
			get
			{
				return _changeAccount;
			}
			set
			{
				_changeAccount = value;
			}
		}

		public void Init(TaskSmugMugShare task, WebAccountSmugmug acc)
		{
			_task = task;
			label1.Text = string.Format(TR.SharePhotos.Do_you_want_to_publish_0_to_SmugMug, _task.FlickAlbumName);
			label3.Text = string.Format(TR.SharePhotos.This_creates_an_album_with_photos_in_SmugMug, acc.Username);
			_albumText.Text = _task.FlickAlbumName;
			_albumText.Focus();
			_albumText.SelectAll();
			comboBox1.SelectedIndex = 0;
			using Graphics graphics = CreateGraphics();
			// Items[1] is measured, so the list needs at least two entries. The drop-down width is
			// that text width plus 16; for example, 200.4 becomes 216.
			SizeF sizeF = graphics.MeasureString(comboBox1.Items[1].ToString(), comboBox1.Font);
			comboBox1.DropDownWidth = Convert.ToInt32(sizeF.Width + 16f);
		}

		public override void Translate()
		{
			Text = TR.SharePhotos.Upload_to_SmugMug;
			label4.Text = TR.SharePhotos.Album_title;
			label2.Text = TR.SharePhotos.Photo_size;
			_cancel.Text = TR.Buttons.Cancel;
			_changeButton.Text = TR.Buttons.Change_Accounts;
			_okButton.Text = TR.Buttons.Publish;
			// The list order must follow the FlickrUploadResize values, because OK casts
			// SelectedIndex straight to that type.
			comboBox1.Items.Clear();
			comboBox1.Items.Add(TR.SharePhotos.Web_faster);
			comboBox1.Items.Add(TR.SharePhotos.Optimized_faster);
			comboBox1.Items.Add(TR.SharePhotos.Actual_Size);
			comboBox1.SelectedIndex = 0;
		}

		public frmSmugmugOptions()
		{
			InitializeComponent();
		}

		private void _cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _okButton_Click(object sender, EventArgs e)
		{
			_task.Resize = (FlickrUploadResize)comboBox1.SelectedIndex;
			_task.Privacy = FlickrUploadPrivacy.Public;
			_task.FlickAlbumName = _albumText.Text.Trim();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _changeButton_Click(object sender, EventArgs e)
		{
			ChangeAccount = true;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			_okButton = new Button();
			_cancel = new Button();
			label2 = new Label();
			label3 = new Label();
			comboBox1 = new ComboBox();
			_changeButton = new Button();
			label4 = new Label();
			_albumText = new TextBox();
			SuspendLayout();
			label1.Dock = DockStyle.Top;
			label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label1.Location = new Point(0, 0);
			label1.Name = "label1";
			label1.Size = new Size(519, 48);
			label1.TabIndex = 0;
			label1.Text = "label1";
			label1.TextAlign = ContentAlignment.MiddleCenter;
			_okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			_okButton.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_okButton.Location = new Point(272, 308);
			_okButton.Name = "_okButton";
			_okButton.Size = new Size(105, 30);
			_okButton.TabIndex = 8;
			_okButton.Text = "OK";
			_okButton.UseVisualStyleBackColor = true;
			_okButton.Click += new EventHandler(_okButton_Click);
			_cancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			_cancel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_cancel.Location = new Point(394, 308);
			_cancel.Name = "_cancel";
			_cancel.Size = new Size(105, 30);
			_cancel.TabIndex = 9;
			_cancel.Text = "Cancel";
			_cancel.UseVisualStyleBackColor = true;
			_cancel.Click += new EventHandler(_cancel_Click);
			label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label2.Location = new Point(3, 167);
			label2.Name = "label2";
			label2.Size = new Size(219, 23);
			label2.TabIndex = 4;
			label2.Text = "Photo Sizes";
			label2.TextAlign = ContentAlignment.TopRight;
			label3.Dock = DockStyle.Top;
			label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label3.Location = new Point(0, 48);
			label3.Name = "label3";
			label3.Padding = new Padding(32, 0, 32, 0);
			label3.Size = new Size(519, 72);
			label3.TabIndex = 11;
			label3.Text = "label3";
			label3.TextAlign = ContentAlignment.TopCenter;
			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox1.DropDownWidth = 330;
			comboBox1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			comboBox1.FormattingEnabled = true;
			comboBox1.Items.AddRange(new object[3] { "Web faster", "Optimized for full screen", "Actual Size" });
			comboBox1.Location = new Point(228, 164);
			comboBox1.Name = "comboBox1";
			comboBox1.Size = new Size(216, 25);
			comboBox1.TabIndex = 13;
			_changeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			_changeButton.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_changeButton.Location = new Point(17, 308);
			_changeButton.Name = "_changeButton";
			_changeButton.Size = new Size(183, 30);
			_changeButton.TabIndex = 14;
			_changeButton.Text = "Change Accounts";
			_changeButton.UseVisualStyleBackColor = true;
			_changeButton.Click += new EventHandler(_changeButton_Click);
			label4.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label4.Location = new Point(3, 126);
			label4.Name = "label4";
			label4.Size = new Size(219, 30);
			label4.TabIndex = 15;
			label4.Text = "Album Title";
			label4.TextAlign = ContentAlignment.TopRight;
			_albumText.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_albumText.Location = new Point(228, 123);
			_albumText.MaxLength = 255;
			_albumText.Name = "_albumText";
			_albumText.Size = new Size(216, 25);
			_albumText.TabIndex = 16;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(519, 350);
			base.Controls.Add(_albumText);
			base.Controls.Add(label4);
			base.Controls.Add(_changeButton);
			base.Controls.Add(comboBox1);
			base.Controls.Add(label3);
			base.Controls.Add(_cancel);
			base.Controls.Add(_okButton);
			base.Controls.Add(label2);
			base.Controls.Add(label1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmSmugmugOptions";
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = "Upload to SmugMug";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
