namespace Calretec.UI.GeoMap
{
    partial class PlacesInfo
    {
        private global::System.ComponentModel.IContainer components = null;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.Label lblHold;
        private global::System.Windows.Forms.TableLayoutPanel tableLayout1;
        private global::System.Windows.Forms.Label lbl_gps;
        private global::System.Windows.Forms.Label lbl_allphotos;
        private global::System.Windows.Forms.Label lbl_viewAll1;
        private global::System.Windows.Forms.Label lbl_notaggedIptc;
        private global::System.Windows.Forms.Label lbl_notaggedGps;
        private global::System.Windows.Forms.Label lbl_hasIptc;
        private global::System.Windows.Forms.Label lbl_allphotos2;
        private global::System.Windows.Forms.Label lbl_viewAll3;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new global::System.Windows.Forms.Label();
            this.lblHold = new global::System.Windows.Forms.Label();
            this.tableLayout1 = new global::System.Windows.Forms.TableLayoutPanel();
            this.lbl_gps = new global::System.Windows.Forms.Label();
            this.lbl_allphotos = new global::System.Windows.Forms.Label();
            this.lbl_viewAll1 = new global::System.Windows.Forms.Label();
            this.lbl_notaggedIptc = new global::System.Windows.Forms.Label();
            this.lbl_notaggedGps = new global::System.Windows.Forms.Label();
            this.lbl_hasIptc = new global::System.Windows.Forms.Label();
            this.lbl_allphotos2 = new global::System.Windows.Forms.Label();
            this.lbl_viewAll3 = new global::System.Windows.Forms.Label();
            this.tableLayout1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new global::System.Drawing.Font("微软雅黑", 24F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = global::System.Drawing.Color.Gainsboro;
            this.label1.Location = new global::System.Drawing.Point(22, 24);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(112, 45);
            this.label1.TabIndex = 0;
            this.label1.Text = "Places";
            // 
            // lblHold
            // 
            this.lblHold.AutoSize = true;
            this.lblHold.Font = new global::System.Drawing.Font("微软雅黑", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblHold.ForeColor = global::System.Drawing.Color.Gainsboro;
            this.lblHold.Location = new global::System.Drawing.Point(3, 0);
            this.lblHold.Name = "lblHold";
            this.lblHold.Size = new global::System.Drawing.Size(157, 20);
            this.lblHold.TabIndex = 1;
            this.lblHold.Text = "占位 - Photos with xx";
            // 
            // tableLayout1
            // 
            this.tableLayout1.ColumnCount = 2;
            this.tableLayout1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 76.61795F));
            this.tableLayout1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 23.38205F));
            this.tableLayout1.Controls.Add(this.lbl_gps, 0, 2);
            this.tableLayout1.Controls.Add(this.lbl_allphotos, 1, 1);
            this.tableLayout1.Controls.Add(this.lbl_viewAll1, 1, 0);
            this.tableLayout1.Controls.Add(this.lblHold, 0, 0);
            this.tableLayout1.Controls.Add(this.lbl_allphotos2, 0, 1);
            this.tableLayout1.Controls.Add(this.lbl_notaggedIptc, 0, 4);
            this.tableLayout1.Controls.Add(this.lbl_notaggedGps, 0, 3);
            this.tableLayout1.Controls.Add(this.lbl_hasIptc, 1, 2);
            this.tableLayout1.Controls.Add(this.lbl_viewAll3, 1, 3);
            this.tableLayout1.Location = new global::System.Drawing.Point(30, 116);
            this.tableLayout1.Name = "tableLayout1";
            this.tableLayout1.RowCount = 5;
            this.tableLayout1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayout1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayout1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayout1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayout1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayout1.Size = new global::System.Drawing.Size(416, 298);
            this.tableLayout1.TabIndex = 2;
            // 
            // lbl_gps
            // 
            this.lbl_gps.AutoSize = true;
            this.lbl_gps.Font = new global::System.Drawing.Font("微软雅黑", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_gps.ForeColor = global::System.Drawing.Color.Gainsboro;
            this.lbl_gps.Location = new global::System.Drawing.Point(3, 118);
            this.lbl_gps.Name = "lbl_gps";
            this.lbl_gps.Size = new global::System.Drawing.Size(168, 20);
            this.lbl_gps.TabIndex = 6;
            this.lbl_gps.Text = "占位 - 有GPS的照片";
            // 
            // lbl_allphotos
            // 
            this.lbl_allphotos.AutoSize = true;
            this.lbl_allphotos.Font = new global::System.Drawing.Font("微软雅黑", 9.75F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_allphotos.ForeColor = global::System.Drawing.Color.LightSteelBlue;
            this.lbl_allphotos.Location = new global::System.Drawing.Point(321, 59);
            this.lbl_allphotos.Name = "lbl_allphotos";
            this.lbl_allphotos.Size = new global::System.Drawing.Size(55, 17);
            this.lbl_allphotos.TabIndex = 5;
            this.lbl_allphotos.Text = "全部显示";
            this.lbl_allphotos.Click += new global::System.EventHandler(this.lbl_viewAll1_Click);
            // 
            // lbl_viewAll1
            // 
            this.lbl_viewAll1.AutoSize = true;
            this.lbl_viewAll1.Font = new global::System.Drawing.Font("微软雅黑", 9.75F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_viewAll1.ForeColor = global::System.Drawing.Color.LightSteelBlue;
            this.lbl_viewAll1.Location = new global::System.Drawing.Point(321, 0);
            this.lbl_viewAll1.Name = "lbl_viewAll1";
            this.lbl_viewAll1.Size = new global::System.Drawing.Size(55, 17);
            this.lbl_viewAll1.TabIndex = 4;
            this.lbl_viewAll1.Text = "全部显示";
            this.lbl_viewAll1.Click += new global::System.EventHandler(this.Lbl_allphotos_Click);
            // 
            // lbl_notaggedIptc
            // 
            this.lbl_notaggedIptc.AutoSize = true;
            this.lbl_notaggedIptc.Font = new global::System.Drawing.Font("微软雅黑", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_notaggedIptc.ForeColor = global::System.Drawing.Color.Gainsboro;
            this.lbl_notaggedIptc.Location = new global::System.Drawing.Point(3, 236);
            this.lbl_notaggedIptc.Name = "lbl_notaggedIptc";
            this.lbl_notaggedIptc.Size = new global::System.Drawing.Size(159, 20);
            this.lbl_notaggedIptc.TabIndex = 3;
            this.lbl_notaggedIptc.Text = "占位 - 无地理信息的照片";
            // 
            // lbl_notaggedGps
            // 
            this.lbl_notaggedGps.AutoSize = true;
            this.lbl_notaggedGps.Font = new global::System.Drawing.Font("微软雅黑", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_notaggedGps.ForeColor = global::System.Drawing.Color.Gainsboro;
            this.lbl_notaggedGps.Location = new global::System.Drawing.Point(3, 177);
            this.lbl_notaggedGps.Name = "lbl_notaggedGps";
            this.lbl_notaggedGps.Size = new global::System.Drawing.Size(190, 20);
            this.lbl_notaggedGps.TabIndex = 7;
            this.lbl_notaggedGps.Text = "占位 - 无地理信息的照片";
            // 
            // lbl_hasIptc
            // 
            this.lbl_hasIptc.AutoSize = true;
            this.lbl_hasIptc.Font = new global::System.Drawing.Font("微软雅黑", 9.75F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_hasIptc.ForeColor = global::System.Drawing.Color.LightSteelBlue;
            this.lbl_hasIptc.Location = new global::System.Drawing.Point(321, 118);
            this.lbl_hasIptc.Name = "lbl_hasIptc";
            this.lbl_hasIptc.Size = new global::System.Drawing.Size(55, 17);
            this.lbl_hasIptc.TabIndex = 8;
            this.lbl_hasIptc.Text = "全部显示";
            this.lbl_hasIptc.Click += new global::System.EventHandler(this.Lbl_viewAll2_Click);
            // 
            // lbl_allphotos2
            // 
            this.lbl_allphotos2.AutoSize = true;
            this.lbl_allphotos2.Font = new global::System.Drawing.Font("微软雅黑", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_allphotos2.ForeColor = global::System.Drawing.Color.Gainsboro;
            this.lbl_allphotos2.Location = new global::System.Drawing.Point(3, 59);
            this.lbl_allphotos2.Name = "lbl_allphotos2";
            this.lbl_allphotos2.Size = new global::System.Drawing.Size(179, 20);
            this.lbl_allphotos2.TabIndex = 2;
            this.lbl_allphotos2.Text = "占位 - 总照片数量为 xx";
            // 
            // lbl_viewAll3
            // 
            this.lbl_viewAll3.AutoSize = true;
            this.lbl_viewAll3.Font = new global::System.Drawing.Font("微软雅黑", 9.75F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_viewAll3.ForeColor = global::System.Drawing.Color.LightSteelBlue;
            this.lbl_viewAll3.Location = new global::System.Drawing.Point(321, 177);
            this.lbl_viewAll3.Name = "lbl_viewAll3";
            this.lbl_viewAll3.Size = new global::System.Drawing.Size(55, 17);
            this.lbl_viewAll3.TabIndex = 9;
            this.lbl_viewAll3.Text = "全部显示";
            this.lbl_viewAll3.Click += new global::System.EventHandler(this.lbl_viewAll3_Click);
            // 
            // PlacesInfo
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(39)))), ((int)(((byte)(39)))));
            this.Controls.Add(this.tableLayout1);
            this.Controls.Add(this.label1);
            this.Name = "PlacesInfo";
            this.Size = new global::System.Drawing.Size(913, 548);
            this.tableLayout1.ResumeLayout(false);
            this.tableLayout1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
