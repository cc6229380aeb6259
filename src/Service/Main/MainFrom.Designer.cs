namespace PTLSystems.Service.Main
{
    partial class MainFrom
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnstart = new System.Windows.Forms.Button();
            this.btnbegan = new System.Windows.Forms.Button();
            this.btncheck = new System.Windows.Forms.Button();
            this.btncheckone = new System.Windows.Forms.Button();
            this.btnclear = new System.Windows.Forms.Button();
            this.btnagain = new System.Windows.Forms.Button();
            this.btnfinish = new System.Windows.Forms.Button();
            this.btnblock = new System.Windows.Forms.Button();
            this.btnclose = new System.Windows.Forms.Button();
            this.btnend = new System.Windows.Forms.Button();
            this.txtmatchid = new System.Windows.Forms.TextBox();
            this.lblmatchid = new System.Windows.Forms.Label();
            this.txtarea = new System.Windows.Forms.TextBox();
            this.lblarea = new System.Windows.Forms.Label();
            this.txtblock = new System.Windows.Forms.TextBox();
            this.lblblock = new System.Windows.Forms.Label();
            this.txttype = new System.Windows.Forms.TextBox();
            this.lbltype = new System.Windows.Forms.Label();
            this.lblstate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblmatchid
            // 
            this.lblmatchid.AutoSize = true;
            this.lblmatchid.Location = new System.Drawing.Point(12, 15);
            this.lblmatchid.Name = "lblmatchid";
            this.lblmatchid.Text = "批次号";
            // 
            // txtmatchid
            // 
            this.txtmatchid.Location = new System.Drawing.Point(62, 12);
            this.txtmatchid.Name = "txtmatchid";
            this.txtmatchid.Size = new System.Drawing.Size(90, 21);
            this.txtmatchid.TabIndex = 0;
            // 
            // lblarea
            // 
            this.lblarea.AutoSize = true;
            this.lblarea.Location = new System.Drawing.Point(162, 15);
            this.lblarea.Name = "lblarea";
            this.lblarea.Text = "区域";
            // 
            // txtarea
            // 
            this.txtarea.Location = new System.Drawing.Point(212, 12);
            this.txtarea.Name = "txtarea";
            this.txtarea.Size = new System.Drawing.Size(90, 21);
            this.txtarea.TabIndex = 1;
            // 
            // lblblock
            // 
            this.lblblock.AutoSize = true;
            this.lblblock.Location = new System.Drawing.Point(312, 15);
            this.lblblock.Name = "lblblock";
            this.lblblock.Text = "通道";
            // 
            // txtblock
            // 
            this.txtblock.Location = new System.Drawing.Point(362, 12);
            this.txtblock.Name = "txtblock";
            this.txtblock.Size = new System.Drawing.Size(90, 21);
            this.txtblock.TabIndex = 2;
            // 
            // lbltype
            // 
            this.lbltype.AutoSize = true;
            this.lbltype.Location = new System.Drawing.Point(462, 15);
            this.lbltype.Name = "lbltype";
            this.lbltype.Text = "模式";
            // 
            // txttype
            // 
            this.txttype.Location = new System.Drawing.Point(512, 12);
            this.txttype.Name = "txttype";
            this.txttype.Size = new System.Drawing.Size(90, 21);
            this.txttype.TabIndex = 3;
            // 
            // btnstart
            // 
            this.btnstart.Location = new System.Drawing.Point(12, 48);
            this.btnstart.Name = "btnstart";
            this.btnstart.Size = new System.Drawing.Size(110, 30);
            this.btnstart.TabIndex = 4;
            this.btnstart.Text = "启动";
            this.btnstart.UseVisualStyleBackColor = true;
            this.btnstart.Click += new System.EventHandler(this.btnstart_Click);
            // 
            // btnbegan
            // 
            this.btnbegan.Location = new System.Drawing.Point(130, 48);
            this.btnbegan.Name = "btnbegan";
            this.btnbegan.Size = new System.Drawing.Size(110, 30);
            this.btnbegan.TabIndex = 5;
            this.btnbegan.Text = "开始工作";
            this.btnbegan.UseVisualStyleBackColor = true;
            this.btnbegan.Click += new System.EventHandler(this.btnbegan_Click);
            // 
            // btncheck
            // 
            this.btncheck.Location = new System.Drawing.Point(248, 48);
            this.btncheck.Name = "btncheck";
            this.btncheck.Size = new System.Drawing.Size(110, 30);
            this.btncheck.TabIndex = 6;
            this.btncheck.Text = "一次性检测";
            this.btncheck.UseVisualStyleBackColor = true;
            this.btncheck.Click += new System.EventHandler(this.btncheck_Click);
            // 
            // btncheckone
            // 
            this.btncheckone.Location = new System.Drawing.Point(366, 48);
            this.btncheckone.Name = "btncheckone";
            this.btncheckone.Size = new System.Drawing.Size(110, 30);
            this.btncheckone.TabIndex = 7;
            this.btncheckone.Text = "逐一检测";
            this.btncheckone.UseVisualStyleBackColor = true;
            this.btncheckone.Click += new System.EventHandler(this.btncheckone_Click);
            // 
            // btnclear
            // 
            this.btnclear.Location = new System.Drawing.Point(484, 48);
            this.btnclear.Name = "btnclear";
            this.btnclear.Size = new System.Drawing.Size(110, 30);
            this.btnclear.TabIndex = 8;
            this.btnclear.Text = "清除";
            this.btnclear.UseVisualStyleBackColor = true;
            this.btnclear.Click += new System.EventHandler(this.btnclear_Click);
            // 
            // btnagain
            // 
            this.btnagain.Location = new System.Drawing.Point(12, 88);
            this.btnagain.Name = "btnagain";
            this.btnagain.Size = new System.Drawing.Size(110, 30);
            this.btnagain.TabIndex = 9;
            this.btnagain.Text = "重新亮灯";
            this.btnagain.UseVisualStyleBackColor = true;
            this.btnagain.Click += new System.EventHandler(this.btnagain_Click);
            // 
            // btnfinish
            // 
            this.btnfinish.Location = new System.Drawing.Point(130, 88);
            this.btnfinish.Name = "btnfinish";
            this.btnfinish.Size = new System.Drawing.Size(110, 30);
            this.btnfinish.TabIndex = 10;
            this.btnfinish.Text = "批次完成";
            this.btnfinish.UseVisualStyleBackColor = true;
            this.btnfinish.Click += new System.EventHandler(this.btnfinish_Click);
            // 
            // btnblock
            // 
            this.btnblock.Location = new System.Drawing.Point(248, 88);
            this.btnblock.Name = "btnblock";
            this.btnblock.Size = new System.Drawing.Size(110, 30);
            this.btnblock.TabIndex = 11;
            this.btnblock.Text = "通道模式";
            this.btnblock.UseVisualStyleBackColor = true;
            this.btnblock.Click += new System.EventHandler(this.btnblock_Click);
            // 
            // btnclose
            // 
            this.btnclose.Location = new System.Drawing.Point(366, 88);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(110, 30);
            this.btnclose.TabIndex = 12;
            this.btnclose.Text = "关闭";
            this.btnclose.UseVisualStyleBackColor = true;
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // btnend
            // 
            this.btnend.Location = new System.Drawing.Point(484, 88);
            this.btnend.Name = "btnend";
            this.btnend.Size = new System.Drawing.Size(110, 30);
            this.btnend.TabIndex = 13;
            this.btnend.Text = "结束";
            this.btnend.UseVisualStyleBackColor = true;
            this.btnend.Click += new System.EventHandler(this.btnend_Click);
            // 
            // lblstate
            // 
            this.lblstate.AutoSize = true;
            this.lblstate.Location = new System.Drawing.Point(12, 140);
            this.lblstate.Name = "lblstate";
            this.lblstate.Size = new System.Drawing.Size(0, 12);
            // 
            // MainFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(209, 222, 244);
            this.ClientSize = new System.Drawing.Size(610, 170);
            this.Controls.Add(this.btnstart);
            this.Controls.Add(this.btnbegan);
            this.Controls.Add(this.btncheck);
            this.Controls.Add(this.btncheckone);
            this.Controls.Add(this.btnclear);
            this.Controls.Add(this.btnagain);
            this.Controls.Add(this.btnfinish);
            this.Controls.Add(this.btnblock);
            this.Controls.Add(this.btnclose);
            this.Controls.Add(this.btnend);
            this.Controls.Add(this.txtmatchid);
            this.Controls.Add(this.lblmatchid);
            this.Controls.Add(this.txtarea);
            this.Controls.Add(this.lblarea);
            this.Controls.Add(this.txtblock);
            this.Controls.Add(this.lblblock);
            this.Controls.Add(this.txttype);
            this.Controls.Add(this.lbltype);
            this.Controls.Add(this.lblstate);
            this.Name = "MainFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "播种亮灯系统";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrom_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Button btnstart;
        public System.Windows.Forms.Button btnbegan;
        public System.Windows.Forms.Button btncheck;
        public System.Windows.Forms.Button btncheckone;
        public System.Windows.Forms.Button btnclear;
        public System.Windows.Forms.Button btnagain;
        public System.Windows.Forms.Button btnfinish;
        public System.Windows.Forms.Button btnblock;
        public System.Windows.Forms.Button btnclose;
        public System.Windows.Forms.Button btnend;
        public System.Windows.Forms.TextBox txtmatchid;
        private System.Windows.Forms.Label lblmatchid;
        public System.Windows.Forms.TextBox txtarea;
        private System.Windows.Forms.Label lblarea;
        public System.Windows.Forms.TextBox txtblock;
        private System.Windows.Forms.Label lblblock;
        public System.Windows.Forms.TextBox txttype;
        private System.Windows.Forms.Label lbltype;
        public System.Windows.Forms.Label lblstate;
    }
}
