/*
 * Form that lists folders in a ListView, with OK and Add buttons and a two-item context menu.
 * Translate, an override from FormTR, sets every caption from the translation resources. Dispose
 * releases the designer container before the base form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;

internal sealed partial class KnownFoldersForm : FormTR
{
    private List<ListViewItem> folderItems;

    private string currentPath;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    private Button okButton;

    private Label trackLabel;
    private ListView foldersListView;

    private ColumnHeader foldersColumnHeader;
    private Button addButton;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem contextMenuItem1;
    private ToolStripMenuItem contextMenuItem2;

    /// <summary>
    /// Initializes a new instance of the <see cref="KnownFoldersForm"/> class.
    /// </summary>
    public KnownFoldersForm()
        => InitializeComponent();

    /// <inheritdoc/>
    public override void Translate()
    {
        okButton.Text = uPhoto.TR.Buttons.Ok;
        addButton.Text = uPhoto.TR.Buttons.Add___;
        Text = uPhoto.TR.frmKnownFolders.Caption;
        // This label's text comes from the live-album view's resource group, not from this form's
        // group.
        trackLabel.Text = uPhoto.TR.ucView_LiveAlbum.Track_the_next_folders;
        foldersColumnHeader.Text = uPhoto.TR.frmKnownFolders.Folders;
    }

    protected override void Dispose(bool disposing)
    {
        // components may be null when the designer created no components, and it is released only
        // on the disposing path, never from a finalizer.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
