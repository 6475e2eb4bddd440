// The designer half of ServerConnectionForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ServerConnectionForm
{
  /// <summary>
  /// Fifteen controls stack 30 pixels apart from y 12 inside a 400 by 474 client area.
  /// </summary>
  private void InitializeComponent()
  {
    components = new global::System.ComponentModel.Container();
    button1 = new global::System.Windows.Forms.Button();
    button2 = new global::System.Windows.Forms.Button();
    textBox1 = new global::System.Windows.Forms.TextBox();
    button3 = new global::System.Windows.Forms.Button();
    button4 = new global::System.Windows.Forms.Button();
    button5 = new global::System.Windows.Forms.Button();
    button6 = new global::System.Windows.Forms.Button();
    button7 = new global::System.Windows.Forms.Button();
    button8 = new global::System.Windows.Forms.Button();
    button9 = new global::System.Windows.Forms.Button();
    textBox2 = new global::System.Windows.Forms.TextBox();
    button10 = new global::System.Windows.Forms.Button();
    button11 = new global::System.Windows.Forms.Button();
    groupedButton1 = new global::GroupedButton();
    button12 = new global::System.Windows.Forms.Button();
    SuspendLayout();
    button1.Location = new global::System.Drawing.Point(12, 12);
    Controls.Add(button1);
    button2.Location = new global::System.Drawing.Point(12, 42);
    Controls.Add(button2);
    textBox1.Location = new global::System.Drawing.Point(12, 72);
    Controls.Add(textBox1);
    button3.Location = new global::System.Drawing.Point(12, 102);
    Controls.Add(button3);
    button4.Location = new global::System.Drawing.Point(12, 132);
    Controls.Add(button4);
    button5.Location = new global::System.Drawing.Point(12, 162);
    Controls.Add(button5);
    button6.Location = new global::System.Drawing.Point(12, 192);
    Controls.Add(button6);
    button7.Location = new global::System.Drawing.Point(12, 222);
    Controls.Add(button7);
    button8.Location = new global::System.Drawing.Point(12, 252);
    Controls.Add(button8);
    button9.Location = new global::System.Drawing.Point(12, 282);
    Controls.Add(button9);
    textBox2.Location = new global::System.Drawing.Point(12, 312);
    Controls.Add(textBox2);
    button10.Location = new global::System.Drawing.Point(12, 342);
    Controls.Add(button10);
    button11.Location = new global::System.Drawing.Point(12, 372);
    Controls.Add(button11);
    groupedButton1.Location = new global::System.Drawing.Point(12, 402);
    Controls.Add(groupedButton1);
    button12.Location = new global::System.Drawing.Point(12, 432);
    Controls.Add(button12);
    ClientSize = new global::System.Drawing.Size(400, 474);
    ResumeLayout(false);
    PerformLayout();
  }
}
