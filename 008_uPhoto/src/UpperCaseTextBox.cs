/*
 * A TextBox that, when forceUpperCase is set, turns a typed character to upper case while the box
 * is empty or holds exactly the TR.Faces.type_name text.
 */
using System;
using System.Windows.Forms;
using uPhoto;

internal sealed class UpperCaseTextBox : TextBox
{
    public bool forceUpperCase;

    public override bool PreProcessMessage(ref Message msg)
    {
        if (msg.Msg == 258)
        {
            if (base.Text.Length == 0 || base.Text == TR.Faces.type_name)
            {
                if (this.forceUpperCase)
                {
                    msg.WParam = new IntPtr(Convert.ToInt32(char.ToUpper(Convert.ToChar(msg.WParam.ToInt32()))));
                }
            }
        }

        return base.PreProcessMessage(ref msg);
    }
}
