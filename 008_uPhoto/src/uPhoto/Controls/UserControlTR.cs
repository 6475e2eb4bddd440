/*
 * Runs Translate once when the control loads at run time. LayoutRadioButtons gives every ButtonIOS
 * child the width of the widest one and lines them up edge to edge, centred horizontally, keeping
 * their current left-to-right order and vertical positions.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System;
using Calretec.UI;

namespace uPhoto.Controls;

public class UserControlTR : UserControl, ITranslate
{
    public virtual void Translate()
    {
    }

    public virtual void DoLayout()
    {
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // The DesignMode check keeps Translate from running while the designer hosts the control.
        if (!DesignMode)
        {
            Translate();
        }
    }

    protected void LayoutRadioButtons()
    {
        Graphics graphics = CreateGraphics();
        var list = Controls.OfType<ButtonIOS>().OrderBy(c => c.Location.X).ToList();
        var num = list.Max(b => b.Width);
        var num2 = list.Min((ButtonIOS b) => b.Width);
        var num3 = Math.Max(num, num2);
        // This is the left edge of the centred row: with Width 300 and three 80-wide buttons, (300
        // - 240) / 2 gives 30.
        var num4 = (Width - num3 * list.Count) / 2;
        list.ForEach(delegate (ButtonIOS b)
        {
            b.Width = num3;
            b.Location = new Point(num4, b.Location.Y);
            num4 += num3;
        });
        graphics.Dispose();
    }
}
