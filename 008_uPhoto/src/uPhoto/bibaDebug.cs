/*
 * Debug form for safes. The name box drives add, open-by-name, close-by-name and delete commands
 * sent through the database instance. After add, open and close, the view is rebuilt. The rebuild
 * lists each safe's name, password and status followed by its safed objects, then adds one button
 * per safe in a column on the right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

namespace uPhoto;

public class bibaDebug : Form
{
    private System.ComponentModel.IContainer components;

    private TextBox _tb;

    private Button _bAdd;

    private Button _bOpenByName;

    private Button _bCloseByName;

    private TextBox _tbName;

    private Button _bRemove;

    private Button button2;

    private ToolStrip toolStrip1;

    private Button button3;

    private List<Button> counterButtons = new List<Button>();

    public bibaDebug()
    {
        InitializeComponent();
    }

    private void _update()
    {
        // Each safe's line is followed by one line per object it holds, giving type, name and
        // object id.
        List<string> l = new List<string>();
        foreach (Safe safe in DBInstance.Executor.Safes)
        {
            l.Add(safe.Name + "," + safe.Pass + "," + safe.Status);
            foreach (DbPhysical obj in DBInstance.Executor.Safe_GetSafedObjects(safe))
            {
                l.Add("Object: " + obj.ToString() + "," + obj.Name + "," + obj.ObjID);
            }
        }

        _tb.Lines = l.ToArray();
        counterButtons.ForEach(b =>
        {
            Controls.Remove(b);
        });

        foreach (Safe safe in DBInstance.Executor.Safes)
        {
            Button b2 = new Button();
            b2.Text = safe.Name + "," + safe.Pass + "," + safe.Status;
            b2.Size = new System.Drawing.Size(100, 20);
            // Buttons stack 20 pixels apart at x 400, and each button's y comes from how many
            // buttons the list already holds.
            b2.Location = new System.Drawing.Point(400, 20 * counterButtons.Count);
            b2.Tag = safe;
            b2.Click += b_Click;
            counterButtons.Add(b2);
            Controls.Add(b2);
        }
    }

    private void b_Click(object? sender, System.EventArgs e)
    {
    }

    private void _bAdd_Click(object? sender, System.EventArgs e)
    {
        // Creates a safe named from the name box with a fixed password string, then rebuilds the
        // view.
        DBInstance.ExecCommand(new Safe_Add(_tbName.Text, "<safe-password>"));
        _update();
    }

    private void _tb_TextChanged(object? sender, System.EventArgs e)
    {
    }

    private void _bOpenByName_Click(object? sender, System.EventArgs e)
    {
        DBInstance.ExecCommand(new Safe_OpenSafeByName(_tbName.Text));
        _update();
    }

    private void _bCloseByName_Click(object? sender, System.EventArgs e)
    {
        DBInstance.ExecCommand(new Safe_CloseSafeByName(_tbName.Text));
        _update();
    }

    private void _tbName_TextChanged(object? sender, System.EventArgs e)
    {
    }

    private void _bRemove_Click(object? sender, System.EventArgs e)
    {
        // Needs an exact name match: the first matching safe is deleted, and nothing happens when
        // none matches.
        Safe s = DBInstance.Executor.Safes.FirstOrDefault(o => o.Name == _tbName.Text);
        if (s != null)
        {
            DBInstance.ExecCommand(new Safe_Delete(s));
        }
    }

    private void button2_Click(object? sender, System.EventArgs e)
    {
        BitmapImageCheck d = new BitmapImageCheck();
        // ToList forces the decoder sequence to be enumerated, and the resulting list is thrown
        // away.
        d.GetAdditionalDecoders().ToList();
    }

    private void button3_Click(object? sender, System.EventArgs e)
    {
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
        _tb = new TextBox();
        _bAdd = new Button();
        _bOpenByName = new Button();
        _bCloseByName = new Button();
        _tbName = new TextBox();
        _bRemove = new Button();
        button2 = new Button();
        toolStrip1 = new ToolStrip();
        button3 = new Button();
        toolStrip1.SuspendLayout();
        SuspendLayout();
        _tb.Location = new System.Drawing.Point(12, 28);
        _tb.Multiline = true;
        _tb.Name = nameof(_tb);
        _tb.Size = new System.Drawing.Size(358, 148);
        _tb.TabIndex = 0;
        _tb.TextChanged += _tb_TextChanged;
        _bAdd.Location = new System.Drawing.Point(28, 234);
        _bAdd.Name = nameof(_bAdd);
        _bAdd.Size = new System.Drawing.Size(75, 23);
        _bAdd.TabIndex = 1;
        _bAdd.UseVisualStyleBackColor = true;
        _bAdd.Click += _bAdd_Click;
        _bOpenByName.Location = new System.Drawing.Point(243, 209);
        _bOpenByName.Name = nameof(_bOpenByName);
        _bOpenByName.Size = new System.Drawing.Size(75, 23);
        _bOpenByName.TabIndex = 2;
        _bOpenByName.UseVisualStyleBackColor = true;
        _bOpenByName.Click += _bOpenByName_Click;
        _bCloseByName.Location = new System.Drawing.Point(243, 238);
        _bCloseByName.Name = nameof(_bCloseByName);
        _bCloseByName.Size = new System.Drawing.Size(75, 23);
        _bCloseByName.TabIndex = 3;
        _bCloseByName.UseVisualStyleBackColor = true;
        _bCloseByName.Click += _bCloseByName_Click;
        _tbName.Location = new System.Drawing.Point(109, 179);
        _tbName.Name = nameof(_tbName);
        _tbName.Size = new System.Drawing.Size(173, 20);
        _tbName.TabIndex = 4;
        _tbName.TextChanged += _tbName_TextChanged;
        _bRemove.Location = new System.Drawing.Point(109, 234);
        _bRemove.Name = nameof(_bRemove);
        _bRemove.Size = new System.Drawing.Size(75, 23);
        _bRemove.TabIndex = 5;
        _bRemove.UseVisualStyleBackColor = true;
        _bRemove.Click += _bRemove_Click;
        button2.Location = new System.Drawing.Point(392, 28);
        button2.Name = nameof(button2);
        button2.Size = new System.Drawing.Size(75, 23);
        button2.TabIndex = 6;
        button2.Text = nameof(button2);
        button2.UseVisualStyleBackColor = true;
        button2.Click += button2_Click;
        button3.Location = new System.Drawing.Point(392, 77);
        button3.Name = nameof(button3);
        button3.Size = new System.Drawing.Size(102, 32);
        button3.TabIndex = 8;
        button3.Text = nameof(button3);
        button3.UseVisualStyleBackColor = true;
        button3.Click += button3_Click;
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(571, 273);
        Controls.Add(button3);
        Controls.Add(toolStrip1);
        Controls.Add(button2);
        Controls.Add(_bRemove);
        Controls.Add(_tbName);
        Controls.Add(_bCloseByName);
        Controls.Add(_bOpenByName);
        Controls.Add(_bAdd);
        Controls.Add(_tb);
        Name = nameof(bibaDebug);
        Text = nameof(bibaDebug);
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
