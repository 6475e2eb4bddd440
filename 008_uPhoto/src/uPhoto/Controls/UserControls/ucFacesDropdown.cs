/*
 * Filters and highlights people by name prefix, and raises OnFaceItemSelected with the model of a
 * clicked row. ShowFaceItems reuses the controls in ItemControls: it deselects and hides each one,
 * then re-adds only those whose model is in the given list. It sizes the dropdown to one scaled
 * row per face. FilterFaces hides the whole dropdown when nothing matches. HighlightFace selects
 * the first alphabetical match and repaints.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI.UIBlocks;

namespace uPhoto.Controls.UserControls;

public class ucFacesDropdown : UserControl
{
    private List<PersonItemModel> _Persons;

    private List<ucFaceItem> ItemControls;

    /// <summary>
    /// ShowFaceItems sets this to the number of faces passed in, not to the number of item controls
    /// shown.
    /// </summary>
    public int FilteredCount;

    private IContainer components;

    private ucFaceItem ucFaceItem;

    public List<PersonItemModel> Persons => _Persons;

    public event FaceItemSelected OnFaceItemSelected;

    public ucFacesDropdown()
    {
        InitializeComponent();
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.Opaque, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        DoubleBuffered = true;
        UpdateStyles();
    }

    public void FilterFaces(string query)
    {
        // Names and the query are both lowercased, so matching ignores case.
        // An empty query matches everyone.
        var list = (from f in Persons
                    where f.Person.Name.ToLower().StartsWith(query.ToLower())
                    orderby f.Person.Name
                    select f).ToList();
        ShowFaceItems(list);
        Visible = FilteredCount > 0;
    }

    public void HighlightFace(string query)
    {
        // Uses the same prefix match and ordering as FilterFaces but keeps only the first hit, or
        // null when there is none.
        var face = (from f in Persons
                    where f.Person.Name.ToLower().StartsWith(query.ToLower())
                    orderby f.Person.Name
                    select f).FirstOrDefault();
        HightlightFace(face);
    }

    public void Init(List<PersonItemModel> persons, List<string> hints)
    {
    }

    private void ucFaceItem_MouseClick(object sender, MouseEventArgs e)
    {
        if (OnFaceItemSelected != null)
        {
            // The cast assumes this handler is attached only to ucFaceItem rows.
            OnFaceItemSelected(((ucFaceItem)sender).Model);
        }
    }

    public void HightlightFace(PersonItemModel face)
    {
        ItemControls.ForEach(delegate (ucFaceItem f)
        {
            // Models are compared by reference, so a null face clears every highlight.
            f.Model.Selected = (f.Model == face);
        });
        // The items do not repaint on their own when Selected changes, so Refresh redraws them.
        Refresh();
    }

    public PersonItemModel GetHightlighted()
    {
        return (from c in ItemControls
                where c.Model != null && c.Model.Selected
                select c.Model).FirstOrDefault();
    }

    public void ShowFaceItems(List<PersonItemModel> faces)
    {
        SuspendLayout();
        // This removes every child, including the designer-created item; only the matching items
        // are added back.
        Controls.Clear();
        foreach (var ucFaceItem in ItemControls)
        {
            ucFaceItem.Model.Selected = false;
            ucFaceItem.Visible = false;
            if (!faces.Contains(ucFaceItem.Model))
            {
                continue;
            }
            Controls.Add(ucFaceItem);
            ucFaceItem.Visible = true;
        }
        // For example, three faces make the dropdown 3 × ScaleInteger(34) tall.
        Height = FontManager.ScaleInteger(34) * faces.Count;
        FilteredCount = faces.Count;
        ResumeLayout();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ucFaceItem = new uPhoto.Controls.UserControls.ucFaceItem();
        SuspendLayout();
        ucFaceItem.BackgroundImageLayout = ImageLayout.Stretch;
        ucFaceItem.Dock = DockStyle.Top;
        ucFaceItem.Location = new System.Drawing.Point(0, 0);
        ucFaceItem.Name = "ucFaceItem";
        ucFaceItem.Size = new Size(192, 34);
        ucFaceItem.TabIndex = 0;
        AutoScaleMode = AutoScaleMode.None;
        BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
        Controls.Add(ucFaceItem);
        Name = "ucFacesDropdown";
        Size = new Size(192, 117);
        ResumeLayout(false);
    }
}
