/*
 * Form base whose load calls the overridable Translate after base loading, then applies the shared
 * BasicIcon when set.
 */
using System;

using System.Drawing;


namespace Calretec.UI;

public class FormTR : System.Windows.Forms.Form, uPhoto.Controls.ITranslate
{
    public static Icon BasicIcon;

    public virtual void Translate() { }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        Translate();
        if (BasicIcon != null) Icon = BasicIcon;
    }
}
