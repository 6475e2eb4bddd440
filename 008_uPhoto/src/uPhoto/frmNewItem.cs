/*
 * Builds the dialog's layout: a top strip of four type buttons, a fill panel that hosts the chosen
 * editor, and a bottom OK/Cancel bar, with clicks, Load and KeyPress wired to handlers.
 */
using System.Drawing;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto.Controls;
using uStorage.Data;

namespace uPhoto;

public partial class frmNewItem
{
	private System.ComponentModel.IContainer components = null;
	private Panel panel1;
	private Panel panel_parameters;
	private Panel panel_buttons;
	private Button button_Cancel;
	private Button button_Ok;
	private WButton SmartAlbum_img_Btn;
	private WButton Album_img_Btn;
	private WButton Folder_img_Btn;
	private Panel panel_separator;
	private WButton LiveAlbum_img_Btn;

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.panel1 = new Panel();
		this.Album_img_Btn = new WButton();
		this.SmartAlbum_img_Btn = new WButton();
		this.LiveAlbum_img_Btn = new WButton();
		this.Folder_img_Btn = new WButton();
		this.panel_separator = new Panel();
		this.panel_parameters = new Panel();
		this.panel_buttons = new Panel();
		this.button_Cancel = new Button();
		this.button_Ok = new Button();
		this.panel1.SuspendLayout();
		this.panel_buttons.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.BackColor = Color.FromArgb(250, 250, 250);
		this.panel1.Controls.Add(this.Album_img_Btn);
		this.panel1.Controls.Add(this.SmartAlbum_img_Btn);
		this.panel1.Controls.Add(this.LiveAlbum_img_Btn);
		this.panel1.Controls.Add(this.Folder_img_Btn);
		this.panel1.Controls.Add(this.panel_separator);
		this.panel1.Dock = DockStyle.Top;
		this.panel1.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.panel1.Location = new Point(0, 0);
		this.panel1.Name = "";
		this.panel1.Size = new Size(764, 60);
		this.panel1.TabIndex = 0;
		// 
		// Album_img_Btn
		// 
		this.Album_img_Btn.AllowDrop = true;
		this.Album_img_Btn.BackColor = Color.FromArgb(246, 246, 246);
		this.Album_img_Btn.BackColorDown = Color.FromArgb(236, 236, 236);
		this.Album_img_Btn.BackColorHover = Color.FromArgb(164, 203, 255);
		this.Album_img_Btn.BackgroundImage = global::Resources.album;
		this.Album_img_Btn.BackgroundImageDisabled = null;
		this.Album_img_Btn.BackgroundImageDown = null;
		this.Album_img_Btn.BackgroundImageHovered = null;
		this.Album_img_Btn.BackgroundImagePressed = null;
		this.Album_img_Btn.BackImage = null;
		this.Album_img_Btn.ColorFrom = Color.Empty;
		this.Album_img_Btn.ColorTo = Color.Empty;
		this.Album_img_Btn.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.Album_img_Btn.GradientBackground = false;
		this.Album_img_Btn.GroupIndex = 1;
		this.Album_img_Btn.Image = null;
		this.Album_img_Btn.ImageAlign = ContentAlignment.TopCenter;
		this.Album_img_Btn.ImagePadding = new Padding(0);
		this.Album_img_Btn.LabelPadding = new Padding(0, 40, 0, 0);
		this.Album_img_Btn.Location = new Point(191, 0);
		this.Album_img_Btn.Name = "";
		this.Album_img_Btn.Padding = new Padding(0, 6, 0, 0);
		this.Album_img_Btn.Size = new Size(80, 60);
		this.Album_img_Btn.TabIndex = 8;
		this.Album_img_Btn.Tag = "";
		this.Album_img_Btn.Text = "";
		this.Album_img_Btn.Click += this.Album_img_Btn_Click;
		// 
		// SmartAlbum_img_Btn
		// 
		this.SmartAlbum_img_Btn.AllowDrop = true;
		this.SmartAlbum_img_Btn.BackColor = Color.FromArgb(246, 246, 246);
		this.SmartAlbum_img_Btn.BackColorDown = Color.FromArgb(236, 236, 236);
		this.SmartAlbum_img_Btn.BackColorHover = Color.FromArgb(164, 203, 255);
		this.SmartAlbum_img_Btn.BackgroundImage = global::Resources.smart_album;
		this.SmartAlbum_img_Btn.BackgroundImageDisabled = null;
		this.SmartAlbum_img_Btn.BackgroundImageDown = null;
		this.SmartAlbum_img_Btn.BackgroundImageHovered = null;
		this.SmartAlbum_img_Btn.BackgroundImagePressed = null;
		this.SmartAlbum_img_Btn.BackImage = null;
		this.SmartAlbum_img_Btn.ColorFrom = Color.Empty;
		this.SmartAlbum_img_Btn.ColorTo = Color.Empty;
		this.SmartAlbum_img_Btn.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.SmartAlbum_img_Btn.GradientBackground = false;
		this.SmartAlbum_img_Btn.GroupIndex = 1;
		this.SmartAlbum_img_Btn.Image = null;
		this.SmartAlbum_img_Btn.ImageAlign = ContentAlignment.TopCenter;
		this.SmartAlbum_img_Btn.ImagePadding = new Padding(0);
		this.SmartAlbum_img_Btn.LabelPadding = new Padding(0, 40, 0, 0);
		this.SmartAlbum_img_Btn.Location = new Point(277, 0);
		this.SmartAlbum_img_Btn.Name = "";
		this.SmartAlbum_img_Btn.Padding = new Padding(0, 6, 0, 0);
		this.SmartAlbum_img_Btn.Size = new Size(80, 60);
		this.SmartAlbum_img_Btn.TabIndex = 10;
		this.SmartAlbum_img_Btn.Tag = "";
		this.SmartAlbum_img_Btn.Text = "";
		this.SmartAlbum_img_Btn.Click += this.SmartAlbum_img_Btn_Click;
		// 
		// LiveAlbum_img_Btn
		// 
		this.LiveAlbum_img_Btn.AllowDrop = true;
		this.LiveAlbum_img_Btn.BackColor = Color.FromArgb(246, 246, 246);
		this.LiveAlbum_img_Btn.BackColorDown = Color.FromArgb(236, 236, 236);
		this.LiveAlbum_img_Btn.BackColorHover = Color.FromArgb(164, 203, 255);
		this.LiveAlbum_img_Btn.BackgroundImage = global::Resources.live_album;
		this.LiveAlbum_img_Btn.BackgroundImageDisabled = null;
		this.LiveAlbum_img_Btn.BackgroundImageDown = null;
		this.LiveAlbum_img_Btn.BackgroundImageHovered = null;
		this.LiveAlbum_img_Btn.BackgroundImagePressed = null;
		this.LiveAlbum_img_Btn.BackImage = null;
		this.LiveAlbum_img_Btn.ColorFrom = Color.Empty;
		this.LiveAlbum_img_Btn.ColorTo = Color.Empty;
		this.LiveAlbum_img_Btn.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.LiveAlbum_img_Btn.GradientBackground = false;
		this.LiveAlbum_img_Btn.GroupIndex = 1;
		this.LiveAlbum_img_Btn.Image = null;
		this.LiveAlbum_img_Btn.ImageAlign = ContentAlignment.TopCenter;
		this.LiveAlbum_img_Btn.ImagePadding = new Padding(0);
		this.LiveAlbum_img_Btn.LabelPadding = new Padding(0, 40, 0, 0);
		this.LiveAlbum_img_Btn.Location = new Point(363, 0);
		this.LiveAlbum_img_Btn.Name = "";
		this.LiveAlbum_img_Btn.Padding = new Padding(0, 6, 0, 0);
		this.LiveAlbum_img_Btn.Size = new Size(80, 60);
		this.LiveAlbum_img_Btn.TabIndex = 13;
		this.LiveAlbum_img_Btn.Tag = "";
		this.LiveAlbum_img_Btn.Text = "";
		this.LiveAlbum_img_Btn.Click += this.liveAlbumItem_Click;
		// 
		// Folder_img_Btn
		// 
		this.Folder_img_Btn.AllowDrop = true;
		this.Folder_img_Btn.BackColor = Color.FromArgb(246, 246, 246);
		this.Folder_img_Btn.BackColorDown = Color.FromArgb(236, 236, 236);
		this.Folder_img_Btn.BackColorHover = Color.FromArgb(164, 203, 255);
		this.Folder_img_Btn.BackgroundImage = global::Resources.folder;
		this.Folder_img_Btn.BackgroundImageDisabled = null;
		this.Folder_img_Btn.BackgroundImageDown = null;
		this.Folder_img_Btn.BackgroundImageHovered = null;
		this.Folder_img_Btn.BackgroundImagePressed = null;
		this.Folder_img_Btn.BackImage = null;
		this.Folder_img_Btn.ColorFrom = Color.Empty;
		this.Folder_img_Btn.ColorTo = Color.Empty;
		this.Folder_img_Btn.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.Folder_img_Btn.GradientBackground = false;
		this.Folder_img_Btn.GroupIndex = 1;
		this.Folder_img_Btn.Image = null;
		this.Folder_img_Btn.ImageAlign = ContentAlignment.TopCenter;
		this.Folder_img_Btn.ImagePadding = new Padding(0);
		this.Folder_img_Btn.LabelPadding = new Padding(0, 40, 0, 0);
		this.Folder_img_Btn.Location = new Point(449, 0);
		this.Folder_img_Btn.Name = "";
		this.Folder_img_Btn.Padding = new Padding(0, 6, 0, 0);
		this.Folder_img_Btn.Size = new Size(80, 60);
		this.Folder_img_Btn.TabIndex = 6;
		this.Folder_img_Btn.Tag = "";
		this.Folder_img_Btn.Text = "";
		this.Folder_img_Btn.Click += this.Folder_img_Btn_Click;
		// 
		// panel_separator
		// 
		this.panel_separator.BackColor = Color.White;
		this.panel_separator.Dock = DockStyle.Bottom;
		this.panel_separator.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.panel_separator.Location = new Point(0, 59);
		this.panel_separator.Name = "";
		this.panel_separator.Size = new Size(764, 1);
		this.panel_separator.TabIndex = 12;
		// 
		// panel_parameters
		// 
		this.panel_parameters.AutoSize = true;
		this.panel_parameters.BackColor = Color.FromArgb(236, 236, 236);
		this.panel_parameters.Dock = DockStyle.Fill;
		this.panel_parameters.Location = new Point(0, 60);
		this.panel_parameters.Name = "";
		this.panel_parameters.Size = new Size(764, 89);
		this.panel_parameters.TabIndex = 1;
		// 
		// panel_buttons
		// 
		this.panel_buttons.BackColor = Color.FromArgb(236, 236, 236);
		this.panel_buttons.Controls.Add(this.button_Cancel);
		this.panel_buttons.Controls.Add(this.button_Ok);
		this.panel_buttons.Dock = DockStyle.Bottom;
		this.panel_buttons.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.panel_buttons.Location = new Point(0, 149);
		this.panel_buttons.Name = "";
		this.panel_buttons.Size = new Size(764, 40);
		this.panel_buttons.TabIndex = 2;
		// 
		// button_Cancel
		// 
		this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.button_Cancel.AutoSize = true;
		this.button_Cancel.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
		this.button_Cancel.Location = new Point(632, 0);
		this.button_Cancel.Name = "";
		this.button_Cancel.Size = new Size(120, 30);
		this.button_Cancel.TabIndex = 1;
		this.button_Cancel.Text = "";
		this.button_Cancel.UseVisualStyleBackColor = true;
		this.button_Cancel.Click += this.button_Cancel_Click;
		// 
		// button_Ok
		// 
		this.button_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.button_Ok.AutoSize = true;
		this.button_Ok.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
		this.button_Ok.Location = new Point(488, 0);
		this.button_Ok.Name = "";
		this.button_Ok.Size = new Size(120, 30);
		this.button_Ok.TabIndex = 0;
		this.button_Ok.Text = "";
		this.button_Ok.UseVisualStyleBackColor = true;
		this.button_Ok.Click += this.button_Ok_Click;
		// 
		// frmNewItem
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.AutoSize = true;
		this.BackColor = Color.FromArgb(204, 204, 204);
		this.ClientSize = new Size(764, 189);
		this.Controls.Add(this.panel_parameters);
		this.Controls.Add(this.panel_buttons);
		this.Controls.Add(this.panel1);
		this.DoubleBuffered = true;
		this.KeyPreview = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "";
		this.Load += this.editorForm_Load;
		this.KeyPress += this.frmNewItem_KeyPress;
		this.panel1.ResumeLayout(false);
		this.panel_buttons.ResumeLayout(false);
		this.panel_buttons.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	public enum EditTypeEnum
	{
		/// <summary>
		/// Shows the type strip so the user can pick a type.
		/// </summary>
		None,
		Album,
		SmartAlbum,
		Folder,
		LiveAlbum
	}
}
