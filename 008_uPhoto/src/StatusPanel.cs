/*
 * Small translatable panel with a title and a status label. The constructor tints the status label
 * with the accent color, and Translate right-aligns it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class StatusPanel : Calretec.UI.FormTR
{
  private EventHandler clickHandler;
  private EventHandler closeHandler;
  private string statusText;
  private IContainer components;
  private Color backColorLight = Color.FromArgb(186, 216, 235);
  private Color foreColorAccent = Color.FromArgb(112, 165, 239);
  private Label titleLabel;
  private Label statusLabel;

  public StatusPanel()
  {
    this.InitializeComponent();
    ((Control) this.statusLabel).ForeColor = this.foreColorAccent;
  }

  public override void Translate()
  {
    ((Control) this.statusLabel).AutoSize = true;
    // AutoSize is set first so the label's Width follows its text. For example, a 400-wide panel
    // and a 100-wide label give Left 268, leaving a 32-pixel right margin.
    this.statusLabel.Left = (this.Width - ((Control) this.statusLabel).Width - 32);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }
}
