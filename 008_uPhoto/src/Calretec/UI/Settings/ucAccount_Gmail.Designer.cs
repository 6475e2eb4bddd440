using System;
using System.Windows.Forms;

namespace Calretec.UI.Settings {
    partial class ucAccount_Gmail {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAccount_Gmail));
            this.mMain_Title = new System.Windows.Forms.Label();
            this.mButton_Autentication = new System.Windows.Forms.Button();
            this.button_paneltriger = new System.Windows.Forms.Panel();
            this.button_remove = new System.Windows.Forms.Button();
            this.mLabel_Success = new System.Windows.Forms.Label();
            this.button_paneldoBud = new System.Windows.Forms.Panel();
            this.mLabel_Faktury = new System.Windows.Forms.Label();
            this.button_paneltriger.SuspendLayout();
            this.button_paneldoBud.SuspendLayout();
            this.SuspendLayout();
            // 
            // mMain_Title
            // 
            this.mMain_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mMain_Title.Location = new System.Drawing.Point(3, 0);
            this.mMain_Title.Name = "mMain_Title";
            this.mMain_Title.Size = new System.Drawing.Size(374, 34);
            this.mMain_Title.TabIndex = 0;
            this.mMain_Title.Text = "***";
            this.mMain_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mButton_Autentication
            // 
            this.mButton_Autentication.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mButton_Autentication.Location = new System.Drawing.Point(113, 133);
            this.mButton_Autentication.Name = "mButton_Autentication";
            this.mButton_Autentication.Size = new System.Drawing.Size(146, 36);
            this.mButton_Autentication.TabIndex = 1;
            this.mButton_Autentication.Text = "*******";
            this.mButton_Autentication.UseVisualStyleBackColor = true;
            this.mButton_Autentication.Click += new System.EventHandler(this.mButton_Autentication_Click);
            // 
            // button_paneltriger
            // 
            this.button_paneltriger.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_paneltriger.Controls.Add(this.button_remove);
            this.button_paneltriger.Controls.Add(this.mLabel_Success);
            this.button_paneltriger.Location = new System.Drawing.Point(4, 37);
            this.button_paneltriger.Name = "button_paneltriger";
            this.button_paneltriger.Size = new System.Drawing.Size(371, 180);
            this.button_paneltriger.TabIndex = 2;
            // 
            // button_remove
            // 
            this.button_remove.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.button_remove.Location = new System.Drawing.Point(113, 121);
            this.button_remove.Name = "button_remove";
            this.button_remove.Size = new System.Drawing.Size(146, 36);
            this.button_remove.TabIndex = 2;
            this.button_remove.Text = "*******";
            this.button_remove.UseVisualStyleBackColor = true;
            this.button_remove.Click += new System.EventHandler(this.mButton_Remove_Click);
            // 
            // mLabel_Success
            // 
            this.mLabel_Success.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mLabel_Success.Location = new System.Drawing.Point(5, 43);
            this.mLabel_Success.Name = "mLabel_Success";
            this.mLabel_Success.Size = new System.Drawing.Size(363, 63);
            this.mLabel_Success.TabIndex = 0;
            this.mLabel_Success.Text = "***";
            this.mLabel_Success.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_paneldoBud
            // 
            this.button_paneldoBud.Controls.Add(this.mLabel_Faktury);
            this.button_paneldoBud.Controls.Add(this.mButton_Autentication);
            this.button_paneldoBud.Location = new System.Drawing.Point(4, 37);
            this.button_paneldoBud.Name = "button_paneldoBud";
            this.button_paneldoBud.Size = new System.Drawing.Size(371, 180);
            this.button_paneldoBud.TabIndex = 3;
            // 
            // mLabel_Faktury
            // 
            this.mLabel_Faktury.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mLabel_Faktury.Location = new System.Drawing.Point(5, 1);
            this.mLabel_Faktury.Name = "mLabel_Faktury";
            this.mLabel_Faktury.Size = new System.Drawing.Size(363, 129);
            this.mLabel_Faktury.TabIndex = 4;
            this.mLabel_Faktury.Text = resources.GetString("mLabel_Faktury.Text");
            this.mLabel_Faktury.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucAccount_Gmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.Controls.Add(this.mMain_Title);
            this.Controls.Add(this.button_paneldoBud);
            this.Controls.Add(this.button_paneltriger);
            this.Name = "ucAccount_Gmail";
            this.Size = new System.Drawing.Size(380, 220);
            this.button_paneltriger.ResumeLayout(false);
            this.button_paneldoBud.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        #endregion

        private Label mMain_Title;
        private Button mButton_Autentication;
        private Panel button_paneltriger;
        private Button button_remove;
        private Label mLabel_Success;
        private Panel button_paneldoBud;
        private Label mLabel_Faktury;
    }
}
