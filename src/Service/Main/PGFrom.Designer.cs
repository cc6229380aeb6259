namespace PTLSystems.Service.Main
{
    partial class PGFrom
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
            this.pgshow = new System.Windows.Forms.Label();
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // pgshow
            // 
            this.pgshow.AutoSize = true;
            this.pgshow.Location = new System.Drawing.Point(49, 9);
            this.pgshow.Name = "pgshow";
            this.pgshow.Size = new System.Drawing.Size(0, 12);
            this.pgshow.TabIndex = 0;
            // 
            // pgb
            // 
            this.pgb.Location = new System.Drawing.Point(21, 30);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(325, 30);
            this.pgb.TabIndex = 1;
            // 
            // PGFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(209, 222, 244);
            this.ClientSize = new System.Drawing.Size(365, 78);
            this.Controls.Add(this.pgb);
            this.Controls.Add(this.pgshow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PGFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PGFrom";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label pgshow;
        private System.Windows.Forms.ProgressBar pgb;
    }
}
